/*
 * Static id tables for the audio engine. Each class is one list, named by its kind (event, switch
 * or trigger) and, after the underscore, the list name; each public static uint holds the id of
 * the entry spelt by its field name. Nothing here runs: every value is a precomputed 32-bit hash.
 * Adding or renaming a member therefore means computing the hash of its new lower-cased name,
 * because a value that does not match gives a different id from the one the name implies. Declared
 * inside the BattleTech namespace, the classes are reachable from the rest of that namespace
 * without a using directive.
 */
namespace BattleTech
{
    // Ids for the event, switch and trigger lists that had no *Ids class (WwiseManager looks them up by
    // member name). Each id is the audio engine's 32-bit FNV-1 hash of the lower-cased name, the
    // rule that every existing *Ids class follows.
    public static class AudioEventIds_MU
    {
        /// <summary>
        /// To recompute an id, start from the 32-bit FNV offset basis 2166136261. For each byte of
        /// the lower-cased name, multiply by the FNV prime 16777619 modulo 2^32, then XOR in the
        /// byte.
        /// </summary>
        public static uint MU_Play_GameplayMusic = 441149344u;
        /// <summary>
        /// The u suffix types every literal as uint. Values above int.MaxValue, such as 4039172695,
        /// need an unsigned type because the hash spans the full 32 bits.
        /// </summary>
        public static uint MU_Play_MenuMusic = 4039172695u;
        public static uint MU_Stop_AllAudioExceptMusic = 1917352548u;
        public static uint MU_Stop_GameplayMusic = 3160555914u;
    }

    public static class AudioEventIds_activeProbe
    {
        public static uint activeProbe_play = 320379408u;
        public static uint activeProbe_priming_off = 2099832552u;
        public static uint activeProbe_priming_on = 2307477490u;
        public static uint activeProbe_stop = 2963931826u;
    }

    /// <summary>
    /// The tag and narc pairs differ in the middle of their names, so every later multiply spreads
    /// that difference and their ids look unrelated.
    /// </summary>
    public static class AudioEventIds_beacon
    {
        public static uint beacon_blinking_narc_start = 4232623710u;
        public static uint beacon_blinking_narc_stop = 3389095166u;
        public static uint beacon_blinking_tag_start = 1148759830u;
        public static uint beacon_blinking_tag_stop = 2740987926u;
    }

    /// <summary>
    /// Members are listed in ordinal order of their names, but the order has no bearing on lookup
    /// by name. C# rejects two fields with one name in the same class, so no entry can appear twice
    /// in a list.
    /// </summary>
    public static class AudioEventIds_breakable
    {
        public static uint breakable_building_damage = 1713355867u;
        public static uint breakable_concrete = 2984704776u;
        public static uint breakable_concrete_barrier = 3511346272u;
        public static uint breakable_concrete_large = 495359612u;
        public static uint breakable_concrete_medium = 2611577842u;
        public static uint breakable_concrete_small = 2888588100u;
        public static uint breakable_dumpster = 1423471327u;
        public static uint breakable_fence = 3548602884u;
        public static uint breakable_fence_large = 2368537064u;
        public static uint breakable_fence_medium = 4169498886u;
        public static uint breakable_fence_small = 749351936u;
        public static uint breakable_glass = 387806267u;
        public static uint breakable_lightpole = 2386213473u;
        public static uint breakable_metal = 3490160970u;
        public static uint breakable_metal_large = 1400066202u;
        public static uint breakable_metal_medium = 2988863460u;
        public static uint breakable_metal_small = 974947462u;
        public static uint breakable_radio_tower = 1182306552u;
        public static uint breakable_vehicle = 1201005715u;
        public static uint breakable_vehicle_fiery = 2542997389u;
    }

    public static class AudioEventIds_coil
    {
        public static uint coil_large_shoot = 359697248u;
        public static uint coil_medium_shoot = 3975738054u;
        public static uint coil_small_shoot = 222493144u;
    }

    public static class AudioEventIds_collapse
    {
        public static uint collapse_large = 3593681920u;
        public static uint collapse_large_fiery = 1217697990u;
        public static uint collapse_large_fiery_tall = 2836885728u;
        public static uint collapse_medium = 510637070u;
        public static uint collapse_medium_fiery = 1049034760u;
        public static uint collapse_short = 740736451u;
        public static uint collapse_short_fiery = 1962510813u;
        public static uint collapse_tiny = 3377052157u;
        public static uint collapse_tiny_fiery = 1350155819u;
    }

    public static class AudioEventIds_crab
    {
        public static uint crab_close_impact = 1474530971u;
        public static uint crab_close_move = 2887032870u;
        public static uint crab_opentoattack = 3798826581u;
        public static uint crab_opentoready = 1934134290u;
    }

    public static class AudioEventIds_ecm
    {
        public static uint ecm_enter = 855028813u;
        public static uint ecm_exit = 1702294241u;
    }

    public static class AudioEventIds_explosion
    {
        public static uint explosion_coolant = 1442258229u;
        public static uint explosion_electrical = 2710565687u;
        public static uint explosion_inferno_missile = 3808899411u;
        public static uint explosion_large = 2588735442u;
        public static uint explosion_medium = 4165830412u;
        public static uint explosion_narc_missile = 245757554u;
        public static uint explosion_propane_tank = 3916379071u;
        public static uint explosion_small = 604083038u;
    }

    public static class AudioEventIds_hatchet
    {
        public static uint hatchet_latch = 3971533133u;
        public static uint hatchet_move = 1016923602u;
        public static uint hatchet_slide = 4111452128u;
        public static uint hatchet_sparks = 728688223u;
    }

    public static class AudioEventIds_impact
    {
        public static uint impact_mortar = 619828101u;
        public static uint impact_thumper = 3848238357u;
        public static uint impact_weapon = 1378694922u;
    }

    public static class AudioEventIds_incoming
    {
        public static uint incoming_mortar_thumper = 663702437u;
    }

    public static class AudioEventIds_laser
    {
        public static uint laser_beam_stop_large = 3209843651u;
        public static uint laser_beam_stop_medium = 2599849911u;
        public static uint laser_beam_stop_small = 3831089487u;
        public static uint laser_large = 4048453998u;
        public static uint laser_medium = 136592768u;
        public static uint laser_small = 3760557578u;
        public static uint laser_tag = 1757934087u;
    }

    public static class AudioEventIds_lbx
    {
        public static uint lbx_ac10_shoot = 4029678303u;
        public static uint lbx_ac2_shoot = 2030994670u;
        public static uint lbx_ac20_shoot = 160889690u;
        public static uint lbx_ac5_shoot = 1621301849u;
    }

    public static class AudioEventIds_mech
    {
        public static uint mech_bodyfall = 3638155978u;
        public static uint mech_bodyfall_heavy = 593568874u;
        public static uint mech_bodyfall_light = 2434904079u;
        public static uint mech_bodyfall_medium = 4235120740u;
        public static uint mech_cockpit_explosion = 1589129056u;
        public static uint mech_coolant_vent = 1007289689u;
        public static uint mech_damage_burning_electrical_start = 28447346u;
        public static uint mech_damage_burning_electrical_stop = 2604832682u;
        public static uint mech_damage_burning_sparks_start = 3786872438u;
        public static uint mech_damage_burning_sparks_stop = 350931958u;
        public static uint mech_damage_bursts_sparks = 4201573853u;
        /// <summary>
        /// Names that differ only in their last character get ids that differ only in the low byte,
        /// because FNV-1 XORs in the last byte after the final multiply. Here 3290458103 ends in
        /// byte 0xF7 and 3290458100 in 0xF4; 0xF7 XOR 0xF4 is 0x03, the same as 'a' (0x61) XOR 'b'
        /// (0x62). 3290458101 ends in 0xF5, which gives 0x02 against 0xF7, matching 'a' XOR 'c'
        /// (0x63).
        /// </summary>
        public static uint mech_destruction_a = 3290458103u;
        public static uint mech_destruction_b = 3290458100u;
        public static uint mech_destruction_c = 3290458101u;
        public static uint mech_engine_damaged_badly = 1285733082u;
        public static uint mech_engine_damaged_mildly = 3177945601u;
        public static uint mech_engine_powerdown = 3882980581u;
        public static uint mech_engine_powerdown_death = 3583119990u;
        public static uint mech_engine_powerup = 2497018962u;
        public static uint mech_engine_start = 2535540750u;
        public static uint mech_engine_stop = 3401536366u;
        public static uint mech_fire_large = 792342065u;
        public static uint mech_fire_medium = 3793694553u;
        public static uint mech_fire_small = 855540089u;
        public static uint mech_fire_small_internal = 3769906135u;
        public static uint mech_fire_stop = 1514463188u;
        public static uint mech_footstep = 2435876175u;
        public static uint mech_footstep_idle = 4099323152u;
        /// <summary>
        /// The same check works for the numbered impacts: their low bytes run 0x16, 0x15, 0x14 and
        /// 0x13, and 0x16 XOR 0x13 is 0x05, which is '1' (0x31) XOR '4' (0x34).
        /// </summary>
        public static uint mech_impact01 = 1474674966u;
        public static uint mech_impact02 = 1474674965u;
        public static uint mech_impact03 = 1474674964u;
        public static uint mech_impact04 = 1474674963u;
        public static uint mech_jumpjets_heavy_start = 3438577016u;
        public static uint mech_jumpjets_heavy_stop = 2763246980u;
        public static uint mech_jumpjets_light_start = 2671627645u;
        public static uint mech_jumpjets_light_stop = 2640150271u;
        public static uint mech_jumpland = 740494746u;
        public static uint mech_metal_squeal = 940202708u;
        /// <summary>
        /// The three ids end in bytes 0x36, 0x35 and 0x34, which differ from each other exactly as
        /// a, b and c do.
        /// </summary>
        public static uint mech_part_break_a = 2526891318u;
        public static uint mech_part_break_b = 2526891317u;
        public static uint mech_part_break_c = 2526891316u;
        public static uint mech_surface_strike = 1794745359u;
        public static uint mech_water_enter = 1431069237u;
        public static uint mech_water_exit = 1987229737u;
    }

    public static class AudioEventIds_mortar
    {
        public static uint mortar_shoot = 3127256614u;
    }

    /// <summary>
    /// Several play_ names have a stop_ namesake in AudioEventIds_stop. The two names differ from
    /// their first byte on, so their ids are unrelated, and each is computed from its own full
    /// name.
    /// </summary>
    public static class AudioEventIds_play
    {
        public static uint play_distant_battle_m010 = 2813920021u;
        public static uint play_fan = 2757069037u;
        public static uint play_generator = 3104499145u;
        public static uint play_laser_mining_machine = 2853477536u;
        public static uint play_mission060_klaxon = 3159316920u;
        public static uint play_orbital_gun = 3135092258u;
        public static uint play_rubble_electrical = 2848102585u;
        public static uint play_spores = 1377559064u;
        public static uint play_urban_fan = 1898457080u;
        public static uint play_urban_fountain_large = 4127992541u;
        public static uint play_urban_fountain_medium = 1401121053u;
        public static uint play_urban_fountain_small = 3779719925u;
        public static uint play_urban_generator_coolant = 2852242899u;
        public static uint play_urban_generator_electrical = 2895017949u;
        public static uint play_urban_holograms = 2004687783u;
        public static uint play_water_skirt_vent = 3553859511u;
        public static uint play_waterfall_short_narrow = 1601871927u;
        public static uint play_waterfall_short_wide = 3075392599u;
        public static uint play_waterfall_tall_narrow = 3485580056u;
        public static uint play_waterfall_tall_wide = 2941377040u;
    }

    public static class AudioEventIds_ppc
    {
        public static uint ppc_shoot = 1071375452u;
        public static uint ppc_snub_shoot = 3222355533u;
    }

    public static class AudioEventIds_stop
    {
        public static uint stop_distant_battle_m010 = 319214499u;
        public static uint stop_fan = 503719263u;
        public static uint stop_generator = 3985384471u;
        public static uint stop_laser_mining_machine = 1898163914u;
        public static uint stop_rubble_electrical = 1587172455u;
        public static uint stop_urban_fan = 4021683170u;
        public static uint stop_urban_fountain_large = 1393668887u;
        public static uint stop_urban_fountain_medium = 2533969139u;
        public static uint stop_urban_fountain_small = 4141285539u;
        public static uint stop_urban_generator_coolant = 3265439909u;
        public static uint stop_urban_generator_electrical = 1245777447u;
        public static uint stop_urban_holograms = 2263294485u;
        public static uint stop_water_skirt_vent = 2942943201u;
    }

    public static class AudioEventIds_thumper
    {
        public static uint thumper_shoot = 2366594356u;
    }

    /// <summary>
    /// Both members are capitalised in code but hashed as other and skirmish.
    /// </summary>
    public static class AudioSwitchIds_Skirmish
    {
        public static uint Other = 2376466361u;
        public static uint Skirmish = 2956551389u;
    }

    public static class AudioSwitchIds_dialog_radio_yesno
    {
        public static uint radio_no = 3547511324u;
        public static uint radio_yes = 3553635542u;
    }

    /// <summary>
    /// One entry per dialogue line. The digit blocks sit in the middle of each name, so
    /// neighbouring lines get unrelated ids even though their names differ by a single digit.
    /// </summary>
    public static class AudioSwitchIds_dialog_restoration_mission
    {
        public static uint rm010_110_kamea = 4019496404u;
        public static uint rm010_120_kamea = 2405959297u;
        public static uint rm010_130_kamea = 1753586182u;
        public static uint rm010_140_kamea = 2377171051u;
        public static uint rm010_150_kamea = 3088302976u;
        public static uint rm010_160_andris = 103636773u;
        public static uint rm020_110_kamea = 548596113u;
        public static uint rm020_120_kamea = 1129942372u;
        public static uint rm020_130_kamea = 3363630879u;
        public static uint rm030_110_kamea = 1617005914u;
        public static uint rm030_120_kamea = 1190133459u;
        public static uint rm030_130_kamea = 2367619688u;
        public static uint rm030_140_kamea = 184462825u;
        public static uint rm030_150_enemy_pilot01 = 314743995u;
        public static uint rm030_160_enemy_pilot02 = 2262320573u;
        public static uint rm030_170_enemy_pilot03 = 4018920715u;
        public static uint rm030_180_kamea = 272928541u;
        public static uint rm030_190_kamea = 292756098u;
        public static uint rm040_110_kamea = 3837151927u;
        public static uint rm040_120_kamea = 1672245230u;
        public static uint rm040_130_kamea = 3143949257u;
        public static uint rm050_110_kamea = 3318153888u;
        public static uint rm050_120_enemy_base_commander01 = 2747009132u;
        public static uint rm050_130_kamea = 2802534258u;
        public static uint rm050_140_kamea = 1234064559u;
        public static uint rm050_150_kamea = 4290924020u;
        public static uint rm050_160_kamea = 3101844385u;
        public static uint rm050_170_kamea = 2704594342u;
        public static uint rm050_180_kamea = 4291545091u;
        public static uint rm060_110_kamea = 2409988925u;
        public static uint rm060_120_enemy_mechcommander01 = 2176066976u;
        public static uint rm060_130_enemy_mechcommander01 = 569561475u;
        public static uint rm060_140_enemy_mechcommander01 = 2324312694u;
        public static uint rm060_150_kamea = 1430936849u;
        public static uint rm070_110_kamea = 1071032614u;
        public static uint rm070_120_kamea = 3895470127u;
        public static uint rm070_130_enemy_forward_observer01 = 2930218367u;
        public static uint rm070_140_enemy_forward_observer01 = 1066449740u;
        public static uint rm070_150_kamea = 1168972530u;
        public static uint rm070_160_dropship_pilot01 = 2873445215u;
        public static uint rm070_170_kamea = 1684592160u;
        public static uint rm070_180_kamea = 3210939737u;
        public static uint rm070_190_kamea = 2426363582u;
        public static uint rm070_200_kamea = 1876614734u;
        public static uint rm070_210_kamea = 3666088745u;
    }

    /// <summary>
    /// Each yes/no list has its own differently named yes and no entries, so the same word in two
    /// lists never has to share an id.
    /// </summary>
    public static class AudioSwitchIds_mech_engine_damaged_badly_yesno
    {
        public static uint damaged_badly_no = 2225757967u;
        public static uint damaged_badly_yes = 4251824803u;
    }

    public static class AudioSwitchIds_mech_engine_damaged_mildly_yesno
    {
        public static uint damaged_mildly_no = 1443689116u;
        public static uint damaged_mildly_yes = 3969326678u;
    }

    public static class AudioSwitchIds_mech_foot_type
    {
        public static uint bird = 1544377644u;
        public static uint human = 3887404748u;
    }

    /// <summary>
    /// The letter prefixes a_ to d_ are part of each name and so part of the hashed text; dropping
    /// one gives a different id.
    /// </summary>
    public static class AudioSwitchIds_mech_weight_type
    {
        public static uint a_light = 3407689059u;
        public static uint b_medium = 3967374125u;
        public static uint c_heavy = 216970636u;
        public static uint d_assault = 3041741463u;
    }

    public static class AudioSwitchIds_under_water
    {
        public static uint underwater_no = 2311510956u;
        public static uint underwater_yes = 2851086918u;
    }

    /// <summary>
    /// The list name is taken as written, zzz prefix included; under ordinal order it sorts after
    /// every other switch list.
    /// </summary>
    public static class AudioSwitchIds_zzzdialog_mission_002_gencon
    {
        public static uint vo_1_darius_intro01 = 434893087u;
        public static uint vo_2_darius_intro02 = 3020377605u;
        public static uint vo_3_darius_base_reached01 = 572197035u;
        public static uint vo_4_enemycommander_base_reached02 = 65715707u;
        public static uint vo_5_darius_base_reached03 = 901770539u;
        public static uint vo_6_darius_1st_contact = 2471445736u;
        public static uint vo_7_darius_success = 2608256255u;
    }

    /// <summary>
    /// Triggers form a single list, so this class name has no list suffix; each member's own prefix
    /// is still part of its hashed name.
    /// </summary>
    public static class AudioTriggerIds
    {
        public static uint Argo_TimeAdvancing = 4220654037u;
        public static uint Argo_TimePaused = 535955824u;
    }
}
