namespace BattleTech
{
    using System;
    using BattleTech;
    using UnityEngine;
    using BattleTech.Serialization;

    /// <summary>
    /// Front locations match ChassisLocations bit for bit; the rear torso bits, 256 to 1024, have
    /// no chassis equivalent.
    /// </summary>
    [SerializableEnum("Types_ArmorLocation")]
    [System.FlagsAttribute]
    public enum ArmorLocation
    {
        // Enum: None
        None = 0,

        // Enum: Head
        Head = 1,

        // Enum: LeftArm
        LeftArm = 2,

        // Enum: LeftTorso
        LeftTorso = 4,

        // Enum: CenterTorso
        CenterTorso = 8,

        // Enum: RightTorso
        RightTorso = 16,

        // Enum: RightArm
        RightArm = 32,

        // Enum: LeftLeg
        LeftLeg = 64,

        // Enum: RightLeg
        RightLeg = 128,

        // Enum: LeftTorsoRear
        LeftTorsoRear = 256,

        // Enum: CenterTorsoRear
        CenterTorsoRear = 512,

        // Enum: RightTorsoRear
        RightTorsoRear = 1024,

        // Enum: Invalid
        Invalid = 65536,
    }
}
