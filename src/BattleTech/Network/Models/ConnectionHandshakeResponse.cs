/*
 * Answer to a connection handshake: an acceptance flag, error text, assigned player slot, host
 * flag and client token, all tagged for networking serialization. When unset, the flags read false
 * and PlayerSlot reads 0.
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models
{
    [SerializableContract("Connection Handshake")]
    public class ConnectionHandshakeResponse
    {
        [SerializableMember(SerializationTarget.Networking)] public bool IsAccepted { get; set; }

        [SerializableMember(SerializationTarget.Networking)] public string Error { get; set; }

        [SerializableMember(SerializationTarget.Networking)] public int PlayerSlot { get; set; }

        [SerializableMember(SerializationTarget.Networking)] public bool IsHost { get; set; }

        [SerializableMember(SerializationTarget.Networking)] public string ClientToken { get; set; }
    }
}
