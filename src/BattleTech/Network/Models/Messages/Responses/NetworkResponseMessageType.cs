/*
 * Serializable ushort response codes with explicit values 1 to 3; the value 0 matches no member.
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages.Responses
{
    [SerializableEnum("NetworkResponseMessageType")]
    public enum NetworkResponseMessageType : ushort
    {
        ServerDiscovery = 1,
        ResendMessage = 2,
        SetupComplete = 3
    }
}
