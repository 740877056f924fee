/*
 * Holds one uint identifier, srm6_launch, shaped like the srm2 class.
 */
namespace BattleTech
{
    public static class AudioEventIds_srm6
    {
		public static uint srm6_launch = 2087418271u;

    }

}
