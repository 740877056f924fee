/*
 * Owns the server side's shared transport: a connection pool, a lobby manager, a server message
 * center, and a socket controller built on the first CreateOrGetServer call. Each
 * CreateOrGetServer call wires up a fresh set of per-game objects and files the server and its
 * authentication handler under the server token. These objects are a message resolver, session
 * manager, stats comparer, sync tracker and message processor with its handlers. Update drains
 * socket messages to the first server, answers discovery requests, then ticks every server and the
 * lobby. StopAllServers shuts everything down and destroys the sockets, so a later
 * CreateOrGetServer builds them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BattleTech.Common.Models;
using BattleTech.Network.Client;
using BattleTech.Network.Models;
using BattleTech.Network.Models.Messages;
using BattleTech.Network.Server.Sessions;
using BattleTech.Save;
using ZENVORIA.Logging;

namespace BattleTech.Network.Server
{
    public class ServerManager
    {
        private static readonly ILog _logger = Logger.GetLogger("Network.Server");

        private readonly NetworkGameInstance _networkGameInstance;
        private readonly ConnectionPool _connectionPool;

        private readonly GameLobbyManager _lobbyManager;

        private ServerConnectionController _connectionController;
        private readonly Dictionary<string, IGameServer> _gameServers = new Dictionary<string, IGameServer>();
        private readonly Dictionary<string, IAuthenticationHandler> _authenticationHandlers = new Dictionary<string, IAuthenticationHandler>();
        private readonly MessageCenter _serverMessageCenter = new MessageCenter();

        private MessageCenter _gameMessageCenter;

        public ServerManager(NetworkGameInstance networkGameInstance)
        {
            _connectionPool = new ConnectionPool();
            _lobbyManager = new GameLobbyManager(_serverMessageCenter);
            _networkGameInstance = networkGameInstance;
        }

        /// <summary>
        /// Builds the endpoint list in order: loopback, then Lidgren on SERVER_PORT, then
        /// play-by-post only when the profile is online. It then starts a controller over them.
        /// Refused while any server is running.
        /// </summary>
        private void CreateSockets()
        {
            if (_gameServers.Count > 0)
            {
                _logger.LogError("Cannot create new sockets. There are actively running servers.");
                return;
            }

            _logger.LogDebug("Building new server connection pool and transport system.");

            // Any existing controller is shut down first, so only one set of endpoints is live.
            if (IsNetworkInitialized())
            {
                DestroySockets();
            }

            
            LidgrenEndpoint lidgrenEndpoint = new LidgrenEndpoint(_connectionPool, _serverMessageCenter, true, NetworkConstants.SERVER_PORT);

            LoopbackEndpoint loopbackEndpoint = new LoopbackEndpoint(_connectionPool, _serverMessageCenter, _networkGameInstance);

            List<IServerEndpoint> socketList = new List<IServerEndpoint>();
            socketList.Add(new LoopbackServerEndpoint(loopbackEndpoint));
            socketList.Add(new LidgrenServerEndpoint(lidgrenEndpoint));

            if(ProfileManager.Instance.IsOnline())
            {
                PlayByPostSocket playByPostSocket  = new PlayByPostSocket(_connectionPool,_networkGameInstance.Poller, _serverMessageCenter);
                socketList.Add(new PlayByPostServerEndpoint(playByPostSocket));
            }
           
            _connectionController = new ServerConnectionController(socketList.ToArray());
            _connectionController.Start();
        }

        /// <summary>
        /// Expects a controller to exist, since Shutdown is called on it without a check. Refused
        /// while any server is still registered.
        /// </summary>
        private void DestroySockets()
        {
            if (_gameServers.Count > 0)
            {
                _logger.LogError("Cannot destroy sockets. There are actively running servers.");
                return;
            }

            _connectionController.Shutdown();
            _connectionController = null;
        }

        private bool IsNetworkInitialized()
        {
            return _connectionController != null;
        }

        /// <summary>
        /// Forwards ServerFault and ServerInitialized messages from the server center to the given
        /// game center.
        /// </summary>
        public void RegisterServerClientCrosstalk(MessageCenter gameCenter)
        {
            _gameMessageCenter = gameCenter;

            _serverMessageCenter.AddSubscriber(MessageCenterMessageType.ServerFault, RerouteMessage);
            _serverMessageCenter.AddSubscriber(MessageCenterMessageType.ServerInitialized, RerouteMessage);
        }

        /// <summary>
        /// The same message object is published again on the game center, so its hasBeenPublished
        /// flag is cleared first.
        /// </summary>
        private void RerouteMessage(MessageCenterMessage message)
        {
            message.hasBeenPublished = false;
            _gameMessageCenter.PublishMessage(message);
        }

        public ServerConnectionController GetConnectionController()
        {
            return _connectionController;
        }

        public IAuthenticationHandler GetAuthenticationHandler(string serverToken)
        {
            if (_authenticationHandlers.ContainsKey(serverToken))
                return _authenticationHandlers[serverToken];
            return null;
        }

        /// <summary>
        /// With no predicate, returns the first server in the dictionary's enumeration order.
        /// Returns null when none match.
        /// </summary>
        public IGameServer GetFirstServer(Func<IGameServer, bool> wherePredicate = null)
        {
            if (wherePredicate == null)
                return _gameServers.Values.FirstOrDefault();
            return _gameServers.Values.FirstOrDefault(wherePredicate);
        }

        /// <summary>
        /// Each call creates and registers a new server. An empty ServerToken is replaced with a
        /// new GUID string, which is written back into configuration. A token that is already
        /// registered makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public IGameServer CreateOrGetServer(GameServerConfiguration configuration,
            MultiplayerLobbySettings initialSettings = null)
        {
            if (IsNetworkInitialized() == false)
            {
                CreateSockets();
            }

            if (string.IsNullOrEmpty(configuration.LobbyId.ServerToken))
            {
                configuration.LobbyId.ServerToken = CreateServerToken();
            }

            NetworkMessageResolver messageResolver = new NetworkMessageResolver();

            Sessions.NetworkSessionManager sessionManager = new Sessions.NetworkSessionManager(messageResolver, _serverMessageCenter);

            messageResolver.Initialize();

            // The comparer, the sync tracker, the server and most handlers share this one session
            // manager, so they all see the same connected players.
            StatsComparer statsComparer = new StatsComparer(sessionManager);

            PendingSynchronizedMessages pendingSynchronizedMessages = new PendingSynchronizedMessages(sessionManager, statsComparer);

            NetworkMessageProcessor messageProcessor = new NetworkMessageProcessor(messageResolver);

            // The server is built before the handlers because several handlers take it as an
            // argument.
            var server = new BattleTechServerInstance(sessionManager, _serverMessageCenter, messageProcessor, pendingSynchronizedMessages, statsComparer,_lobbyManager);
            
            messageProcessor.RegisterHandler<ChatMessageHandler>(NetworkMessageType.Chat,
                new ChatMessageHandler(sessionManager));
            messageProcessor.RegisterHandler<GameCommandMessageHandler>(NetworkMessageType.GameCommand,
                new GameCommandMessageHandler(sessionManager, server, _serverMessageCenter,_lobbyManager));
            messageProcessor.RegisterHandler<GameContractMessageHandler>(NetworkMessageType.GameContract,
                new GameContractMessageHandler(sessionManager, server, _serverMessageCenter));
            messageProcessor.RegisterHandler<MessageCenterMessageHandler>(NetworkMessageType.MessageCenterMessage,
                new MessageCenterMessageHandler(sessionManager));
            messageProcessor.RegisterHandler<JoinGameMessageHandler>(NetworkMessageType.Join,
                new JoinGameMessageHandler(_serverMessageCenter, sessionManager, server));
            messageProcessor.RegisterHandler<NetworkSynchronizationMessageHandler>(NetworkMessageType.NetSynchronizeMessageRequest,
                new NetworkSynchronizationMessageHandler(pendingSynchronizedMessages));
            messageProcessor.RegisterHandler<StatsCompareMessageHandler>(NetworkMessageType.StatsCompareMessage,
                new StatsCompareMessageHandler(statsComparer));
            messageProcessor.RegisterHandler<DisconnectMessageHandler>(NetworkMessageType.Leave,
                new DisconnectMessageHandler(_serverMessageCenter,sessionManager));
                              
            var authHandler = new NetworkServerAuthentication(sessionManager, server);
            _authenticationHandlers.Add(configuration.LobbyId.ServerToken, authHandler);

            // Every socket is given this server's authentication handler.
            foreach (var socket in _connectionController.GetSockets())
            {
                socket.SetAuthenticationHandler(authHandler);
            }

            _gameServers.Add(configuration.LobbyId.ServerToken, server);

            // The server is initialized before it is added to the controller.
            server.Initialize(configuration,initialSettings);

            _connectionController.AddServer(server);

            return server;
        }


        /// <summary>
        /// Leaves _gameServers and _authenticationHandlers untouched, which StopAllServers relies
        /// on while it enumerates _gameServers.Values.
        /// </summary>
        public void StopServer(IGameServer server)
        {
            server.Shutdown("Server is shutting down NOW!!");
            _connectionController.RemoveServer(server);
        }


        public void StopAllServers()
        {
            if (_gameServers.Count == 0)
            {
                return;
            }

            foreach (var server in _gameServers.Values)
            {
                StopServer(server);
            }
        
            // The map must be empty before DestroySockets runs, because its guard refuses while
            // any server is registered.
            _gameServers.Clear();

            _serverMessageCenter.Reset();
            _authenticationHandlers.Clear();

            // Re-adds the reroute subscriptions on the reset server center, reusing the stored
            // game center.
            RegisterServerClientCrosstalk(_gameMessageCenter);
            _connectionPool.Reset();

            DestroySockets();
        }

        /// <summary>
        /// A new GUID in its default 36-character hyphenated form.
        /// </summary>
        public string CreateServerToken()
        {
            return Guid.NewGuid().ToString();
        }

        public void Update(float deltaTime)
        {
            if (_gameServers == null || _gameServers.Count == 0)
            {
                return;
            }

            if (_connectionController.HasMessages())
            {
                SocketMessage[] messages = _connectionController.GetMessages();

                // Every batch goes to the first registered server, whichever server a connection
                // belongs to.
                var server = _gameServers.Values.FirstOrDefault();

                // For each connection with at least one Data message, passes all of that
                // connection's messages in the batch, of any type, in their original order.
                // Example: data from C1, then a non-data message from C2, then data from C1 again.
                // C1 is handed both of its messages, and C2 gets nothing.
                foreach (var connection in messages.Where(m => m.MessageType == SocketMessageType.Data).Select(m => m.AssociatedConnection).Distinct())
                {
                    server.HandleMessages(connection, messages.Where(m => m.AssociatedConnection == connection).ToList());
                }

                var discoveryRequests = messages.Where(m => m.MessageType == SocketMessageType.DiscoveryRequest);
                foreach (var msg in discoveryRequests)
                {
                    IPEndPoint source = msg.SourceEndpoint;

                    // Each discovery request is answered on the socket it came in on, with the
                    // first server's game info.
                    msg.Socket.SendDiscoveryResponse(source, server.GetGameInfo());
                }
            }

            // Servers tick even in frames with no socket messages, and the lobby ticks after them.
            foreach (var server in _gameServers.Values)
            {
                server.Update(deltaTime);
            }

            _lobbyManager.Update(deltaTime);
        }
    }
}
