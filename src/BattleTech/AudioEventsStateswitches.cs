/*
 * Holds numeric audio event identifiers as public static uint fields, grouped into two static
 * classes by the prefix of their names. Nothing here runs: a caller reads a field and passes the
 * number wherever an event ID is expected. The fields are neither const nor readonly, so any code
 * can overwrite one at runtime and every later reader then sees the new value. For the same reason
 * they cannot be used as case labels in a switch statement.
 */
namespace BattleTech
{
    /// <summary>
    /// Play and stop entries pair up by name, but each pair holds two unrelated numbers. Stopping
    /// therefore needs the matching stop field, because nothing can be derived from the play field.
    /// </summary>
    public static class AudioEventIds_vo
    {
        public static uint vo_play_argo_ambient = 1697983434u;
        public static uint vo_play_argo_group = 2419063319u;
        public static uint vo_play_argo_simgame = 1791954385u;
        public static uint vo_play_computer_ai = 3491070856u;
        public static uint vo_play_missions = 3519092509u;
        public static uint vo_play_pilot_player_character = 2045319018u;
        public static uint vo_play_pilots = 3651348061u;
        public static uint vo_play_procedural_mission = 1810496138u;
        public static uint vo_play_restoration_mission = 662635667u;
        /// <summary>
        /// The static start and stop entries form their own pairs, with IDs separate from the play
        /// and stop entries around them.
        /// </summary>
        public static uint vo_static_start_mission = 650213631u;
        public static uint vo_static_start_pilot = 780605847u;
        public static uint vo_static_stop_mission = 498061635u;
        public static uint vo_static_stop_pilot = 236982011u;
        public static uint vo_stop_argo_ambient = 2960428520u;
        public static uint vo_stop_argo_group = 1872226985u;
        public static uint vo_stop_argo_simgame = 2543473511u;
        public static uint vo_stop_missions = 1531591975u;
        public static uint vo_stop_pilots = 1280583203u;
        public static uint vo_stop_procedural_mission = 4139172876u;
        public static uint vo_stop_restoration_mission = 2757205817u;
    }

    /// <summary>
    /// Unlike the voice class, this group has no stop entries, and each name maps to a single ID.
    /// </summary>
    public static class AudioEventIds_whoosh
    {
        public static uint whoosh_argo_large = 2571020097u;
        public static uint whoosh_argo_medium = 1086353609u;
        public static uint whoosh_argo_short = 1302843434u;
        public static uint whoosh_leopard_large = 1370841601u;
        public static uint whoosh_leopard_medium = 1713558921u;
        public static uint whoosh_leopard_small = 3573500489u;
        public static uint whoosh_long_hi = 2556949102u;
        public static uint whoosh_long_lo = 2489838548u;
        public static uint whoosh_long_mix = 1301660715u;
        public static uint whoosh_medium_hi = 4184872571u;
        public static uint whoosh_medium_lo = 4117761961u;
        public static uint whoosh_medium_mix = 577441512u;
        public static uint whoosh_short_hi = 418135726u;
        public static uint whoosh_short_lo = 351025172u;
        public static uint whoosh_short_mix = 3722038635u;
    }
}
