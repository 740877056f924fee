/*
 * Holds four public static uint identifiers for the ac20 group, with the same field suffixes as
 * the ac10 set.
 */
namespace BattleTech
{
    public static class AudioEventIds_ac20
    {
        public static uint ac20_auto_single = 3029130770u;

        public static uint ac20_auto_start = 1587432538u;

        public static uint ac20_auto_stop = 1176261874u;

        public static uint ac20_cannon = 580791825u;

    }

}
