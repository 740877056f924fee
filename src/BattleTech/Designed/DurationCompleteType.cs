/*
 * Serializable enum with IgnoreObjective (0, the default), FailObjective (1) and SucceedObjective
 * (2).
 */
using BattleTech.Serialization;

namespace BattleTech.Designed
{
    [SerializableEnum("DurationCompleteType")]
    public enum DurationCompleteType
    {
        IgnoreObjective,
        FailObjective,
        SucceedObjective
    }
}
