/*
 * Defines ammunition enums; only AmmoCategory carries the serialization attribute.
 */
namespace BattleTech
{
    using BattleTech.Serialization;

    // An enumeration of the weapon AmmoCategories.

    [SerializableEnum("AmmoCategory")]
    public enum AmmoCategory
    {
        /// <summary>
        /// NotSet is zero, so it is the default value of an unassigned AmmoCategory field.
        /// </summary>
        NotSet,
        AC2,
        AC5,
        AC10,
        AC20,
        LRM,
        SRM,
        MG,
        AMS,
        GAUSS,
        Flamer,
    }

    public enum AmmunitionType
    {
        Normal,
        Special,
    }
}
