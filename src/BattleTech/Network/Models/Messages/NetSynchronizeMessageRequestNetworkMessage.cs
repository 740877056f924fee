/*
 * Network request that names a message-center message type to synchronize, carrying only that type
 * and not the message itself.
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages
{
    [SerializableContract("NetSynchronizedMSMNetworkMessage")]
    public class NetSynchronizeMessageRequestNetworkMessage : NetworkMessage
    {
        [SerializableMember(SerializationTarget.Networking)]
        public MessageCenterMessageType MessageCenterMessageType;

        public NetSynchronizeMessageRequestNetworkMessage()
        {
            MessageType = NetworkMessageType.NetSynchronizeMessageRequest;
        }

        /// <summary>
        /// Copies just the MessageType of the given message, which is dereferenced and so must not
        /// be null. Either Init overload fills the field after construction.
        /// </summary>
        public void Init(MessageCenterMessage message)
        {
            this.MessageCenterMessageType = message.MessageType;
        }

        public void Init(MessageCenterMessageType messageType)
        {
            this.MessageCenterMessageType = messageType;
        }
    }
}
