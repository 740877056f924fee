/*
 * Supplies the uint identifiers for dialog lines whose names start with m005, as mutable public
 * static fields on a static class. Each name joins that prefix, a three-digit number and a
 * trailing word, and AudioSwitchIds_dialog_missions has a field named m005 for the same prefix.
 * The numbers in the names rise in declaration order but leave gaps: 010 to 140 in steps of ten,
 * then 142 to 148 in steps of two. No value is derived from another.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_lines_m005
    {
        /// <summary>
        /// Every value comes only from its own literal, so declarations can move within the class
        /// without changing what any caller reads.
        /// </summary>
        public static uint m005_010_mechtech = 2634133467u;
        public static uint m005_020_raju = 1886178099u;
        public static uint m005_030_kamea = 3310006249u;
        public static uint m005_040_raju = 2849176917u;
        public static uint m005_050_victoria = 3693896515u;
        public static uint m005_060_raju = 3370556207u;
        public static uint m005_070_raju = 334203822u;
        public static uint m005_080_victoria = 3047057286u;
        public static uint m005_090_kamea = 1936941311u;
        public static uint m005_100_victoria = 3637574165u;
        public static uint m005_110_raju = 3695608327u;
        public static uint m005_120_raju = 368047020u;
        public static uint m005_130_victoria = 2230186850u;
        public static uint m005_140_raju = 944682458u;
        /// <summary>
        /// The two-step names from 142 to 148 sit between 140 and 150. A new line in that range
        /// needs a fresh name and its own literal, since the number exists only in the name.
        /// </summary>
        public static uint m005_142_raju = 431944360u;
        public static uint m005_144_raju = 829679038u;
        public static uint m005_146_raju = 2711531724u;
        public static uint m005_148_raju = 15439922u;
        public static uint m005_150_raju = 3456840843u;
        public static uint m005_160_com = 3208472119u;
        public static uint m005_165_raju = 1633411847u;
        public static uint m005_170_raju = 977747265u;
        public static uint m005_175_kamea = 3931960041u;
        public static uint m005_180_mechtech = 4261519513u;
        public static uint m005_185_raju = 1064949397u;
        public static uint m005_190_kamea = 210163818u;
        public static uint m005_195_kamea = 2500964327u;
        public static uint m005_200_raju = 670747919u;
        public static uint m005_210_raju = 1887889294u;
        public static uint m005_220_raju = 1923782965u;
        public static uint m005_230_raju = 3890287284u;
        public static uint m005_240_raju = 3386468243u;
        public static uint m005_250_kamea = 3204827593u;
        public static uint m005_260_alexander = 2926524577u;
        public static uint m005_270_kamea = 3898030263u;
        public static uint m005_280_alexander = 1148841547u;
        public static uint m005_290_victoria = 3712413925u;
        public static uint m005_300_kamea = 1011246467u;
        public static uint m005_310_victoria = 2365583002u;
    }
}
