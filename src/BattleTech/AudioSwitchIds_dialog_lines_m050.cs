/*
 * Keeps uint identifiers for the m050 dialog lines in public static fields of a static class,
 * initialized from literals when the type is first used. Names go from 010 to 220 in tens, then
 * jump to 310 and continue in tens to 440. Declaration order follows that numbering.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_lines_m050
    {
        public static uint m050_010_darius = 1640971908u;
        public static uint m050_020_darius = 3050848083u;
        /// <summary>
        /// 4243601210 exceeds int's maximum of 2147483647. Casting it to int yields a negative
        /// number in unchecked code and throws OverflowException in a checked context, so keep
        /// these values as uint.
        /// </summary>
        public static uint m050_030_darius = 4243601210u;
        public static uint m050_040_darius = 3791186993u;
        public static uint m050_050_alexander = 3908025292u;
        public static uint m050_060_com = 1380075192u;
        public static uint m050_070_sumire = 1142570985u;
        public static uint m050_080_darius = 1711778557u;
        public static uint m050_090_com = 671347361u;
        public static uint m050_100_victoria = 3454702595u;
        public static uint m050_110_victoria = 3231401002u;
        public static uint m050_120_darius = 2777312020u;
        public static uint m050_130_victoria = 3345142492u;
        public static uint m050_140_victoria = 1934012167u;
        public static uint m050_150_victoria = 1648900414u;
        public static uint m050_160_victoria = 2474689153u;
        public static uint m050_170_darius = 4144587265u;
        public static uint m050_180_com = 3175127635u;
        public static uint m050_190_victoria = 3816279378u;
        public static uint m050_200_victoria = 3437162702u;
        public static uint m050_210_victoria = 2975412887u;
        public static uint m050_220_victoria = 4260154400u;
        /// <summary>
        /// The jump from 220 to 310 exists only in the names. No code here iterates over the
        /// fields, so nothing depends on the gap.
        /// </summary>
        public static uint m050_310_kamea = 1635839714u;
        public static uint m050_320_sumire = 2260837533u;
        public static uint m050_330_alexander = 2776645229u;
        public static uint m050_340_kamea = 2719789649u;
        public static uint m050_350_kamea = 1808294422u;
        public static uint m050_360_kamea = 773822943u;
        public static uint m050_370_victoria = 1740140262u;
        public static uint m050_380_victoria = 2017646845u;
        public static uint m050_390_victoria = 1866895228u;
        public static uint m050_400_victoria = 1211174056u;
        public static uint m050_410_victoria = 2954208473u;
        public static uint m050_420_victoria = 506222262u;
        public static uint m050_430_victoria = 2218397183u;
        public static uint m050_440_kamea = 1356014194u;
    }
}
