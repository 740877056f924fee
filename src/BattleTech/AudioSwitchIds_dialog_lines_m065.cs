/*
 * Holds uint identifiers for the m065 dialog lines as mutable public static fields, one literal
 * each, under a static class that cannot be instantiated. Names ascend from 010 to 220, then from
 * 310 to 410, all in tens.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_lines_m065
    {
        public static uint m065_010_samuel = 3864876995u;
        public static uint m065_020_kamea = 2297819612u;
        public static uint m065_030_samuel = 1359008621u;
        public static uint m065_040_sumire = 99561182u;
        /// <summary>
        /// com recurs at 050 and 130 with different values, so a caller choosing a line must name
        /// the exact field.
        /// </summary>
        public static uint m065_050_com = 1625629001u;
        public static uint m065_060_kamea = 1045299272u;
        public static uint m065_070_yang = 1518762811u;
        public static uint m065_080_kamea = 3500608022u;
        public static uint m065_090_farah = 1931541750u;
        public static uint m065_100_sldfcom = 2832471690u;
        public static uint m065_110_yang = 3964991238u;
        public static uint m065_120_yang = 1662051401u;
        public static uint m065_130_com = 2485644486u;
        public static uint m065_140_kamea = 242371331u;
        public static uint m065_150_darius = 1200582931u;
        public static uint m065_160_kamea = 1238546053u;
        public static uint m065_170_farah = 3598752365u;
        public static uint m065_180_yang = 2379783679u;
        public static uint m065_190_sumire = 191681304u;
        public static uint m065_200_kamea = 2652797424u;
        public static uint m065_210_yang = 927763219u;
        public static uint m065_220_darius = 380912141u;
        public static uint m065_310_yang = 1762800880u;
        public static uint m065_320_kamea = 2004415439u;
        public static uint m065_330_yang = 793992094u;
        /// <summary>
        /// ostergaard appears at 340 through 370 and again at 410, each with its own value. Four
        /// consecutive fields that share a trailing word still hold unrelated numbers.
        /// </summary>
        public static uint m065_340_ostergaard = 3219381672u;
        public static uint m065_350_ostergaard = 2459088845u;
        public static uint m065_360_ostergaard = 222237866u;
        public static uint m065_370_ostergaard = 3431885127u;
        public static uint m065_380_yang = 2937437289u;
        public static uint m065_390_yang = 4247540088u;
        public static uint m065_400_kamea = 1527724050u;
        public static uint m065_410_ostergaard = 1611776680u;
    }
}
