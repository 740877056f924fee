/*
 * Defines uint identifiers for the m070 dialog lines as public static fields of a static class.
 * Each is fixed by a literal at type initialization but can be reassigned afterwards, because none
 * is const or readonly. Names run from 010 to 210 and from 310 to 430, in tens and in declaration
 * order.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_lines_m070
    {
        public static uint m070_010_darius = 416382106u;
        public static uint m070_020_yang = 2925598732u;
        public static uint m070_030_sumire = 145138255u;
        public static uint m070_040_darius = 1332921743u;
        public static uint m070_050_darius = 3603378886u;
        /// <summary>
        /// 4149570662 here and 4168691956 at 140 lie above int.MaxValue (2147483647). Passing
        /// either to an int parameter needs an explicit cast, which wraps in unchecked code and
        /// throws in checked code.
        /// </summary>
        public static uint m070_060_com = 4149570662u;
        public static uint m070_070_sumire = 3442549651u;
        public static uint m070_080_yang = 599076162u;
        public static uint m070_090_darius = 1274316098u;
        public static uint m070_100_darius = 1806392800u;
        public static uint m070_110_sumire = 2361804594u;
        public static uint m070_120_darius = 2309250582u;
        public static uint m070_130_sumire = 2737769072u;
        public static uint m070_140_darius = 4168691956u;
        public static uint m070_150_darius = 1594297509u;
        public static uint m070_160_sumire = 2926734981u;
        public static uint m070_170_darius = 601343683u;
        public static uint m070_180_sumire = 3140398235u;
        public static uint m070_190_darius = 3568345321u;
        public static uint m070_200_darius = 3267469737u;
        public static uint m070_210_darius = 2985219624u;
        /// <summary>
        /// The block starting at 310 follows directly after 210 in the source. The gap between them
        /// has no effect on any value.
        /// </summary>
        public static uint m070_310_darius = 268203063u;
        public static uint m070_320_kamea = 3238058657u;
        public static uint m070_330_victoria = 2728706216u;
        public static uint m070_340_victoria = 2433742203u;
        public static uint m070_350_victoria = 456957250u;
        public static uint m070_360_alexander = 1584702216u;
        public static uint m070_370_victoria = 3275480468u;
        public static uint m070_380_kamea = 3702057415u;
        public static uint m070_390_com = 1297861496u;
        public static uint m070_400_kamea = 2811808956u;
        public static uint m070_410_darius = 1912879030u;
        public static uint m070_420_kamea = 3646390734u;
        public static uint m070_430_darius = 1834478464u;
    }
}
