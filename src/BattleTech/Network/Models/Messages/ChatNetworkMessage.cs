/*
 * Network chat message that adds the text, a numeric timestamp and the sender name to the
 * NetworkMessage base fields.
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages
{
    [SerializableContract("ChatNetworkMessage")]
    public class ChatNetworkMessage : NetworkMessage
    {
        [SerializableMember(SerializationTarget.Networking)]
        public string Message { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public long TimeStamp { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string SenderName { get; set; }

        public ChatNetworkMessage()
        {
            // MessageType has no serialization tag in the base class, so the constructor sets it
            // to mark this kind.
            MessageType = NetworkMessageType.Chat;
        }
    }
}
