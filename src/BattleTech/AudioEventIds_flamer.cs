/*
 * Holds a start and a stop uint identifier for the flamer group.
 */
namespace BattleTech
{
    public static class AudioEventIds_flamer
    {
		public static uint flamer_start = 328273805u;

		public static uint flamer_stop = 2748237391u;

    }

}
