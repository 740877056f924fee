/*
 * Keeps a fixed table of named unsigned 32-bit numbers as public static fields of one static
 * class, with no methods or logic; callers read a field by its name to get its number.
 */
namespace BattleTech
{
    /// <summary>
    /// Being static, the class cannot be instantiated, and with no static constructor the field
    /// initializers set every value once, before the first field is read.
    /// </summary>
    public static class AudioSwitchIds_dialog_lines_pilots
    {
        /// <summary>
        /// The fields are neither const nor readonly, so any code can assign a new value, and every
        /// later reader in the process then sees that new value.
        /// </summary>
        public static uint acquired_object = 4173897405U;

        public static uint acquired_vip = 952598033U;

        public static uint airstrike_them = 2756148482U;

        public static uint airstrike_us = 2312768472U;

        public static uint ammo_gone_ac10 = 3783809965U;

        public static uint ammo_gone_ac2 = 445721612U;

        public static uint ammo_gone_ac20 = 3733477076U;

        public static uint ammo_gone_ac5 = 445721611U;

        public static uint ammo_gone_flamer = 1717167279U;

        /// <summary>
        /// The generic entry is a separate value next to the weapon-specific ammo entries, and
        /// nothing here maps one to another, so choosing between them is left to callers.
        /// </summary>
        public static uint ammo_gone_generic = 2867339369U;

        public static uint ammo_gone_guass = 1534010681U;

        public static uint ammo_gone_lrm = 699210293U;

        public static uint ammo_gone_mg = 2104382634U;

        public static uint ammo_gone_multiple = 2953857034U;

        public static uint ammo_gone_srm = 459645278U;

        public static uint artillery_them = 2456667750U;

        public static uint artillery_us = 3483240716U;

        public static uint building_destroyed = 1446964965U;

        /// <summary>
        /// The plain chatter field and its suffixed variants hold separate literals, and no field
        /// is derived from another, so editing one leaves all the rest unchanged.
        /// </summary>
        public static uint chatter = 4137284108U;

        public static uint chatter_arid = 2698159017U;

        public static uint chatter_frozen = 3144890197U;

        public static uint chatter_jungle = 2164555784U;

        public static uint chatter_martian = 4148328653U;

        public static uint chatter_urban = 854632437U;

        public static uint chatter_verdant = 3617807621U;

        public static uint chosen = 2933584935U;

        public static uint done = 1861070025U;

        public static uint drone_deployed = 2674978162U;

        public static uint enemy_critical = 2828198257U;

        public static uint enemy_kill = 2392133518U;

        public static uint enemy_presence_first = 3264164726U;

        public static uint enemy_presence_more = 2149684119U;

        public static uint enemy_vehicle_kill = 3172705093U;

        public static uint friendly_destroyed = 3819376744U;

        public static uint friendly_killed = 2279066444U;

        /// <summary>
        /// 4294388576 is above int.MaxValue (2147483647), so the uint type and U suffix are needed;
        /// forced into an int by an unchecked cast it would come out negative.
        /// </summary>
        public static uint generic = 4294388576U;

        public static uint hit_barely = 1437804930U;

        public static uint hit_critical = 1200646688U;

        public static uint hit_hard = 4157630780U;

        public static uint hit_internal = 1684243992U;

        public static uint jump = 3833651337U;

        public static uint mech_down = 325673921U;

        /// <summary>
        /// 21795281 would also fit in an int, but the U suffix still makes the literal a uint that
        /// matches the field type.
        /// </summary>
        public static uint mech_limping = 21795281U;

        public static uint mech_powerup = 2813211751U;

        public static uint mech_up = 3576922118U;

        public static uint move = 3011204530U;

        public static uint overheat_shutdown = 2289662330U;

        public static uint overheat_warning = 1345217288U;

        public static uint pilot_death = 270460730U;

        public static uint pilot_demoralized = 3057684972U;

        public static uint pilot_ejecting = 380712057U;

        public static uint pilot_hit = 1044648779U;

        public static uint pilot_hurt = 1247539743U;

        public static uint pilot_inspired = 12902942U;

        public static uint pilot_wakes = 1639750255U;

        public static uint pvp_start = 237896536U;

        public static uint reserve = 2898623811U;

        public static uint retreat = 3967984634U;

        public static uint sensor_lock_onthem = 3104809599U;

        public static uint sensor_lock_onus = 2459734485U;

        public static uint sprint = 1296465089U;

        public static uint support_used = 622732274U;

        public static uint target_alpha = 3442088259U;

        public static uint target_dfa = 431851500U;

        public static uint target_fire = 2838543953U;

        public static uint target_melee = 3159845971U;

        public static uint target_missed = 825288102U;

        public static uint target_multi = 3760817824U;

        public static uint target_rear = 1041769823U;

        public static uint target_structure = 1330157188U;

        public static uint turret_destroyed = 1365099983U;

        public static uint warning_flank = 1958171100U;

        public static uint weapon_lost = 1762685906U;

        /// <summary>
        /// The all-weapons entry is a field of its own, with its own literal, and is not built from
        /// weapon_lost.
        /// </summary>
        public static uint weapon_lost_all = 3283473658U;
    }
}
