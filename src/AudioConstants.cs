/// <summary>
/// Declares integer-valued enums. Most are event lists, and each list groups the members whose
/// names share one leading token: AudioEventList_fire holds every fire_ name. AudioBankList is
/// separate and has its own numbering. Every member has an explicit value, and no two members of
/// the event lists share one, so an event integer maps to exactly one member whichever list it came
/// from. Bank values reuse the same integers (21 is both always_loaded and
/// vehicle_turret_interrupted), so a raw number means nothing without its enum type. Members are
/// declared in name order, not value order, so no code should rely on a member's position.
/// </summary>
[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_ac10 {
    ac10_auto_single = 348,
    ac10_auto_start = 349,
    ac10_auto_stop = 350,
    ac10_cannon = 351
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_ac2 {
    /// <summary>
    /// 352 directly follows ac10_cannon at 351. A member appended to the ac10 list without an
    /// initializer would therefore take 352 by the language's previous-plus-one rule and collide
    /// with this value.
    /// </summary>
    ac2_shot = 352
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_ac20 {
    /// <summary>
    /// The four suffixes match the ac10 list in the same order, and each value is exactly five
    /// higher: ac10_auto_single 348 pairs with ac20_auto_single 353, and ac10_cannon 351 with
    /// ac20_cannon 356. This offset holds only while both lists keep these numbers.
    /// </summary>
    ac20_auto_single = 353,
    ac20_auto_start = 354,
    ac20_auto_stop = 355,
    ac20_cannon = 356
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_ac5 {
    /// <summary>
    /// The caliber lists take values in string order of their names (ac10 348, ac2 352, ac20 353,
    /// ac5 357), not numeric caliber order.
    /// </summary>
    ac5_1stand2ndshot = 357,
    ac5_3rdshot = 358
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_activeProbe {
    /// <summary>
    /// 189 to 192 sit between the MU list (185 to 188) and the ui list (193 onward), although this
    /// enum is declared near the top. This shows that declaration order says nothing about value
    /// ranges.
    /// </summary>
    activeProbe_play = 189,
    activeProbe_priming_off = 190,
    activeProbe_priming_on = 191,
    activeProbe_stop = 192
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_amb {
    amb_steam_engineeringRoom = 24
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_ambiences {
    /// <summary>
    /// The start and stop members are adjacent values, 25 and 26. The single amb member, 24, lives
    /// in a different enum.
    /// </summary>
    ambiences_start = 25,
    ambiences_stop = 26
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_beacon {
    /// <summary>
    /// The narc and tag beacons each have a start and stop pair with consecutive values. The
    /// environment list keeps its own beacon loop members at 70 and 71.
    /// </summary>
    beacon_blinking_narc_start = 359,
    beacon_blinking_narc_stop = 360,
    beacon_blinking_tag_start = 361,
    beacon_blinking_tag_stop = 362
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_breakable {
    /// <summary>
    /// Twenty consecutive values, 290 through 309. Concrete, fence and metal each have an unsized
    /// member alongside large, medium and small. Each size is a distinct value, not a modifier of
    /// the base.
    /// </summary>
    breakable_building_damage = 290,
    breakable_concrete = 291,
    breakable_concrete_barrier = 292,
    breakable_concrete_large = 293,
    breakable_concrete_medium = 294,
    breakable_concrete_small = 295,
    breakable_dumpster = 296,
    breakable_fence = 297,
    breakable_fence_large = 298,
    breakable_fence_medium = 299,
    breakable_fence_small = 300,
    breakable_glass = 301,
    breakable_lightpole = 302,
    breakable_metal = 303,
    breakable_metal_large = 304,
    breakable_metal_medium = 305,
    breakable_metal_small = 306,
    breakable_radio_tower = 307,
    breakable_vehicle = 308,
    breakable_vehicle_fiery = 309
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_coil {
    coil_large_shoot = 363,
    coil_medium_shoot = 364,
    coil_small_shoot = 365
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_collapse {
    /// <summary>
    /// These values do not overlap the small_building_collapse members at 344 to 347, even where
    /// the size words match.
    /// </summary>
    collapse_large = 310,
    collapse_large_fiery = 311,
    collapse_large_fiery_tall = 312,
    collapse_medium = 313,
    collapse_medium_fiery = 314,
    collapse_short = 315,
    collapse_short_fiery = 316,
    collapse_tiny = 317,
    collapse_tiny_fiery = 318
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_crab {
    crab_close_impact = 113,
    crab_close_move = 114,
    crab_opentoattack = 115,
    crab_opentoready = 116
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_docking {
    docking_dock = 27,
    docking_release = 28
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_ducking {
    ducking_on_melee = 117
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_ecm {
    /// <summary>
    /// The ui list has its own ecm_start and ecm_stop at 205 and 206. Those are distinct values
    /// from 319 and 320 here.
    /// </summary>
    ecm_enter = 319,
    ecm_exit = 320
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_eject {
    eject_launch = 118,
    eject_projectile = 119
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_environment {
    /// <summary>
    /// The beacon loop has play and stop members plus a separate pulse. The dustdevils loop uses
    /// start and stop wording instead.
    /// </summary>
    environment_beacon_loop_play = 70,
    environment_beacon_loop_stop = 71,
    environment_beacon_pulse = 72,
    environment_dustdevils_loop_start = 73,
    environment_dustdevils_loop_stop = 74
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_explosion {
    explosion_coolant = 321,
    explosion_electrical = 322,
    explosion_inferno_missile = 323,
    explosion_large = 324,
    explosion_medium = 325,
    explosion_narc_missile = 326,
    explosion_propane_tank = 327,
    explosion_small = 328
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_fire {
    /// <summary>
    /// Each fire size has three members, start, stop and a 180seconds variant, and each group sits
    /// in consecutive values. For example, large is 331 to 333. The inferno pair adds two more
    /// values, for eleven in total.
    /// </summary>
    fire_inferno_lingering_start = 329,
    fire_inferno_lingering_stop = 330,
    fire_large_180seconds = 331,
    fire_large_start = 332,
    fire_large_stop = 333,
    fire_medium_180seconds = 334,
    fire_medium_start = 335,
    fire_medium_stop = 336,
    fire_small_180seconds = 337,
    fire_small_start = 338,
    fire_small_stop = 339
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_flamer {
    flamer_start = 366,
    flamer_stop = 367
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_foley {
    foley_long = 120,
    foley_medium = 121,
    foley_short = 122
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_gauss {
    /// <summary>
    /// Chargeup takes the lower value only because its name sorts first, not because of any
    /// sequencing enforced here.
    /// </summary>
    gauss_chargeup = 368,
    gauss_shoot = 369
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_hatchet {
    hatchet_latch = 123,
    hatchet_move = 124,
    hatchet_slide = 125,
    hatchet_sparks = 126
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_impact {
    impact_mortar = 340,
    impact_thumper = 341,
    impact_weapon = 342
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_incoming {
    incoming_mortar_thumper = 343
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_jump {
    /// <summary>
    /// jump_end is 29 and jump_start is 30. The values follow alphabetical naming, so a lower
    /// number does not mean an earlier step.
    /// </summary>
    jump_end = 29,
    jump_start = 30
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_laser {
    /// <summary>
    /// The stop members for beams come in three sizes with their own values, separate from the size
    /// members at 373 to 375.
    /// </summary>
    laser_beam_stop_large = 370,
    laser_beam_stop_medium = 371,
    laser_beam_stop_small = 372,
    laser_large = 373,
    laser_medium = 374,
    laser_small = 375,
    laser_tag = 376
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_lbx {
    /// <summary>
    /// The LBX values run 377 to 380 in string order of the caliber (ac10, ac2, ac20, ac5),
    /// matching the order of the plain caliber lists.
    /// </summary>
    lbx_ac10_shoot = 377,
    lbx_ac2_shoot = 378,
    lbx_ac20_shoot = 379,
    lbx_ac5_shoot = 380
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_lrm {
    /// <summary>
    /// The srm list repeats these six suffixes in the same order at 398 to 403, so each srm value
    /// is its lrm counterpart plus 17. For example, lrm_missile_launch 383 pairs with
    /// srm_missile_launch 400.
    /// </summary>
    lrm_launcher_end = 381,
    lrm_launcher_start = 382,
    lrm_missile_launch = 383,
    lrm_missile_launch_last = 384,
    lrm_projectile_start = 385,
    lrm_projectile_stop = 386
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_machine {
    machine_gun_start = 387,
    machine_gun_stop = 388
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_mech {
    /// <summary>
    /// 44 members from 127 to 170. Several effects come as start and stop pairs on adjacent values,
    /// such as the burning electrical effect at 133 and 134 and the engine at 146 and 147.
    /// </summary>
    mech_bodyfall = 127,
    mech_bodyfall_heavy = 128,
    mech_bodyfall_light = 129,
    mech_bodyfall_medium = 130,
    mech_cockpit_explosion = 131,
    mech_coolant_vent = 132,
    mech_damage_burning_electrical_start = 133,
    mech_damage_burning_electrical_stop = 134,
    mech_damage_burning_sparks_start = 135,
    mech_damage_burning_sparks_stop = 136,
    mech_damage_bursts_sparks = 137,
    mech_destruction_a = 138,
    mech_destruction_b = 139,
    mech_destruction_c = 140,
    mech_engine_damaged_badly = 141,
    mech_engine_damaged_mildly = 142,
    mech_engine_powerdown = 143,
    mech_engine_powerdown_death = 144,
    mech_engine_powerup = 145,
    mech_engine_start = 146,
    mech_engine_stop = 147,
    /// <summary>
    /// Four fire members (large, medium, small, small_internal) share the single mech_fire_stop at
    /// 152 rather than each having its own stop value.
    /// </summary>
    mech_fire_large = 148,
    mech_fire_medium = 149,
    mech_fire_small = 150,
    mech_fire_small_internal = 151,
    mech_fire_stop = 152,
    mech_footstep = 153,
    mech_footstep_idle = 154,
    /// <summary>
    /// The four numbered impact variants take consecutive values 155 to 158 and differ only in the
    /// numeric suffix.
    /// </summary>
    mech_impact01 = 155,
    mech_impact02 = 156,
    mech_impact03 = 157,
    mech_impact04 = 158,
    mech_jumpjets_heavy_start = 159,
    mech_jumpjets_heavy_stop = 160,
    mech_jumpjets_light_start = 161,
    mech_jumpjets_light_stop = 162,
    mech_jumpland = 163,
    mech_metal_squeal = 164,
    mech_part_break_a = 165,
    mech_part_break_b = 166,
    mech_part_break_c = 167,
    mech_surface_strike = 168,
    mech_water_enter = 169,
    mech_water_exit = 170
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_mortar {
    mortar_shoot = 389
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_motor {
    /// <summary>
    /// Each of the three motor kinds has a start and stop pair on adjacent values, starting with
    /// buzzy at 171 and 172.
    /// </summary>
    motor_buzzy_start = 171,
    motor_buzzy_stop = 172,
    motor_clicky_start = 173,
    motor_clicky_stop = 174,
    motor_sawserver_start = 175,
    motor_sawserver_stop = 176
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_move {
    move_mechanical = 177,
    move_mechanical_short = 178
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_on {
    on_ground_impact_hit = 179,
    on_ground_impact_miss = 180,
    on_melee_impact = 181
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_play {
    /// <summary>
    /// Every stop_ member in AudioEventList_stop has a play_ member with the same suffix here, but
    /// not the reverse: play_spores has no stop_ counterpart. Pairing goes by name only, and there
    /// is no fixed offset. play_fan 76 pairs with stop_fan 101 (a gap of 25), but
    /// play_rubble_electrical 81 pairs with stop_rubble_electrical 104 (a gap of 23).
    /// </summary>
    play_distant_battle_m010 = 75,
    play_fan = 76,
    play_generator = 77,
    play_laser_mining_machine = 78,
    play_mission060_klaxon = 79,
    play_orbital_gun = 80,
    play_rubble_electrical = 81,
    play_spores = 82,
    play_urban_fan = 83,
    play_urban_fountain_large = 84,
    play_urban_fountain_medium = 85,
    play_urban_fountain_small = 86,
    play_urban_generator_coolant = 87,
    play_urban_generator_electrical = 88,
    play_urban_holograms = 89,
    play_water_skirt_vent = 90,
    play_waterfall_short_narrow = 91,
    play_waterfall_short_wide = 92,
    play_waterfall_tall_narrow = 93,
    play_waterfall_tall_wide = 94,
    /// <summary>
    /// From here to the end of the list, values 95 to 99 continue after the alphabetical run ended
    /// at 94, so name order restarts within the enum.
    /// </summary>
    play_artillery_impact = 95,
    play_artillery_projectile = 96,
    play_dropPod_impact = 97,
    play_dropPod_projectile = 98,
    play_orbital_ppc = 99
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_ppc {
    ppc_shoot = 390,
    ppc_snub_shoot = 391
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_pulse {
    /// <summary>
    /// Within each size, chargeup is one below shoot. For example, pulse_med_chargeup 394 pairs
    /// with pulse_med_shoot 395.
    /// </summary>
    pulse_lrg_chargeup = 392,
    pulse_lrg_shoot = 393,
    pulse_med_chargeup = 394,
    pulse_med_shoot = 395,
    pulse_sml_chargeup = 396,
    pulse_sml_shoot = 397
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_radio {
    radio_end = 46,
    radio_test01 = 47,
    radio_test02 = 48,
    radio_test03 = 49
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_small {
    small_building_collapse_large = 344,
    small_building_collapse_med = 345,
    small_building_collapse_small = 346,
    small_building_collapse_tiny = 347
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_srm {
    srm_launcher_end = 398,
    srm_launcher_start = 399,
    srm_missile_launch = 400,
    srm_missile_launch_last = 401,
    srm_projectile_start = 402,
    srm_projectile_stop = 403
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_stop {
    /// <summary>
    /// Thirteen members, 100 to 112. Each matches a play_ name by suffix, not by value.
    /// </summary>
    stop_distant_battle_m010 = 100,
    stop_fan = 101,
    stop_generator = 102,
    stop_laser_mining_machine = 103,
    stop_rubble_electrical = 104,
    stop_urban_fan = 105,
    stop_urban_fountain_large = 106,
    stop_urban_fountain_medium = 107,
    stop_urban_fountain_small = 108,
    stop_urban_generator_coolant = 109,
    stop_urban_generator_electrical = 110,
    stop_urban_holograms = 111,
    stop_water_skirt_vent = 112
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_thumper {
    /// <summary>
    /// thumper_shoot 404 is distinct from impact_thumper 341 and incoming_mortar_thumper 343, so
    /// the three members share only a naming theme.
    /// </summary>
    thumper_shoot = 404
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_torso {
    /// <summary>
    /// The vehicle list uses the same interrupted, start and stop trio for turrets at 21 to 23,
    /// separate from 182 to 184 here.
    /// </summary>
    torso_rotate_interrupted = 182,
    torso_rotate_start = 183,
    torso_rotate_stop = 184
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_ui {
    /// <summary>
    /// The largest list, 97 contiguous values from 193 to 289.
    /// </summary>
    ui_action_generic = 193,
    ui_action_gunnery = 194,
    ui_action_guts = 195,
    ui_action_jump = 196,
    ui_action_notavailable = 197,
    ui_action_observation = 198,
    ui_action_piloting = 199,
    ui_action_sprint = 200,
    ui_callout_inspired_buff = 201,
    ui_callout_toast = 202,
    ui_ecm_buff_down = 203,
    ui_ecm_buff_up = 204,
    ui_ecm_start = 205,
    ui_ecm_stop = 206,
    ui_esc_menu_hover = 207,
    ui_esc_menu_in = 208,
    ui_esc_menu_out = 209,
    ui_esc_menu_select = 210,
    ui_generic_confirm = 211,
    ui_generic_hover = 212,
    ui_mech_action_choose_yes = 213,
    ui_mech_action_hover = 214,
    ui_mech_choose_hover = 215,
    ui_mech_choose_off = 216,
    ui_mech_choose_on = 217,
    ui_mech_move = 218,
    ui_mech_move_path = 219,
    ui_mech_move_path_confirm = 220,
    ui_mech_move_rotate_start = 221,
    ui_mech_move_rotate_stop = 222,
    ui_mech_restart = 223,
    ui_mission_done = 224,
    ui_mission_fail = 225,
    ui_mission_popup_off = 226,
    ui_mission_popup_on = 227,
    ui_mission_withdraw = 228,
    ui_mp_chat_alert = 229,
    ui_mp_go_to_mech_select = 230,
    ui_mp_menu_hover = 231,
    ui_mp_select_go = 232,
    ui_mp_select_mech_value_ok = 233,
    ui_mp_select_mech_value_over = 234,
    ui_objective_add = 235,
    ui_objective_done = 236,
    ui_objective_fail = 237,
    /// <summary>
    /// The three numbered alarms occupy 238 to 240, immediately followed by the two imminent
    /// warnings.
    /// </summary>
    ui_overheat_alarm_1 = 238,
    ui_overheat_alarm_2 = 239,
    ui_overheat_alarm_3 = 240,
    ui_overheat_imminent = 241,
    ui_overheat_shutdown_imminent = 242,
    ui_panels_down = 243,
    ui_panels_up = 244,
    ui_phase_1 = 245,
    ui_phase_turn_me = 246,
    ui_phase_turn_you = 247,
    ui_radar_blip_detected = 248,
    ui_radar_blip_moving = 249,
    ui_salvage_received = 250,
    ui_settings_menu_check = 251,
    ui_settings_menu_uncheck = 252,
    ui_sim_back = 253,
    ui_sim_event_popup = 254,
    ui_sim_menu_appear = 255,
    ui_sim_menu_hover = 256,
    ui_sim_menu_select = 257,
    ui_sim_object_hover = 258,
    ui_sim_object_select = 259,
    ui_sim_pilot_pic_appear = 260,
    ui_sim_platform_reverse = 261,
    ui_sim_platform_start = 262,
    ui_sim_platform_stop = 263,
    ui_sim_popup_newChassis = 264,
    ui_sim_rewardbox1 = 265,
    ui_sim_rewardbox2 = 266,
    ui_sim_submenu_appear = 267,
    ui_sim_submenu_hover = 268,
    ui_sim_travel_loop_play = 269,
    ui_sim_travel_loop_stop = 270,
    ui_sim_travel_ping_play = 271,
    ui_sim_whoosh_room_change = 272,
    ui_sim_whoosh_zoom = 273,
    ui_target_cycling = 274,
    /// <summary>
    /// bracket and bracket_last are separate consecutive values, 275 and 276.
    /// </summary>
    ui_target_lock_bracket = 275,
    ui_target_lock_bracket_last = 276,
    ui_target_lock_hard = 277,
    ui_target_lock_soft = 278,
    ui_target_rotate_start = 279,
    ui_target_rotate_stop = 280,
    ui_target_sensor_lock_hard = 281,
    ui_target_sensor_lock_soft = 282,
    ui_target_sensor_lock_soft_off = 283,
    ui_target_sensor_sweep_start = 284,
    ui_target_sensor_sweep_stop = 285,
    ui_weapon_choose_yes = 286,
    ui_weapon_destroyed = 287,
    ui_weapon_disabled = 288,
    ui_weapon_hover = 289
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_ultra {
    /// <summary>
    /// ac2 and ac5 use odd, even and last members, while ac10 and ac20 use 1st and last. Callers
    /// must pick different member sets per caliber.
    /// </summary>
    ultra_ac10_shoot_1st = 405,
    ultra_ac10_shoot_last = 406,
    ultra_ac2_shoot_even = 407,
    ultra_ac2_shoot_last = 408,
    ultra_ac2_shoot_odd = 409,
    ultra_ac20_shoot_1st = 410,
    ultra_ac20_shoot_last = 411,
    ultra_ac5_shoot_even = 412,
    ultra_ac5_shoot_last = 413,
    ultra_ac5_shoot_odd = 414
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_vehicle {
    /// <summary>
    /// 7 to 23, the lowest values of any event list. Gallant, striker and tank each have an engine
    /// start and stop pair plus a plain start and stop pair.
    /// </summary>
    vehicle_explosion_a = 7,
    vehicle_explosion_b = 8,
    vehicle_gallant_engine_start = 9,
    vehicle_gallant_engine_stop = 10,
    vehicle_gallant_start = 11,
    vehicle_gallant_stop = 12,
    vehicle_striker_engine_start = 13,
    vehicle_striker_engine_stop = 14,
    vehicle_striker_start = 15,
    vehicle_striker_stop = 16,
    vehicle_tank_engine_start = 17,
    vehicle_tank_engine_stop = 18,
    vehicle_tank_start = 19,
    vehicle_tank_stop = 20,
    vehicle_turret_interrupted = 21,
    vehicle_turret_start = 22,
    vehicle_turret_stop = 23
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_vo {
    /// <summary>
    /// Play and stop members pair by suffix. For example, argo_ambient is 50 and 63. computer_ai
    /// and pilot_player_character have play members with no stop_ counterpart in this list.
    /// </summary>
    vo_play_argo_ambient = 50,
    vo_play_argo_group = 51,
    vo_play_argo_simgame = 52,
    vo_play_computer_ai = 53,
    vo_play_missions = 54,
    vo_play_pilot_player_character = 55,
    vo_play_pilots = 56,
    vo_play_procedural_mission = 57,
    vo_play_restoration_mission = 58,
    vo_static_start_mission = 59,
    vo_static_start_pilot = 60,
    vo_static_stop_mission = 61,
    vo_static_stop_pilot = 62,
    vo_stop_argo_ambient = 63,
    vo_stop_argo_group = 64,
    vo_stop_argo_simgame = 65,
    vo_stop_missions = 66,
    vo_stop_pilots = 67,
    vo_stop_procedural_mission = 68,
    vo_stop_restoration_mission = 69
}

[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_MU {
    /// <summary>
    /// This is the only list whose prefix and member words are capitalised. The member name text
    /// therefore differs in case from every other list.
    /// </summary>
    MU_Play_GameplayMusic = 185,
    MU_Play_MenuMusic = 186,
    MU_Stop_AllAudioExceptMusic = 187,
    MU_Stop_GameplayMusic = 188
}

/// <summary>
/// This enum has only WwiseManagedEnum, not WwiseEventList. Its values (0 to 80) are not contiguous
/// and not in declaration order: ambience_verdant 59 follows ambience_urban 80.
/// </summary>
[WwiseManagedEnum]
public enum AudioBankList {
    aircraft = 0,
    always_loaded = 21,
    ambience_arctic = 55,
    ambience_arid = 56,
    ambience_planetoid = 57,
    ambience_sim = 58,
    ambience_tropical = 79,
    ambience_urban = 80,
    ambience_verdant = 59,
    ambiences = 41,
    buildings_destruction = 52,
    /// <summary>
    /// The dialog banks m010 to m060 take 42 to 47, and m070 to m100 take 48 to 51. m065 (53) and
    /// m005 (60) fall outside that run.
    /// </summary>
    dialog_m005 = 60,
    dialog_m010 = 42,
    dialog_m020 = 43,
    dialog_m030 = 44,
    dialog_m040 = 45,
    dialog_m050 = 46,
    dialog_m060 = 47,
    dialog_m065 = 53,
    dialog_m070 = 48,
    dialog_m080 = 49,
    dialog_m090 = 50,
    dialog_m100 = 51,
    dialog_procedural = 61,
    dialog_restoration = 78,
    dialog_sim = 62,
    mechs = 2,
    music = 25,
    ui_combat = 22,
    ui_generic = 23,
    ui_simgame = 24,
    vehicles = 4,
    vfx_explosions = 5,
    vfx_impacts = 6,
    vo_computer = 26,
    /// <summary>
    /// The vo_f_ and vo_m_ banks are interleaved across 27 to 77 with no value pattern by prefix.
    /// </summary>
    vo_f_bear02 = 38,
    vo_f_creep01 = 36,
    vo_f_glum01_russian = 31,
    vo_f_kamea = 63,
    vo_f_overload01 = 27,
    vo_f_pro01 = 28,
    vo_f_pro01_brit = 54,
    vo_f_pro02_asian = 32,
    vo_f_pro02_irish = 40,
    vo_f_pro04_midwest = 65,
    vo_f_pro05_tanesha = 66,
    vo_f_pro06_tough = 67,
    vo_f_pro07 = 68,
    vo_f_victoria = 74,
    vo_m_bear01 = 29,
    vo_m_ermy01 = 35,
    vo_m_murdock01 = 30,
    vo_m_overload02 = 37,
    vo_m_pro01_stark_chad = 75,
    vo_m_pro02_david = 76,
    vo_m_pro03_brit = 33,
    vo_m_pro04_brad = 69,
    vo_m_pro05_rick = 70,
    vo_m_pro06_matthew = 71,
    vo_m_pro07_allan = 72,
    vo_m_raju = 64,
    vo_m_rizzo01 = 34,
    vo_m_vizzini01 = 39,
    vo_pilot_player_character = 77,
    /// <summary>
    /// The weapon banks hold lasers at 8 and five more at 16 to 20, sorted by name rather than by
    /// value.
    /// </summary>
    weapons_ac = 16,
    weapons_lasers = 8,
    weapons_lrm = 17,
    weapons_machinegun = 18,
    weapons_ppc = 19,
    weapons_srm = 20
}
