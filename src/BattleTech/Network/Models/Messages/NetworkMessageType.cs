/*
 * Serializable ushort message type codes that start at DebugMessage = 1 and run in sequence to
 * NetSynchronizeMessageRequest = 15. A zero code matches no member, and inserting a member shifts
 * every later code.
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages
{
    [SerializableEnum("NetworkMessageType")]
    public enum NetworkMessageType : ushort
    {
        DebugMessage = 1,
        Join,
        Leave,
        LoadLevel,
        MessageCenterMessage,
        Chat,
        Response,
        GameSetup,
        PreviousRandomReport,
        GameVerificationMessage,
        GameContract,
        GameCommand,
        MechVerificationMessage,
        StatsCompareMessage,
        NetSynchronizeMessageRequest
    }
}
