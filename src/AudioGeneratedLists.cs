/// <summary>
/// Generated sound lists that the audio code names. Member names are looked up by name in the
/// matching *Ids classes (AudioEventIds_aircraft, AudioSwitchIds_dialog_lines_pilots ...), so they
/// must stay in step with those fields.
/// </summary>
[WwiseEventList]
[WwiseManagedEnum]
public enum AudioEventList_aircraft
{
    aircraft_dropship_gencon_landing,
    aircraft_leopard_destruction,
    aircraft_leopard_landing,
    aircraft_leopard_takeoff,
    aircraft_leopard_touchAndGo,
    aircraft_union_destruction,
    aircraft_union_landing
}

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_pilots
{
    acquired_object,
    acquired_vip,
    airstrike_them,
    airstrike_us,
    ammo_gone_ac10,
    ammo_gone_ac2,
    ammo_gone_ac20,
    ammo_gone_ac5,
    ammo_gone_flamer,
    ammo_gone_generic,
    ammo_gone_guass,
    ammo_gone_lrm,
    ammo_gone_mg,
    ammo_gone_multiple,
    ammo_gone_srm,
    artillery_them,
    artillery_us,
    building_destroyed,
    chatter,
    chatter_arid,
    chatter_frozen,
    chatter_jungle,
    chatter_martian,
    chatter_urban,
    chatter_verdant,
    chosen,
    done,
    drone_deployed,
    enemy_critical,
    enemy_kill,
    enemy_presence_first,
    enemy_presence_more,
    enemy_vehicle_kill,
    friendly_destroyed,
    friendly_killed,
    generic,
    hit_barely,
    hit_critical,
    hit_hard,
    hit_internal,
    jump,
    mech_down,
    mech_limping,
    mech_powerup,
    mech_up,
    move,
    overheat_shutdown,
    overheat_warning,
    pilot_death,
    pilot_demoralized,
    pilot_ejecting,
    pilot_hit,
    pilot_hurt,
    pilot_inspired,
    pilot_wakes,
    pvp_start,
    reserve,
    retreat,
    sensor_lock_onthem,
    sensor_lock_onus,
    sprint,
    support_used,
    target_alpha,
    target_dfa,
    target_fire,
    target_melee,
    target_missed,
    target_multi,
    target_rear,
    target_structure,
    turret_destroyed,
    warning_flank,
    weapon_lost,
    weapon_lost_all
}

/// <summary>Mission 100's lines; only the type is named (as a sound bank entry).</summary>
[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_dialog_lines_m100
{
}

[WwiseTriggerList]
[WwiseManagedEnum]
public enum AudioTriggerList
{
    Argo_TimeAdvancing,
    Argo_TimePaused
}
