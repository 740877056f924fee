/*
 * Low-level socket endpoint contract covering game discovery and discovery responses, outgoing
 * connections, raw byte messaging, peer tracking, server registration, and connection approval
 * through an IAuthenticationHandler.
 */
using System.Collections.Generic;
using System.Net;
using BattleTech.Common.Models;

namespace BattleTech.Network
{
    public interface ISocketEndpoint
    {
        string UniqueIdentifier { get; }
        List<SocketConnection> Peers { get; }

        bool AcceptingConnections { get; }

        bool IsRunning { get; }

        void DiscoverGames();

        /// <summary>
        /// outgoingHail and remoteHailCallback are optional and default to null; the callback
        /// receives a byte array.
        /// </summary>
        SocketConnection Connect(IPEndPoint endpoint, NetworkGameInfo targetServer, object outgoingHail = null, System.Action<byte[]> remoteHailCallback = null);

        /// <summary>
        /// Callers pass already-encoded bytes; no message types pass through this method.
        /// </summary>
        void SendMessage(SocketConnection connection, byte[] message);

        SocketMessage ReadMessage();

        bool IsConnected(SocketConnection connection);

        void Start();

        void RegisterServer(NetworkGameInfo serverInfo);

        void Shutdown();

        void Disconnect(SocketConnection connection);

        void ObliterateConnections();

        void Kick(SocketConnection connection);

        void SetAuthenticationHandler(IAuthenticationHandler authenticationHandler);

        void SendDiscoveryResponse(IPEndPoint endpoint, NetworkGameInfo gameInfo);
    }
}
