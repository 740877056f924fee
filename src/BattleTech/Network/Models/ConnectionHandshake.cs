/*
 * Carries the strings a client sends when it opens a connection: identity, handle, password hash,
 * server token, version, heraldry and unlock data as JSON text, and a CRC value. Every property is
 * tagged for networking serialization, and the class holds no logic or defaults, so unset
 * properties stay null.
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models
{
    [SerializableContract("Connection Handshake")]
    public class ConnectionHandshake
    {
        [SerializableMember(SerializationTarget.Networking)] public string PlayerID { get; set; }

        [SerializableMember(SerializationTarget.Networking)] public string PlayerHandle { get; set; }

        [SerializableMember(SerializationTarget.Networking)] public string PasswordHash { get; set; }

        [SerializableMember(SerializationTarget.Networking)] public string ServerToken { get; set; }

        [SerializableMember(SerializationTarget.Networking)] public string Version { get; set; }

        [SerializableMember(SerializationTarget.Networking)] public string HeraldryJson { get; set; }

        [SerializableMember(SerializationTarget.Networking)] public string MPUnlockJson { get; set; }

        [SerializableMember(SerializationTarget.Networking)] public string CRC { get; set; }
    }
}
