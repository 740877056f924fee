/*
 * Holds uint identifiers for the m030 dialog lines as mutable public static fields of a static
 * class, each assigned a literal during type initialization. The numbers in the names ascend from
 * 010 to 300, mostly in tens, with some fives and twos inserted.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_lines_m030
    {
        public static uint m030_010_darius = 1718769318u;
        public static uint m030_020_farah = 4223815913u;
        public static uint m030_030_darius = 2357992304u;
        public static uint m030_040_farah = 3337112943u;
        public static uint m030_050_com = 132958971u;
        public static uint m030_060_darius = 109303221u;
        public static uint m030_070_pirate = 3000939189u;
        public static uint m030_080_darius = 1953850807u;
        public static uint m030_090_pirate = 2461055587u;
        /// <summary>
        /// pirate_2 is the only trailing part in this class split by a second underscore and a
        /// digit. Callers must use the full name; the pirate fields at 090 and 094 hold different
        /// values.
        /// </summary>
        public static uint m030_092_pirate_2 = 2875521558u;
        public static uint m030_094_pirate = 1860183935u;
        public static uint m030_100_darius = 1120018556u;
        public static uint m030_110_darius = 855789453u;
        public static uint m030_120_darius = 3547135090u;
        public static uint m030_130_sumire = 1738245124u;
        public static uint m030_140_farah = 1692710550u;
        public static uint m030_150_guardsman = 2059109023u;
        public static uint m030_160_farah = 1002987888u;
        public static uint m030_165_darius = 3137411213u;
        public static uint m030_170_guardsman = 3333701385u;
        public static uint m030_180_farah = 772236482u;
        public static uint m030_190_guardsman = 1332344123u;
        public static uint m030_200_farah = 656464333u;
        public static uint m030_210_guardsman = 3037810004u;
        public static uint m030_220_darius = 980106867u;
        public static uint m030_230_farah = 917282892u;
        public static uint m030_240_darius = 3157681489u;
        public static uint m030_250_farah = 1147782830u;
        /// <summary>
        /// enemycaptain appears at 260 and 300 with different values. The trailing word never
        /// selects a value, and each field is independent.
        /// </summary>
        public static uint m030_260_enemycaptain = 1420495253u;
        public static uint m030_265_darius = 3843010328u;
        public static uint m030_270_yang = 3898038087u;
        public static uint m030_280_sumire = 2127545030u;
        public static uint m030_290_farah = 1968179786u;
        public static uint m030_300_enemycaptain = 3441897580u;
    }
}
