/*
 * Holds two public static uint identifiers for the ac5 group, split by shot order.
 */
namespace BattleTech
{
    public static class AudioEventIds_ac5
    {
        public static uint ac5_1stand2ndshot = 2549964306u;

        public static uint ac5_3rdshot = 1842726030u;

    }

}
