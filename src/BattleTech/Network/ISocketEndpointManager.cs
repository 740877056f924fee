/*
 * Supplies a managed socket endpoint through GetSocket and has a separate Initialize method.
 */
namespace BattleTech.Network
{
    public interface ISocketEndpointManager
    {
        IManagedSocketEndpoint GetSocket();
        void Initialize();
    }
}
