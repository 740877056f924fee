/*
 * Reply message with a response type, a string payload and a list of error texts.
 */
using BattleTech.Serialization;
using System.Linq;

namespace BattleTech.Network.Models.Messages.Responses
{
    [SerializableContract("NetworkResponseMessage")]
    public class NetworkResponseMessage : NetworkMessage
    {
        [SerializableMember(SerializationTarget.Networking)]
        public NetworkResponseMessageType ResponseType { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string Payload { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string[] ErrorMessages { get; set; }

        public bool IsError
        {
            // True only when ErrorMessages holds at least one entry. A null array and an empty
            // array both count as no error, and ResponseType and Payload are not consulted.
            get { return ErrorMessages != null && ErrorMessages.Any(); }
        }

        public NetworkResponseMessage()
        {
            MessageType = NetworkMessageType.Response;
        }
    }
}
