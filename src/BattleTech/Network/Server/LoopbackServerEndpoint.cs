/*
 * Wraps an injected socket endpoint as the offline server endpoint named "Loopback". Start starts
 * the socket, and AddServer does nothing with game servers. RemoveServer shuts the socket down, so
 * removing any server stops it.
 */
using BattleTech.Common.Models;

namespace BattleTech.Network.Server
{
    public class LoopbackServerEndpoint : IServerEndpoint
    {
        private readonly ISocketEndpoint _loopbackSocket;
        public string Name
        {
            get { return "Loopback"; }
        }

        public bool IsOnlineOnly
        {
            get { return false; }
        }

        public ISocketEndpoint Socket
        {
            get { return _loopbackSocket; }
        }

        public LoopbackServerEndpoint(ISocketEndpoint loopbackSocket)
        {
            _loopbackSocket = loopbackSocket;
        }

        public void Start()
        {
            Socket.Start();
        }

        public void AddServer(IGameServer gameServer)
        {
        }

        public void RemoveServer(IGameServer gameServer)
        {
            // Delegates to Shutdown, so the socket's connections are cleared and the socket is
            // stopped, rather than one server being detached.
            Shutdown();
        }

        public void Shutdown()
        {
            _loopbackSocket.ObliterateConnections();
            _loopbackSocket.Shutdown();
        }

        public SocketMessage ReadMessage()
        {
            return _loopbackSocket.ReadMessage();
        }

        /// <summary>
        /// Returns the same instance as the Socket property.
        /// </summary>
        public ISocketEndpoint GetSocket()
        {
            return _loopbackSocket;
        }
    }
}
