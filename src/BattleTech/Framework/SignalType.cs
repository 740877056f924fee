/*
 * Serializable enum of signals that starts at Relay = 1, so Trigger is 5 and the value 0 has no
 * member.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("SignalType")]
    public enum SignalType
    {
        Relay = 1,
        Activate,
        Deactivate,
        Finish,
        Trigger
    }
}
