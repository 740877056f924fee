/*
 * Owns the client's networking for one game instance and tracks whether it is Passive, a Client or
 * a Server. Start builds the Lidgren client socket, the long poller, the message resolver and
 * processor, four connection strategies and the ConnectionController, applies debug toggles to the
 * strategies and registers one handler per network message type. Connect, the token properties and
 * the server-side block all dereference these objects, so Start must run first. Update drives the
 * poller and the controller each frame. StartServer and Connect create the local player's session
 * and advance the state, while Reset tears down the session, any hosted server and the connection
 * and returns to Passive. Reset is reached directly or from MessageCenter events.
 */
using System;
using BattleTech.Common.Models;
using BattleTech.Data;
using BattleTech.Network.Messaging;
using BattleTech.Network.Models;
using BattleTech.Network.Models.Messages;
using BattleTech.Network.Server;
using BattleTech.Network.Services;
using BattleTech.Save;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using UnityEngine;

namespace BattleTech.Network.Client
{
    /// <summary>
    /// The instance is exposed to scripting under "net", and the static members carry their own
    /// bindings, clear_servers and add_server.
    /// </summary>
    [ScriptBinding("net")]
    public class NetworkGameInstance
    {
        public const int ServerHeartbeatInterval = 5;
        
        private static readonly ILog logger = Logger.GetLogger("Network.Client");
        private readonly GameInstance _gameInstance;
        /// <summary>
        /// One pool is shared by the client socket, the loopback endpoint and the play-by-post
        /// socket, and it is cleared on Reset.
        /// </summary>
        private readonly ConnectionPool _connectionPool = new ConnectionPool();
        
        public NetworkGameInstanceState State { get; protected set; }

        public NetworkGameInterface NetworkAPI { get; private set; }
        public ConnectionController ConnectionController { get; private set; }

        public IGameServer GameServer { get; private set; }
        public ServicesServerPool APIServerPool { get; private set; }
        public ISocketEndpoint ClientSocket { get; private set; }

        public NetworkGameSession ActiveSession { get; set; }
        public LongPoller Poller { get; set; }

        public NetworkGameInstance(GameInstance gameInstance, ServicesServerPool serverPool, MessageCenter messageCenter)
        {
            _gameInstance = gameInstance;
            
            APIServerPool = serverPool;

            // The subscriptions are made here, before Start, and Reset null-checks what Start
            // creates, so these events can be handled at any time.
            messageCenter.AddSubscriber(MessageCenterMessageType.NetworkEvent, OnNetworkEvent);
            messageCenter.AddSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatGameDestroyed);
            messageCenter.AddSubscriber(MessageCenterMessageType.OnAppShutdown, OnAppShutdown);
        }

        private void OnAppShutdown(MessageCenterMessage message)
        {
            _gameInstance.NetworkServerManager.StopAllServers();
        }

        private void OnCombatGameDestroyed(MessageCenterMessage message)
        {
            // The state is read before Reset because Reset sets it to Passive; only an instance
            // that was hosting goes on to stop every server.
            NetworkGameInstanceState state = State;
            if (state == NetworkGameInstanceState.Passive)
                return;

            Reset();
            if (state != NetworkGameInstanceState.Server)
                return;
            
            GameInstance.NetworkServerManager.StopAllServers();
        }

        private void OnNetworkEvent(MessageCenterMessage message)
        {
            var networkEruptionMessage = (NetworkEventMessage)message;
            
            // When the online connection fails, the connection strategy handles reset.
            // Otherwise, manually reset the game instance.
            if (networkEruptionMessage.EventType == NetworkEventType.GameConnectionFailure)
                Reset();
        }

        public GameInstance GameInstance => _gameInstance;

        public void Update(float deltaTime)
        {
            // Both are null until Start runs, and this call is what gives them their per-frame
            // time afterwards.
            if(Poller != null)
                Poller.Update(deltaTime);

            if(ConnectionController != null)
                ConnectionController.Update(deltaTime);
        }

        public string ClientToken => ConnectionController.GetClientToken();
        public string ServerToken => ConnectionController.GetServerToken();
        public TestGamePayloadManager TestGamePayloadManager { get; private set; }

        public ISocketEndpointManager SSESocketManager { get; private set; }

        public void BlockPlayer(NetworkPlayerInfo playerToBlock)
        {
            PlayerProfile profile = _gameInstance.ProfileManager.ActiveSession;
            
            if (profile == null)
                return;

            // The ban is recorded on the local profile in every state; only a hosting instance
            // also sends a Block command through NetworkAPI.
            profile.AddBannedPlayer(playerToBlock.PlayerID, playerToBlock.Handle);
            
            if (State == NetworkGameInstanceState.Server)
                NetworkAPI.BlockPlayer(playerToBlock);
        }

        public void StartServer(GameServerConfiguration configuration, MultiplayerLobbySettings initialSettings = null, bool autoConnect = false)
        {
            // A second start while hosting is logged and ignored, and the existing server stays in
            // place.
            if (State == NetworkGameInstanceState.Server)
            {
                logger.LogError("Invalid attempt to start server while network game instance was already in server state. Attempt discarded");
                return;
            }
            
            // The subscription is made before the server is created because ServerInitialized can
            // be raised during that creation.
            if (autoConnect)
                GameInstance.MessageCenter.AddFiniteSubscriber(MessageCenterMessageType.ServerInitialized, OnServerInitialized);

            // A local server is initialized during creation, so the host's own session and state come first: its join
            // then goes through the loopback and keeps the slot it is given.
            ActiveSession = CreateSession(true);
            State = NetworkGameInstanceState.Server;
            // When autoConnect is set, OnServerInitialized may already have set GameServer during
            // this call; this assignment then follows with the returned server.
            GameServer = UnityGameInstance.BattleTechGame.NetworkServerManager.CreateOrGetServer(configuration, initialSettings);
        }

        private bool OnServerInitialized(MessageCenterMessage message)
        {
            ServerInitializedMessage initializedMessage = (ServerInitializedMessage) message;
            // Raised while a local server is still being created: its connection reads the server it joins.
            GameServer = initializedMessage.GameServer;
            // The host player is set to the active profile's ID before Connect, which then builds
            // a host session that replaces the one StartServer created.
            initializedMessage.GameServer.SetHostPlayer(UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.ID);
            // The host gives its own server's password, as a guest of a private lobby must.
            Connect(initializedMessage.GameServer.GetGameInfo(), initializedMessage.GameServer.Configuration.PasswordHash, true);
            return true;
        }

        public void Connect(NetworkGameInfo gameInfo, string passwordHash = null, bool isHost = false)
        {
            // The Server state is allowed through so a host can join its own server; a live
            // connection or the Client state is refused with an error.
            if (ConnectionController.IsConnected() || State == NetworkGameInstanceState.Client)
            {
                logger.LogError("Attempted to connect to game while already connected.");
                return;
            }

            // The new session replaces any previous one before the controller connects, so the
            // handshake reply has a session to fill in.
            ActiveSession = CreateSession(isHost);
            ConnectionController.Connect(gameInfo, passwordHash);

            // A host stays in the Server state, and anyone else becomes a Client.
            if (State != NetworkGameInstanceState.Server)
                State = NetworkGameInstanceState.Client;
        }

        private NetworkGameSession CreateSession(bool isHost)
        {
            ProfileManager profileManager = UnityGameInstance.BattleTechGame.ProfileManager;
            
            // The host's heraldry is registered as the first multiplayer player's and a guest's as
            // the second's. With no heraldry, the registration is skipped and an empty JSON string
            // is sent.
            if (profileManager.ActiveSession.MultiplayerHeraldry != null)
            {
                profileManager.AddOrUpdateMPHeraldry(
                    profileManager.ActiveSession.MultiplayerHeraldry,
                    isHost
                        ? HeraldryDef.HeraldryDef_MultiplayerPlayer1
                        : HeraldryDef.HeraldryDef_MultiplayerPlayer2);
            }

            NetworkGameSession session = new NetworkGameSession()
            {
                Player = new NetworkPlayerInfo()
                {
                    IsHost = isHost,
                    Handle = profileManager.ActiveSession.Callsign, 
                    PlayerID = profileManager.ActiveSession.ID, 
                    HeraldryDefJson = profileManager.ActiveSession.MultiplayerHeraldry == null ? "" : profileManager.ActiveSession.MultiplayerHeraldry.ToJSON(),
                    MPUnlockJson = profileManager.ActiveSession.BackerUnlock == null ? "" : profileManager.ActiveSession.BackerUnlock.ToJSON()
                }
            };
        
            return session;
        }

        public void Start()
        {
            // Unity's global random generator is given the fixed seed 0 here and again in Reset,
            // so its sequence restarts identically after each of them.
            UnityEngine.Random.InitState(0);
            
            ClientSocket = new LidgrenEndpoint(_connectionPool,  GameInstance.MessageCenter, false, 0);
            // The client socket is started before the interface and the strategies that use it are
            // built.
            ClientSocket.Start();

            Poller = new LongPoller(APIServerPool, _gameInstance.ProfileManager);

            NetworkAPI = new NetworkGameInterface(this, ClientSocket);
            
            MessageCenter messageCenter = GameInstance.MessageCenter;
            NetworkMessageResolver messageResolver = new NetworkMessageResolver();
            messageResolver.Initialize();
            
            NetworkMessageProcessor messageProcessor = new NetworkMessageProcessor(messageResolver);

            PlayByPostSocket PBBSocket = new PlayByPostSocket(this._connectionPool, Poller, messageCenter);

            // This manager is exposed only through the SSESocketManager property and is not one of
            // the strategies given to the controller.
            SSESocketManager = new SSESocketManager(messageCenter, APIServerPool);

            // Loopback gets its own endpoint over the shared pool, both direct strategies share
            // ClientSocket, and play-by-post uses the socket built on the long poller.
            IConnectionStrategy[] connectionStrategies = {
                new LoopbackConnectionStrategy(this, new LoopbackEndpoint(_connectionPool, messageCenter, this), messageResolver),
                new DirectConnectionStrategy(ClientSocket, messageResolver),
                new OnlineDirectConnectionStrategy(ClientSocket, messageResolver),
                new PlayByPostConnectionStrategy(PBBSocket, messageResolver, _gameInstance.ProfileManager)
            };

            ConnectionController = new ConnectionController(_gameInstance.MessageCenter, messageProcessor, connectionStrategies);
            
            // Each DebugBridge value is a nullable bool: null leaves the controller's default for
            // that strategy, true enables it and false disables it. A strategy whose Name matches
            // none of these four constants is left untouched.
            foreach (IConnectionStrategy connectionStrategy in connectionStrategies)
            {
                switch (connectionStrategy.Name)
                {
                    case AbstractSocketConnectionStrategy.LoopbackConnectionStrategyName:
                        DebugBridgeStrategy(AbstractSocketConnectionStrategy.LoopbackConnectionStrategyName, DebugBridge.LoopbackStrategy);
                        break;
                    case AbstractSocketConnectionStrategy.DirectConnectionStrategyName:
                        DebugBridgeStrategy(AbstractSocketConnectionStrategy.DirectConnectionStrategyName, DebugBridge.DirectStrategy);
                        break;
                    case AbstractSocketConnectionStrategy.OnlineDirectConnectionStrategyName:
                        DebugBridgeStrategy(AbstractSocketConnectionStrategy.OnlineDirectConnectionStrategyName, DebugBridge.OnlineDirectStrategy);
                        break;
                    case AbstractSocketConnectionStrategy.PlayByPostConnectionStrategyName:
                        DebugBridgeStrategy(AbstractSocketConnectionStrategy.PlayByPostConnectionStrategyName, DebugBridge.PBBStrategy);
                        break;
                }
            }

            messageProcessor.RegisterHandler(NetworkMessageType.Chat, new ChatMessageHandler(messageCenter, ConnectionController));
            messageProcessor.RegisterHandler(NetworkMessageType.GameCommand, new GameCommandMessageHandler(messageCenter, this));
            messageProcessor.RegisterHandler(NetworkMessageType.GameContract, new GameContractMessageHandler(this, messageCenter, GameInstance.DataManager));
            messageProcessor.RegisterHandler(NetworkMessageType.Join, new JoinMessageHandler(messageCenter, this));
            messageProcessor.RegisterHandler(NetworkMessageType.MessageCenterMessage, new MessageCenterMessageHandler(messageCenter, ConnectionController));
            messageProcessor.RegisterHandler(NetworkMessageType.NetSynchronizeMessageRequest, new NetworkSynchronizationMessageHandler(messageCenter, ConnectionController));
            messageProcessor.RegisterHandler(NetworkMessageType.StatsCompareMessage, new StatsCompareMessageHandler(GameInstance));
            messageProcessor.RegisterHandler(NetworkMessageType.Leave, new DisconnectMessageHandler(messageCenter, this, _gameInstance.ProfileManager));
            if (DebugBridge.TestToolsEnabled)
            {
                // Create test traffic sender/monitor payload and handler
                TestGamePayloadManager = new TestGamePayloadManager(this);
                messageProcessor.RegisterHandler(NetworkMessageType.MessageCenterMessage, TestGamePayloadManager);
            }

            // The state becomes Passive only after every piece is built and every handler is
            // registered.
            State = NetworkGameInstanceState.Passive;
        }

        private void DebugBridgeStrategy(string name, bool? debugBridgeValue)
        {
            if (!debugBridgeValue.HasValue)
                return;
            
            if (debugBridgeValue.Value)
                ConnectionController.EnableConnectionStrategy(name);
            else
                ConnectionController.DisableConnectionStrategy(name);
        }

        public void Reset()
        {
            UnityEngine.Random.InitState(0);

            ActiveSession = null;
            
            // A hosted server is shut down and dropped before the client connection is closed. The
            // null checks let Reset run before Start or when no server exists.
            if (State == NetworkGameInstanceState.Server && GameServer != null)
            {
                GameServer.Shutdown("Server is shutting down NOW!!");
                GameServer = null;
            }

            if (ConnectionController != null)
                ConnectionController.Disconnect();
            
            // The shared pool is reset after the controller disconnects, and the state returns to
            // Passive last.
            _connectionPool.Reset();

            State = NetworkGameInstanceState.Passive;
        }

        [ScriptBinding("clear_servers")]
        public static void ClearPool()
        {
            UnityGameInstance.BattleTechGame.NetworkGameInstance.APIServerPool.ClearServers();
            logger.Log("Cleared services servers");
        }

        [ScriptBinding("add_server")]
        public static void AddServer(string host, string port)
        {
            ServicesServerPool pool = UnityGameInstance.BattleTechGame.NetworkGameInstance.APIServerPool;

            // ushort.Parse throws on text that is not a whole number from 0 to 65535; for example,
            // "70000" throws an OverflowException and no server is added.
            ushort serverPort = ushort.Parse(port);

            pool.AddServer(host, serverPort);
            
            logger.Log("Added new server.");
        }
        
        public bool IsNetworkGameActive()
        {
            // This returns true only with a session, a state other than Passive and a live
            // connection. A host that has started a server but has not yet connected to it reports
            // false.
            if (ActiveSession == null)
                return false;
            
            if (State ==  NetworkGameInstanceState.Passive)
                return false;

            return ConnectionController.IsConnected();
        }
    }
}
