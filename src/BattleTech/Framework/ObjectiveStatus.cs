/*
 * Serializable enum of objective states; Active is 0, so the default is Active rather than an
 * unset value.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("ObjectiveStatus")]
    public enum ObjectiveStatus
    {
        Active,
        Ignored,
        Succeeded,
        Failed,
        Hidden
    }
}
