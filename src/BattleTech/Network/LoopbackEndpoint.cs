/*
 * Connects a client and a server that run in one process, passing byte messages through direct
 * method calls instead of a network. Connect finds the server's LoopbackEndpoint through the game
 * instance's server manager and runs that endpoint's ReceiveConnect with the hail. On acceptance,
 * each side stores the new connection ID against the other endpoint in _connectionEndpoints.
 * SendMessage looks up the peer there and calls its ReceiveMessage, which queues the bytes under a
 * lock until the owner drains them with ReadMessage. Connection outcomes are published as
 * NetworkEventMessage through the MessageCenter, and discovery, start, kick and disconnect do
 * nothing.
 */
using BattleTech;
using BattleTech.Network;
using BattleTech.Network.Client;
using BattleTech.Network.Models;
using BattleTech.Network.Server;
using BattleTech.Serialization;
using BattleTech.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace BattleTech.Network
{
    public class LoopbackEndpoint : ISocketEndpoint
    {
        public string UniqueIdentifier { get; private set; }

        public List<SocketConnection> Peers { get; private set; }

        public bool AcceptingConnections { get; private set; }

        public bool IsRunning { get; private set; }

        private IAuthenticationHandler _authenticationHandler;

        /// <summary>
        /// Maps a pool connection ID to the endpoint on the other side. The client fills it in
        /// Connect and the server in ReceiveConnect; SendMessage and IsConnected read it, and
        /// ObliterateConnections clears it.
        /// </summary>
        private readonly Dictionary<long, LoopbackEndpoint> _connectionEndpoints = new Dictionary<long, LoopbackEndpoint>();

        private readonly MessageCenter _messageCenter;

        private readonly NetworkGameInstance _networkGameInstance;

        private readonly ConnectionPool _connectionPool;

        /// <summary>
        /// Locked in ReceiveMessage and ReadMessage; first in, first out, so messages are read in
        /// the order the peer delivered them.
        /// </summary>
        private readonly Queue<SocketMessage> _messageQueue = new Queue<SocketMessage>();

        public LoopbackEndpoint(ConnectionPool connectionPool, MessageCenter messageCenter, NetworkGameInstance networkGameInstance)
        {
            _connectionPool = connectionPool;
            _messageCenter = messageCenter;
            _networkGameInstance = networkGameInstance;
            AcceptingConnections = true;
        }

        public void DiscoverGames()
        {
        }

        public SocketConnection Connect(IPEndPoint endpoint, NetworkGameInfo targetServer, object outgoingHail = null, Action<byte[]> remoteHailCallback = null)
        {
            // The server side is located through the game instance, so the endpoint and
            // targetServer arguments play no part in choosing it.
            LoopbackEndpoint serverEndpoint = ((((_networkGameInstance.GameInstance.NetworkServerManager.GetConnectionController().GetEndpoint("Loopback") as LoopbackServerEndpoint).GetSocket()) as LoopbackEndpoint));
            SocketConnection connection = _connectionPool.CreateConnection(this, "TO_SERVER");
            connection.Status = SocketConnectionStatus.Connecting;
            // Runs the server's approval synchronously on the server object; a null result means
            // the authentication handler rejected the hail.
            ConnectionHandshakeResponse response = serverEndpoint.ReceiveConnect(this, outgoingHail);

            if (response == null)
            {
                _messageCenter.PublishMessage(new NetworkEventMessage
                {
                    Connection = connection,
                    EventType = NetworkEventType.ConnectionFailed
                });
                
                return null;
            }

            // Recorded only after acceptance, so SendMessage can route this connection's traffic
            // straight to the server endpoint.
            _connectionEndpoints.Add(connection.ID, serverEndpoint);
            // The callback receives the response re-serialized to bytes, matching the byte form
            // other socket types hand to the same callback.
            remoteHailCallback?.Invoke(Serializer.Serialize(response, SerializationTarget.All, TargetMaskOperation.HAS_ANY));

            _messageCenter.PublishMessage(new NetworkEventMessage
            {
                Connection = connection,
                EventType = NetworkEventType.Connected
            });
            
            return connection;
        }

        /// <summary>
        /// Uses _authenticationHandler without a null check, so SetAuthenticationHandler must have
        /// run on the server endpoint before any client connects.
        /// </summary>
        protected ConnectionHandshakeResponse ReceiveConnect(LoopbackEndpoint clientEndpoint, object hail)
        {
            ConnectionHandshake handshake = (ConnectionHandshake)hail;
            SocketConnection connection = _connectionPool.CreateConnection(this, "CLIENT");
            connection.Status = SocketConnectionStatus.Connecting;

            ConnectionHandshakeResponse result = _authenticationHandler.HandleApprovalRequest(handshake, this, connection);

            if (result.IsAccepted)
            {
                connection.Status = SocketConnectionStatus.Connected;
                _connectionEndpoints.Add(connection.ID, clientEndpoint);

                _messageCenter.PublishMessage(new NetworkEventMessage
                {
                    Connection = connection,
                    EventType = NetworkEventType.ClientConnected
                });

                return result;
            }

            // Rejection is reported as null, so the response's error text does not reach the
            // client.
            return null;
        }

        public void SendMessage(SocketConnection connection, byte[] message)
        {
            LoopbackEndpoint endpoint;

            // A null connection sends to the server's loopback socket, which lets a client send
            // before it holds a connection object.
            if (connection == null)
            {
                endpoint = ((_networkGameInstance.GameInstance.NetworkServerManager.GetConnectionController().GetEndpoint("Loopback") as LoopbackServerEndpoint).GetSocket()) as LoopbackEndpoint;
            }
            else
            {
                // The dictionary indexer throws KeyNotFoundException for an ID that was never
                // recorded or was cleared by ObliterateConnections.
                endpoint = _connectionEndpoints[connection.ID];
            }

            endpoint.ReceiveMessage(message);
        }

        public void ReceiveMessage(byte[] message)
        {
            // Every message is tagged with the first connection the pool holds for this endpoint,
            // or null when it holds none, whichever peer sent it.
            SocketConnection connection = _connectionPool.GetConnections(this).FirstOrDefault();
            lock (_messageQueue)
            {
                _messageQueue.Enqueue(new SocketMessage(SocketMessageType.Data)
                {
                    AssociatedConnection = connection,
                    Payload = message,
                    Socket = this
                });
            }
        }

        public SocketMessage ReadMessage()
        {
            lock (_messageQueue)
            {
                // Returns null on an empty queue, so callers can poll without blocking.
                if (_messageQueue.Count == 0)
                {
                    return null;
                }
                return _messageQueue.Dequeue();
            }
        }

        public bool IsConnected(SocketConnection connection)
        {
            if (connection == null)
            {
                // With no connection given, any recorded peer counts as connected.
                return _connectionEndpoints.Any();
            }

            // Resolves each stored ID back through the pool and compares by reference with the
            // given connection.
            return _connectionEndpoints.Any(kvp => _connectionPool.GetConnection(kvp.Key) == connection);
        }

        public void Start()
        {
        }

        public void RegisterServer(NetworkGameInfo serverInfo)
        {
        }

        public void Shutdown()
        {
            ObliterateConnections();
            _messageQueue.Clear();
        }

        public void Disconnect(SocketConnection connection)
        {
        }

        /// <summary>
        /// Clears only this side's records; the peer endpoint keeps its own entry for the shared
        /// link.
        /// </summary>
        public void ObliterateConnections()
        {
            _connectionEndpoints.Clear();
            _connectionPool.RemoveConnections(this);
        }

        public void Kick(SocketConnection connection)
        {
        }

        public void SetAuthenticationHandler(IAuthenticationHandler authenticationHandler)
        {
            _authenticationHandler = authenticationHandler;
        }

        public void SendDiscoveryResponse(IPEndPoint endpoint, NetworkGameInfo gameInfo)
        {
        }
    }
}
