/*
 * Holds numeric identifiers for a set of computer-voice dialog lines as public static uint fields
 * on a static class, one field per line name, each set from a literal. Other code reads a field by
 * name to get its number. Nothing in the class looks values up, validates them or maps them back
 * to names. The same names and values appear in AudioSwitchIds_dialog_mission_001_computer_vo,
 * which lacks only turret_offline.
 */
namespace BattleTech
{
    /// <summary>
    /// The fields are static but neither const nor readonly, so any code can reassign one at
    /// runtime and every later reader sees the new number. Because they are not constants, they
    /// also cannot serve as case labels in a switch.
    /// </summary>
    public static class AudioSwitchIds_dialog_lines_computer_ai
    {
        /// <summary>
        /// Each initializer is a standalone literal that refers to no other field. The textual
        /// order in which C# runs static initializers therefore has no effect, and fields can be
        /// reordered without changing any value.
        /// </summary>
        public static uint access_denied = 2743531287u;
        public static uint access_granted = 2084722039u;
        public static uint airstrike_confirmed = 1182319447u;
        public static uint airstrike_pressed = 1272805270u;
        public static uint artillery_confirmed = 3732680123u;
        public static uint artillery_pressed = 4275406818u;
        public static uint authenticate_command_id = 2490778208u;
        public static uint authenticate_generic = 2742533884u;
        public static uint base_confirmed = 1881295944u;
        public static uint commander_rockhouse = 3824690145u;
        public static uint mech_powerup_enemy = 2240764790u;
        public static uint mech_powerup_player = 3291701293u;
        public static uint mission_fail = 3578072492u;
        public static uint mission_load = 2059178292u;
        public static uint mission_start = 4125692788u;
        public static uint mission_success = 2711790929u;
        public static uint objective_all_units_destroyed = 1652513626u;
        public static uint objective_complete_no = 948352970u;
        public static uint objective_complete_yes = 3693689756u;
        public static uint objective_secondary_complete_no = 1889764833u;
        public static uint objective_timer = 3011119964u;
        public static uint retreat_confirmed = 2618371876u;
        public static uint satellite_pressed = 2225919291u;
        public static uint sorry_dave = 3600501541u;
        public static uint support_confirmed = 2317418272u;
        public static uint support_pressed = 2416736877u;
        public static uint transmission_incoming = 177110272u;
        /// <summary>
        /// turret_offline exists only in this class. The mission 001 class has no field by this
        /// name, so code that uses either class interchangeably cannot assume the same member set.
        /// </summary>
        public static uint turret_offline = 1027303279u;
        public static uint vehicle_confirmed = 2483663621u;
        public static uint vehicle_powerup_enemy = 1908407967u;
        public static uint warning_airstrike_inbound = 3238462894u;
        public static uint warning_airstrike_poosible = 2298231342u;
        public static uint warning_artillery_inbound = 831349446u;
        public static uint warning_artillery_possible = 3956080938u;
        public static uint warning_generic = 223463369u;
        public static uint warning_reinforcements_enemy = 1122282057u;
        public static uint welcome_commander = 427757916u;
        public static uint welcome_generic = 1300457717u;
    }
}
