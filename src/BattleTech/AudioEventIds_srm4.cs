/*
 * Holds one uint identifier, srm4_launch, shaped like the srm2 class.
 */
namespace BattleTech
{
    public static class AudioEventIds_srm4
    {
		public static uint srm4_launch = 21809325u;

    }

}
