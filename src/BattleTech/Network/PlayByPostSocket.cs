/*
 * Carries game traffic over a LongPoller instead of a direct socket, using a listener registered
 * under the lobby's server token. A host calls Start and then RegisterServer, which marks it as
 * server and adds a listener. A client calls Connect, which adds a listener, sends a CONNECT hail
 * and starts a five-second handshake timer. Incoming packet batches arrive in HandleMessage: the
 * host answers CONNECT with a HANDSHAKE_RESPONSE from its authentication handler, the client
 * completes or fails on that response, DISCONNECT removes pool connections, and DATA is queued for
 * ReadMessage. Packets are matched to connections by comparing each connection's EndPoint with the
 * sender socket ID.
 */
using BattleTech.Common.Messages;
using BattleTech.Network.Models;
using BattleTech.Network.Server;
using BattleTech.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ZENVORIA.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Timers;
using BattleTech.Common.Models;
using static BattleTech.Common.Events.PlayByPostReadResponse;
using BattleTech.Network;
using BattleTech;
using BattleTech.Network.Client;
using Timer = System.Timers.Timer;
using BattleTech.Common.Json;

namespace BattleTech.Network
{
    public class PlayByPostSocket : ISocketEndpoint
    {
        private static readonly ILog logger = Logger.GetLogger("Network.Core");

        public string UniqueIdentifier
        {
            get; 
            private set;
        }

        public List<SocketConnection> Peers { get; private set; }

        public bool AcceptingConnections { get { return true; } } // PBP connections never close, this is always true

        public bool IsRunning { get; private set; }

        public bool IsServer { get; private set; }
        
        /// <summary>
        /// A ConcurrentQueue, so the enqueue in HandleMessage and the dequeue in ReadMessage need
        /// no extra lock.
        /// </summary>
        private readonly ConcurrentQueue<SocketMessage> _messages = new ConcurrentQueue<SocketMessage>();
        
        const string HANDSHAKE_TIMED_OUT = "Server failed to respond in time";

        private readonly ConnectionPool _connectionPool;
        private readonly MessageCenter _messageCenter;
        private readonly LongPoller _poller;
        private IAuthenticationHandler _authenticationHandler;
        private Action<byte[]> _remoteHailCallback;

        /// <summary>
        /// Static and shared by every instance, while each constructor adds the IP address and IP
        /// endpoint converters to it; it is used only to serialize the pool in GetConnection's
        /// error log.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings();
        private LongPollerListener _listener;
        /// <summary>
        /// Set by Connect on a client and by RegisterServer on a host; while it is non-null,
        /// RegisterServer refuses to register.
        /// </summary>
        private NetworkGameInfo _gameServer;
        private Timer _handshakeTimer;
        /// <summary>
        /// The client's connection to the host: Connect creates it, HANDSHAKE_RESPONSE completes
        /// it, and ObliterateConnections and Shutdown clear it.
        /// </summary>
        private SocketConnection _serverConnection;


        public PlayByPostSocket(ConnectionPool connectionPool, LongPoller poller, MessageCenter messageCenter)
        {
            _messageCenter = messageCenter;
            _connectionPool = connectionPool;
            _poller = poller;

            JsonSettings.Converters.Add(new IPAddressConverter());
            JsonSettings.Converters.Add(new IPEndPointConverter());
        }

        /// <summary>
        /// Connects server endpoint to another endpoint. This MUST be targeted to the specific game, no exceptions.
        /// </summary>
        /// <returns></returns>
        public SocketConnection Connect(IPEndPoint endpoint, NetworkGameInfo targetServer, object outgoingHail = null, Action<byte[]> remoteHailCallback = null)
        {
            _gameServer = targetServer;
            
            // A null hail casts to null, but a hail of any other type throws InvalidCastException
            // here.
            var clientHail = (ConnectionHandshake) outgoingHail;
            _remoteHailCallback = remoteHailCallback;

            // Setup listener & callbacks
            _listener = _poller.AddListener(targetServer.LobbyId.ServerToken, HandleMessage, HandleError);
            _listener.LobbyId = targetServer.LobbyId;
            
            // Send connection hail with actual player ID, so server can verify we're banned/whichever player we're supposed to be
            _poller.SendPacket(_listener, PBPMessageType.CONNECT, Serializer.Serialize(clientHail, SerializationTarget.All, TargetMaskOperation.HAS_ANY), null);

            // The System.Timers.Timer interval is in milliseconds, so this gives five seconds;
            // AutoReset defaults to true, but HandshakeTimerElapsed stops and disposes the timer
            // on its first tick.
            _handshakeTimer = new Timer(5000);
            _handshakeTimer.Elapsed += HandshakeTimerElapsed;
            _handshakeTimer.Start();

            // The EndPoint starts as the host player ID and is replaced with the host's sender
            // socket ID when the handshake response arrives. The returned connection is not yet
            // marked Connected; the Connected event comes later from HandleMessage.
            _serverConnection = _connectionPool.CreateConnection(this, targetServer.HostPlayerId);
            
            return _serverConnection;
        }

        private void HandshakeTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Reached when no accepted or rejected response has set the status to Connected before
            // the first tick; a response that arrives first stops the timer in HandleMessage.
            if (_serverConnection.Status != SocketConnectionStatus.Connected)
            {
                logger.LogError("PlayByPost socket failed to complete connection handshake in time. Disconnecting");

                // Connection has failed. Might be a bad address or firewall issue.
                // There is no feedback for this on the server.
                ThreadUtility.Synchronize(()=>
                {
                    _messageCenter.PublishMessage(new NetworkEventMessage()
                    {
                        EventType = NetworkEventType.ConnectionFailed,
                        Message = HANDSHAKE_TIMED_OUT,
                        Connection = _serverConnection
                    });
                }, null, 500);

                ObliterateConnections();
            }

            // Stopped whether or not the handshake finished, so the timeout check runs at most
            // once per Connect.
            StopHandshakeTimer();
        }

        private void StopHandshakeTimer()
        {
            // Returns early when no timer exists, so both the elapsed handler and the handshake
            // response path can call it.
            if (_handshakeTimer == null){return;}

            _handshakeTimer.Stop();
            _handshakeTimer.Dispose();
            _handshakeTimer = null;
        }

        public void Start()
        {
            // A second Start while running only logs, and Start resets IsServer to false, so it
            // must run before RegisterServer or it would undo the host registration.
            if (IsRunning)
            {
                logger.LogError("PlayByPost system has already been started!! Cannot start twice. Check cleanup.");
                return;
            }
            IsRunning = true;
            IsServer = false;
        }

        public void RegisterServer(NetworkGameInfo serverInfo)
        {
            // Registers only while no game server is set, so a socket that already called Connect
            // or RegisterServer logs a warning instead; TryDeregisterCurrentServer clears the way
            // for a new registration.
            if (_gameServer == null)
            {
                logger.LogDebug("PBPSocket Registering server " + GetServerInfoString(serverInfo));
                IsServer = true;
                _gameServer = serverInfo;
                // The host listens under the same LobbyId.ServerToken that a client passes to
                // AddListener in Connect.
                _listener = _poller.AddListener(serverInfo.LobbyId.ServerToken, HandleMessage, HandleError);
            }
            else
            {
                logger.LogWarning($"PBPSocket Register Server called when already a server!\nCurrent:{GetServerInfoString(_gameServer)}\nVS\nRequested:{GetServerInfoString(serverInfo)}");
            }
        }

        private void TryDeregisterCurrentServer()
        {
            // Acts only for a registered host with a live listener; clearing _gameServer
            // afterwards lets RegisterServer run again.
            if (IsServer && _gameServer != null && _listener != null)
            {
                logger.LogDebug("PBPSocket DE-registering server " + GetServerInfoString(_gameServer));
                _poller.RemoveListener(_listener.SocketID);

                IsServer = false;
                _gameServer = null;
                _listener = null;
                
            }
        }

        private static string GetServerInfoString(NetworkGameInfo serverInfo)
        {
            return $"Server:{serverInfo.Name} Token:{serverInfo.LobbyId} Address/Port:{serverInfo.RemoteAddress}-{serverInfo.Port}";
        }

        /// <summary>
        /// The poller listener, if one is set, is removed only when the connection's endpoint is
        /// the listener's own socket ID, but the pool entry is always removed.
        /// </summary>
        public void Disconnect(SocketConnection connection)
        {
            if (_listener != null && connection.EndPoint == _listener.SocketID)
            {
                _poller.RemoveListener(_listener.SocketID);
            }
            _connectionPool.RemoveConnection(connection);
        }

        public bool IsConnected(SocketConnection connection)
        {
             // Ignores its argument: every connection counts as connected while a listener exists.
             return _listener != null;
        }

        public void ObliterateConnections()
        {
            // Disconnect peer from server - we'll make a new server connection in the future if we make a new one
            _serverConnection = null;

            // If we're the server, we have to disband the lobby completely here
            TryDeregisterCurrentServer(); 

            // Remove all the associated listeners
            foreach (SocketConnection connection in _connectionPool.GetConnections(this))
            {
                Disconnect(connection);
            }

            // Drops any DATA messages that were queued but not yet read.
            while (_messages.Count > 0)
            {
                _messages.TryDequeue(out _);
            }
        }

        public void Kick(SocketConnection connection)
        {
        }

        public SocketMessage ReadMessage()
        {
            // Returns null while stopped even when messages are queued; otherwise it returns one
            // message, or null when the queue is empty.
            if (!IsRunning)
            {
                return null;
            }

            if (_messages.Count > 0 && _messages.TryDequeue(out SocketMessage message))
            {
                return message;
            }

            return null;
        }

        public void SendMessage(SocketConnection connection, byte[] message)
        {
            // Addresses the packet to connection.EndPoint, which holds the sender socket ID
            // learned from a CONNECT or HANDSHAKE_RESPONSE packet; it sends through the listener
            // created by Connect or RegisterServer.
            _poller.SendPacket(_listener, PBPMessageType.DATA, message, connection.EndPoint);
        }

        public void SetAuthenticationHandler(IAuthenticationHandler authenticationHandler)
        {
            _authenticationHandler = authenticationHandler;
        }

        /// <summary>
        /// Stops the socket without clearing _gameServer or IsServer and without removing pool
        /// connections; ObliterateConnections does those.
        /// </summary>
        public void Shutdown()
        {
            if (!IsRunning)
            {
                return;
            }

            if (_listener != null)
            {
                _poller.RemoveListener(_listener.SocketID);
                _listener = null;
            }
            _serverConnection = null;

            IsRunning = false;
        }

        private SocketConnection GetConnection(PBPPacket packet)
        {
            // Searches every connection in the pool, not only this socket's, matching EndPoint
            // against the packet's sender socket ID; on no match it logs the whole pool as
            // indented JSON and returns null.
            SocketConnection connection = _connectionPool.GetConnections().FirstOrDefault(c => c.EndPoint == packet.SenderSocketID);
            if (connection == null)
            {
                logger.LogError($"Attempted to get connection using SenderSocketID: {packet.SenderSocketID} but only have these connections: {Environment.NewLine}{JsonConvert.SerializeObject(_connectionPool.GetConnections(), Formatting.Indented, JsonSettings)}");
                return null;
            }

            return connection;
        }
        
        private void HandleError(LongPollerError error) 
        {
            // Connections are torn down before SuddenDisconnect is published, and the event
            // carries only the poller's error text, with no connection.
            ObliterateConnections();

            logger.LogError("PlayByPost socket has experienced an unexpected disconnection: "+ error.Error);

            // Error this message up to the UI so we can react to the disconnection
            _messageCenter.PublishMessage(new NetworkEventMessage()
            {
                EventType = NetworkEventType.SuddenDisconnect,
                Message = error.Error
            });
        }

        private void HandleMessage(SocketMessageCache messageCache)
        {
            // Handles each cached packet in turn by its message type; types with no case here are
            // passed over.
            foreach (var kvp in messageCache.Messages)
            {
                switch (kvp.Value.MessageType)
                {
                    case PBPMessageType.DATA:
                        var message = new SocketMessage(SocketMessageType.Data)
                        {
                            Payload = kvp.Value.Data,
                            Socket = this
                        };
                        message.AssociatedConnection = GetConnection(kvp.Value);
                        // Empty payloads are dropped with a warning, and payloads from an unknown
                        // sender are dropped after GetConnection logs the miss.
                        if (message.Payload.Length == 0)
                        {
                            logger.LogWarning("Received Socket Message with no data of type " + kvp.Value.MessageType + Environment.NewLine + "Dumping message from queue.");
                        }
                        else
                        {
                            if (message.AssociatedConnection != null)
                            {
                                _messages.Enqueue(message);
                            }
                        }
                        break;

                    case PBPMessageType.DISCONNECT:
                        SocketConnection disconnectingConnection = GetConnection(kvp.Value);

                        if (disconnectingConnection != null)
                        {
                            // IsClient is set when a host creates a connection from a CONNECT
                            // packet. A host therefore reports ClientDisconnected, while a client
                            // losing its host reports Disconnected with the packet data read as
                            // UTF-8 text.
                            if (disconnectingConnection.IsClient)
                            {
                                // For client nodes, we can just remove the connection entirely
                                Disconnect(disconnectingConnection);

                                _messageCenter.PublishMessage(new NetworkEventMessage()
                                {
                                    EventType = NetworkEventType.ClientDisconnected,
                                    Connection = disconnectingConnection
                                });
                            }
                            else
                            {
                                Disconnect(disconnectingConnection);
                                
                                _messageCenter.PublishMessage(new NetworkEventMessage()
                                {
                                    EventType = NetworkEventType.Disconnected,
                                    Connection = disconnectingConnection,
                                    Message = Encoding.UTF8.GetString(kvp.Value.Data)
                                });
                            }
                        }
                        break;

                    case PBPMessageType.CONNECT:
                        // Only a host answers CONNECT; on a client the packet is ignored.
                        if (IsServer)
                        {

                            var clientHail = Serializer.Deserialize<ConnectionHandshake>(kvp.Value.Data, SerializationTarget.All, TargetMaskOperation.HAS_ANY);
                            
                            // Keyed by the sender socket ID, so later DATA and DISCONNECT packets
                            // from this client resolve to it through GetConnection.
                            var clientConnection = _connectionPool.CreateConnection(this, kvp.Value.SenderSocketID);
                            clientConnection.Status = SocketConnectionStatus.Connecting;
                            clientConnection.IsClient = true;
                            var clientResponse = new ConnectionHandshakeResponse();

                            if (_authenticationHandler == null)
                            {
                                clientResponse.IsAccepted = false;
                                clientResponse.Error = "No authentication handler has been set.";
                                _connectionPool.RemoveConnection(clientConnection.ID);

                                _poller.SendPacket(_listener, PBPMessageType.HANDSHAKE_RESPONSE, Serializer.Serialize(clientResponse, SerializationTarget.All, TargetMaskOperation.HAS_ANY), clientConnection.EndPoint);
                                // This return leaves HandleMessage entirely, so any later entries
                                // in the same cache are not processed.
                                return;
                            }

                            clientResponse =  _authenticationHandler.HandleApprovalRequest(clientHail, this, clientConnection);
                            var serializedResponse = Serializer.Serialize(clientResponse, SerializationTarget.All, TargetMaskOperation.HAS_ANY);

                            // On acceptance the connection stays in the pool as Connected, the
                            // response goes to the client's socket ID, and ClientConnected is
                            // published.
                            if (clientResponse.IsAccepted)
                            {
                                clientConnection.Status = SocketConnectionStatus.Connected;
                                _poller.SendPacket(_listener,
                                    PBPMessageType.HANDSHAKE_RESPONSE, 
                                    serializedResponse,
                                    clientConnection.EndPoint);

                                _messageCenter.PublishMessage(
                                    new NetworkEventMessage
                                    {
                                        Connection = clientConnection,
                                        EventType = NetworkEventType.ClientConnected
                                    });
                            }
                            else
                            {
                                _poller.SendPacket(_listener,
                                    PBPMessageType.HANDSHAKE_RESPONSE, 
                                    serializedResponse,
                                    clientConnection.EndPoint);

                                // The rejection is sent to the client's endpoint value before the
                                // connection leaves the pool.
                                _connectionPool.RemoveConnection(clientConnection.ID);
                            }
                            
                        }

                        break;
                    case PBPMessageType.HANDSHAKE_RESPONSE:
                        // Handshake responses are meant only for clients, so a host receiving one
                        // throws.
                        if (IsServer)
                        {
                            throw new Exception("Accidentally got handshake response on server. This isn't supposed to happen!");
                        }

                        // Stopped before anything else, so a later timer tick does not report a
                        // timeout for a handshake that has already been answered.
                        StopHandshakeTimer();
                        var handshakeResponse = Serializer.Deserialize<ConnectionHandshakeResponse>(kvp.Value.Data, SerializationTarget.All, TargetMaskOperation.HAS_ANY);
                        if (_serverConnection != null)
                        {
                            // From here on, SendMessage addresses the host by its socket ID
                            // instead of the host player ID used in Connect; the status is set
                            // before the acceptance check and reset below on rejection.
                            _serverConnection.EndPoint = kvp.Value.SenderSocketID;
                            _serverConnection.Status = SocketConnectionStatus.Connected;
                        }
                        else
                        {
                            throw new Exception("Server Connection was null after handshake response.");
                        }

                        if (!handshakeResponse.IsAccepted)
                        {
                            // A rejection publishes GameConnectionFailure with the host's error
                            // text and shuts the socket down; the return skips any remaining
                            // entries in this cache.
                            logger.Log("[HANDSHAKE REJECTED] "+ handshakeResponse.Error);
                            _serverConnection.Status = SocketConnectionStatus.Disconnected;
                            _messageCenter.PublishMessage(
                                new NetworkEventMessage
                                {
                                
                                    EventType = NetworkEventType.GameConnectionFailure,
                                    Message = handshakeResponse.Error,
                                    Connection = _serverConnection
                                });

                            Shutdown();
               
                            return;
                        }

                        _serverConnection.Status = SocketConnectionStatus.Connected;
                        // The callback receives the response bytes exactly as they arrived, still
                        // serialized.
                        _remoteHailCallback?.Invoke(kvp.Value.Data);

                        _messageCenter.PublishMessage(
                            new NetworkEventMessage
                            {
                                EventType = NetworkEventType.Connected,
                                Connection = _serverConnection
                            });

                        break;
                }
            }
        }

        public void SendDiscoveryResponse(IPEndPoint endpoint, NetworkGameInfo gameInfo)
        {
            // No-op
        }

        public void DiscoverGames()
        {
            // No-op
        }
    }
}
