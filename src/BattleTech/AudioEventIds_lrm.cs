/*
 * Holds six uint identifiers for the lrm group: launcher start and end, missile launch with a
 * separate last-launch entry, and projectile start and stop.
 */
namespace BattleTech
{
    public static class AudioEventIds_lrm
    {
		public static uint lrm_launcher_end = 607827825u;

		public static uint lrm_launcher_start = 4237551394u;

		public static uint lrm_missile_launch = 1647457025u;

		public static uint lrm_missile_launch_last = 1762108332u;

		public static uint lrm_projectile_start = 3368411099u;

		public static uint lrm_projectile_stop = 2665274041u;

    }

}
