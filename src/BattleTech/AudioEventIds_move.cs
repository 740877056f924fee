/*
 * Holds two uint identifiers for move: mechanical and its short variant.
 */
namespace BattleTech
{
    public static class AudioEventIds_move
    {
		public static uint move_mechanical = 98366580u;

		public static uint move_mechanical_short = 325303723u;

    }

}
