/*
 * Socket connection lifecycle states, from Connecting (0, the default) to Disconnected (3).
 */
namespace BattleTech.Network
{
    public enum SocketConnectionStatus
    {
        Connecting,
        Connected,
        Disconnecting,
        Disconnected
    }
}
