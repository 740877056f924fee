/*
 * Stores uint identifiers for the m090 dialog lines in public static fields of a static class,
 * each set once from a literal when the type initializes and open to reassignment later. Names
 * climb from 010 to 320 in tens, then from 420 to 540, skipping 530 between 520 and 540. The class
 * has no methods or lookup tables, so reading a field by its exact name is the only way to reach a
 * value.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_lines_m090
    {
        public static uint m090_010_kamea = 1164220817u;
        public static uint m090_020_darius = 2035101415u;
        public static uint m090_030_kamea = 3979255583u;
        public static uint m090_040_sumire = 3426984982u;
        public static uint m090_050_kamea = 2143272893u;
        public static uint m090_060_darius = 545594283u;
        public static uint m090_070_kamea = 2018737467u;
        public static uint m090_080_kamea = 2435790766u;
        public static uint m090_090_darius = 2627634912u;
        public static uint m090_100_com = 2959646935u;
        public static uint m090_110_sumire = 1867897432u;
        public static uint m090_120_sumire = 1173474795u;
        /// <summary>
        /// taurianpilot occurs once in this class. Like every trailing word, it is only part of the
        /// name and selects nothing at runtime in this code.
        /// </summary>
        public static uint m090_130_taurianpilot = 3757169653u;
        public static uint m090_140_sumire = 1931486701u;
        public static uint m090_150_sumire = 2070046068u;
        public static uint m090_160_darius = 2827000044u;
        public static uint m090_170_sumire = 174027558u;
        public static uint m090_180_darius = 108928870u;
        public static uint m090_190_darius = 3621908271u;
        public static uint m090_200_kamea = 1218718712u;
        public static uint m090_210_darius = 1072568794u;
        public static uint m090_220_kamea = 3502898858u;
        public static uint m090_230_victoria = 3498003821u;
        public static uint m090_240_darius = 666501583u;
        public static uint m090_250_kamea = 2127160103u;
        public static uint m090_260_sumire = 3388407330u;
        public static uint m090_270_kamea = 2448097081u;
        public static uint m090_280_victoria = 1051293346u;
        public static uint m090_290_kamea = 231020907u;
        public static uint m090_300_victoria = 2278913825u;
        public static uint m090_310_kamea = 1979865838u;
        public static uint m090_320_yang = 1732434455u;
        /// <summary>
        /// No fields are declared between 320 and 420. This second block begins here, and every
        /// name from 420 through 480 ends in victoria while holding a distinct value.
        /// </summary>
        public static uint m090_420_victoria = 4049472842u;
        public static uint m090_430_victoria = 3520389411u;
        public static uint m090_440_victoria = 1671732528u;
        public static uint m090_450_victoria = 4087714849u;
        public static uint m090_460_victoria = 1481700702u;
        public static uint m090_470_victoria = 217391271u;
        public static uint m090_480_victoria = 4004309252u;
        public static uint m090_490_kamea = 1318756093u;
        public static uint m090_500_kamea = 3271334275u;
        public static uint m090_510_kamea = 403947672u;
        public static uint m090_520_victoria = 2250297485u;
        /// <summary>
        /// The final field is numbered 540 and follows 520. Adding a 530 line means declaring a new
        /// field with its own literal, since no value here is computed from its neighbours.
        /// </summary>
        public static uint m090_540_kamea = 2545632327u;
    }
}
