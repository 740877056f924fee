/*
 * Defines the weapon subtype and weapon type enums, each serialized under its given name; both use
 * implicit numbering, so members keep their numbers only while the order stays the same.
 */
using BattleTech.Serialization;

namespace BattleTech {
    /// <summary>
    /// Values follow declaration order from NotSet at 0; the blank line doesn't break the count, so
    /// COILS is 42 and COILL 44, and inserting a member earlier shifts every later number.
    /// </summary>
    [SerializableEnum("WeaponSubType")]
    public enum WeaponSubType {
        NotSet,
        AC2,
        AC5,
        AC10,
        AC20,
        Gauss,
        SmallLaser,
        MediumLaser,
        LargeLaser,
        PPC,
        LRM5,
        LRM10,
        LRM15,
        LRM20,
        SRM2,
        SRM4,
        SRM6,
        Flamer,
        MachineGun,
        Melee,
        AMS,
        DFA,
        AIImaginary,
        SmallLaserPulse,
        MediumLaserPulse,
        LargeLaserPulse,
        SmallLaserER,
        MediumLaserER,
        LargeLaserER,
        PPCER,
        UAC2,
        UAC5,
        UAC10,
        UAC20,
        LB2X,
        LB5X,
        LB10X,
        LB20X,
        SRMInferno,
        Narc,
        PPCSnub,
        TAG,

        COILS,
        COILM,
        COILL
    }

    [SerializableEnum("WeaponType")]
    public enum WeaponType {
        NotSet,         // 0
        Autocannon,     // 1
        Gauss,          // 2
        Laser,          // 3
        PPC,            // 4
        LRM,            // 5
        SRM,            // 6
        Flamer,         // 7
        MachineGun,     // 8
        Melee,          // 9
        AMS,            // 10,
        /// <summary>
        /// A member added after COIL would get 12 without shifting any of the numbers noted above.
        /// </summary>
        COIL            // 11
    }
}
