/*
 * Holds a start and a stop uint identifier for the ambiences group.
 */
namespace BattleTech
{
    public static class AudioEventIds_ambiences
    {
		public static uint ambiences_start = 1596568133u;

		public static uint ambiences_stop = 1987049447u;

    }

}
