/*
 * Groups named integer values into enums that each carry the WwiseSwitchList and WwiseManagedEnum
 * attributes, and one also carries a SerializableEnum attribute that repeats its own name. None of
 * them has methods or state; what matters is each member's name and its integer value. A member
 * without an explicit value takes the previous value plus one, starting from zero. Several enums
 * therefore set explicit values to start high or to leave gaps, and inserting, removing or
 * reordering a member changes the integer behind every later implicit member.
 */
using BattleTech.Serialization;

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_mech_engine_damaged_badly_yesno
{
    /// <summary>
    /// The no member is 0 and is therefore the enum's default value; yes is 1.
    /// </summary>
    damaged_badly_no,
    damaged_badly_yes
}

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_mech_engine_damaged_mildly_yesno
{
    damaged_mildly_no,
    damaged_mildly_yes
}

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_mech_foot_type
{
    /// <summary>
    /// bird is 0, the default, and human is 1.
    /// </summary>
    bird,
    human
}

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_mech_weight_type
{
    /// <summary>
    /// Values run from 0 to 3 in declaration order, so comparing the underlying integers follows
    /// this order.
    /// </summary>
    a_light,
    b_medium,
    c_heavy,
    d_assault
}

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_surface_type
{
    /// <summary>
    /// dirt is 0, and the explicit values that follow leave 1 and 3 unassigned.
    /// </summary>
    dirt,
    metal = 2,
    /// <summary>
    /// Counting resumes from snow at 4, so wood is 5, brush is 6, and so on up to mech_critical_hit
    /// at 17.
    /// </summary>
    snow = 4,
    wood,
    brush,
    concrete,
    debris_glass,
    gravel,
    ice,
    lava,
    mud,
    sand,
    water_deep,
    water_shallow,
    mech_internal_structure,
    mech_critical_hit
}

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_under_water
{
    /// <summary>
    /// As in the other yes/no enums, the no member is 0 and so is the default.
    /// </summary>
    underwater_no,
    underwater_yes
}

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_radio_yesno
{
	radio_no,
	radio_yes
}

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_restoration_mission
{
	/// <summary>
	/// Implicit values run from 0 here to 44 at the last member, one per member in declaration
	/// order.
	/// </summary>
	rm010_110_kamea,
	rm010_120_kamea,
	rm010_130_kamea,
	rm010_140_kamea,
	rm010_150_kamea,
	rm010_160_andris,
	rm020_110_kamea,
	rm020_120_kamea,
	rm020_130_kamea,
	rm030_110_kamea,
	rm030_120_kamea,
	rm030_130_kamea,
	rm030_140_kamea,
	rm030_150_enemy_pilot01,
	rm030_160_enemy_pilot02,
	rm030_170_enemy_pilot03,
	rm030_180_kamea,
	rm030_190_kamea,
	rm040_110_kamea,
	rm040_120_kamea,
	rm040_130_kamea,
	rm050_110_kamea,
	rm050_120_enemy_base_commander01,
	rm050_130_kamea,
	rm050_140_kamea,
	rm050_150_kamea,
	rm050_160_kamea,
	rm050_170_kamea,
	rm050_180_kamea,
	rm060_110_kamea,
	rm060_120_enemy_mechcommander01,
	rm060_130_enemy_mechcommander01,
	rm060_140_enemy_mechcommander01,
	rm060_150_kamea,
	rm070_110_kamea,
	rm070_120_kamea,
	rm070_130_enemy_forward_observer01,
	rm070_140_enemy_forward_observer01,
	rm070_150_kamea,
	rm070_160_dropship_pilot01,
	rm070_170_kamea,
	rm070_180_kamea,
	rm070_190_kamea,
	rm070_200_kamea,
	rm070_210_kamea
}

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_procedural_mission
{
	/// <summary>
	/// Counting starts at 95 instead of 0, and each following member adds one, so the three
	/// hostilesInbound members are 95 to 97 and the last member lands on 165.
	/// </summary>
	vo_bkt_0101_hostilesInbound = 95,
	vo_bkt_0102_hostilesInbound,
	vo_bkt_0103_hostilesInbound,
	vo_bkt_0111_killConfirmed,
	vo_bkt_0112_killConfirmed,
	vo_bkt_0113_killConfirmed,
	vo_bkt_0121_priTarDestroyed_all,
	vo_bkt_0122_priTarDestroyed_all,
	vo_bkt_0123_priTarDestroyed_all,
	vo_bkt_0131_escape,
	vo_bkt_0132_escape,
	vo_bkt_0133_escape,
	vo_bkt_0141_runningOutOfTime,
	vo_bkt_0142_runningOutOfTime,
	vo_bkt_0143_runningOutOfTime,
	vo_bkt_0201_ambushConvoy_eyesOnTarget,
	vo_bkt_0202_ambushConvoy_eyesOnTarget,
	vo_bkt_0203_ambushConvoy_eyesOnTarget,
	vo_bkt_0211_ambushConvoy_priTarDamaged,
	vo_bkt_0212_ambushConvoy_priTarDamaged,
	vo_bkt_0213_ambushConvoy_priTarDamaged,
	vo_bkt_0301_assassinate_tarDamaged,
	vo_bkt_0302_assassinate_tarDamaged,
	vo_bkt_0303_assassinate_tarDamaged,
	vo_bkt_0311_assassinate_ambushWarning,
	vo_bkt_0312_assassinate_ambushWarning,
	vo_bkt_0313_assassinate_ambushWarning,
	vo_bkt_0321_assassinate_targetFleeing,
	vo_bkt_0322_assassinate_targetFleeing,
	vo_bkt_0323_assassinate_targetFleeing,
	vo_bkt_0401_captureBase_areaNotClear,
	vo_bkt_0402_captureBase_areaNotClear,
	vo_bkt_0403_captureBase_areaNotClear,
	vo_bkt_0411_captureBase_goToNextObj,
	vo_bkt_0412_captureBase_goToNextObj,
	vo_bkt_0413_captureBase_goToNextObj,
	vo_bkt_0501_captureEscort_inPositionHoldOut,
	vo_bkt_0502_captureEscort_inPositionHoldOut,
	vo_bkt_0503_captureEscort_inPositionHoldOut,
	vo_bkt_0511_captureEscort_objSecured,
	vo_bkt_0512_captureEscort_objSecured,
	vo_bkt_0513_captureEscort_objSecured,
	vo_bkt_0601_defendBase_turretApcs,
	vo_bkt_0602_defendBase_turretApcs,
	vo_bkt_0603_defendBase_turretApcs,
	vo_bkt_0611_defendBase_allyReinforcements,
	vo_bkt_0612_defendBase_allyReinforcements,
	/// <summary>
	/// No 0613 member is declared, so this member is 142 and follows directly after 0612 at 141.
	/// </summary>
	vo_bkt_0621_defendBase_allyStruct_damage,
	vo_bkt_0622_defendBase_allyStruct_damage,
	vo_bkt_0623_defendBase_allyStruct_damage,
	vo_bkt_0631_defendBase_allyStruct_destroyed,
	vo_bkt_0632_defendBase_allyStruct_destroyed,
	vo_bkt_0633_defendBase_allyStruct_destroyed,
	vo_bkt_0701_destroyBase_enemyStruct_damaged,
	vo_bkt_0702_destroyBase_enemyStruct_damaged,
	vo_bkt_0703_destroyBase_enemyStruct_damaged,
	vo_bkt_0711_destroyBase_enemyStruct_destroyed,
	vo_bkt_0712_destroyBase_enemyStruct_destroyed,
	vo_bkt_0713_destroyBase_enemyStruct_destroyed,
	vo_bkt_0801_rescue_assetUnderFire,
	vo_bkt_0802_rescue_assetUnderFire,
	vo_bkt_0803_rescue_assetUnderFire,
	vo_bkt_0811_rescue_assetUnderFire_sec,
	vo_bkt_0812_rescue_assetUnderFire_sec,
	vo_bkt_0813_rescue_assetUnderFire_sec,
	vo_bkt_0821_rescue_assetInHand,
	vo_bkt_0822_rescue_assetInHand,
	vo_bkt_0823_rescue_assetInHand,
	vo_bkt_0831_rescue_assetInHand_sec,
	vo_bkt_0832_rescue_assetInHand_sec,
	vo_bkt_0833_rescue_assetInHand_sec
}

[WwiseSwitchList]
[WwiseManagedEnum]
[SerializableEnum("AudioSwitch_dialog_origin_type")]
public enum AudioSwitch_dialog_origin_type
{
	/// <summary>
	/// broadcast through prisoncom take the values 0 to 5 in order.
	/// </summary>
	broadcast,
	computer,
	dropship,
	miningcom,
	pilot,
	prisoncom,
	/// <summary>
	/// pirate_prison is set to 7 and sldfcom to 6, so declaration order here differs from numeric
	/// order.
	/// </summary>
	pirate_prison = 7,
	sldfcom = 6
}

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_m090
{
	/// <summary>
	/// Counting starts at 1, so no member has the value 0 and the enum's default value matches no
	/// name; members up to m090_320_yang are 1 to 32.
	/// </summary>
	m090_010_kamea = 1,
	m090_020_darius,
	m090_030_kamea,
	m090_040_sumire,
	m090_050_kamea,
	m090_060_darius,
	m090_070_kamea,
	m090_080_kamea,
	m090_090_darius,
	m090_100_com,
	m090_110_sumire,
	m090_120_sumire,
	m090_130_taurianpilot,
	m090_140_sumire,
	m090_150_sumire,
	m090_160_darius,
	m090_170_sumire,
	m090_180_darius,
	m090_190_darius,
	m090_200_kamea,
	m090_210_darius,
	m090_220_kamea,
	m090_230_victoria,
	m090_240_darius,
	m090_250_kamea,
	m090_260_sumire,
	m090_270_kamea,
	m090_280_victoria,
	m090_290_kamea,
	m090_300_victoria,
	m090_310_kamea,
	m090_320_yang,
	/// <summary>
	/// The explicit 34 leaves 33 unused, and the members after this one run from 35 to 44.
	/// </summary>
	m090_420_victoria = 34,
	m090_430_victoria,
	m090_440_victoria,
	m090_450_victoria,
	m090_460_victoria,
	m090_470_victoria,
	m090_480_victoria,
	m090_490_kamea,
	m090_500_kamea,
	m090_510_kamea,
	m090_520_victoria,
	/// <summary>
	/// Set to 46, which leaves 45 unused after m090_520_victoria at 44.
	/// </summary>
	m090_540_kamea = 46
}

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_missions
{
	/// <summary>
	/// Values follow declaration order, not the numbers in the names: m010 is 0 and m090 is 8.
	/// </summary>
	m010,
	m020,
	m030,
	m040,
	m050,
	m060,
	m070,
	m080,
	m090,
	m100,
	/// <summary>
	/// m065 is 10 and m005 is 11 because they are declared after m100 at 9.
	/// </summary>
	m065,
	m005
}

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_zzzdialog_mission_002_gencon
{
	/// <summary>
	/// Values run from 0 to 6 in order, one less than the leading digit in each name.
	/// </summary>
	vo_1_darius_intro01,
	vo_2_darius_intro02,
	vo_3_darius_base_reached01,
	vo_4_enemycommander_base_reached02,
	vo_5_darius_base_reached03,
	vo_6_darius_1st_contact,
	vo_7_darius_success
}
