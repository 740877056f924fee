/*
 * Serializable enum with OnCompleteObjective (0, the default) and OnEnterRegion (1).
 */
using BattleTech.Serialization;

namespace BattleTech.Designed
{
    [SerializableEnum("ApplyTagsWhen")]
    public enum ApplyTagsWhen
    {
        OnCompleteObjective,
        OnEnterRegion
    }
}
