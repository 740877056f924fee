/*
 * Serializable enum of objective status tests; INVALID_UNSET is 0, and InProgress through
 * NotInProgress take values 1 to 5.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("ObjectiveStatusEvaluationType")]
    public enum ObjectiveStatusEvaluationType
    {
        INVALID_UNSET,
        InProgress,
        Complete,
        Success,
        Failed,
        NotInProgress
    }
}
