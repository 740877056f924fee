/*
 * Ushort socket message kinds; All is 0, followed by the discovery, approval, data and unconnected
 * data kinds.
 */
namespace BattleTech.Network
{
    public enum SocketMessageType : ushort
    {
        All,
        DiscoveryRequest,
        DiscoveryResponse,
        ConnectionApproval,
        Data,
        UnconnectedData
    }
}
