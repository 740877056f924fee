/*
 * Serializable weapon categories; NotSet is 0, so an uninitialized value is NotSet, followed by
 * Ballistic through Melee.
 */
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableEnum("WeaponCategory")]
    public enum WeaponCategory
    {
        NotSet,
        Ballistic,
        Energy,
        Missile,
        AntiPersonnel,
        AMS,
        Melee
    }
}
