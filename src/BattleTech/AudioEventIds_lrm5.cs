/*
 * Holds one uint identifier, lrm5_launch, shaped like the lrm10 class.
 */
namespace BattleTech
{
    public static class AudioEventIds_lrm5
    {
		public static uint lrm5_launch = 3184891429u;

    }

}
