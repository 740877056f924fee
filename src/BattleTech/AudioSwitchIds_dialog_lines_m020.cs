/*
 * Gives each m020 dialog line a uint identifier as a public static field, read by name elsewhere.
 * The numbers in the names run from 010 to 180 in declaration order, with 043 and 047 inserted
 * between 040 and 050.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_lines_m020
    {
        public static uint m020_010_manager = 1912868350u;
        public static uint m020_020_darius = 336402976u;
        public static uint m020_030_miner = 3437467448u;
        public static uint m020_040_darius = 2903209514u;
        public static uint m020_043_darius = 2077207703u;
        /// <summary>
        /// The in-between numbers 043 and 047 have no arithmetic relation to their values, which
        /// come only from the literals.
        /// </summary>
        public static uint m020_047_miner = 362024246u;
        public static uint m020_050_miningcom = 1027664620u;
        public static uint m020_060_darius = 1256387636u;
        public static uint m020_070_miner = 2174171148u;
        public static uint m020_080_darius = 3184159966u;
        public static uint m020_090_miner = 4072140834u;
        public static uint m020_100_darius = 4131852625u;
        public static uint m020_110_miner = 1952935895u;
        public static uint m020_120_darius = 2991111375u;
        public static uint m020_130_sumire = 337724809u;
        public static uint m020_140_darius = 1104199189u;
        public static uint m020_150_sumire = 3125831311u;
        public static uint m020_160_com = 444355876u;
        public static uint m020_170_darius = 3397178586u;
        public static uint m020_180_darius = 214806105u;
    }
}
