/*
 * Serializable enum of objective completion results; INVALID_UNSET is 0, Succeed is 1 and Failed
 * is 2.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("CompleteObjectiveType")]
    public enum CompleteObjectiveType
    {
        INVALID_UNSET = 0,
        Succeed,
        Failed
    }
}
