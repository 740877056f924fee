/*
 * Holds one uint identifier, lrm20_launch, shaped like the lrm10 class.
 */
namespace BattleTech
{
    public static class AudioEventIds_lrm20
    {
		public static uint lrm20_launch = 1047972428u;

    }

}
