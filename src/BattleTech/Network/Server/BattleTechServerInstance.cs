/*
 * Hosts one multiplayer game: it holds the server configuration and session state, registers the
 * lobby with matchmaking, passes incoming socket messages to the message processor and starts the
 * match once every connected session is ready. Initialize must run before the rest. A local-only
 * server becomes Initialized at once, while an online one waits for the lobby-created event that
 * GameLobbyManager publishes. Update drives stats comparison, synchronized message delivery and
 * the start countdown. Shutdown notifies and drops every session and nulls the session manager,
 * after which Update does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Models;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Network.Models;
using BattleTech.Network.Models.Messages;
using BattleTech.Network.Server.Sessions;
using BattleTech.Network.Services;
using BattleTech.Save;
using ZENVORIA.Logging;

namespace BattleTech.Network.Server
{
    public class BattleTechServerInstance : IGameServer
    {
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("Network.Server");

        /// <summary>
        /// Not readonly because Shutdown sets it to null, and Update checks for that null to stop
        /// ticking.
        /// </summary>
        private INetworkSessionManager _sessionManager;
        private readonly StatsComparer _statsComparer;
        private readonly PendingSynchronizedMessages _pendingSynchronizedMessages;
        private readonly NetworkMessageProcessor _messageProcessor;
        private readonly MessageCenter _messageCenter;
        private readonly GameLobbyManager _lobbyManager;

        /// <summary>
        /// Set once the start countdown reaches zero and never cleared in this class, so an
        /// instance starts at most one match.
        /// </summary>
        private bool gameStarted;

        public bool Initialized { get; private set; }

        public GameServerConfiguration Configuration { get; protected set; }

        public GameSessionState SessionState { get; protected set; }

        /// <summary>
        /// Reads through Configuration, so it changes when OnLobbyChanged stores the
        /// matchmaking-assigned ID, and it throws a NullReferenceException once Shutdown has nulled
        /// Configuration.
        /// </summary>
        public BTLobbyID LobbyId => Configuration.LobbyId;

        public BattleTechServerInstance(INetworkSessionManager sessionManager, MessageCenter messageCenter,
            NetworkMessageProcessor messageProcessor,
            PendingSynchronizedMessages pendingSynchronizedMessages, StatsComparer statsComparer,
            GameLobbyManager lobbyManager)
        {
            _messageCenter = messageCenter;
            _sessionManager = sessionManager;
            _messageProcessor = messageProcessor;
            _lobbyManager = lobbyManager;
            _statsComparer = statsComparer;
            _pendingSynchronizedMessages = pendingSynchronizedMessages;

            // The session manager gets this default state; Initialize later replaces it with a
            // configured one and passes that to the manager too.
            SessionState = new GameSessionState();
            sessionManager.SetGameSession(SessionState);

            // Holds only the running product version until Initialize replaces it.
            Configuration = new GameServerConfiguration(VersionInfo.ProductVersion);
        }

        public virtual void Initialize(GameServerConfiguration configuration, MultiplayerLobbySettings initialSettings = null)
        {
            // This fresh state replaces the constructor's, so IsOnline and the optional lobby
            // settings come from this call; LocalOnly true gives IsOnline false.
            SessionState = new GameSessionState()
            {
                IsOnline = !configuration.LocalOnly,
                LobbySettings = initialSettings
            };
            SessionState.CreatedOn = DateTime.UtcNow;

            Configuration = configuration;
            // The manager still holds the constructor's state object, so it must be given the new
            // one.
            _sessionManager.SetGameSession(SessionState);

            // When a game instance with a profile manager exists, the local profile becomes host
            // before any client joins; SetHostPlayer stores the ID even when no session matches
            // it.
            if (UnityGameInstance.HasInstance && UnityGameInstance.BattleTechGame.ProfileManager != null)
            {
                var activeSession = UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession;
                SetHostPlayer(activeSession.ID);
            }

            // OnLobbyChanged completes online initialization, and OnNetworkSessionChanged keeps
            // the player count in the matchmaking listing current.
            _messageCenter.AddSubscriber(MessageCenterMessageType.LobbyChanged, OnLobbyChanged);
            _messageCenter.AddSubscriber(MessageCenterMessageType.NetworkSessionChanged, OnNetworkSessionChanged);

            logger.Log("Server initialized with lobbyId:");
            logger.Log(configuration.LobbyId);

            // An online server stays uninitialized here: RegisterLobby only starts the matchmaking
            // request, and Initialized is set in OnLobbyChanged when the lobby-created event
            // arrives. A local-only server has no lobby to wait for.
            if (!configuration.LocalOnly)
            {
                _lobbyManager.RegisterLobby(GetGameInfo());
            }
            else
            {
                Initialized = true;
                _messageCenter.PublishMessage(new ServerInitializedMessage(this));
            }

            // Listeners receive the initial settings; nothing is published when initialSettings
            // was null.
            if (SessionState.LobbySettings != null)
            {
                _messageCenter.PublishMessage(new LobbySettingsUpdateMessage()
                {
                    Settings = SessionState.LobbySettings
                });
            }
        }

        private void OnNetworkSessionChanged(MessageCenterMessage message)
        {
            var changedMessage = (NetworkSessionChanged) message;
            // Only additions and removals change the player count in the listing, so other change
            // types are ignored.
            if (changedMessage.ChangeType == CRUDOperationType.Added || changedMessage.ChangeType == CRUDOperationType.Removed)
            {
                BattleTechAPI.Matchmaking.UpdateLobby(GetGameInfo());
            }
        }

        private void OnLobbyChanged(MessageCenterMessage message)
        {
            ComStarLobbyChangedMessage lobbyMessage = (ComStarLobbyChangedMessage) message;

            // Error and other operations leave the configuration untouched.
            if (lobbyMessage.Operation != LobbyOperation.Created)
                return;

            // Got a BTLobbyId assigned, this is the official registration event from the server
            BTLobbyID oldLobbyId = Configuration.LobbyId;
            logger.Log("BTSS Assigned Server New LobbyID: " + lobbyMessage.LobbyId);
            Configuration.LobbyId = lobbyMessage.LobbyId;

            // Only the first assignment over a local ID completes initialization. Here the message
            // is published before Initialized is set, so subscribers that read the flag during the
            // publish see false, unlike on the local-only path.
            if (oldLobbyId.IsLocal && !Initialized)
            {
                _messageCenter.PublishMessage(new ServerInitializedMessage(this));
                Initialized = true;
            }
        }

        public virtual void Shutdown(string message = "Server is shutting down NOW!!")
        {
            // A null configuration or state means Shutdown already ran, so a repeat call returns
            // without doing anything.
            if (Configuration == null || SessionState == null)
            {
                return;
            }
            logger.Log("Server is shutting down with message: "+message);
            // GameLobbyManager ignores IDs it has no entry for, such as the ID of a local-only
            // server that never registered a lobby.
            _lobbyManager.EndLobby(LobbyId);

            _messageCenter.RemoveSubscriber(MessageCenterMessageType.LobbyChanged, OnLobbyChanged);

            _messageProcessor.Clear();
            if (_sessionManager != null)
            {
                // Each client is sent a Shutdown command before its session is ended and removed,
                // while its connection is still open.
                foreach (NetworkSession session in _sessionManager.GetSessions())
                {
                    GameCommandNetworkMessage serverShutdown = session.CreateMessage<GameCommandNetworkMessage>();
                    serverShutdown.CommandRequest = NetworkCommand.Shutdown;
                    session.SendMessage(serverShutdown);

                    _sessionManager.EndSession(session.ClientToken, message);
                    _sessionManager.RemoveSession(session);
                }
            }

            // With these nulled, a repeat Shutdown and GetGameInfo both return early.
            Configuration = null;
            SessionState = null;

            _messageCenter.Reset();
            _sessionManager = null;
        }

        public void Update(float deltaTime)
        {
            // Null after Shutdown, so nothing ticks once the server has shut down.
            if (_sessionManager == null)
                return;

            _statsComparer.Update(deltaTime);
            _pendingSynchronizedMessages.Update(deltaTime);
            CheckForGameStart(deltaTime);
        }

        public void HandleMessages(SocketConnection sender, List<SocketMessage> messages)
        {
            foreach (SocketMessage message in messages)
            {
                // Messages are processed one at a time in list order, all with the same sender
                // connection.
                _messageProcessor.ProcessMessage(sender, message);
            }
        }

        /// <summary>
        /// Seconds that all sessions must stay ready before the match starts; every call that does
        /// not count down resets it to 5.
        /// </summary>
        private float remainingStartSeconds = 5.0f;

        private void CheckForGameStart(float deltaTime)
        {
            NetworkSession[] sessions = _sessionManager.GetSessions();
            if (!gameStarted)
            {
                // A start needs more than one session, and every session of any type must report
                // LobbyReady; otherwise control falls through to the reset at the end.
                if (sessions.Length > 1)
                {
                    // Example: at 60 updates per second deltaTime is about 0.0167, so about 300
                    // consecutive all-ready ticks bring the 5 seconds to zero, and a single tick
                    // with anyone not ready starts the count over.
                    if (sessions.All(s => s.ClientGameStatus == NetworkSessionStatus.LobbyReady))
                    {
                        // decrement by the amount of time since the last update
                        remainingStartSeconds -= deltaTime;

                        // game counter has not ticked to zero, abort
                        if (remainingStartSeconds > 0f)
                            return;

                        // game countdown is zero, go ahead and start the game

                        gameStarted = true;

                        // The matchmaking listing switches to Active as soon as the countdown
                        // completes.
                        _lobbyManager.SetLobbyType(LobbyId, GameLobbyType.Active);

                        // The first encounter whose contract type is a skirmish is used; the map
                        // and mood both come from the lobby settings.
                        EncounterLayer_MDD encounter = SessionState.LobbySettings.Map.Encounters.FirstOrDefault(x => x.ContractTypeValue.IsSkirmish);

                        // gameStarted is already true at this point, so on a map with no skirmish
                        // encounter the method returns without sending a contract, and later ticks
                        // do not try again.
                        if (encounter == null)
                            return;

                        // The contract is built from the lobby map's name and path, the chosen
                        // encounter's GUID and the contract type looked up by the encounter's type
                        // ID.
                        Contract contract = new Contract(
                            SessionState.LobbySettings.Map.Map.MapName,
                            SessionState.LobbySettings.Map.Map.MapPath,
                            encounter.EncounterLayerGUID,
                            ContractTypeEnumeration.GetContractTypeByInt(encounter.ContractTypeID),
                            null,
                            null,
                            null,
                            false,
                            -1,
                            0,
                            null);

                        contract.mapMood = SessionState.LobbySettings.Mood.Name;

                        // Any lances set up by the constructor are cleared, so the contract holds
                        // only units from player sessions.
                        contract.Lances.Clear();

                        // Only Player sessions supply units; each unit is copied into a new
                        // SpawnableUnit tagged with the faction for its owner's slot.
                        foreach (NetworkSession session in _sessionManager.GetSessionsOfType(NetworkSessionType.Player))
                        {
                            // Slot 1 gets the first faction GUID, and every other slot gets the
                            // second.
                            string factionGuid = session.PlayerInfo.PlayerSlot == 1
                                    ? "bf40fd39-ccf9-47c4-94a6-061809681140"
                                    : "757173dd-b4e1-4bb5-9bee-d78e623cc867";

                            foreach (SpawnableUnit unit in session.PlayerLance)
                            {
                                contract.Lances.AddUnit(new SpawnableUnit(factionGuid, unit));
                            }
                        }

                        // The contract is accepted before it is sent, and the same contract and
                        // lobby settings go to every session, not only to Player sessions.
                        contract.Accept(false);
                        foreach (NetworkSession session in _sessionManager.GetSessions())
                        {
                            GameContractNetworkMessage message = session.CreateMessage<GameContractNetworkMessage>();
                            message.ContractType = ContractMessageType.StartGame;
                            message.Contract = contract;
                            message.Settings = SessionState.LobbySettings;

                            session.SendMessage(message);
                        }
                        // Returning skips the reset, but later calls reset the countdown anyway
                        // because gameStarted is now true.
                        return;
                    }
                }
            }
            // Reached whenever the start conditions fail and on every call after the game has
            // started, so the full 5-second countdown begins again.
            remainingStartSeconds = 5.0f;
        }

        public NetworkGameInfo GetGameInfo()
        {
            // Returns null if any of these is missing, so LobbySettings is non-null for the rest
            // of the method.
            if (SessionState == null || _sessionManager == null || Configuration == null || SessionState.LobbySettings == null)
                return null;

            // The host name defaults to the local profile's callsign and is replaced by the
            // connected host session's handle when that session exists.
            string playerName = "";
            if(UnityGameInstance.BattleTechGame != null && UnityGameInstance.BattleTechGame.ProfileManager != null)
            {
                playerName = UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.Callsign;
            }

            // PlayerCount counts sessions of every type, cast to a byte. MaxPlayerCount is fixed
            // at 2. PasswordLocked is true whenever the configured password hash is not empty.
            NetworkGameInfo game = new NetworkGameInfo()
            {
                Port = this.Configuration.Port,
                Name = this.Configuration.Name,
                PasswordLocked = !String.IsNullOrEmpty(this.Configuration.PasswordHash),
                LobbyId = Configuration.LobbyId,
                PlayerCount = (byte)_sessionManager.GetSessions().Length,
                MaxPlayerCount = 2,
                HostPlayerId = SessionState.HostPlayerID,
                ServerVersion = VersionInfo.ProductVersion,
                MapName = (SessionState.LobbySettings == null || SessionState.LobbySettings.Map == null || SessionState.LobbySettings.Map.Map == null) ? "Unassigned" : SessionState.LobbySettings.Map.Map.FriendlyName,
                LanceBudget = (SessionState.LobbySettings == null || SessionState.LobbySettings.MaxLanceSize == null) ? "Unassigned" : SessionState.LobbySettings.MaxLanceSize.DisplayName,
                PhaseTimeLimit = (short) (SessionState.LobbySettings == null ? -1 : SessionState.LobbySettings.PhaseLength),
                HostPlayerName = playerName,
                RoundLimit = (short)(SessionState.LobbySettings == null ? -1 : SessionState.LobbySettings.TurnLimit),
                IsOnline = SessionState.IsOnline,
                CreationTime = SessionState.CreatedOn,
                RequiresFullLance = SessionState.LobbySettings == null || SessionState.LobbySettings.RequireFullLance,
                StockMechsOnly = SessionState.LobbySettings == null || SessionState.LobbySettings.StockMechsOnly,

                LocalAddresses = NetworkUtilities.GetLocalAddresses()
            };

            if (_sessionManager != null)
            {
                NetworkSession hostPlayer =
                    _sessionManager
                        .GetSessions()
                        .FirstOrDefault(f => f.PlayerID == SessionState.HostPlayerID);

                // If the host has not connected yet, the callsign fallback stays.
                if (hostPlayer == null)
                    return game;

                game.HostPlayerName = hostPlayer.PlayerInfo.Handle;
            }
            return game;
        }

        public void SetHostPlayer(string playerId)
        {
            // The ID is stored even when no session matches it yet, so GetGameInfo can report the
            // host before that player connects.
            SessionState.HostPlayerID = playerId;

            // handle case where we just want to call this in advance, but the user has not actually connected yet
            NetworkSession session = _sessionManager.GetSessions().FirstOrDefault(s => s.PlayerID == playerId);
            if (session == null)
                return;

            // The matched session is flagged as host and every other connected session is
            // unflagged, which leaves at most one flagged session.
            session.PlayerInfo.IsHost = true;

            IEnumerable<NetworkSession> sessions = _sessionManager.GetSessions().Where(s => s.PlayerID != playerId);
            foreach (NetworkSession otherSession in sessions)
                otherSession.PlayerInfo.IsHost = false;
        }
    }
}
