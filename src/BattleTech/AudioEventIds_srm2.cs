/*
 * Holds one uint identifier, srm2_launch; the class has no other members.
 */
namespace BattleTech
{
    public static class AudioEventIds_srm2
    {
		public static uint srm2_launch = 2829495659u;

    }

}
