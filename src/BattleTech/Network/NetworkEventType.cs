/*
 * Network event kinds, numbered implicitly from Connected = 0 to ClientDisconnected = 8.
 */
namespace BattleTech.Network
{
    public enum NetworkEventType
    {
        Connected,
        Disconnected,
        SuddenDisconnect,
        DebugMessage,
        ErrorMessage,
        ConnectionFailed,
        GameConnectionFailure,
        ClientConnected,
        ClientDisconnected
    }
}
