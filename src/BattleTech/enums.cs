/*
 * Defines flag enums for building and chassis locations, both registered for serialization; each
 * named location takes its own bit, so locations combine with bitwise OR.
 */
namespace BattleTech
{
    using BattleTech.Serialization;

    [SerializableEnum("Types_BuildingLocation")]
    [System.FlagsAttribute]
    public enum BuildingLocation
    {
        // Enum: None
        None = 0,

        // Enum: Structure
        Structure = 1,

        // Enum: Invalid
        Invalid = 65536,
    }

    [SerializableEnum("ChassisLocations")]
    [System.FlagsAttribute]
    public enum ChassisLocations
    {
        None = 0,
        Head = 1 << 0,
        LeftArm = 1 << 1,
        LeftTorso = 1 << 2,
        CenterTorso = 1 << 3,
        RightTorso = 1 << 4,
        RightArm = 1 << 5,
        LeftLeg = 1 << 6,
        RightLeg = 1 << 7,

        /// <summary>
        /// All combines the eight single-location bits, giving 255.
        /// </summary>
        All = Head | LeftArm | LeftTorso | CenterTorso | RightTorso | RightArm | LeftLeg | RightLeg,
        Arms = LeftArm | RightArm,
        Torso = LeftTorso | CenterTorso | RightTorso,
        /// <summary>
        /// MainBody is the arms plus the torso, so it equals Arms | Torso.
        /// </summary>
        MainBody = LeftArm | LeftTorso | CenterTorso | RightTorso | RightArm,
        Legs = LeftLeg | RightLeg,
    }
}
