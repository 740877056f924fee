/*
 * Serializable enum of timer states; INVALID_UNSET is 0, so an uninitialized value reads as unset.
 */
using BattleTech.Serialization;

namespace BattleTech.Designed
{
    [SerializableEnum("TimerStatusType")]
    public enum TimerStatusType
    {
        INVALID_UNSET,
        Running,
        NotRunning
    }
}
