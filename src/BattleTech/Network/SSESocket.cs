/*
 * Implements a managed socket endpoint whose working path is lobby registration. RegisterServer
 * builds a StartLobbyAsync request for the server's lobby, tags it with this socket's identifier,
 * and sends it through the injected pipeline, expecting a StartLobbyResponse. The socket also
 * keeps a peer list, created empty, and an authentication handler that SetAuthenticationHandler
 * stores.
 */
using BattleTech.Common.Events;
using BattleTech.Common.Models;
using BattleTech.Network.Services.Pipeline;
using System;
using System.Linq;
using System.Net;

namespace BattleTech.Network
{
    public class SSESocket : IManagedSocketEndpoint
    {
        private readonly IPipeline _pipeline;
        /// <summary>
        /// Protected so derived sockets can use the handler stored by SetAuthenticationHandler.
        /// </summary>
        protected IAuthenticationHandler _authenticationHandler;

        public string UniqueIdentifier { get; private set; }

        /// <summary>
        /// The property is set only in the constructor, but callers can still add to or remove from
        /// the list itself.
        /// </summary>
        public System.Collections.Generic.List<BattleTech.Network.SocketConnection> Peers { get; private set; }
        public bool AcceptingConnections { get; private set; }
        public bool IsRunning { get; private set; }

        public SSESocket(string identifier, IPipeline pipeline)
        {
            _pipeline = pipeline;
            UniqueIdentifier = identifier;

            Peers = new System.Collections.Generic.List<SocketConnection>();
        }

        public void DiscoverGames() { }

        public SocketConnection Connect(IPEndPoint endpoint, NetworkGameInfo targetServer, object outgoingHail = null, Action<byte[]> remoteHailCallback = null)
        {
            return null;
        }

        public void SendMessage(SocketConnection connection, byte[] message)
        {
        }

        public SocketMessage ReadMessage()
        {
            return null;
        }

        public bool IsConnected(SocketConnection connection)
        {
            // Peers starts as an empty list, so this returns false until a peer with Connected
            // status has been added.
            return (Peers != null) && Peers.Any(p => p.Status == SocketConnectionStatus.Connected);
        }

        public void Start() { }

        public void RegisterServer(NetworkGameInfo serverInfo)
        {
            var requestCloseEvent = new StartLobbyAsync { LobbyId = serverInfo.LobbyId };
            // The outgoing request carries this socket's identifier as its source.
            requestCloseEvent.FromSocketIdentifier = UniqueIdentifier;

            // A new HTTPRequestOptions is passed on every call, and the pipeline's result is not
            // kept by this socket.
            _pipeline.Send<StartLobbyAsync, StartLobbyResponse>(requestCloseEvent, new HTTPRequestOptions());
        }

        public void Shutdown()
        {
        }

        public void Disconnect(SocketConnection connection)
        {
        }

        public void ObliterateConnections() { }

        public void Kick(SocketConnection connection) { }

        public void AddMessage(string eventId, string data) { }

        public void SetAuthenticationHandler(IAuthenticationHandler authenticationHandler)
        {
            _authenticationHandler = authenticationHandler;
        }

        public void SendDiscoveryResponse(IPEndPoint endpoint, NetworkGameInfo gameInfo) { }
    }
}
