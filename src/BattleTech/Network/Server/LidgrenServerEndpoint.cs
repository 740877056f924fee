/*
 * Wraps an injected socket endpoint as the offline server endpoint named "Direct". Start does
 * nothing here: AddServer starts the socket, and RemoveServer stops it through Shutdown. The
 * socket therefore runs only between a game server being added and removed.
 */
using BattleTech.Common.Models;

namespace BattleTech.Network.Server
{
    public class LidgrenServerEndpoint : IServerEndpoint
    {
        private readonly ISocketEndpoint _lidgrenSocket;

        public string Name
        {
            get { return "Direct"; }
        }

        public bool IsOnlineOnly
        {
            get { return false; }
        }

        public ISocketEndpoint Socket
        {
            get { return _lidgrenSocket; }
        }

        public LidgrenServerEndpoint(ISocketEndpoint lidgrenSocket)
        {
            _lidgrenSocket = lidgrenSocket;
        }

        public void Start()
        {
        }

        public void AddServer(IGameServer gameServer)
        {
            // The socket starts here rather than in Start, and the game server itself is not
            // passed to it.
            _lidgrenSocket.Start();
        }

        public void RemoveServer(IGameServer gameServer)
        {
            Shutdown();
        }

        public void Shutdown()
        {
            // Connections are cleared before the socket itself is shut down.
            _lidgrenSocket.ObliterateConnections();
            _lidgrenSocket.Shutdown();
        }

        public SocketMessage ReadMessage()
        {
            return _lidgrenSocket.ReadMessage();
        }
    }
}
