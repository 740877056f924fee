/*
 * Holds a start and a stop uint identifier for the machine gun.
 */
namespace BattleTech
{
    public static class AudioEventIds_machine
    {
		public static uint machine_gun_start = 3916112878u;

		public static uint machine_gun_stop = 1663795150u;

    }

}
