/*
 * Defines uint identifiers for the m040 dialog lines as public static fields on a static class,
 * one literal per field, read directly by name elsewhere. Names ascend from 010 to 240 in
 * declaration order, with 044 and 047 placed between 040 and 050.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_lines_m040
    {
        /// <summary>
        /// Some values are small, such as 63990437 here and 11090873 at 190, but every field is a
        /// full unsigned 32-bit number. Code that stores them must use uint or a wider type rather
        /// than int, which cannot hold values above 2147483647 such as 2883177743 at 030.
        /// </summary>
        public static uint m040_010_darius = 63990437u;
        public static uint m040_020_darius = 36394218u;
        public static uint m040_030_prisoncom = 2883177743u;
        public static uint m040_040_darius = 276085728u;
        public static uint m040_044_alexander = 469716008u;
        public static uint m040_047_kamea = 1306213986u;
        public static uint m040_050_darius = 478108001u;
        public static uint m040_060_sumire = 3544953433u;
        public static uint m040_070_prisoncom = 3427928499u;
        public static uint m040_080_warden = 2871616085u;
        public static uint m040_090_darius = 3279441325u;
        public static uint m040_100_darius = 2654386631u;
        public static uint m040_110_sumire = 1081708657u;
        public static uint m040_120_darius = 995177417u;
        public static uint m040_130_darius = 1438765768u;
        public static uint m040_140_darius = 407121163u;
        public static uint m040_150_darius = 331180274u;
        public static uint m040_160_darius = 1934801933u;
        public static uint m040_170_darius = 2199031036u;
        public static uint m040_180_darius = 365764735u;
        public static uint m040_190_sumire = 11090873u;
        public static uint m040_200_darius = 3394320802u;
        public static uint m040_210_com = 4234589708u;
        public static uint m040_215_kamea = 3746497245u;
        public static uint m040_220_alexander = 3861720328u;
        public static uint m040_230_kamea = 973973618u;
        public static uint m040_240_alexander = 951844414u;
    }
}
