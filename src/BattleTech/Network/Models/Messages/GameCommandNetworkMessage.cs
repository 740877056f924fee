/*
 * Network message asking for a game command, with the requesting player's slot and a string
 * payload.
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages
{
    [SerializableContract("Game Command Network Message")]
    public class GameCommandNetworkMessage : NetworkMessage
    {
        [SerializableMember(SerializationTarget.Networking)]
        public NetworkCommand CommandRequest { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public int PlayerRequestingSlot { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string Payload { get; set; }

        public GameCommandNetworkMessage()
        {
            MessageType = NetworkMessageType.GameCommand;
        }

        /// <summary>
        /// Stores the given command and sets MessageType itself instead of chaining to the
        /// parameterless constructor, so both constructors end with GameCommand as the type.
        /// </summary>
        public GameCommandNetworkMessage(NetworkCommand command)
        {
            CommandRequest = command;
            MessageType = NetworkMessageType.GameCommand;
        }
    }
}
