/*
 * Holds named uint identifiers, grouped into static classes by kind: event IDs for the ui, ultra
 * and vehicle groups, the AudioRTPCIds values, and state IDs for ambiences and Music_State.
 * Nothing here computes, checks or converts the numbers. The classes only carry them under names
 * that other code refers to. Each member is a public static uint field, not a const, so it is set
 * when its class is initialized and read at run time; an assignment anywhere changes the value for
 * every later reader. Because each group is its own class, the same member name can appear in two
 * classes, as None does, with the class name telling them apart.
 */
using BattleTech;

namespace BattleTech
{
	/// <summary>
	/// Event IDs for the ui group, one field per name. Callers reach each value through its member
	/// name, so renaming a member breaks them at compile time. Changing a number only changes the
	/// value they read, because static fields are not copied into callers the way const values are.
	/// </summary>
	public static class AudioEventIds_ui
	{
		public static uint ui_action_generic = 1906840602u;

		public static uint ui_action_gunnery = 1191555991u;

		public static uint ui_action_guts = 991696128u;

		public static uint ui_action_jump = 1891400627u;

		public static uint ui_action_notavailable = 1202227231u;

		public static uint ui_action_observation = 747158411u;

		public static uint ui_action_piloting = 4065118337u;

		public static uint ui_action_sprint = 1398548603u;

		public static uint ui_callout_inspired_buff = 1400305465u;

		public static uint ui_callout_toast = 3658236246u;

		public static uint ui_ecm_buff_down = 1897676388u;

		public static uint ui_ecm_buff_up = 3808587679u;

		public static uint ui_ecm_start = 2551148966u;

		public static uint ui_ecm_stop = 4153254630u;

		public static uint ui_esc_menu_hover = 2866688670u;

		public static uint ui_esc_menu_in = 1920893261u;

		public static uint ui_esc_menu_out = 2402590420u;

		public static uint ui_esc_menu_select = 4034409072u;

		public static uint ui_generic_confirm = 390458608u;

		public static uint ui_generic_hover = 88994342u;

		public static uint ui_mech_action_choose_yes = 3970896206u;

		public static uint ui_mech_action_hover = 4247886413u;

		public static uint ui_mech_choose_hover = 1056171268u;

		public static uint ui_mech_choose_off = 3666879309u;

		public static uint ui_mech_choose_on = 4090541825u;

		public static uint ui_mech_move = 2538919975u;

		public static uint ui_mech_move_path = 2921029031u;

		public static uint ui_mech_move_path_confirm = 1156764138u;

		public static uint ui_mech_move_rotate_start = 3024088466u;

		public static uint ui_mech_move_rotate_stop = 3255711818u;

		public static uint ui_mech_restart = 2386294337u;

		public static uint ui_mission_done = 3192677011u;

		public static uint ui_mission_fail = 1911186247u;

		public static uint ui_mission_popup_off = 2686083129u;

		public static uint ui_mission_popup_on = 1450546573u;

		public static uint ui_mission_withdraw = 3881139189u;

		public static uint ui_mp_chat_alert = 879273697u;

		public static uint ui_mp_go_to_mech_select = 105996637u;

		public static uint ui_mp_menu_hover = 427470178u;

		public static uint ui_mp_select_go = 2015535309u;

		public static uint ui_mp_select_mech_value_ok = 2576795435u;

		public static uint ui_mp_select_mech_value_over = 3509850199u;

		public static uint ui_objective_add = 4069001851u;

		public static uint ui_objective_done = 1663464438u;

		public static uint ui_objective_fail = 2399597118u;

		/// <summary>
		/// The three overheat alarm levels are separate named fields, not an array. Code that picks
		/// a level by number has to choose among these three names itself.
		/// </summary>
		public static uint ui_overheat_alarm_1 = 3175092196u;

		public static uint ui_overheat_alarm_2 = 3175092199u;

		public static uint ui_overheat_alarm_3 = 3175092198u;

		/// <summary>
		/// These two imminent warnings are distinct fields from the three numbered alarms above.
		/// Each has its own value.
		/// </summary>
		public static uint ui_overheat_imminent = 2078777640u;

		public static uint ui_overheat_shutdown_imminent = 1337005591u;

		public static uint ui_panels_down = 2297788666u;

		public static uint ui_panels_up = 3780452249u;

		public static uint ui_phase_1 = 3039138271u;

		public static uint ui_phase_turn_me = 958989884u;

		public static uint ui_phase_turn_you = 835085243u;

		public static uint ui_radar_blip_detected = 4157967717u;

		public static uint ui_radar_blip_moving = 2331000673u;

		public static uint ui_salvage_received = 4267392257u;

		public static uint ui_settings_menu_check = 1088701156u;

		public static uint ui_settings_menu_uncheck = 2948342627u;

		public static uint ui_sim_back = 1667154735u;

		public static uint ui_sim_event_popup = 2440455941u;

		public static uint ui_sim_menu_appear = 4029002589u;

		public static uint ui_sim_menu_hover = 116313428u;

		public static uint ui_sim_menu_select = 2274902470u;

		public static uint ui_sim_object_hover = 3103349592u;

		public static uint ui_sim_object_select = 4106159914u;

		public static uint ui_sim_pilot_pic_appear = 1878799779u;

		public static uint ui_sim_platform_reverse = 2196091448u;

		public static uint ui_sim_platform_start = 3223757106u;

		public static uint ui_sim_platform_stop = 1826771818u;

		public static uint ui_sim_popup_newChassis = 2997968017u;

		/// <summary>
		/// The two reward box entries are separate fields like the alarms. Selecting one by index
		/// needs an explicit choice between the two names.
		/// </summary>
		public static uint ui_sim_rewardbox1 = 1996520511u;

		public static uint ui_sim_rewardbox2 = 1996520508u;

		public static uint ui_sim_submenu_appear = 317544439u;

		public static uint ui_sim_submenu_hover = 3211003714u;

		public static uint ui_sim_travel_loop_play = 4185281064u;

		public static uint ui_sim_travel_loop_stop = 2267984026u;

		public static uint ui_sim_travel_ping_play = 2496623122u;

		public static uint ui_sim_whoosh_room_change = 961970741u;

		public static uint ui_sim_whoosh_zoom = 3648784138u;

		public static uint ui_target_cycling = 3846211843u;

		public static uint ui_target_lock_bracket = 2369329404u;

		public static uint ui_target_lock_bracket_last = 3689647655u;

		public static uint ui_target_lock_hard = 3520700967u;

		public static uint ui_target_lock_soft = 3537318368u;

		public static uint ui_target_rotate_start = 1279084164u;

		public static uint ui_target_rotate_stop = 1546761784u;

		public static uint ui_target_sensor_lock_hard = 796565048u;

		public static uint ui_target_sensor_lock_soft = 556931275u;

		public static uint ui_target_sensor_lock_soft_off = 3555642237u;

		public static uint ui_target_sensor_sweep_start = 884067730u;

		public static uint ui_target_sensor_sweep_stop = 1182849098u;

		public static uint ui_weapon_choose_yes = 378852106u;

		public static uint ui_weapon_destroyed = 4265165438u;

		public static uint ui_weapon_disabled = 3966917441u;

		public static uint ui_weapon_hover = 1761074433u;
	}
	/// <summary>
	/// The ultra fields do not share one naming scheme. The ac2 and ac5 entries have even, odd and
	/// last variants, while ac10 and ac20 have only 1st and last. Code that builds or chooses a
	/// name from a shot index must follow these per-weapon sets. There is no even or odd field for
	/// ac10 or ac20.
	/// </summary>
	public static class AudioEventIds_ultra
	{
		public static uint ultra_ac10_shoot_1st = 1684390602u;

		public static uint ultra_ac10_shoot_last = 87976642u;

		public static uint ultra_ac2_shoot_even = 2622478661u;

		public static uint ultra_ac2_shoot_last = 1978538129u;

		public static uint ultra_ac2_shoot_odd = 88790980u;

		public static uint ultra_ac20_shoot_1st = 715058063u;

		public static uint ultra_ac20_shoot_last = 4187310021u;

		public static uint ultra_ac5_shoot_even = 329651660u;

		public static uint ultra_ac5_shoot_last = 845285624u;

		public static uint ultra_ac5_shoot_odd = 2851535607u;
	}
	/// <summary>
	/// The gallant, striker and tank entries each come as four fields: engine_start, engine_stop,
	/// start and stop. The turret has start, stop and a third interrupted field. The two explosion
	/// entries are separate a and b fields.
	/// </summary>
	public static class AudioEventIds_vehicle
	{
		public static uint vehicle_explosion_a = 3264067355u;

		public static uint vehicle_explosion_b = 3264067352u;

		public static uint vehicle_gallant_engine_start = 4190637255u;

		public static uint vehicle_gallant_engine_stop = 965956205u;

		public static uint vehicle_gallant_start = 1957306428u;

		public static uint vehicle_gallant_stop = 1500812688u;

		public static uint vehicle_striker_engine_start = 1747122798u;

		public static uint vehicle_striker_engine_stop = 661937998u;

		public static uint vehicle_striker_start = 2272730975u;

		public static uint vehicle_striker_stop = 2358986789u;

		public static uint vehicle_tank_engine_start = 335805546u;

		public static uint vehicle_tank_engine_stop = 61446978u;

		public static uint vehicle_tank_start = 1585469955u;

		public static uint vehicle_tank_stop = 423783297u;

		/// <summary>
		/// The turret is the only entry in this class with an interrupted field besides start and
		/// stop. Code that assumes every vehicle has one will find no match for the other names.
		/// </summary>
		public static uint vehicle_turret_interrupted = 2305709755u;

		public static uint vehicle_turret_start = 1268444341u;

		public static uint vehicle_turret_stop = 843885591u;
	}
	/// <summary>
	/// AudioRTPCIds keeps all its values in one class. Most names carry a bt_ prefix, but the run
	/// from friendly_lance_health to boss_health does not. A lookup that assumes the prefix will
	/// miss those entries.
	/// </summary>
	public static class AudioRTPCIds
	{
		public static uint bt_move_rotate = 4269261093u;

		public static uint bt_target_rotate = 2121524353u;

		public static uint bt_heeltoe_delay = 2251753084u;

		public static uint bt_rockets_doppler = 1757183560u;

		public static uint bt_elevation = 1135887131u;

		public static uint bt_radio_static_pilot_vo = 4133217995u;

		public static uint bt_vo_pilots_volume = 3136964044u;

		public static uint bt_vehicle_speed = 2722787642u;

		public static uint bt_volume_sfx_ui = 1354546489u;

		public static uint bt_volume_vo_pilots = 87901260u;

		public static uint bt_volume_music = 2137244152u;

		public static uint bt_volume_master = 468377021u;

		public static uint bt_computervo_ducks_music = 2457968783u;

		public static uint bt_volume_vo = 272570426u;

		public static uint bt_volume_ambience = 699353475u;

		public static uint bt_radio_static_mission_vo = 4230543331u;

		public static uint bt_combat_ducks_mech_engines = 2213323055u;

		public static uint bt_distance = 3292657971u;

		public static uint bt_dialog_ducks_music = 2414132077u;

		public static uint bt_dialogSim_ducks_music = 3171355196u;

		public static uint bt_dialog_ducks_combat = 287906684u;

		public static uint bt_pilotVo_ducks_combat = 1920138617u;

		public static uint bt_atmosphere_low_adjust_effects = 2811094214u;

		public static uint bt_sim_platform_rotate = 1080299739u;

		/// <summary>
		/// From here to the end of the class the names drop the bt_ prefix. They are still ordinary
		/// members of the same class.
		/// </summary>
		public static uint friendly_lance_health = 305966101u;

		public static uint enemy_lance_health = 323156640u;

		public static uint distance_from_waypoint = 2712257067u;

		public static uint time_remaining = 1094985903u;

		public static uint in_cover = 1836194804u;

		public static uint argo_fuel_level = 1594070306u;

		public static uint crew_morale = 4027796455u;

		public static uint lance_health_difference = 707177051u;

		public static uint time_elapsed = 1993744747u;

		public static uint argo_distance_from_destination = 1900208834u;

		public static uint distance_from_escort = 105069186u;

		public static uint escort_health = 694217090u;

		public static uint friendly_base_health = 3001849297u;

		public static uint enemy_base_health = 565420478u;

		public static uint boss_health = 1523918159u;
	}
	/// <summary>
	/// State IDs for ambiences hold three kinds of entry: amb_ entries, sim_ entries and a single
	/// None.
	/// </summary>
	public static class AudioStateIds_ambiences
	{
		public static uint amb_arctic = 2067805738u;

		public static uint amb_arid = 3065513000u;

		public static uint amb_martian = 1983788402u;

		public static uint amb_planetoid = 2667786948u;

		public static uint amb_tropical = 2630409294u;

		public static uint amb_urban = 2434576750u;

		public static uint amb_verdant = 547781870u;

		/// <summary>
		/// This None has the same value, 748895195u, as AudioStateIds_Music_State.None. A bare
		/// number therefore cannot show which of the two classes it was taken from.
		/// </summary>
		public static uint None = 748895195u;

		public static uint sim_barracks = 2892987108u;

		public static uint sim_captain_quarters = 3646980117u;

		public static uint sim_command_center = 3768479108u;

		public static uint sim_conference_room = 3821353439u;

		public static uint sim_engineering = 2199750934u;

		public static uint sim_leopard_bridge = 1240495548u;

		public static uint sim_leopard_mechbay = 4178044052u;

		public static uint sim_mech_bay = 643055463u;

		public static uint sim_navigation = 3128111975u;

		public static uint sim_space = 48451765u;
	}
	/// <summary>
	/// State IDs for Music_State hold several kinds of entry side by side: day, night and other
	/// time-of-day pairs, GC_ and IC_ entries, menu entries, mission entries, restoration entries,
	/// and None and nothing. All of them share this one class.
	/// </summary>
	public static class AudioStateIds_Music_State
	{
		public static uint badlands_day = 141458943u;

		public static uint badlands_night = 2866429579u;

		public static uint character_creation = 1540479166u;

		public static uint clear_twilight = 953535131u;

		public static uint desert_day = 403492709u;

		public static uint desert_night = 4039269113u;

		public static uint foggy_day = 4082270216u;

		public static uint foggy_night = 1726173396u;

		public static uint foggy_sunset = 1780105516u;

		/// <summary>
		/// In the GC_ entries the numeric part is not unique. 350, 363, 400, 420 and 431 each
		/// appear in two members with different suffixes, so only the full name identifies an
		/// entry.
		/// </summary>
		public static uint GC_101_SUMMER_PALACE = 4228770405u;

		public static uint GC_103_EIGHT_HOURS_LATER = 57377191u;

		public static uint GC_111_RENT_TO_OWN = 3824986926u;

		public static uint GC_120_CONTACT = 3903799312u;

		public static uint GC_130_BENEFACTOR = 1759220992u;

		public static uint GC_141_AXYLUS = 3243560737u;

		public static uint GC_200_IN_EXILE = 3688226366u;

		public static uint GC_210_FIRST_STRIKE = 200197437u;

		public static uint GC_300_ARANO_RESTORATION = 2947034794u;

		public static uint GC_310_HAVE_SHIP = 197770960u;

		public static uint GC_315_PERDITION = 1669900476u;

		public static uint GC_320_ANOMALY = 2979982141u;

		public static uint GC_330_BLACK_BOX = 2527463418u;

		public static uint GC_335_ANVELT = 2263043990u;

		public static uint GC_341_FAMILY_REUNION = 3740234382u;

		public static uint GC_350_MENDING_FENCES = 2601053064u;

		public static uint GC_350_UNEARTHED_SECRETS = 2530664985u;

		public static uint GC_360_GRAVE_ROBBING = 4178160503u;

		public static uint GC_363_DEAD_IN_SPACE = 1602483574u;

		public static uint GC_363_EXODUS = 2145851373u;

		public static uint GC_400_DAMAGE_REPORT = 2201070975u;

		public static uint GC_400_VENDETTA = 69965910u;

		public static uint GC_411_WAR_COUNCIL = 336656903u;

		public static uint GC_415_THE_PATH_FORWARD = 3492944384u;

		public static uint GC_420_MESSAGE = 471692876u;

		public static uint GC_420_REVELATIONS = 1608594083u;

		public static uint GC_425_DEAD_DROP = 1668508950u;

		public static uint GC_431_CALLING_THE_BANNERS = 2241912655u;

		public static uint GC_431_THE_BROMHEAD_FILE = 3424142828u;

		public static uint GC_440_ARMISTICE = 4193481644u;

		public static uint GC_510_PARLAY = 978796370u;

		public static uint GC_512_DESPERATION_PLAY = 1339330444u;

		public static uint GC_525_THE_CHALLENGE = 1544101614u;

		public static uint GC_602_EPILOGUE = 2173831589u;

		/// <summary>
		/// GC_EIGHT_HOURS_LATER is a separate field from GC_103_EIGHT_HOURS_LATER, with a different
		/// value. The two are not aliases.
		/// </summary>
		public static uint GC_EIGHT_HOURS_LATER = 4060786112u;

		public static uint glacier_day = 494375331u;

		public static uint glacier_night = 169450335u;

		public static uint highlands_day = 872246374u;

		public static uint highlands_night = 2258579386u;

		/// <summary>
		/// The five IC_000 entries share the same numeric part, and only the suffix tells them
		/// apart.
		/// </summary>
		public static uint IC_000_ALEXANDER = 4012419943u;

		public static uint IC_000_DARIUS = 2479634089u;

		public static uint IC_000_FARAH = 2155225649u;

		public static uint IC_000_SUMIRE = 1202846442u;

		public static uint IC_000_YANG = 1798650496u;

		public static uint lowlands_day = 3124606058u;

		public static uint lowlands_night = 1383776398u;

		public static uint lunar_day = 1165183132u;

		public static uint lunar_night = 2671802552u;

		public static uint mars_day = 3604809457u;

		public static uint mars_night = 95336021u;

		public static uint martian = 40680995u;

		public static uint menu_loading = 3370891813u;

		public static uint menu_main = 1471806992u;

		public static uint menu_stats = 3941853020u;

		/// <summary>
		/// There is no plain mission_1 field. mission_1A and mission_1B are separate entries, and
		/// mission_10 comes before mission_2 in this listing. Code that turns a mission number into
		/// a member name cannot simply append the number when the number is 1.
		/// </summary>
		public static uint mission_10 = 1303833203u;

		public static uint mission_1A = 1303833122u;

		public static uint mission_1B = 1303833121u;

		public static uint mission_2 = 1137549970u;

		public static uint mission_3 = 1137549971u;

		public static uint mission_4 = 1137549972u;

		public static uint mission_5 = 1137549973u;

		public static uint mission_6 = 1137549974u;

		public static uint mission_7 = 1137549975u;

		public static uint mission_8 = 1137549976u;

		public static uint mission_9 = 1137549977u;

		/// <summary>
		/// This None has the same value as AudioStateIds_ambiences.None. It is a different value
		/// from the nothing field below, so the two names are not interchangeable here.
		/// </summary>
		public static uint None = 748895195u;

		/// <summary>
		/// nothing is its own field with its own value, separate from None.
		/// </summary>
		public static uint nothing = 4248742144u;

		public static uint partly_cloudy_afternoon = 1884870055u;

		public static uint rainy_day = 4221730891u;

		/// <summary>
		/// The restoration entries run from 1 to 7 as separate fields. Each value is read by name
		/// rather than derived from a neighbouring entry.
		/// </summary>
		public static uint restoration_1 = 1283589055u;

		public static uint restoration_2 = 1283589052u;

		public static uint restoration_3 = 1283589053u;

		public static uint restoration_4 = 1283589050u;

		public static uint restoration_5 = 1283589051u;

		public static uint restoration_6 = 1283589048u;

		public static uint restoration_7 = 1283589049u;

		/// <summary>
		/// C# member names are case-sensitive, so this one must be written as Sim_Game with that
		/// exact casing.
		/// </summary>
		public static uint Sim_Game = 2224312203u;

		/// <summary>
		/// The tundra and urban pairs follow the same day and night pattern as the other terrain
		/// entries in this class. Each pair is two independent fields.
		/// </summary>
		public static uint tundra_day = 3962289414u;

		public static uint tundra_night = 3351596890u;

		public static uint urban_day = 2641517460u;

		public static uint urban_night = 2958514256u;
	}
}
