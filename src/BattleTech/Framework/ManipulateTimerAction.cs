/*
 * Serializable enum of timer operations; INVALID_UNSET is 0, followed by Pause, Resume and Reset
 * as 1 to 3.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("ManipulateTimerAction")]
    public enum ManipulateTimerAction
    {
        INVALID_UNSET,
        Pause,
        Resume,
        Reset
    }
}
