/*
 * Connection states; Disconnected is 0, so a default value reads as disconnected.
 */
namespace BattleTech.Network.Models.Messages
{
    public enum NetworkConnectionStatus
    {
        Disconnected,
        Connected,
        Authenticating,
        Ready
    }
}
