/// <summary>
/// Declares enumerations that give Wwise state groups, state names and switch names fixed integer
/// values, with no methods or logic. The enums marked WwiseStateList each carry a None member, the
/// ones marked WwiseSwitchList do not, and AudioStateList lists the state groups themselves. Every
/// member has an explicit value, so the numbers do not follow declaration order and several ranges
/// have gaps. Reordering members never changes a value, but renaming one changes the name that
/// ToString and Enum.Parse use.
/// </summary>
[WwiseManagedEnum]
public enum AudioStateList
{
	/// <summary>
	/// The seven values run from 3 to 9, with none at 0. So default(AudioStateList) and
	/// (AudioStateList)0 are not named members, and ToString on them returns "0" rather than a
	/// name.
	/// </summary>
	ambiences  = 7,
	/// <summary>
	/// Entries here match the suffixes of the AudioState_ enums below. For example, atmosphere = 9
	/// names the group whose states are in AudioState_atmosphere.
	/// </summary>
	atmosphere  = 9,
	dialog_radio_yesno  = 8,
	mech_engine_damage  = 4,
	under_water  = 3,
	/// <summary>
	/// Names are mixed case, and Enum.Parse without ignoreCase is case-sensitive. "music_state"
	/// would not parse to this member.
	/// </summary>
	Music_State  = 5,
	Player_State  = 6,
} //values:7

[WwiseStateList]
[WwiseManagedEnum]
public enum AudioState_atmosphere
{
	/// <summary>
	/// None = 2 comes after the real states here, while in AudioState_dialog_radio_yesno and
	/// AudioState_under_water None is 0. Code cannot assume None has one fixed number across these
	/// enums.
	/// </summary>
	atmosphere_low  = 0,
	atmosphere_normal  = 1,
	None  = 2,
} // | None:3 values

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_atmosphere
{
	/// <summary>
	/// Names and numbers are the same as the first two members of AudioState_atmosphere. Casting
	/// through int or parsing by name maps atmosphere_low to atmosphere_low either way.
	/// </summary>
	atmosphere_low  = 0,
	atmosphere_normal  = 1,
} //values:2

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_amb_wind
{
	/// <summary>
	/// The "no" member is 0 and the "yes" member is 1, so an unset field of this type defaults to
	/// wind_no.
	/// </summary>
	wind_no  = 0,
	wind_yes  = 1,
} //values:2

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_amb_rain
{
	/// <summary>
	/// As with wind, 0 is the "no" case, so default(AudioSwitch_amb_rain) is rain_no.
	/// </summary>
	rain_no  = 0,
	rain_yes  = 1,
} //values:2

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_amb_thunder
{
	/// <summary>
	/// thunder_no = 0 is the default value of this type.
	/// </summary>
	thunder_no  = 0,
	thunder_yes  = 1,
} //values:2

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_Skirmish
{
	/// <summary>
	/// Other = 0 is what an unassigned field of this type holds.
	/// </summary>
	Other  = 0,
	Skirmish  = 1,
} //values:2

[WwiseStateList]
[WwiseManagedEnum]
public enum AudioState_dialog_radio_yesno
{
	/// <summary>
	/// None is 0 here, so a default value of this type is None, unlike AudioState_Player_State.
	/// </summary>
	None  = 0,
	radio_no  = 1,
	radio_yes  = 2,
} // | None:3 values

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_argo_ambient
{
	/// <summary>
	/// Three-digit entries take the consecutive values 47 to 77, while the four-digit follow-up
	/// entries keep small odd or scattered values. For example, argo_101_darius_sumire = 47 but
	/// argo_1012_sumire = 1. No member is 0.
	/// </summary>
	argo_101_darius_sumire = 47,
	argo_1012_sumire = 1,
	argo_102_sumire_darius = 48,
	argo_1022_darius = 3,
	argo_103_sumire_darius = 49,
	argo_1032_darius = 5,
	argo_104_sumire_darius = 50,
	argo_1042_darius = 7,
	argo_107_sumire_farah = 51,
	argo_1072_farah = 9,
	argo_110_sumire_yang = 52,
	argo_1102_yang = 11,
	argo_112_sumire_darius = 53,
	argo_1122_darius = 13,
	argo_113_darius_sumire = 54,
	argo_1132_sumire = 15,
	argo_114_sumire_farah = 55,
	argo_1142_farah = 17,
	/// <summary>
	/// Single-speaker three-digit entries continue the same run: 56, 57, 58 and onward up to
	/// argo_128_com = 62.
	/// </summary>
	argo_115_sumire = 56,
	argo_119_yang = 57,
	argo_120_darius = 58,
	argo_121_darius = 59,
	argo_122_com = 60,
	argo_124_yang = 61,
	argo_128_com = 62,
	argo_221_yang_darius = 63,
	/// <summary>
	/// Four-digit entries from here keep numbers below 40 (26, 29, 31, 33, 35, 38, 39), even though
	/// they sit between members valued 63 to 77.
	/// </summary>
	argo_2212_darius = 26,
	argo_222_darius = 64,
	argo_223_farah_darius = 65,
	argo_2232_darius = 29,
	argo_324_darius_farah = 66,
	argo_3242_farah = 31,
	argo_325_yang_farah = 67,
	argo_3252_farah = 33,
	argo_326_darius_farah = 68,
	argo_3262_farah = 35,
	argo_327_sumire = 69,
	argo_328_yang_farah = 70,
	argo_3282_farah = 38,
	argo_3283_yang = 39,
	argo_429_darius = 71,
	argo_430_darius = 72,
	argo_431_darius = 73,
	argo_432_darius = 74,
	argo_433_darius = 75,
	argo_434_darius = 76,
	argo_435_darius = 77,
} //values:47

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_argo_group
{
	/// <summary>
	/// First entries of each group and a few second entries keep values from 0 to 25. The later
	/// entries group_111_02, group_120_02, group_120_03, group_130_02, group_200_03, group_250_02,
	/// group_300_02 and group_310_02 take 29 to 36.
	/// </summary>
	group_101_01_mastiff = 0,
	group_111_01_sumire = 2,
	group_111_02_darius = 29,
	group_120_01_darius = 5,
	group_120_02_sumire = 30,
	group_120_03_darius = 31,
	group_130_01_centrella = 9,
	group_130_02_darius = 32,
	group_140_01_yang = 13,
	group_140_02_sumire = 14,
	group_200_01_kamea = 15,
	group_200_02_darius = 16,
	group_200_03_alexander = 33,
	group_250_01_alexander = 19,
	group_250_02_kamea = 34,
	group_300_01_alexander = 22,
	group_300_02_kamea = 35,
	group_310_01_farah = 25,
	group_310_02_sumire = 36,
} //values:19

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_argo_simgame_characters
{
	/// <summary>
	/// Members are listed by name, not by value. The three non-person entries ambient_mechbay,
	/// ambient_space and generic_popup hold 7, 8 and 9, after the other seven at 0 to 6.
	/// </summary>
	alexander = 0,
	ambient_mechbay = 7,
	ambient_space = 8,
	computer = 1,
	darius = 2,
	farah = 3,
	generic_popup = 9,
	kamea = 4,
	sumire = 5,
	yang = 6,
} //values:10

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_argo_simgame_lines
{
	/// <summary>
	/// Only 42 members, but values reach 95. Many entries use 78 to 95, while others keep smaller
	/// numbers. For example, simgame_110_enterRoom = 78 but simgame_150_enterRoomNews = 4.
	/// </summary>
	simgame_100_enterRoom_1st = 0,
	simgame_110_enterRoom = 78,
	simgame_150_enterRoomNews = 4,
	simgame_200_greeting = 79,
	simgame_300_goodbye = 80,
	simgame_400_confirm = 81,
	simgame_501_retractHab = 14,
	simgame_502_leaveOrbit = 15,
	simgame_503_flipBurn = 16,
	simgame_504_docking = 17,
	simgame_505_jumping = 18,
	simgame_506_dockingClear = 19,
	simgame_507_orbit = 20,
	simgame_508_deployHab = 21,
	simgame_509_habDeployed = 22,
	simgame_510_arrival = 23,
	/// <summary>
	/// The planetLost and new-item entries form one unbroken block, 26 through 36, in listing
	/// order.
	/// </summary>
	simgame_601_planetLostWeldry = 26,
	simgame_602_planetLostPanzyr = 27,
	simgame_603_planetLostSmithon = 28,
	simgame_604_planetLostItrom = 29,
	simgame_605_planetLostGuldra = 30,
	simgame_606_planetLostMultiple = 31,
	simgame_651_newMechwarriors = 32,
	simgame_652_newBattlemechs = 33,
	simgame_653_newWeapons = 34,
	simgame_654_newEquipment = 35,
	simgame_655_deployContract = 36,
	simgame_700_acceptContract = 82,
	simgame_710_lanceConfig = 83,
	simgame_720_missionReturnSuccess = 84,
	/// <summary>
	/// simgame_725_missionReturnFailure keeps 47, while the members around it use 84 and 85.
	/// </summary>
	simgame_725_missionReturnFailure = 47,
	simgame_740_lowFunds = 85,
	simgame_750_quarterlyReport = 86,
	simgame_760_restorationMissionAvailable = 87,
	simgame_800_scheduleRefit = 88,
	simgame_810_readyMech = 89,
	simgame_820_mechAvailable = 90,
	simgame_830_salvageMechAvailable = 91,
	simgame_840_workComplete = 92,
	simgame_850_scheduleUpgrade = 93,
	simgame_860_upgradeComplete = 94,
	simgame_870_confirmTraining = 95,
} //values:42

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_dark_light
{
	dark = 0,
	light = 1,
} //values:2

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_computer_ai
{
	/// <summary>
	/// Values 0 to 36 follow the alphabetical order of the names. The one exception is
	/// turret_offline = 37, listed between support_confirmed = 24 and vehicle_confirmed = 27.
	/// </summary>
	access_denied = 0,
	access_granted = 1,
	airstrike_confirmed = 2,
	airstrike_pressed = 3,
	artillery_confirmed = 4,
	artillery_pressed = 5,
	authenticate_command_id = 6,
	authenticate_generic = 7,
	base_confirmed = 8,
	commander_rockhouse = 9,
	mech_powerup_enemy = 10,
	mech_powerup_player = 11,
	mission_fail = 12,
	mission_load = 13,
	mission_start = 14,
	mission_success = 15,
	objective_all_units_destroyed = 16,
	objective_complete_no = 17,
	objective_complete_yes = 18,
	objective_secondary_complete_no = 19,
	objective_timer = 20,
	retreat_confirmed = 21,
	satellite_pressed = 22,
	sorry_dave = 23,
	support_confirmed = 24,
	support_pressed = 25,
	transmission_incoming = 26,
	turret_offline = 37,
	vehicle_confirmed = 27,
	vehicle_powerup_enemy = 28,
	warning_airstrike_inbound = 29,
	warning_airstrike_poosible = 30,
	warning_artillery_inbound = 31,
	warning_artillery_possible = 32,
	warning_generic = 33,
	warning_reinforcements_enemy = 34,
	welcome_commander = 35,
	welcome_generic = 36,
} //values:38

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_m005
{
	/// <summary>
	/// Values 0 to 30 follow the listing until m005_140. The later-inserted entries then take 31 to
	/// 38. For example, m005_142_raju = 31 is listed just before m005_150_raju = 14.
	/// </summary>
	m005_010_mechtech = 0,
	m005_020_raju = 1,
	m005_030_kamea = 2,
	m005_040_raju = 3,
	m005_050_victoria = 4,
	m005_060_raju = 5,
	m005_070_raju = 6,
	m005_080_victoria = 7,
	m005_090_kamea = 8,
	m005_100_victoria = 9,
	m005_110_raju = 10,
	m005_120_raju = 11,
	m005_130_victoria = 12,
	m005_140_raju = 13,
	m005_142_raju = 31,
	m005_144_raju = 32,
	m005_146_raju = 33,
	m005_148_raju = 34,
	m005_150_raju = 14,
	m005_160_com = 15,
	m005_165_raju = 35,
	m005_170_raju = 16,
	m005_175_kamea = 36,
	m005_180_mechtech = 17,
	m005_185_raju = 37,
	m005_190_kamea = 18,
	m005_195_kamea = 38,
	m005_200_raju = 19,
	m005_210_raju = 20,
	m005_220_raju = 21,
	m005_230_raju = 22,
	m005_240_raju = 23,
	m005_250_kamea = 24,
	m005_260_alexander = 25,
	m005_270_kamea = 26,
	m005_280_alexander = 27,
	m005_290_victoria = 28,
	m005_300_kamea = 29,
	m005_310_victoria = 30,
} //values:39

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_m010
{
	/// <summary>
	/// The 74 members hold exactly the values 1 through 74, one each, with no 0. In listing order,
	/// m010_010 to m010_480 take 1 to 48. The inserted entries take 49 to 74, ending with
	/// m010_308_haust = 74.
	/// </summary>
	m010_010_raju = 1,
	m010_020_guard = 2,
	m010_030_raju = 3,
	m010_040_kamea = 4,
	/// <summary>
	/// Example: m010_045_raju = 60 although it is listed fourth. So
	/// (AudioSwitch_dialog_lines_m010)5 is m010_050_guard, not this member.
	/// </summary>
	m010_045_raju = 60,
	m010_050_guard = 5,
	m010_055_raju = 61,
	m010_060_kamea = 6,
	m010_065_kamea = 62,
	m010_070_guard = 7,
	m010_075_raju = 63,
	m010_080_raju = 8,
	m010_090_kamea = 9,
	m010_095_com = 10,
	m010_100_raju = 11,
	m010_110_kamea = 12,
	m010_130_raju = 13,
	m010_140_alexander = 14,
	m010_150_kamea = 15,
	m010_160_alexander = 16,
	m010_170_raju = 17,
	m010_180_alexander = 18,
	m010_185_kamea = 49,
	m010_190_alexander = 19,
	m010_200_kamea = 20,
	m010_210_alexander = 21,
	m010_220_raju = 22,
	m010_230_raju = 23,
	m010_240_raju = 24,
	m010_245_raju = 64,
	m010_247_raju = 65,
	m010_250_kamea = 25,
	m010_254_kamea = 66,
	m010_256_kamea = 67,
	m010_260_allychatter = 26,
	m010_265_victoria = 68,
	m010_270_allychatter = 27,
	m010_275_kamea = 69,
	m010_280_com = 28,
	m010_290_santiago = 29,
	m010_300_santiago = 30,
	m010_305_kamea = 70,
	m010_308_haust = 74,
	m010_310_darius = 31,
	m010_315_kamea = 71,
	m010_320_raju = 32,
	m010_325_raju = 72,
	m010_330_darius = 33,
	m010_335_raju = 73,
	m010_340_darius = 34,
	m010_350_kamea = 35,
	m010_360_raju = 36,
	m010_370_victoria = 37,
	m010_380_raju = 38,
	m010_385_victoria = 50,
	m010_390_kamea = 39,
	m010_400_victoria = 40,
	m010_401_kamea = 51,
	m010_402_raju = 52,
	m010_403_victoria = 53,
	m010_404_kamea = 54,
	m010_405_victoria = 55,
	m010_410_raju = 41,
	m010_420_kamea = 42,
	m010_430_kamea = 43,
	m010_440_raju = 44,
	m010_450_kamea = 45,
	m010_460_darius = 46,
	m010_470_kamea = 47,
	m010_480_com = 48,
	m010_510_alexander = 56,
	m010_520_kamea = 57,
	m010_530_alexander = 58,
	m010_540_kamea = 59,
} //values:74

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_m020
{
	/// <summary>
	/// Values start at 18 and rise by one per member to 37. So any value from 0 to 17 cast to this
	/// type has no name.
	/// </summary>
	m020_010_manager = 18,
	m020_020_darius = 19,
	m020_030_miner = 20,
	m020_040_darius = 21,
	m020_043_darius = 22,
	m020_047_miner = 23,
	m020_050_miningcom = 24,
	m020_060_darius = 25,
	m020_070_miner = 26,
	m020_080_darius = 27,
	m020_090_miner = 28,
	m020_100_darius = 29,
	m020_110_miner = 30,
	m020_120_darius = 31,
	m020_130_sumire = 32,
	m020_140_darius = 33,
	m020_150_sumire = 34,
	m020_160_com = 35,
	m020_170_darius = 36,
	m020_180_darius = 37,
} //values:20

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_m030
{
	/// <summary>
	/// Values 1 to 29 follow the listing except for inserted entries. m030_092 = 30, m030_094 = 31,
	/// m030_165 = 32, m030_265 = 33 and m030_300 = 34.
	/// </summary>
	m030_010_darius = 1,
	m030_020_farah = 2,
	m030_030_darius = 3,
	m030_040_farah = 4,
	m030_050_com = 5,
	m030_060_darius = 6,
	m030_070_pirate = 7,
	m030_080_darius = 8,
	m030_090_pirate = 9,
	m030_092_pirate_2 = 30,
	m030_094_pirate = 31,
	m030_100_darius = 10,
	m030_110_darius = 11,
	m030_120_darius = 12,
	m030_130_sumire = 13,
	m030_140_farah = 14,
	m030_150_guardsman = 15,
	m030_160_farah = 16,
	m030_165_darius = 32,
	m030_170_guardsman = 17,
	m030_180_farah = 18,
	m030_190_guardsman = 19,
	m030_200_farah = 20,
	m030_210_guardsman = 21,
	m030_220_darius = 22,
	m030_230_farah = 23,
	m030_240_darius = 24,
	m030_250_farah = 25,
	m030_260_enemycaptain = 26,
	m030_265_darius = 33,
	m030_270_yang = 27,
	m030_280_sumire = 28,
	m030_290_farah = 29,
	m030_300_enemycaptain = 34,
} //values:34

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_m040
{
	/// <summary>
	/// m040_010 to m040_210 take 1 to 21. The inserted m040_044 and m040_047 take 22 and 23, and
	/// m040_215 to m040_240 take 24 to 27.
	/// </summary>
	m040_010_darius = 1,
	m040_020_darius = 2,
	m040_030_prisoncom = 3,
	m040_040_darius = 4,
	m040_044_alexander = 22,
	m040_047_kamea = 23,
	m040_050_darius = 5,
	m040_060_sumire = 6,
	m040_070_prisoncom = 7,
	m040_080_warden = 8,
	m040_090_darius = 9,
	m040_100_darius = 10,
	m040_110_sumire = 11,
	m040_120_darius = 12,
	m040_130_darius = 13,
	m040_140_darius = 14,
	m040_150_darius = 15,
	m040_160_darius = 16,
	m040_170_darius = 17,
	m040_180_darius = 18,
	m040_190_sumire = 19,
	m040_200_darius = 20,
	m040_210_com = 21,
	m040_215_kamea = 24,
	m040_220_alexander = 25,
	m040_230_kamea = 26,
	m040_240_alexander = 27,
} //values:27

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_m050
{
	/// <summary>
	/// Values rise by one in listing order from 1 to 36. The jump in the name numbers from 220 to
	/// 310 does not skip any value.
	/// </summary>
	m050_010_darius = 1,
	m050_020_darius = 2,
	m050_030_darius = 3,
	m050_040_darius = 4,
	m050_050_alexander = 5,
	m050_060_com = 6,
	m050_070_sumire = 7,
	m050_080_darius = 8,
	m050_090_com = 9,
	m050_100_victoria = 10,
	m050_110_victoria = 11,
	m050_120_darius = 12,
	m050_130_victoria = 13,
	m050_140_victoria = 14,
	m050_150_victoria = 15,
	m050_160_victoria = 16,
	m050_170_darius = 17,
	m050_180_com = 18,
	m050_190_victoria = 19,
	m050_200_victoria = 20,
	m050_210_victoria = 21,
	m050_220_victoria = 22,
	m050_310_kamea = 23,
	m050_320_sumire = 24,
	m050_330_alexander = 25,
	m050_340_kamea = 26,
	m050_350_kamea = 27,
	m050_360_kamea = 28,
	m050_370_victoria = 29,
	m050_380_victoria = 30,
	m050_390_victoria = 31,
	m050_400_victoria = 32,
	m050_410_victoria = 33,
	m050_420_victoria = 34,
	m050_430_victoria = 35,
	m050_440_kamea = 36,
} //values:36

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_m060
{
	/// <summary>
	/// Values run 1 to 38 in listing order with no gaps. The jump from m060_320 to m060_410 does
	/// not skip any value.
	/// </summary>
	m060_010_yang = 1,
	m060_020_yang = 2,
	m060_030_kamea = 3,
	m060_040_yang = 4,
	m060_050_kamea = 5,
	m060_060_sumire = 6,
	m060_070_com = 7,
	m060_080_darius = 8,
	m060_090_yang = 9,
	m060_100_kamea = 10,
	m060_110_yang = 11,
	m060_120_kamea = 12,
	m060_130_yang = 13,
	m060_140_sldfcom = 14,
	m060_150_farah = 15,
	m060_160_sldfcom = 16,
	m060_170_farah = 17,
	m060_180_kamea = 18,
	m060_190_darius = 19,
	m060_200_farah = 20,
	m060_210_kamea = 21,
	m060_220_farah = 22,
	m060_230_farah = 23,
	m060_240_sumire = 24,
	m060_250_sldfcom = 25,
	m060_260_kamea = 26,
	m060_270_farah = 27,
	m060_280_darius = 28,
	m060_290_kamea = 29,
	m060_300_yang = 30,
	m060_310_kamea = 31,
	m060_320_yang = 32,
	m060_410_farah = 33,
	m060_420_yang = 34,
	m060_430_sumire = 35,
	m060_440_sumire = 36,
	m060_450_farah = 37,
	m060_460_sumire = 38,
} //values:38

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_m065
{
	/// <summary>
	/// Unlike the neighbouring mission enums, this one starts at 0. So
	/// default(AudioSwitch_dialog_lines_m065) is m065_010_samuel, and values run 0 to 32 in order.
	/// </summary>
	m065_010_samuel = 0,
	m065_020_kamea = 1,
	m065_030_samuel = 2,
	m065_040_sumire = 3,
	m065_050_com = 4,
	m065_060_kamea = 5,
	m065_070_yang = 6,
	m065_080_kamea = 7,
	m065_090_farah = 8,
	m065_100_sldfcom = 9,
	m065_110_yang = 10,
	m065_120_yang = 11,
	m065_130_com = 12,
	m065_140_kamea = 13,
	m065_150_darius = 14,
	m065_160_kamea = 15,
	m065_170_farah = 16,
	m065_180_yang = 17,
	m065_190_sumire = 18,
	m065_200_kamea = 19,
	m065_210_yang = 20,
	m065_220_darius = 21,
	m065_310_yang = 22,
	m065_320_kamea = 23,
	m065_330_yang = 24,
	m065_340_ostergaard = 25,
	m065_350_ostergaard = 26,
	m065_360_ostergaard = 27,
	m065_370_ostergaard = 28,
	m065_380_yang = 29,
	m065_390_yang = 30,
	m065_400_kamea = 31,
	m065_410_ostergaard = 32,
} //values:33

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_m070
{
	/// <summary>
	/// Values run 1 to 34 in listing order, so the name number and the value do not match. For
	/// example, m070_310_darius = 22.
	/// </summary>
	m070_010_darius = 1,
	m070_020_yang = 2,
	m070_030_sumire = 3,
	m070_040_darius = 4,
	m070_050_darius = 5,
	m070_060_com = 6,
	m070_070_sumire = 7,
	m070_080_yang = 8,
	m070_090_darius = 9,
	m070_100_darius = 10,
	m070_110_sumire = 11,
	m070_120_darius = 12,
	m070_130_sumire = 13,
	m070_140_darius = 14,
	m070_150_darius = 15,
	m070_160_sumire = 16,
	m070_170_darius = 17,
	m070_180_sumire = 18,
	m070_190_darius = 19,
	m070_200_darius = 20,
	m070_210_darius = 21,
	m070_310_darius = 22,
	m070_320_kamea = 23,
	m070_330_victoria = 24,
	m070_340_victoria = 25,
	m070_350_victoria = 26,
	m070_360_alexander = 27,
	m070_370_victoria = 28,
	m070_380_kamea = 29,
	m070_390_com = 30,
	m070_400_kamea = 31,
	m070_410_darius = 32,
	m070_420_kamea = 33,
	m070_430_darius = 34,
} //values:34

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_m080
{
	/// <summary>
	/// Values run 1 to 36 in listing order, and there is no member at 0.
	/// </summary>
	m080_010_sumire = 1,
	m080_020_farah = 2,
	m080_030_yang = 3,
	m080_040_farah = 4,
	m080_050_farah = 5,
	m080_060_sumire = 6,
	m080_070_farah = 7,
	m080_080_com = 8,
	m080_090_farah = 9,
	m080_100_farah = 10,
	m080_110_stationchief = 11,
	m080_120_stationchief = 12,
	m080_130_stationchief = 13,
	m080_140_farah = 14,
	m080_150_darius = 15,
	m080_160_darius = 16,
	m080_170_farah = 17,
	m080_180_darius = 18,
	m080_190_sumire = 19,
	m080_200_darius = 20,
	m080_210_sumire = 21,
	m080_220_farah = 22,
	m080_230_sumire = 23,
	m080_240_farah = 24,
	m080_250_sumire = 25,
	m080_260_farah = 26,
	m080_310_farah = 27,
	m080_320_farah = 28,
	m080_330_farah = 29,
	m080_340_farah = 30,
	m080_350_engineer01 = 31,
	m080_360_farah = 32,
	m080_370_darius = 33,
	m080_380_farah = 34,
	m080_390_ostergaard = 35,
	m080_400_ostergaard = 36,
} //values:36

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_character_type_pilots
{
	/// <summary>
	/// The 29 members cover exactly 6 through 34, scattered across an alphabetical listing. Values
	/// 0 to 5 have no member, so default(AudioSwitch_dialog_character_type_pilots) is unnamed.
	/// </summary>
	f_bear02 = 17,
	f_creep01 = 15,
	f_glum01_russian = 12,
	f_kamea = 21,
	f_overload01 = 6,
	f_pro01 = 7,
	f_pro01_brit = 20,
	f_pro02_asian = 10,
	f_pro02_irish = 19,
	f_pro04_midwest = 22,
	f_pro05_tanesha = 25,
	f_pro06_tough = 26,
	f_pro07 = 27,
	f_victoria = 23,
	m_bear01 = 8,
	m_ermy01 = 14,
	m_murdock01 = 9,
	m_overload02 = 16,
	m_pro01_stark_chad = 28,
	m_pro02_david = 29,
	m_pro03_brit = 11,
	m_pro04_brad = 30,
	m_pro05_rick = 31,
	m_pro06_matthew = 32,
	m_pro07_allan = 33,
	m_raju = 24,
	m_rizzo01 = 13,
	m_vizzini01 = 18,
	/// <summary>
	/// pilot_player_computer holds the highest value, 34.
	/// </summary>
	pilot_player_computer = 34,
} //values:29

[WwiseStateList]
[WwiseManagedEnum]
public enum AudioState_mech_engine_damage
{
	/// <summary>
	/// The a_, b_ and c_ prefixes make alphabetical order agree with the value order 0, 1, 2. None
	/// = 3 comes after all of them.
	/// </summary>
	a_mech_engine_damage_normal  = 0,
	b_mech_engine_damage_mild  = 1,
	c_mech_engine_damage_bad  = 2,
	None  = 3,
} // | None:4 values

[WwiseStateList]
[WwiseManagedEnum]
public enum AudioState_Player_State
{
	/// <summary>
	/// alive = 3 and dead = 4, with None = 2 below them. No member is 0, so an unassigned field of
	/// this type holds an unnamed value.
	/// </summary>
	alive  = 3,
	dead  = 4,
	None  = 2,
} // | None:3 values

[WwiseStateList]
[WwiseManagedEnum]
public enum AudioState_under_water
{
	/// <summary>
	/// None = 0 makes the default value None. The two real states take 1 and 2.
	/// </summary>
	None  = 0,
	underwater_no  = 1,
	underwater_yes  = 2,
} // | None:3 values
