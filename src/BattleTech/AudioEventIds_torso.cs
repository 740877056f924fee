/*
 * Holds three uint identifiers for torso rotation: start, stop and a separate interrupted entry.
 */
namespace BattleTech
{
    public static class AudioEventIds_torso
    {
		public static uint torso_rotate_interrupted = 2247726887u;

		public static uint torso_rotate_start = 1210558537u;

		public static uint torso_rotate_stop = 1356790499u;

    }

}
