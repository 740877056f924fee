/// <summary>
/// Declares six enums that give Wwise audio names fixed integer IDs: one for events, one for RTPCs,
/// two for states and two for switches. Every member has an explicit value, so reordering or
/// inserting members never shifts the numbers another member carries. Each enum is marked
/// WwiseManagedEnum, and all except AudioSwitchList also carry a Wwise list attribute for its kind.
/// The file holds no methods and no state. For these whoosh events, the fifteen members run without
/// gaps from 31 to 45.
/// </summary>
[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_whoosh { whoosh_argo_large = 31, whoosh_argo_medium = 32, whoosh_argo_short = 33, whoosh_leopard_large = 34, whoosh_leopard_medium = 35, whoosh_leopard_small = 36, whoosh_long_hi = 37, whoosh_long_lo = 38, whoosh_long_mix = 39, whoosh_medium_hi = 40, whoosh_medium_lo = 41, whoosh_medium_mix = 42, whoosh_short_hi = 43, whoosh_short_lo = 44, whoosh_short_mix = 45 }

/// <summary>
/// The IDs run without gaps from 415 to 453, 39 members in all. Names with the bt_ prefix take 415
/// through 438, and the unprefixed names follow from 439 to 453.
/// </summary>
[WwiseRTPCList]
[WwiseManagedEnum]
public enum AudioRTPCList { bt_move_rotate = 415, bt_target_rotate = 416, bt_heeltoe_delay = 417, bt_rockets_doppler = 418, bt_elevation = 419, bt_radio_static_pilot_vo = 420, bt_vo_pilots_volume = 421, bt_vehicle_speed = 422, bt_volume_sfx_ui = 423, bt_volume_vo_pilots = 424, bt_volume_music = 425, bt_volume_master = 426, bt_computervo_ducks_music = 427, bt_volume_vo = 428, bt_volume_ambience = 429, bt_radio_static_mission_vo = 430, bt_combat_ducks_mech_engines = 431, bt_distance = 432, bt_dialog_ducks_music = 433, bt_dialogSim_ducks_music = 434, bt_dialog_ducks_combat = 435, bt_pilotVo_ducks_combat = 436, bt_atmosphere_low_adjust_effects = 437, bt_sim_platform_rotate = 438, friendly_lance_health = 439, enemy_lance_health = 440, distance_from_waypoint = 441, time_remaining = 442, in_cover = 443, argo_fuel_level = 444, crew_morale = 445, lance_health_difference = 446, time_elapsed = 447, argo_distance_from_destination = 448, distance_from_escort = 449, escort_health = 450, friendly_base_health = 451, enemy_base_health = 452, boss_health = 453 }

/// <summary>
/// Members are listed by name, not by value, and the numbers have gaps. There is no 4 and no 11,
/// and the highest is 91. Both None at 5 and nothing at 88 are separate members with different IDs.
/// Because clear_twilight is 0, an unset field of this type reads as clear_twilight, not None.
/// Enum.GetValues returns the members sorted by value, which is a different order from the one
/// written here.
/// </summary>
[WwiseStateList]
[WwiseManagedEnum]
public enum AudioState_Music_State { badlands_day = 23, badlands_night = 24, character_creation = 21, clear_twilight = 0, desert_day = 25, desert_night = 26, foggy_day = 1, foggy_night = 2, foggy_sunset = 3, GC_101_SUMMER_PALACE = 39, GC_103_EIGHT_HOURS_LATER = 72, GC_111_RENT_TO_OWN = 40, GC_120_CONTACT = 41, GC_130_BENEFACTOR = 42, GC_141_AXYLUS = 57, GC_200_IN_EXILE = 43, GC_210_FIRST_STRIKE = 58, GC_300_ARANO_RESTORATION = 44, GC_310_HAVE_SHIP = 45, GC_315_PERDITION = 89, GC_320_ANOMALY = 46, GC_330_BLACK_BOX = 59, GC_335_ANVELT = 73, GC_341_FAMILY_REUNION = 60, GC_350_MENDING_FENCES = 74, GC_350_UNEARTHED_SECRETS = 61, GC_360_GRAVE_ROBBING = 62, GC_363_DEAD_IN_SPACE = 75, GC_363_EXODUS = 63, GC_400_DAMAGE_REPORT = 76, GC_400_VENDETTA = 64, GC_411_WAR_COUNCIL = 65, GC_415_THE_PATH_FORWARD = 77, GC_420_MESSAGE = 66, GC_420_REVELATIONS = 78, GC_425_DEAD_DROP = 79, GC_431_CALLING_THE_BANNERS = 67, GC_431_THE_BROMHEAD_FILE = 80, GC_440_ARMISTICE = 68, GC_510_PARLAY = 69, GC_512_DESPERATION_PLAY = 70, GC_525_THE_CHALLENGE = 81, GC_602_EPILOGUE = 71, GC_EIGHT_HOURS_LATER = 82, glacier_day = 27, glacier_night = 28, highlands_day = 29, highlands_night = 30, IC_000_ALEXANDER = 83, IC_000_DARIUS = 84, IC_000_FARAH = 85, IC_000_SUMIRE = 86, IC_000_YANG = 87, lowlands_day = 31, lowlands_night = 32, lunar_day = 33, lunar_night = 34, mars_day = 35, mars_night = 36, martian = 22, menu_loading = 10, menu_main = 8, menu_stats = 9, mission_10 = 12, mission_1A = 47, mission_1B = 48, mission_2 = 13, mission_3 = 14, mission_4 = 15, mission_5 = 16, mission_6 = 17, mission_7 = 18, mission_8 = 19, mission_9 = 20, None = 5, nothing = 88, partly_cloudy_afternoon = 6, rainy_day = 7, restoration_1 = 50, restoration_2 = 51, restoration_3 = 52, restoration_4 = 53, restoration_5 = 54, restoration_6 = 55, restoration_7 = 56, Sim_Game = 49, tundra_day = 37, tundra_night = 38, urban_day = 90, urban_night = 91 }

/// <summary>
/// None is 0 here, so the default value of this enum is None, unlike the music state enum where the
/// default is clear_twilight. Values run from 0 to 18 with no gaps.
/// </summary>
[WwiseStateList]
[WwiseManagedEnum]
public enum AudioState_ambiences { amb_arctic = 10, amb_arid = 11, amb_martian = 9, amb_planetoid = 12, amb_tropical = 17, amb_urban = 18, amb_verdant = 8, None = 0, sim_barracks = 1, sim_captain_quarters = 2, sim_command_center = 3, sim_conference_room = 13, sim_engineering = 14, sim_leopard_bridge = 15, sim_leopard_mechbay = 16, sim_mech_bay = 4, sim_navigation = 5, sim_space = 6 }

/// <summary>
/// This enum has no Wwise list attribute, only WwiseManagedEnum. The first entries are listed by
/// name, but Mission_Status at 14 and Skirmish at 52 are added at the end out of that order. Since
/// mech_foot_type is 0, the enum's default value is mech_foot_type.
/// </summary>
[WwiseManagedEnum]
public enum AudioSwitchList { amb_rain = 24, amb_thunder = 51, amb_wind = 43, atmosphere = 50, dialog_argo_ambient = 44, dialog_argo_group = 45, dialog_argo_simgame_characters = 46, dialog_argo_simgame_lines = 47, dialog_character_type_pilots = 5, dialog_dark_light = 23, dialog_lines_computer_ai = 25, dialog_lines_m005 = 48, dialog_lines_m010 = 26, dialog_lines_m020 = 27, dialog_lines_m030 = 28, dialog_lines_m040 = 29, dialog_lines_m050 = 30, dialog_lines_m060 = 31, dialog_lines_m065 = 42, dialog_lines_m070 = 32, dialog_lines_m080 = 33, dialog_lines_m090 = 34, dialog_lines_m100 = 35, dialog_lines_pilots = 19, dialog_missions = 36, dialog_origin_type = 41, dialog_procedural_mission = 49, dialog_radio_yesno = 37, dialog_restoration_mission = 53, mech_coil_fx_yesno = 54, mech_engine_damaged_badly_yesno = 39, mech_engine_damaged_mildly_yesno = 40, mech_foot_type = 0, mech_hit_or_miss = 55, mech_weight_type = 1, surface_type = 2, under_water = 22, weapon_type = 3, zzzdialog_mission_002_gencon = 38, Mission_Status = 14, Skirmish = 52 }

/// <summary>
/// The lowest value is ambient at 14, so the enum's default value 0 matches no member, and
/// Enum.IsDefined returns false for it. As a result, a field of this type that was never set names
/// no switch.
/// </summary>
[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_Mission_Status { ambient = 14, ambient_hasmoved = 24, appearance = 56, argo = 53, Argo_TimeAdvancing = 54, arrival = 62, background_1 = 57, background_2 = 58, background_3 = 59, Barracks = 41, boss = 37, boss_end = 38, Captain_Quarters = 42, character_creation_end = 25, character_creation_start = 26, combat = 15, Command_Center = 43, confirmation = 60, death = 16, enemy_convoy_intercepted = 27, enemy_reinforcements = 19, Engineering = 44, escape = 28, extraction_round1 = 29, extraction_round2 = 30, extraction_round3 = 31, extraction_round4 = 32, Farah = 45, friendly_convoy_intercepted = 33, friendly_reinforcements = 34, GC_END = 46, get_to_zone = 35, in_menus = 40, jump_travel = 55, last_enemy_standing = 20, last_friendly_standing = 21, last_wave = 36, leopard = 52, Mech_Bay = 47, memorial = 63, Navigation = 48, Oliviera = 49, pause = 22, retreat = 23, skills = 61, stress = 18, Sumire = 50, victory = 17, wrap_up = 39, Yang = 51 }
