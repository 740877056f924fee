/*
 * Holds one public static uint identifier, ducking_on_melee, and nothing else.
 */
namespace BattleTech
{
    public static class AudioEventIds_ducking
    {
		public static uint ducking_on_melee = 1646489255u;

    }

}
