/*
 * Runs the skirmish multiplayer lobby screen. Init collects the child panels and game services,
 * subscribes to message-center events and starts an asynchronous load of pilot, lance and mech
 * definitions; LoadComplete then sets dataLoaded and builds the lance picker. Before the lobby is
 * live, the bottom button validates the name and password and starts a server, first passing the
 * name through the Sift check when online; once live, it toggles the local ready status. Network
 * messages update the shared MultiplayerLobbyState (host, opponent, settings, ready time), and
 * SetState plus the Refresh methods redraw the header, status text and button labels from it.
 * OnPooled clears the loaded lists and unsubscribes, and LeaveLobby resets networking and opens
 * the game browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Common.Models;
using BattleTech.Data;
using BattleTech.Network;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using System.Timers;
using BattleTech.Save;
using BattleTech.Save.Profiles;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.Events;
using BattleTech.Network.Client;
using BattleTech.Network.Models;
using BattleTech.Network.Services;
using static BattleTech.Network.Services.BattleTechSiftAPI;
using BattleTech.Network.Services.Types;
using BattleTech.Network.Server;
using BattleTech.Rendering.Mood;
using Object = System.Object;
using ZENVORIA.Data;
using ZENVORIA.Util;
using Logger = ZENVORIA.Logging.Logger;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_skirmish_lobby-screen")]
    [ZENVORIA.Scripting.Attributes.ScriptBinding("mp")]
    public class MultiplayerSkirmishLobby : MultiplayerUIModule
    {
        /// <summary>
        /// Lifecycle of the lobby as seen by this screen; the current value decides what the bottom
        /// button does and what the Refresh methods show.
        /// </summary>
        public enum SkirmishLobbyState
        {
            /// <summary>
            /// No server or joined lobby yet; the bottom button reads "Create Game", and the lance
            /// preview is covered by its overlay.
            /// </summary>
            LobbyNotLive,
            /// <summary>
            /// Set after StartServer succeeds, and again when the opponent disconnects.
            /// </summary>
            WaitingForOpponent,
            /// <summary>
            /// Set by JoinLobby on the guest side and by OnPlayerJoined when a non-host player
            /// arrives.
            /// </summary>
            HaveOpponent
        }

        [SerializeField]
        private ZENVORIAButton _bottomButton;
        [SerializeField]
        private LocalizableText _bottomButtonText;
        /// <summary>
        /// Backing field for LobbyState; it is written only inside SetState, so every change also
        /// refreshes the panel, header and button text.
        /// </summary>
        private SkirmishLobbyState _lobbyState;

        private SkirmishLobbyConfigurationPanel _lobbyConfigurationPanel;
        private SkirmishLobbyHeader _lobbyHeader;
        private SkirmishLobbyTitle _lobbyTitle;
        private NetworkGameInstance _networkGameInstance;
        private NetworkGameInterface _networkGameInterface;
        private LancePreviewPanel _lancePreview;
        private LobbyChatModule _lobbyChat;
        /// <summary>
        /// Shared lobby data (host, opponent, settings, creation and ready times). LeaveLobby sets
        /// it to null and Init creates a new one; InitializeLanceModule, Update and
        /// RefreshPlayerNames check for null, the other readers do not.
        /// </summary>
        private MultiplayerLobbyState _state;
        private UserSettings _playerSettings;
        private ProfileManager _profileManager;
        private MessageCenter _messageCenter;
        private DataManager _dataManager;
        /// <summary>
        /// Holds the Sift callback registration between the request in ReceiveButtonPress and
        /// OnSiftResponse, which destroys it and clears the field.
        /// </summary>
        private Callback<SiftResponse> m_SiftResponse;

        /// <summary>
        /// Timestamp format for the lines written by LogPlayerEntered, always applied to UTC time.
        /// </summary>
        private const string DateTimeFormat = "ddd MMM d yyyy HH:mm:ss";
        [NonSerialized, fastJSON.JsonIgnore]
        public static readonly ILog gameInfoLogger = Logger.GetLogger("GameInfo", LogLevel.Log);
        /// <summary>
        /// Set true only by LoadComplete and reset in Init and OnPooled. It gates ready toggling,
        /// lance module setup, re-enabling the button in OnPlayerLobbyReady and removing the
        /// preview overlay.
        /// </summary>
        private bool dataLoaded;

        /// <summary>
        /// Localized on each read, so it reflects the current language each time it is used.
        /// </summary>
        public static string AWAITING_OPPONENT_LABEL => Localize.Strings.T("AWAITING OPPONENT");

        /// <summary>
        /// Assigning this property goes through SetState, so a state change also redraws the
        /// screen.
        /// </summary>
        public SkirmishLobbyState LobbyState
        {
            get => _lobbyState;
            set => SetState(value);
        }
        
        /// <summary>
        /// Must run before any handler here: it fills every component and service field, resets the
        /// state to LobbyNotLive and starts the definition load that eventually calls LoadComplete.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // Passing true includes inactive children, so panels hidden at this moment are still
            // found.
            _lobbyConfigurationPanel = GetComponentInChildren<SkirmishLobbyConfigurationPanel>(true);
            _lobbyHeader = GetComponentInChildren<SkirmishLobbyHeader>(true);
            _lobbyTitle = GetComponentInChildren<SkirmishLobbyTitle>(true);
            _lancePreview = GetComponentInChildren<LancePreviewPanel>(true);
            _lobbyChat = GetComponentInChildren<LobbyChatModule>(true);
            _networkGameInstance = UnityGameInstance.BattleTechGame.NetworkGameInstance;
            _networkGameInterface = UnityGameInstance.BattleTechGame.NetworkAPI;
            _profileManager = UnityGameInstance.BattleTechGame.ProfileManager;
            _messageCenter = UnityGameInstance.BattleTechGame.MessageCenter;
            _dataManager = UnityGameInstance.BattleTechGame.DataManager;
            // A fresh lobby state on each Init replaces the one LeaveLobby set to null.
            _state = new MultiplayerLobbyState(_profileManager);
            _playerSettings = ActiveOrDefaultSettings.Settings;

            // Clearing listeners first keeps a second Init after pooling from registering
            // OnLobbySettingsChanged twice.
            _lobbyConfigurationPanel.OnSettingsChanged.RemoveAllListeners();
            _lobbyConfigurationPanel.OnSettingsChanged.AddListener(OnLobbySettingsChanged);

            // Safe before any session exists: in LobbyNotLive the Refresh methods return early or
            // read only the profile, never the network session.
            SetState(SkirmishLobbyState.LobbyNotLive);

            // Each subscription here has a matching RemoveSubscriber in OnPooled.
            _messageCenter.AddSubscriber(MessageCenterMessageType.PlayerJoined, OnPlayerJoined);
            _messageCenter.AddSubscriber(MessageCenterMessageType.PlayerLobbyReady, OnPlayerLobbyReady);
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnLobbySettingsUpdate, OnLobbySettingsUpdate);
            _messageCenter.AddSubscriber(MessageCenterMessageType.PlayerDisconnected, OnUserDisconnected);
            _messageCenter.AddSubscriber(MessageCenterMessageType.NetworkEvent, OnNetworkEvent);

            // The button stays unavailable until LoadComplete or OnLastUsedRefreshed enables it.
            _bottomButton.SetState(ButtonState.Unavailable);

            dataLoaded = false;

            // LoadComplete runs once all the all-of-type requests added below have been processed.
            LoadRequest loadRequest = _dataManager.CreateLoadRequest(LoadComplete);
            loadRequest.AddAllOfTypeLoadRequest(BattleTechResourceType.PilotDef, delegate(string id, PilotDef def)
            {
                // Only pilots that pass the skirmish rules are kept; the null check guards the
                // list field.
                if (pilotList != null && MechValidationRules.PilotIsValidForSkirmish(def))
                    pilotList.Add(def);
            }, false);
            loadRequest.AddAllOfTypeLoadRequest(BattleTechResourceType.LanceDef, delegate(string id, LanceDef def)
            {
                // Lances are checked here without the full-lance or stock requirements;
                // PopulateLanceLists applies the lobby's stricter rules later to a copy.
                if (lanceList != null && MechValidationRules.LanceIsValidForSkirmish(def, false, false))
                    lanceList.Add(def);
            }, false);
            loadRequest.AddAllOfTypeLoadRequest(BattleTechResourceType.MechDef, delegate (string id, MechDef def)
            {
                // Refresh runs before the ID lookup and validation, so both see the refreshed
                // definition.
                def.Refresh();
                
                // Duplicate IDs are skipped, so the first definition loaded for an ID is the one
                // kept in both stockMechs and stockMechDict.
                if (stockMechDict.ContainsKey(def.Description.Id))
                {
                    return;
                }
                
                bool isMechOwned = _dataManager.ContentPackIndex.IsResourceOwned(id);
                
                // A mech is added only when it both passes the skirmish rules and is owned
                // according to the content pack index.
                if (MechValidationRules.MechIsValidForSkirmish(def, false) && isMechOwned)
                {
                    stockMechs.Add(def);
                    stockMechDict.Add(def.Description.Id, def);
                }
            }, false);

            // Starts the load; the callbacks above and LoadComplete fire as resources arrive.
            loadRequest.ProcessRequests();
        }

        /// <summary>
        /// Resets everything Init built so the next Init starts empty; without the clears,
        /// pilotList and lanceList would gain duplicate entries on reload.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();

            dataLoaded = false;
            pilotList.Clear();
            lanceList.Clear();
            lanceGroupList.Clear();
            stockMechs.Clear();
            stockMechDict.Clear();
            
            // Mirrors the subscriptions in Init so a pooled screen no longer reacts to lobby
            // messages.
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.PlayerJoined, OnPlayerJoined);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.PlayerLobbyReady, OnPlayerLobbyReady);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnLobbySettingsUpdate, OnLobbySettingsUpdate);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.PlayerDisconnected, OnUserDisconnected);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.NetworkEvent, OnNetworkEvent);
        }

        /// <summary>
        /// Returns whatever lance the preview panel currently holds, valid or not.
        /// </summary>
        public LanceConfiguration GetLance()
        {
            return _lancePreview.GetLanceConfiguration();
        }

        /// <summary>
        /// A multiplayer lobby has been selected from the Game Browser; join it.
        /// </summary>
        /// <param name="gameInfo"></param>
        public void JoinLobby(NetworkGameInfo gameInfo)
        {
            // A guest may not change lobby or match settings; only the host edits and broadcasts
            // them.
            _lobbyConfigurationPanel.SetLobbyEditable(false);
            _lobbyConfigurationPanel.SetMatchEditable(false);

            // On the guest side the local player is stored as the Opponent, in slot 2 and not
            // host, so the Refresh methods treat the guest seat as filled.
            _state.Opponent = new NetworkPlayerInfo() {
                Handle = _profileManager.ActiveSession.Callsign,
                IsHost = false,
                PlayerSlot = 2,
                PlayerID = _profileManager.ActiveSession.ID,
                HeraldryDefJson = _profileManager.ActiveSession.MultiplayerHeraldry?.ToJSON(),
                MPUnlockJson = _profileManager.ActiveSession.BackerUnlock?.ToJSON()
            };

            // Changing state before HostPlayerId and the creation time are stored means the redraw
            // inside SetState runs without them; the header is then overwritten explicitly below.
            SetState(SkirmishLobbyState.HaveOpponent);
            _state.HostPlayerId = gameInfo.HostPlayerId;
            _state.LobbyCreationTime = gameInfo.CreationTime;
            _lobbyHeader.SetGuest(
                _profileManager.ActiveSession.Callsign,
                _profileManager.ActiveSession.MultiplayerHeraldry.Description.Id);
            // The host is shown with the fixed player-one heraldry constant, not heraldry sent by
            // the host.
            _lobbyHeader.SetHost(gameInfo.HostPlayerName,
                HeraldryDef.HeraldryDef_MultiplayerPlayer1);
            // Forces the overlay off even if SetState left it on because data had not finished
            // loading.
            _lancePreview.SetLobbyNotLiveOverlay(false);
            // InitializeLanceModule does nothing while LobbySettings is null;
            // OnLobbySettingsUpdate calls it again once settings have been stored.
            InitializeLanceModule();
            _networkGameInterface.RequestGameSettings();
            _lobbyChat.HideBlockButton(true);
        }

        /// <summary>
        /// Listener for edits on the configuration panel; ignored until the lobby is live.
        /// </summary>
        private void OnLobbySettingsChanged()
        {
            if (_lobbyState == SkirmishLobbyState.LobbyNotLive) return;
            // Only the host stores and sends the new settings; a guest just rebuilds its lance
            // module with the lance it already has.
            if (_state.IsHost())
            {
                MultiplayerLobbySettings settings = GetLobbySettings();
                _state.LobbySettings = settings;
                _networkGameInterface.SendGameSettings(settings);
            }
            InitializeLanceModule(_lancePreview.GetLanceConfiguration());
        }

        /// <summary>
        /// Builds a fresh settings object from the panel's current selections on every call.
        /// </summary>
        public MultiplayerLobbySettings GetLobbySettings()
        {
            MapAndEncounters map = _lobbyConfigurationPanel.SelectedMap;
            BattleMood mood = _lobbyConfigurationPanel.SelectedMood;
            return new MultiplayerLobbySettings()
            {
                PhaseLength = _lobbyConfigurationPanel.TurnTimer,
                MaxLanceSize = _lobbyConfigurationPanel.MaxLanceSize,
                LobbyName = _lobbyConfigurationPanel.LobbyName,
                LobbyPasswordHash = _lobbyConfigurationPanel.IsPrivateLobby ? LoginCrypto.SHA256(_lobbyConfigurationPanel.Password) : null,
                Map = map,
                Mood = mood,
                StockMechsOnly = _lobbyConfigurationPanel.StockMechsOnly,
                RequireFullLance = _lobbyConfigurationPanel.RequireFullLance
            };
        }
        
        /// <summary>
        /// Handles the "Bottom Button" and "Back" presses; what the bottom button does depends on
        /// _lobbyState.
        /// </summary>
        public override void ReceiveButtonPress(string button) {
            base.ReceiveButtonPress(button);
            
            switch (button) {
                case "Bottom Button":
                    switch (_lobbyState) {
                        case SkirmishLobbyState.LobbyNotLive:
                            // A missing, empty or whitespace-only lobby name shows an error popup
                            // and returns without starting anything.
                            if (string.IsNullOrEmpty(_lobbyConfigurationPanel.LobbyName) ||
                                Utilities.IsStringAllWhitespace(_lobbyConfigurationPanel.LobbyName)) {
                                GenericPopupBuilder
                                    .Create(GenericPopupType.Error, "A lobby name is required.")
                                    .AddFader(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants
                                        .PopupBackfill, 0.0f, true)
                                    .CancelOnEscape()
                                    .Render();
                                return;
                            }

                            // The password is required only when the lobby is private; the same
                            // empty and whitespace checks apply.
                            if (_lobbyConfigurationPanel.IsPrivateLobby) {
                                if (string.IsNullOrEmpty(
                                        _lobbyConfigurationPanel.Password) ||
                                    Utilities.IsStringAllWhitespace(
                                        _lobbyConfigurationPanel.Password)) {
                                    GenericPopupBuilder
                                        .Create(GenericPopupType.Error,
                                            "A lobby password is required for private lobbies.")
                                        .AddFader(ZENVORIA.LazySingletonBehavior<
                                                UIManager>
                                            .Instance.UILookAndColorConstants
                                            .PopupBackfill, 0.0f, true)
                                        .CancelOnEscape()
                                        .Render();
                                    return;
                                }
                            }

                            // The creation time and host ID are recorded before any server starts;
                            // the Connected network event resets the creation time later.
                            _state.LobbyCreationTime = DateTime.UtcNow;
                            _state.HostPlayerId =
                                _profileManager.ActiveSession.ID;

                            // Online play checks the lobby name with Sift first and starts the
                            // server in OnSiftResponse; offline play starts a local server
                            // straight away.
                            bool localOnly = !UnityGameInstance.BattleTechGame.ProfileManager.IsOnline();
                            if (!localOnly) {
                                // The callback is registered before the request is sent, so the
                                // response always has a handler.
                                m_SiftResponse =
                                    Callback<SiftResponse>
                                        .Create(OnSiftResponse);
                                BattleTechAPI.SiftAPI.Sift(_lobbyConfigurationPanel.LobbyName);
                            }
                            else {
                                StartServer(localOnly);
                                // reset lance configuration and also the lobby configuration
                                // before choosing.
                                InitializeLanceModule();
                                
                                // disable the button so players can't spam create games; the button will enable
                                // when we get back our player info + team Guid on the connection to a server.
                                _bottomButton.SetState(ButtonState.Unavailable);
                            }

                            break;
                        case SkirmishLobbyState.HaveOpponent:
                        case SkirmishLobbyState.WaitingForOpponent:

                            // Ready toggling is ignored until definitions have loaded, since
                            // building a lance needs them.
                            if (!dataLoaded) {
                                break;
                            }
                            
                            // Disabled until OnPlayerLobbyReady sees the local player's new status
                            // and re-enables it.
                            _bottomButton.SetState(ButtonState.Unavailable);
                            // Sends the opposite of the current status; for example, a player who
                            // is not ready sends true and their lance menu locks.
                            bool ready = !_state.GetSession().Player.IsReady;
                            _networkGameInstance.NetworkAPI.SendLobbyReadyStatus(ready);
                            _lancePreview.LockMenu(ready);
                            // The lance is saved on every toggle, under the key for the preview's
                            // current maximum value.
                            SaveLastUsedLance();
                            RefreshReadyStatuses();
                            RefreshLobbyStatusMessage();       
                            break;
                    }
                    break;
                case "Back":
                    // With no session or no remote players there is nobody to warn, so the screen
                    // leaves at once.
                    if (_networkGameInstance.ActiveSession == null ||
                        _networkGameInstance.ActiveSession.RemotePlayers.Count == 0)
                    {
                        LeaveLobby();
                        break;
                    }
                    
                    // The host and the guest get different confirmation text; only Confirm calls
                    // LeaveLobby, while Return just closes the popup.
                    string text = this._state.IsHost()
                        ? Localize.Strings.T(
                            "There are others players in your lobby.\n Are you sure you want to disconnect?")
                        : Localize.Strings.T("Are you sure you want to disconnect?");
                    GenericPopupBuilder
                        .Create(GenericPopupType.Warning, text)
                        .AddFader(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants
                            .PopupBackfill, 0.0f, true)
                        .CancelOnEscape()
                        .AddButton("Return")
                        .AddButton("Confirm", LeaveLobby)
                        .Render();
                    break;
            }
        }

        /// <summary>
        /// Completes lobby creation when online: it drops the one-shot callback, clears the loading
        /// curtain and starts the server unless the response is missing or flagged.
        /// </summary>
        private void OnSiftResponse(SiftResponse response) {
            try {
                // The callback is used once; destroying and clearing it here means a later create
                // press registers a new one.
                if (m_SiftResponse != null) {
                    m_SiftResponse.Destroy();
                    m_SiftResponse = null;
                }
                else {
                    Debug.LogError("m_SiftResponse was null upon entering OnSiftRespons");
                }

                HaltSemaphores();
                LoadingCurtain.Hide();

                // A null response logs and returns, so the lobby stays LobbyNotLive.
                if (response == null) {
                    Debug.LogError("OnSiftResponse response is null, breaking out of method");
                    return;
                }

                // When Review is set, an error popup is shown and no server is started.
                if (response.Review) {
                    GenericPopupBuilder.Create(
                            GenericPopupType.Error,
                            "That contract name does not meet ComStar's content guidelines.")
                        .AddFader()
                        .Render();
                    return;
                }

                // InitializeLanceModule runs after StartServer, since StartServer is what fills
                // LobbySettings.
                StartServer(false);
                // now that we know server is up, reset lance configuration + lobby configuration.
                InitializeLanceModule();
            }
            catch (NullReferenceException e) {
                Debug.LogError($"Exception caught within SiftResponse: {e.Message}");
                return;
            }
        }

        /// <summary>
        /// The field is assigned first so that the Refresh methods called next read the new state.
        /// </summary>
        private void SetState(SkirmishLobbyState value)
        {
            _lobbyState = value;
            _lobbyConfigurationPanel.SetState(value);
            RefreshLobbyStatusMessage();
            RefreshReadyStatuses();
            RefreshPlayerNames();

            switch (value)
            {
                case SkirmishLobbyState.LobbyNotLive:
                    _bottomButtonText.SetText("Create Game");
                    _lobbyTitle.SetHeader("LOBBY: CREATE NEW");
                    _lancePreview.SetLobbyNotLiveOverlay(true);
                    _lobbyChat.InputReadOnly(true);
                    break;
                case SkirmishLobbyState.WaitingForOpponent:
                case SkirmishLobbyState.HaveOpponent:
                    // The title is set only once lobby settings are known; otherwise it keeps its
                    // previous text.
                    if (_state != null && _state.LobbySettings != null)
                        _lobbyTitle.SetHeader("LOBBY: {0}", _state.LobbySettings.LobbyName);
                    // The overlay stays up while definitions are still loading; LoadComplete
                    // removes it for a live lobby.
                    _lancePreview.SetLobbyNotLiveOverlay(!dataLoaded);
                    _lobbyChat.InputReadOnly(false);
                    break;
            }
        }

        /// <summary>
        /// Updates the host and guest status texts, the bottom button label and whether match
        /// settings can be edited, all from the session's ready flags.
        /// </summary>
        public void RefreshReadyStatuses()
        {
            // Before the lobby is live there is no session to read, so fixed texts are shown and
            // the method returns.
            if (_lobbyState == SkirmishLobbyState.LobbyNotLive)
            {
                _lobbyHeader.SetGuestStatus("STATUS: LOBBY NOT LIVE");
                _lobbyHeader.SetHostStatus("STATUS: LOBBY NOT LIVE");
                _lobbyHeader.SetGuestWaiting(true);
                return;
            }

            // Assumed non-null from here on, because the lobby is live.
            NetworkGameSession session = _state.GetSession();
            _lobbyHeader.SetHostStatus(session.IsHostReady() ? "STATUS: READY" : "STATUS: NOT READY");

            // The host may edit match settings only while not ready, so readying up freezes the
            // settings the guest sees.
            if (_state.IsHost())
            {
                // our button is for readying up; show ready if it's a 'ready' button
                _bottomButtonText.SetText(session.IsHostReady() ? "UNREADY" : "READY");
                _lobbyConfigurationPanel.SetMatchEditable(!session.IsHostReady());
            }
            else
            {
                // our button is for readying up; show ready if it's a 'ready' button
                _bottomButtonText.SetText(session.IsGuestReady() ? "UNREADY" : "READY");
            }

            // handle waiting on opponent stuff.
            if (_state.Opponent == null)
            {
                // no opponent; show as not ready
                _lobbyHeader.SetGuestWaiting(true);
                // make sure to reset if did have opponent and UI switched on this.
                _lobbyHeader.SetGuestStatus(_lobbyConfigurationPanel.IsPrivateLobby ? "STATUS: PRIVATE LOBBY" : "");
                // Records the ready time when both flags are set even though no opponent is
                // stored.
                if (session.IsHostReady() && session.IsGuestReady())
                {
                    // set time
                    _state.PlayersReadiedOn = DateTime.UtcNow;
                }
            } else
            {
                // have opponent; show their handle
                _lobbyHeader.SetGuestWaiting(false);
                _lobbyHeader.SetGuestStatus(session.IsGuestReady() ? "STATUS: READY" : "STATUS: NOT READY");
            }
        }

        /// <summary>
        /// Fills both header seats. While the lobby is not live, the local profile is shown as host
        /// and the guest seat reads the awaiting label.
        /// </summary>
        public void RefreshPlayerNames()
        {
            if (_lobbyState == SkirmishLobbyState.LobbyNotLive)
            {
                _lobbyHeader.SetGuest(AWAITING_OPPONENT_LABEL, null);
                _lobbyHeader.SetHost(_profileManager.ActiveSession.Callsign,
                    _profileManager.ActiveSession.MultiplayerHeraldry.Description.Id);
                return;
            }

            if (_state != null)
            {
                // With no Host recorded yet, the local profile's callsign and heraldry are shown;
                // otherwise the heraldry comes from the host's player slot.
                string handle = _state.Host == null ? _profileManager.ActiveSession.Callsign : _state.Host.Handle;
                string heraldryId = (_state.Host == null)
                    ? _profileManager.ActiveSession.MultiplayerHeraldry.Description.Id
                    : HeraldryDef.HeraldryDefIdForPlayerSlot(_state.Host.PlayerSlot); 
                
                _lobbyHeader.SetHost(handle, heraldryId);
                    
                // With no opponent, the guest seat shows the awaiting label with null heraldry.
                handle = _state.Opponent == null ? AWAITING_OPPONENT_LABEL : _state.Opponent.Handle;
                heraldryId = _state.Opponent == null ? null : HeraldryDef.HeraldryDefIdForPlayerSlot(_state.Opponent.PlayerSlot);
                _lobbyHeader.SetGuest(handle, heraldryId);
            }
        }

        /// <summary>
        /// Persists the preview's lance under a key built from its maximum value;
        /// OnLastUsedRefreshed later reads the key built from the lobby's MaxCBills.
        /// </summary>
        public void SaveLastUsedLance()
        {
            LanceConfiguration config = _lancePreview.GetLanceConfiguration();
            
            _playerSettings.CloudSettings.LastUsedLances[CostToUID(_lancePreview.maxLanceValue)] = config;
            
            ActiveOrDefaultSettings.SaveUserSettings();
        }

        /// <summary>
        /// Each frame, redraws the lobby age while the lobby is live and keeps the start countdown
        /// current once both players are ready.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if (_state != null && _lobbyState != SkirmishLobbyState.LobbyNotLive)
            {
                if (_state.LobbyCreationTime != null)
                {
                    // For example, 75 seconds gives "01m 15s" and 3725 seconds gives "01h 02m
                    // 05s". TimeSpan.Hours holds only the hours component (0 to 23), so whole days
                    // do not appear.
                    TimeSpan timeSinceCreation = DateTime.UtcNow - _state.LobbyCreationTime.Value;
                    if (timeSinceCreation.Hours > 0)
                    {
                        _lobbyConfigurationPanel.SetLobbyAgeText("{0:00}h {1:00}m {2:00}s", timeSinceCreation.Hours, timeSinceCreation.Minutes, timeSinceCreation.Seconds);
                    } else if (timeSinceCreation.Minutes > 0)
                    {
                        _lobbyConfigurationPanel.SetLobbyAgeText("{0:00}m {1:00}s", timeSinceCreation.Minutes, timeSinceCreation.Seconds);
                    }
                    else
                    {
                        _lobbyConfigurationPanel.SetLobbyAgeText("{0:00}s", timeSinceCreation.Seconds);
                    }
                }
            }

            if (_state != null)
            {
                NetworkGameSession session = _state.GetSession();
                if (session != null)
                {
                    // Polled every frame because the countdown text depends on elapsed time, not
                    // on any event.
                    if (session.IsHostReady() && session.IsGuestReady())
                    {
                        // if all players are ready, this message might not be up to date for the
                        // remaining timer so just continually update it.
                        RefreshLobbyStatusMessage();
                    }
                }
            }
        }

        /// <summary>
        /// Picks the status line from the lobby state and, once both players are ready, from the
        /// time elapsed since PlayersReadiedOn.
        /// </summary>
        public void RefreshLobbyStatusMessage()
        {
            if (_lobbyState == SkirmishLobbyState.LobbyNotLive)
            {
                _lobbyConfigurationPanel.SetLobbyStatusText("LOBBY NOT LIVE");
            } else if (_lobbyState == SkirmishLobbyState.WaitingForOpponent)
            {
                _lobbyConfigurationPanel.SetLobbyStatusText("WAITING FOR OPPONENT");
            } else
            {
                // Assumed non-null, because this branch runs only in HaveOpponent.
                NetworkGameSession session = _state.GetSession();
                if (!session.IsHostReady() || !session.IsGuestReady())
                {
                    _lobbyConfigurationPanel.SetLobbyStatusText("WAITING FOR ALL READY");
                } else if (session.IsHostReady() && session.IsGuestReady())
                {
                    TimeSpan timeSinceReadying = DateTime.UtcNow - _state.PlayersReadiedOn;
                    // Seconds left in a five-second countdown, rounded up and clamped to 0..5. For
                    // example, 1.2 s elapsed gives ceil(3.8) = 4, 4.5 s gives 1, and 6 s gives -1,
                    // which clamps to 0.
                    int numSeconds = (int)Math.Min(Math.Max(Math.Ceiling(5 - timeSinceReadying.TotalSeconds), 0), 5);
                    // Zero means the countdown has run out, so the fixed "starting now" text is
                    // shown instead of a count.
                    if (numSeconds == 0)
                    {
                        _lobbyConfigurationPanel.SetLobbyStatusText("GAME STARTING NOW");
                    } else
                    {
                        // The second argument adds the plural "S" unless exactly one second is
                        // left.
                        _lobbyConfigurationPanel.SetLobbyStatusText(Localize.Strings.T("GAME STARTING IN: {0} SECOND{1}",
                            numSeconds, numSeconds == 1 ? "" : "S"));
                    }
                }
            }
        }

        /// <summary>
        /// Creates and starts the hosted game server from the panel's current settings, then moves
        /// the lobby to WaitingForOpponent.
        /// </summary>
        private void StartServer(bool localOnly)
        {
            // A new random token is generated on each start and passed to the configuration
            // factory.
            string token = Guid.NewGuid().ToString();
            if (!localOnly)
            {
                // Only the online path shows the loading curtain and arms a 10-second timeout that
                // calls OnStartServerTimeout.
                LoadingCurtain.ShowPopup("Initializing ComStar Simulation...");
                StartTimeout(10, OnStartServerTimeout);
            }
            try
            {
                // Settings are captured here, so later panel edits reach the guest only through
                // OnLobbySettingsChanged.
                _state.LobbySettings = GetLobbySettings();
                GameServerConfigurationFactory factory = GameServerConfigurationFactory
                    .Create(_state.LobbySettings.LobbyName, token, UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession)
                    .SetLocalOnly(localOnly);
                // The password hash is applied only when one exists, which is only for private
                // lobbies.
                if (!string.IsNullOrEmpty(_state.LobbySettings.LobbyPasswordHash))
                {
                    factory.SetPasswordHash(_state.LobbySettings.LobbyPasswordHash);
                }

                // The host joins its own server once it is up, so that it takes the first slot.
                _networkGameInstance.StartServer(factory.ToConfiguration(), _state.LobbySettings, true);
                // Reached only if starting the server did not throw; on an exception the state
                // stays LobbyNotLive.
                SetState(SkirmishLobbyState.WaitingForOpponent);
            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown, so the caller continues as if the start
                // had succeeded.
                gameInfoLogger.LogException(e);
            }
        }

        /// <summary>
        /// Runs when the 10-second start timeout expires: clears the curtain and offers a popup
        /// whose Return button acts like pressing Back.
        /// </summary>
        private void OnStartServerTimeout()
        {
            HaltSemaphores();
            LoadingCurtain.Hide();
            GenericPopupBuilder.Create(GenericPopupType.Error, "ComStar Simulation Services are not available at this time, please try again later.")
                .IsNestedPopupWithBuiltInFader()
                .CancelOnEscape()
                .AddButton("Return", () => ReceiveButtonPress("Back"))
                .Render();
        }

        /// <summary>
        /// Pools this screen, resets the network instance, stops servers when this instance was
        /// hosting, opens the game browser and drops the lobby state.
        /// </summary>
        public void LeaveLobby()
        {
            Pool(false);
            // Read before Reset, so it reflects whether this instance was the server before
            // networking was reset.
            bool isServer = _networkGameInstance.State ==
                            NetworkGameInstanceState.Server;
            _networkGameInstance.Reset();
            if (isServer)
            {
                _networkGameInstance.GameInstance.NetworkServerManager.StopAllServers();
            }
            ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<GameBrowser>(string.Empty);
            // Cleared last; handlers that later find _state null treat this as no longer being in
            // a lobby.
            _state = null;
        }

        /// <summary>
        /// A host entry fills Host; any other entry fills Opponent and switches to HaveOpponent. A
        /// message without player info is logged as an unknown player.
        /// </summary>
        private void OnPlayerJoined(MessageCenterMessage message)
        {
            PlayerJoinedMessage playerJoinedMessage = message as PlayerJoinedMessage;
            if (playerJoinedMessage != null && playerJoinedMessage.PlayerInfo != null)
            {
                if (playerJoinedMessage.PlayerInfo.IsHost)
                {
                    _state.Host = playerJoinedMessage.PlayerInfo;
                }
                else
                {
                    _state.Opponent = playerJoinedMessage.PlayerInfo;
                    SetState(SkirmishLobbyState.HaveOpponent);
                }
                LogPlayerEntered(playerJoinedMessage.PlayerInfo);
            }
            else
            {
                LogPlayerEntered(null);
            }
            // Called even when SetState already refreshed, because a host entry does not change
            // state.
            RefreshPlayerNames();
            RefreshReadyStatuses();
            
        }
        
        /// <summary>
        /// Reacts to any player's ready change: re-enables the local button and starts the
        /// countdown when both players are ready.
        /// </summary>
        private void OnPlayerLobbyReady(MessageCenterMessage message)
        {
            // A direct cast, so a message of any other type throws instead of being ignored.
            var playerLobbyReadyMessage = ((PlayerLobbyReadyMessage) message);
            var session = _state.GetSession();
            // don't do anything before data is loaded because it can cause issues with creating a lance.
            if (playerLobbyReadyMessage.Player.PlayerID == _state.GetSession().Player.PlayerID && dataLoaded)
            {
                _bottomButton.SetState(ButtonState.Enabled);
            }
            if (session.IsHostReady() && session.IsGuestReady())
            {
                // This timestamp is what RefreshLobbyStatusMessage counts the five seconds from.
                _state.PlayersReadiedOn = DateTime.UtcNow;
            }
            RefreshLobbyStatusMessage();
            RefreshReadyStatuses();
        }

        /// <summary>
        /// Applies settings broadcast by the host: updates the panel, the stored settings and the
        /// title, then rebuilds the lance module.
        /// </summary>
        private void OnLobbySettingsUpdate(MessageCenterMessage message)
        {
            LobbySettingsUpdateMessage lobbySettingsUpdate = (LobbySettingsUpdateMessage) message;
            // An update without settings is dropped without touching the panel or stored state.
            if (lobbySettingsUpdate.Settings == null)
            {
                return;
            }

            _lobbyConfigurationPanel.UpdateWithSettings(lobbySettingsUpdate.Settings);
            _state.LobbySettings = lobbySettingsUpdate.Settings;
            _lobbyTitle.SetHeader("LOBBY: {0}", _state.LobbySettings.LobbyName);
            // A ready guest is toggled back to not ready by simulating the button press, which
            // sends the opposite of the current flag; the press does nothing if data has not
            // loaded.
            if (!_state.IsHost() && _state.GetSession().IsGuestReady())
            {
                // client ready check
                ReceiveButtonPress("Bottom Button");
            }
            var currentLance = _lancePreview.GetLanceConfiguration();
            // A lance with value 0 is replaced by null, which makes OnLastUsedRefreshed fall back
            // to the saved last-used lance.
            InitializeLanceModule(currentLance.LanceValue > 0 ? currentLance : null);
        }

        /// <summary>
        /// Three cases: the local player dropped, the host left, or the opponent left. The first
        /// two offer a popup that pools the screen and opens the main menu.
        /// </summary>
        private void OnUserDisconnected(MessageCenterMessage message)
        {
            PlayerDisconnectedMessage playerDisconnectedMessage = (PlayerDisconnectedMessage) message;
            if (playerDisconnectedMessage.Player == null)
            {
                return;
            }

            Action onConfirmDisconnect = delegate
            {
                Pool(false);
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<MainMenu>(string.Empty);
            };

            // Compares against the active session's player, which is assumed to exist while this
            // message arrives.
            if (playerDisconnectedMessage.Player.PlayerID == _networkGameInstance.ActiveSession.Player.PlayerID) {
                GenericPopupBuilder.Create("CONNECTION LOST", "Connection to server timed out")
                    .AddButton("Confirm", onConfirmDisconnect)
                    .CancelOnEscape()
                    .IsNestedPopupWithBuiltInFader()
                    .Render();
            }
            else if (playerDisconnectedMessage.Player.IsHost) {
                GenericPopupBuilder.Create("CONNECTION LOST", "Host has left the game")
                    .AddButton("Confirm", onConfirmDisconnect)
                    .CancelOnEscape()
                    .IsNestedPopupWithBuiltInFader()
                    .Render();
            }
            else {
                // SetState redraws before Opponent is cleared, so the Refresh calls below run
                // again afterwards to show the empty seat.
                SetState(SkirmishLobbyState.WaitingForOpponent);
                _state.Opponent = null;
                RefreshLobbyStatusMessage();
                RefreshPlayerNames();
                RefreshReadyStatuses();
            }
        }

        /// <summary>
        /// Reacts to connection events: a successful connection finishes setup, while disconnects
        /// and failures leave the lobby and show a popup.
        /// </summary>
        private void OnNetworkEvent(MessageCenterMessage message)
        {
            var networkEvent = ((NetworkEventMessage)message);
            switch (networkEvent.EventType)
            {
                case NetworkEventType.Connected:
                    // Connecting ends the server-start wait, so the curtain is cleared here.
                    HaltSemaphores();
                    LoadingCurtain.Hide();
                    if (_networkGameInstance.ActiveSession != null)
                    {
                        LogPlayerEntered(_networkGameInstance.ActiveSession.Player);
                        // Falls back to a fixed team GUID when there is no session.
                        string teamGuid = _networkGameInstance.ActiveSession == null
                            ? "bf40fd39-ccf9-47c4-94a6-061809681140"
                            : _networkGameInstance.ActiveSession.TeamGUID;
                        _lancePreview.SetPlayerTeamGuid(teamGuid);
                        // The lobby age shown by Update restarts from the moment the connection is
                        // made.
                        _state.LobbyCreationTime = DateTime.UtcNow;
                    }
                    else
                    {
                        LogPlayerEntered(null);
                    }
                    break;
                case NetworkEventType.Disconnected:
                    // The lobby is left before the popup is shown, so the popup appears over the
                    // game browser.
                    LeaveLobby();
                    GenericPopupBuilder.Create(GenericPopupType.Info, networkEvent.Message)
                        .IsNestedPopupWithBuiltInFader()
                        .CancelOnEscape()
                        .AddButton("Return")
                        .Render();
                    break;
                case NetworkEventType.SuddenDisconnect:
                    // Only a curtain is shown; the lobby state is left unchanged while the
                    // reconnect is attempted.
                    LoadingCurtain.ShowPopup($"Connection lost to host{Environment.NewLine}Attempting to reconnect...");
                    break;
                case NetworkEventType.GameConnectionFailure:
                    LoadingCurtain.Hide();
                    LeaveLobby();
                    GenericPopupBuilder.Create(GenericPopupType.Error, "ComStar communications have been interrupted. Please try again later.")
                        .IsNestedPopupWithBuiltInFader()
                        .CancelOnEscape()
                        .Render();
                    break;
            }
        }

        /// <summary>
        /// Writes one line per entry with the server token and a UTC timestamp; a null player is
        /// logged as unknown.
        /// </summary>
        private void LogPlayerEntered(NetworkPlayerInfo networkPlayerInfo)
        {
            if (networkPlayerInfo != null)
            {
                gameInfoLogger.Log($"Player {networkPlayerInfo.Handle} (ID: {networkPlayerInfo.PlayerID}, Host: {networkPlayerInfo.IsHost}, Slot: {networkPlayerInfo.PlayerSlot}) entered lobby (token: {_networkGameInstance.ServerToken}) @ {DateTime.UtcNow.ToString(DateTimeFormat)}");
            }
            else
            {
                gameInfoLogger.Log($"Unknown player entered lobby (token: {_networkGameInstance.ServerToken}) @ {DateTime.UtcNow.ToString(DateTimeFormat)}");
            }
        }

        /// <summary>
        /// Passed to the preview as its value-change callback, so the bottom button follows the
        /// preview's current validity.
        /// </summary>
        private void OnLanceValueUpdate(LanceDef lance)
        {
            if (_lancePreview.LanceValid)
            {
                _bottomButton.SetState(ButtonState.Enabled);
            }
            else
            {
                _bottomButton.SetState(ButtonState.Unavailable);
            }
        }

        /// <summary>
        /// Runs once the definition load finishes.
        /// </summary>
        private void LoadComplete(LoadRequest loadRequest)
        {
            // Set before InitializeLanceModule, which does nothing while dataLoaded is false.
            dataLoaded = true;
            _bottomButton.SetState(ButtonState.Enabled);
            InitializeLanceModule();
            
            // The overlay is removed only for a live lobby; LobbyNotLive keeps it over the
            // preview.
            if (_lobbyState != SkirmishLobbyState.LobbyNotLive)
            {
                _lancePreview.SetLobbyNotLiveOverlay(false);
            }
        }

        /// <summary>
        /// Rebuilds the lance picker when a lobby state exists, data has loaded and settings are
        /// known; otherwise it returns without doing anything.
        /// </summary>
        private void InitializeLanceModule(
            LanceConfiguration useLance = null)
        {
            if (_state == null)
            {
                // null when you are not in the lobby.
                return;
            }
            MultiplayerLobbySettings settings = _state.LobbySettings;
            if (dataLoaded && settings != null)
            {
                // The last-used lances are refreshed through the data manager first; the captured
                // useLance is then passed on to OnLastUsedRefreshed.
                _playerSettings.CloudSettings.LastUsedLances.RequestAndRefresh(_dataManager,
                    delegate
                    {
                        OnLastUsedRefreshed(useLance);
                    });
            }
        }

        /// <summary>
        /// Regroups the lances, chooses the lance to show and hands all choices and limits to the
        /// preview, then enables the bottom button.
        /// </summary>
        public void OnLastUsedRefreshed(LanceConfiguration useLance)
        {
            PopulateLanceLists();
            NetworkGameSession netSession = UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession;
            MultiplayerLobbySettings lobbySettings = _state.LobbySettings;
            
            // Without a network session, heraldry and team GUID come from the local profile and a
            // fixed GUID; with one, from the player's slot and session team.
            string heraldryId = (netSession == null)
                ? _profileManager.ActiveSession.MultiplayerHeraldry.Description.Id
                : HeraldryDef.HeraldryDefIdForPlayerSlot(netSession.PlayerSlot);
            string teamGuid = netSession == null ? "bf40fd39-ccf9-47c4-94a6-061809681140" : netSession.TeamGUID;

            LanceConfiguration lc;
            // With no lance given, or one worth 0, the saved lance for this lobby's MaxCBills key
            // is used instead.
            if (useLance == null || useLance.LanceValue == 0)
            {
                lc = _playerSettings.CloudSettings.LastUsedLances[CostToUID(lobbySettings.MaxLanceSize.MaxCBills)];
            }
            else
            {
                lc = useLance;
            }
            // The stock-only flag comes from the panel here, while the preview below receives the
            // flag from the lobby settings.
            bool isValid = IsLanceValid(lc, teamGuid, lobbySettings.MaxLanceSize.MaxCBills, _lobbyConfigurationPanel.StockMechsOnly);

            List<int> cbillupper = new List<int>();
            // need to add lances that are less than the max lance size as well so that the player has valids to choose from.
            for (int i = MultiplayerMenuOptions.GetLanceSizeIndexByCBill(lobbySettings.MaxLanceSize.MaxCBills); i >= 0; i--)
            {
                cbillupper.Add(MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions[i].MaxCBills);
            }
            
            List<LanceDef> lancesForPreview = new List<LanceDef>();
            foreach (var idx in cbillupper)
            {
                // Each key exists because PopulateLanceLists adds one entry for every lance-size
                // definition.
                lancesForPreview.AddRange(lanceGroupList[idx]);
            }
            
            // When the chosen lance fails IsLanceValid, the caller's useLance is passed instead,
            // and that may be null.
            _lancePreview.SetData(
                "Player Lance",
                "Random Lance",
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.dataManager,
                teamGuid,
                heraldryId,
                lancesForPreview,
                stockMechs,
                pilotList,
                isValid ? lc : useLance,
                4,
                lobbySettings.MaxLanceSize.MaxCBills,
                !lobbySettings.RequireFullLance,
                lobbySettings.StockMechsOnly,
                OnLanceValueUpdate,
                _lancePreview.lastLanceId
            );

            _bottomButton.SetState(ButtonState.Enabled);
        }

        /// <summary>
        /// Rejects a null configuration and, in stock-only mode, any lance with custom units;
        /// otherwise it needs at least one unit for the team, a valid flag and a value strictly
        /// below the limit.
        /// </summary>
        private bool IsLanceValid(LanceConfiguration lanceConfig, string teamDefinition, int maxCBills, bool stockOnly = false) {
            if (lanceConfig == null) { 
                return false;
            }
            if (stockOnly && lanceConfig.LanceContainsCustomUnits(teamDefinition)) { 
                return false;
            }
            
            return lanceConfig.LanceCount(teamDefinition) > 0 &&
                   lanceConfig.LanceValid &&
                   lanceConfig.GetLanceValueByTeam(teamDefinition) < maxCBills;
        }

        /// <summary>
        /// Builds the key for saved lances; for example, a cost of 5000000 gives "MP-5000000".
        /// </summary>
        private string CostToUID(int cost)
        {
            return "MP-" + cost;
        }

        /// <summary>
        /// Rebuilds lanceGroupList from lanceList using the current lobby settings and the panel's
        /// stock-only flag.
        /// </summary>
        private void PopulateLanceLists()
        {
            lanceGroupList.Clear();
            MultiplayerLobbySettings settings = _state.LobbySettings;
            bool requireFullLance = settings.RequireFullLance;
            
            // Walks backwards so RemoveAt does not skip the next entry. Pruning edits a copy, so
            // lanceList keeps every loaded lance for later calls.
            List<LanceDef> validLances = new List<LanceDef>(lanceList);
            for (int i = validLances.Count - 1; i >= 0 ;i--)
            {
                // Matches validLances[i], because walking backwards means RemoveAt shifts only
                // entries above i.
                LanceDef lance = lanceList[i];
                var isNullCheck = lance == null;
                // The full-lance requirement comes from the lobby settings, which can be stricter
                // than the check made at load time.
                bool isValidForSkirmish =
                    MechValidationRules.LanceIsValidForSkirmish(lance, requireFullLance, false);
                bool isValidForStockOnlyCheck =
                    !_lobbyConfigurationPanel.StockMechsOnly || MechValidationRules.LanceHasStockMechs(lance);
                if (isNullCheck || !isValidForSkirmish || !isValidForStockOnlyCheck)
                {
                    validLances.RemoveAt(i);
                    continue;
                }
            }
            
            foreach (var lanceSize in MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions)
            {
                TagSet cBillTags =
                    MechValidationRules.GetTagsForCBillValue(lanceSize.MaxCBills);
                // Each size is keyed by its MaxCBills and holds the lances tagged with any of that
                // value's tags, so one lance can appear in several groups.
                lanceGroupList.Add(lanceSize.MaxCBills, validLances.FindAll(x => x.LanceTags
                    .ContainsAny(cBillTags)));
            }
        }
        
        /// <summary>
        /// Sums the costs of a stored lance's units. An empty or unknown ID returns 0, and a unit
        /// found in neither source logs a warning and adds nothing.
        /// </summary>
        private int GetLanceBattleValueByID(string id)
        {
            int totalCost = 0;
            if (string.IsNullOrEmpty(id) || !((IDataItemStore<string>)_dataManager.LanceDefs).Exists(id))
            {
                return 0;
            }
            LanceDef lanceDef = _dataManager.LanceDefs.Get(id);
            for (int i = 0; i < lanceDef.LanceUnits.Length; i++)
            {
                string mechName = lanceDef.LanceUnits[i].unitId;
                MechDef mechDef = null;
                // check custom first as mechs should only be either custom or Stock
                mechDef = _lancePreview.customMechDefs.Find(x => x.Description.Id == mechName);
                if (mechDef != null)
                {
                    totalCost += mechDef.Description.Cost;
                    continue;
                }
                if (stockMechDict
                    .TryGetValue(mechName, out mechDef))
                {
                    totalCost += mechDef.Description.Cost;
                    continue;
                }
                Debug.LogWarning("MultiplayerSkirmishLobby GetLanceBattleValue could not find mechDef " + mechName);
            }
            return totalCost;
        }

        /// <summary>
        /// Returns true in both branches: open dropdowns are closed first, and only otherwise does
        /// Escape act like Back.
        /// </summary>
        public override bool HandleEscapeKeypress() {
            if (anyDropdownsOpen) {
                HideAllDropdowns();
            } else {
                ReceiveButtonPress("Back");
            }

            return true;
        }

        /// <summary>
        /// The non-short-circuit | evaluates both panels; the result is the same as with ||.
        /// </summary>
        private bool anyDropdownsOpen => this._lobbyConfigurationPanel.anyDropdownsOpen |
                                         this._lancePreview.anyOpenDropdowns;

        private void HideAllDropdowns() {
            _lobbyConfigurationPanel.HideAllDropdowns();
            _lancePreview.HideAllDropdowns();
        }

        /// <summary>
        /// Keyed by Description.Id; used to skip duplicates during loading and for cost lookups.
        /// </summary>
        private Dictionary<string, MechDef> stockMechDict = new Dictionary<string, MechDef>();
        /// <summary>
        /// The same mechs as stockMechDict, in load order, passed to the preview.
        /// </summary>
        private List<MechDef> stockMechs = new List<MechDef>();
        private List<PilotDef> pilotList = new List<PilotDef>();
        /// <summary>
        /// Every pilot-agnostic valid lance from loading; PopulateLanceLists filters a copy and
        /// never edits this list.
        /// </summary>
        private List<LanceDef> lanceList = new List<LanceDef>();
        /// <summary>
        /// Keyed by each lance size's MaxCBills and rebuilt by PopulateLanceLists before every
        /// preview update.
        /// </summary>
        private Dictionary<int, List<LanceDef>> lanceGroupList = new Dictionary<int, List<LanceDef>>();
    }
}
