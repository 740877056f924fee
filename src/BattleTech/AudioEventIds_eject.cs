/*
 * Holds two uint identifiers for the eject group: launch and projectile.
 */
namespace BattleTech
{
    public static class AudioEventIds_eject
    {
		public static uint eject_launch = 239187470u;

		public static uint eject_projectile = 3356178986u;

    }

}
