/*
 * Serializable enum of duration kinds; Rounds is 0 and the default, followed by Phases, Instant
 * and AfterMoveComplete.
 */
using BattleTech.Serialization;

namespace BattleTech.Designed
{
    [SerializableEnum("DurationType")]
    public enum DurationType
    {
        Rounds,
        Phases,
        Instant,
        AfterMoveComplete
    }
}
