/*
 * Holds one uint identifier, lrm15_launch, shaped like the lrm10 class.
 */
namespace BattleTech
{
    public static class AudioEventIds_lrm15
    {
		public static uint lrm15_launch = 2819804068u;

    }

}
