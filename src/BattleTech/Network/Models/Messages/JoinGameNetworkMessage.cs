/*
 * Announces a player joining a game: slot, handle, heraldry and unlock data as JSON strings, and
 * whether that player is the host.
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages
{
    [SerializableContract("JoinGameNetworkMessage")]
    public class JoinGameNetworkMessage : NetworkMessage
    {
        [SerializableMember(SerializationTarget.Networking)]
        public int PlayerSlot { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string PlayerHandle { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string HeraldryDefJson { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string MPUnlockJson { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public bool IsHost { get; set; }

        /// <summary>
        /// This is the only property here without the networking tag, so it is not among the
        /// serialized members and holds 0 until assigned.
        /// </summary>
        public long ConnectionID { get; set; }

        public JoinGameNetworkMessage()
        {
            MessageType = NetworkMessageType.Join;
        }
    }
}
