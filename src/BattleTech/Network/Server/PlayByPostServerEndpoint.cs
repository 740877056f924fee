/*
 * Wraps an injected socket endpoint as the online-only server endpoint named "PlayByPost". Start
 * starts the socket, and each added game server is announced by passing its game info to
 * RegisterServer. Removing a server only clears connections and leaves the socket running.
 * Shutdown clears connections and then stops the socket.
 */
using BattleTech.Common.Models;

namespace BattleTech.Network.Server
{
    public class PlayByPostServerEndpoint : IServerEndpoint
    {
        private readonly ISocketEndpoint _playByPostSocket;
        public string Name
        {
            get { return "PlayByPost"; }
        }

        public bool IsOnlineOnly
        {
            get { return true; }
        }

        public ISocketEndpoint Socket
        {
            get { return _playByPostSocket; }
        }

        public PlayByPostServerEndpoint(ISocketEndpoint playByPostSocket)
        {
            _playByPostSocket = playByPostSocket;
        }

        public void Start()
        {
            _playByPostSocket.Start();
        }

        public void AddServer(IGameServer gameServer)
        {
            // The game info is read from the game server when it is added.
            NetworkGameInfo gameInfo = gameServer.GetGameInfo();
            _playByPostSocket.RegisterServer(gameInfo);
        }

        public void RemoveServer(IGameServer gameServer)
        {
            // Unlike Shutdown, this does not stop the socket.
            _playByPostSocket.ObliterateConnections();
        }

        public void Shutdown()
        {
            _playByPostSocket.ObliterateConnections();
            _playByPostSocket.Shutdown();
        }

        public SocketMessage ReadMessage()
        {
            return _playByPostSocket.ReadMessage();
        }
    }
}
