/*
 * Holds two uint identifiers for docking, one for dock and one for release.
 */
namespace BattleTech
{
    public static class AudioEventIds_docking
    {
		public static uint docking_dock = 1127131822u;

		public static uint docking_release = 111588762u;

    }

}
