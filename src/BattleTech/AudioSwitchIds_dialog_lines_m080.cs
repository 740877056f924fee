/*
 * Gives the m080 dialog lines their uint identifiers through public static fields on a static
 * class, read by name elsewhere. Names run from 010 to 260 and then from 310 to 400, in tens and
 * in declaration order. All values are independent literals, and the class has no members other
 * than these fields.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_lines_m080
    {
        public static uint m080_010_sumire = 1230650810u;
        public static uint m080_020_farah = 3952469312u;
        public static uint m080_030_yang = 2404494654u;
        public static uint m080_040_farah = 1039875114u;
        public static uint m080_050_farah = 3776621029u;
        public static uint m080_060_sumire = 3327962605u;
        public static uint m080_070_farah = 568574439u;
        public static uint m080_080_com = 1483084429u;
        public static uint m080_090_farah = 4212767657u;
        public static uint m080_100_farah = 3902332151u;
        /// <summary>
        /// stationchief covers three consecutive numbers, 110 to 130, each with a distinct value.
        /// The shared trailing word links them only by name.
        /// </summary>
        public static uint m080_110_stationchief = 1734833807u;
        public static uint m080_120_stationchief = 1971037028u;
        public static uint m080_130_stationchief = 1756297781u;
        public static uint m080_140_farah = 1411006131u;
        public static uint m080_150_darius = 512835998u;
        public static uint m080_160_darius = 1491096041u;
        public static uint m080_170_farah = 614287670u;
        public static uint m080_180_darius = 2819061699u;
        public static uint m080_190_sumire = 849485701u;
        public static uint m080_200_darius = 1526129606u;
        public static uint m080_210_sumire = 2188046112u;
        public static uint m080_220_farah = 1136631662u;
        public static uint m080_230_sumire = 852367074u;
        public static uint m080_240_farah = 3754206220u;
        public static uint m080_250_sumire = 3580075740u;
        public static uint m080_260_farah = 2213290290u;
        public static uint m080_310_farah = 3244019582u;
        public static uint m080_320_farah = 224862427u;
        public static uint m080_330_farah = 3310743640u;
        public static uint m080_340_farah = 279530845u;
        /// <summary>
        /// engineer01 is the only trailing word here that ends in digits. Those digits belong to
        /// the trailing word, not to the numbering after the prefix.
        /// </summary>
        public static uint m080_350_engineer01 = 3752129228u;
        public static uint m080_360_farah = 64701535u;
        public static uint m080_370_darius = 120191818u;
        public static uint m080_380_farah = 1134163025u;
        /// <summary>
        /// The last two fields, 390 and 400, share the ostergaard trailing word also used in
        /// AudioSwitchIds_dialog_lines_m065. Each class holds its own fields and values, so
        /// changing one class never alters the other.
        /// </summary>
        public static uint m080_390_ostergaard = 3042118908u;
        public static uint m080_400_ostergaard = 4086273920u;
    }
}
