/*
 * Holds a single public static uint identifier, ac2_shot, readable from anywhere.
 */
namespace BattleTech
{
    public static class AudioEventIds_ac2
    {
		public static uint ac2_shot = 1450394644u;

    }

}
