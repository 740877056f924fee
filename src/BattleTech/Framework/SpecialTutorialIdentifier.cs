/*
 * Serializable enum of special tutorial behaviours; None is 0 and ForceMeleeAttacks is 1.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("SpecialTutorialIdentifier")]
    public enum SpecialTutorialIdentifier
    {
        None = 0,
        ForceMeleeAttacks
    }
}
