/*
 * Holds five uint identifiers: a play and stop pair for the beacon loop, a single beacon pulse,
 * and a start and stop pair for dustdevils.
 */
namespace BattleTech
{
    public static class AudioEventIds_environment
    {
		public static uint environment_beacon_loop_play = 524534697u;

		public static uint environment_beacon_loop_stop = 2046951631u;

		public static uint environment_beacon_pulse = 4270851921u;

		public static uint environment_dustdevils_loop_start = 1564329446u;

		public static uint environment_dustdevils_loop_stop = 1910069030u;

    }

}
