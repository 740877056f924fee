/*
 * Wraps a MessageCenterMessage so it can travel inside a network message.
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages
{
    [SerializableContract("NetMessageCenterMessage")]
    public class NetMessageCenterMessage : NetworkMessage
    {
        [SerializableMember(SerializationTarget.Networking)]
        public MessageCenterMessage Message { get; set; }

        public NetMessageCenterMessage()
        {
            MessageType = NetworkMessageType.MessageCenterMessage;
        }

        /// <summary>
        /// Chains to the protected base constructor to set DestinationServerToken, then stores the
        /// message and sets MessageType, which the base constructor leaves at its default.
        /// </summary>
        public NetMessageCenterMessage(string serverToken, MessageCenterMessage message) : base(serverToken)
        {
            Message = message;
            MessageType = NetworkMessageType.MessageCenterMessage;
        }
    }
}
