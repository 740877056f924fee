/*
 * Holds one uint identifier per mission prefix, m005 through m100, as public static fields. m060
 * (1642781308) and m065 (1642781305) differ by only 3, so they must be compared by exact value,
 * never by range.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_missions
    {
        public static uint m005 = 1609226003u;
        public static uint m010 = 1626003593u;
        public static uint m020 = 1575670832u;
        public static uint m030 = 1592448419u;
        public static uint m040 = 1676336450u;
        public static uint m050 = 1693114165u;
        public static uint m060 = 1642781308u;
        public static uint m065 = 1642781305u;
        public static uint m070 = 1659558895u;
        public static uint m080 = 1743446926u;
        public static uint m090 = 1760224609u;
        public static uint m100 = 3857574047u;
    }
}
