/*
 * Holds two uint identifiers for jump, one for start and one for end.
 */
namespace BattleTech
{
    public static class AudioEventIds_jump
    {
		public static uint jump_end = 2752223339u;

		public static uint jump_start = 3244792144u;

    }

}
