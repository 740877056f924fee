/*
 * Holds one uint identifier, lrm10_launch; the class has no other members.
 */
namespace BattleTech
{
    public static class AudioEventIds_lrm10
    {
		public static uint lrm10_launch = 1321646203u;

    }

}
