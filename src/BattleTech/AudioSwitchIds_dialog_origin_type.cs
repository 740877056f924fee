/*
 * Provides a uint identifier for each of eight origin names as public static fields on a static
 * class. As in the other classes here, the fields are mutable and not const.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_origin_type
    {
        public static uint broadcast = 649003210u;
        public static uint computer = 2376682602u;
        public static uint dropship = 132903764u;
        public static uint miningcom = 2012726036u;
        public static uint pilot = 1842327993u;
        public static uint pirate_prison = 2191597588u;
        public static uint prisoncom = 2381806263u;
        public static uint sldfcom = 473936141u;
    }
}
