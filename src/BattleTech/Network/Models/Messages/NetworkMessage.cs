/*
 * Base of the message classes, carrying a destination server token, client token, message ID and
 * player ID tagged for networking serialization. It also holds untagged local data: MessageType,
 * OrderID and SenderInfo. Subclasses set MessageType in their constructors.
 */
using BattleTech.Common.Models;
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages
{
    [SerializableContract("NetworkMessage")]
    public class NetworkMessage
    {
        public NetworkMessageType MessageType { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string DestinationServerToken { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string ClientToken { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public uint MessageID { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string PlayerID { get; set; }

        public uint? OrderID { get; set; }

        public NetworkPlayerInfo SenderInfo { get; set; }

        public string MessageFullIdentity
        {
            // Joins both tokens and the ID. For example, server "s1", client "c2" and ID 7 give
            // "s1-c2:7", and a null token appears as empty text.
            get { return string.Format("{0}-{1}:{2}", DestinationServerToken, ClientToken, MessageID); }
        }

        /// <summary>
        /// Protected so only subclasses can preset the destination token, and MessageType stays at
        /// its default here.
        /// </summary>
        protected NetworkMessage(string serverToken)
        {
            DestinationServerToken = serverToken;
        }

        public NetworkMessage() { }
    }
}
