/*
 * Announces a player leaving a game, by slot and handle, with a free-text reason.
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages
{
    [SerializableContract("LeaveGameNetworkMessage")]
    public class LeaveGameNetworkMessage : NetworkMessage
    {
        [SerializableMember(SerializationTarget.Networking)]
        public int PlayerSlot { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string PlayerHandle { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string Reason { get; set; }

        public LeaveGameNetworkMessage()
        {
            MessageType = NetworkMessageType.Leave;
            // A leave message built without setting Reason reports a lost connection, and callers
            // with another cause must overwrite it.
            Reason = "Connection lost";
        }
    }
}
