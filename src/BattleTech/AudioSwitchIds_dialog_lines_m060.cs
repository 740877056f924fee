/*
 * Supplies uint identifiers for the m060 dialog lines as public static fields on a static class.
 * Names run from 010 to 320 in steps of ten, then resume at 410 through 460. Each field is set
 * from its own literal with no dependence on the others, and the class offers no way to enumerate
 * or search them.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_lines_m060
    {
        public static uint m060_010_yang = 222038234u;
        public static uint m060_020_yang = 250990877u;
        public static uint m060_030_kamea = 313797498u;
        public static uint m060_040_yang = 1233997271u;
        public static uint m060_050_kamea = 146267164u;
        public static uint m060_060_sumire = 2210971363u;
        public static uint m060_070_com = 3503341686u;
        public static uint m060_080_darius = 1214758290u;
        public static uint m060_090_yang = 4025660562u;
        public static uint m060_100_kamea = 3846789226u;
        public static uint m060_110_yang = 3729743565u;
        public static uint m060_120_kamea = 1880585144u;
        public static uint m060_130_yang = 3226969195u;
        /// <summary>
        /// sldfcom recurs at 140, 160 and 250 with three different values. The trailing word cannot
        /// stand in for a value, so each field must be referenced by its full name.
        /// </summary>
        public static uint m060_140_sldfcom = 1921177175u;
        public static uint m060_150_farah = 1006998382u;
        public static uint m060_160_sldfcom = 4237040753u;
        public static uint m060_170_farah = 3790643272u;
        public static uint m060_180_kamea = 3919879058u;
        public static uint m060_190_darius = 3588251980u;
        public static uint m060_200_farah = 2806200282u;
        public static uint m060_210_kamea = 497872194u;
        public static uint m060_220_farah = 3959820948u;
        public static uint m060_230_farah = 1753470999u;
        public static uint m060_240_sumire = 3850879803u;
        public static uint m060_250_sldfcom = 378112575u;
        public static uint m060_260_kamea = 2527676863u;
        public static uint m060_270_farah = 3214258003u;
        public static uint m060_280_darius = 2554803988u;
        public static uint m060_290_kamea = 3310694170u;
        public static uint m060_300_yang = 2942684998u;
        public static uint m060_310_kamea = 451822599u;
        public static uint m060_320_yang = 4099235352u;
        /// <summary>
        /// The sequence resumes here at 410 after 320, starting a second block of names. The
        /// classes for m050, m065, m070, m080 and m090 have a similar jump to a later hundred.
        /// </summary>
        public static uint m060_410_farah = 2572027251u;
        public static uint m060_420_yang = 672159057u;
        public static uint m060_430_sumire = 3876363754u;
        public static uint m060_440_sumire = 2038329501u;
        public static uint m060_450_farah = 1790717623u;
        public static uint m060_460_sumire = 3497403287u;
    }
}
