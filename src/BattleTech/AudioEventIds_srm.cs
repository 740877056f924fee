/*
 * Holds six uint identifiers for the srm group, with the same field suffixes as the lrm class.
 */
namespace BattleTech
{
    public static class AudioEventIds_srm
    {
		public static uint srm_launcher_end = 2830936084u;

		public static uint srm_launcher_start = 2788752519u;

		public static uint srm_missile_launch = 2876955656u;

		public static uint srm_missile_launch_last = 732096931u;

		public static uint srm_projectile_start = 766570538u;

		public static uint srm_projectile_stop = 2537716994u;

    }

}
