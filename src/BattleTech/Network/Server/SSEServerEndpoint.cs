/*
 * Wraps an injected socket endpoint as the online-only server endpoint named "SSE". Start starts
 * the socket, and AddServer registers each game server by handing its game info to RegisterServer.
 * RemoveServer only clears connections, while Shutdown clears them and then stops the socket.
 */
using BattleTech.Common.Models;

namespace BattleTech.Network.Server
{
    public class SSEServerEndpoint : IServerEndpoint
    {
        private readonly ISocketEndpoint _sseSocket;
        public string Name
        {
            get { return "SSE"; }
        }

        public bool IsOnlineOnly
        {
            get { return true; }
        }

        public ISocketEndpoint Socket
        {
            get { return _sseSocket; }
        }

        public SSEServerEndpoint(ISocketEndpoint sseSocket)
        {
            _sseSocket = sseSocket;
        }

        public void Start()
        {
            _sseSocket.Start();
        }

        public void AddServer(IGameServer gameServer)
        {
            NetworkGameInfo gameInfo = gameServer.GetGameInfo();
            _sseSocket.RegisterServer(gameInfo);
        }

        public void RemoveServer(IGameServer gameServer)
        {
            // The socket is not stopped here, so a later AddServer can register on it again.
            _sseSocket.ObliterateConnections();
        }

        public void Shutdown()
        {
            _sseSocket.ObliterateConnections();
            _sseSocket.Shutdown();
        }

        public SocketMessage ReadMessage()
        {
            return _sseSocket.ReadMessage();
        }
    }
}
