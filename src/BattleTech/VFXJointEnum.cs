namespace BattleTech
{
    /// <summary>
    /// Where on a mech an effect is played; the values are the chassis location bits, so a joint and
    /// a location pick the same VFX transform.
    /// </summary>
    public enum VFXJointEnum
    {
        Head = (int)ChassisLocations.Head,
        LeftArm = (int)ChassisLocations.LeftArm,
        LeftTorso = (int)ChassisLocations.LeftTorso,
        Torso = (int)ChassisLocations.CenterTorso,
        RightTorso = (int)ChassisLocations.RightTorso,
        RightArm = (int)ChassisLocations.RightArm,
        LeftLeg = (int)ChassisLocations.LeftLeg,
        RightLeg = (int)ChassisLocations.RightLeg,
    }
}
