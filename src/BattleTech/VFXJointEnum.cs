namespace BattleTech
{
    /// <summary>
    /// Where on a mech an effect is played; the values are the chassis location bits, so a joint and
    /// a location pick the same VFX transform.
    /// </summary>
    public enum VFXJointEnum
    {
        Head = ChassisLocations.Head,
        LeftArm = ChassisLocations.LeftArm,
        LeftTorso = ChassisLocations.LeftTorso,
        Torso = ChassisLocations.CenterTorso,
        RightTorso = ChassisLocations.RightTorso,
        RightArm = ChassisLocations.RightArm,
        LeftLeg = ChassisLocations.LeftLeg,
        RightLeg = ChassisLocations.RightLeg,
    }
}
