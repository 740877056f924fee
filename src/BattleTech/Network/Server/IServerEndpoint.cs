/*
 * Server endpoint contract that exposes an ISocketEndpoint, has IGameServer instances added and
 * removed, and reads SocketMessages.
 */
namespace BattleTech.Network.Server
{
    public interface IServerEndpoint
    {
        ISocketEndpoint Socket { get; }
        bool IsOnlineOnly { get; }

        string Name { get; }

        void Start();

        void AddServer(IGameServer gameServer);

        void RemoveServer(IGameServer gameServer);

        void Shutdown();

        SocketMessage ReadMessage();
    }
}
