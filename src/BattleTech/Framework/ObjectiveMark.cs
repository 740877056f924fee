/*
 * Serializable enum of objective target marks; None (0) is the default.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("ObjectiveMark")]
    public enum ObjectiveMark
    {
        None,
        AttackTarget,
        DefendTarget
    }
}
