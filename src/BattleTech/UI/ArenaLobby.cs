/*
 * Runs the lobby screen for a multiplayer skirmish: it shows the match settings, lets the host
 * choose map and mood, and lets the local player build a lance and toggle ready. Init subscribes
 * to message-center events and queues an asynchronous load of pilot, lance and mech definitions;
 * LoadComplete filters them into cached lists. InitializeLanceModule hands those lists to the
 * lance preview only once the data and the settings are both present, so Reinitialize, settings
 * updates and load completion all call it. Network messages update the opponent's status and start
 * or stop a five-second ready countdown. OnPooled removes the subscriptions, pools the child
 * modules and clears every cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Common.Models;
using BattleTech.Data;
using BattleTech.Network;
using BattleTech.Network.Client;
using BattleTech.Network.Models;
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Collections;
using ZENVORIA.Data;
using ZENVORIA.Logging;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_MP_lobbySettings")]
    public class ArenaLobby : UIModule
    {
        /// <summary>
        /// Logger for general lobby diagnostics; it is kept out of both Unity and JSON
        /// serialization.
        /// </summary>
        [NonSerialized, fastJSON.JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("UI");

        /// <summary>
        /// Separate public logger at Log level that records who entered which lobby, with the
        /// server token and a UTC timestamp.
        /// </summary>
        [NonSerialized, fastJSON.JsonIgnore]
        public static readonly ILog gameInfoLogger = ZENVORIA.Logging.Logger.GetLogger("GameInfo", LogLevel.Log);

        /// <summary>
        /// Set by Reinitialize and reset to false in OnPooled. It decides whether the map picker is
        /// editable and which header text is shown.
        /// </summary>
        private bool _isHost;
		
        private NetworkGameInstance _networkGameInstance;
		
        private ProfileBreadcrumb _profileBreadcrumb;

        /// <summary>
        /// The lance preview module is reparented under this transform in OnAddedToHierarchy.
        /// </summary>
        [UnityEngine.SerializeField]
        private RectTransform lancePreviewAnchor;
		
        [Header("Match Summary"), UnityEngine.SerializeField]
        private LocalizableText matchTypeText;

        [UnityEngine.SerializeField]
        private LocalizableText lanceValueText;

        /// <summary>
        /// Unlike its neighbours this field has no SerializeField, so the prefab does not fill it,
        /// and every use checks it for null first.
        /// </summary>
        private LocalizableText roundLimitText;

        [UnityEngine.SerializeField]
        private LocalizableText phaseTimerText;

        [UnityEngine.SerializeField]
        private UnityEngine.UI.Toggle requireFullLanceToggle;

        [UnityEngine.SerializeField]
        private UnityEngine.UI.Toggle stockMechsToggle;

        [UnityEngine.SerializeField]
        private LocalizableText lobbyInfoText;

        [UnityEngine.SerializeField]
        private LocalizableText lobbyNameText;
		
        [Header("Misc"), UnityEngine.SerializeField]
        private HBSDOTweenButton readyButton;
		
        [UnityEngine.SerializeField]
        private LocalizableText readyButtonText;

        /// <summary>
        /// Taken from the active settings in OnAddedToHierarchy. Its cloud settings store the last
        /// lance used for each lance value, under keys built by CostToUID.
        /// </summary>
        private Save.UserSettings _playerSettings;

        private LancePreviewPanel _lancePreviewModule;
		
        private MapModule _mapModule;
		
        private OpponentStatusModule _opponentStatusModule;
		
        private CombatChatModule _chatModule;
		
        /// <summary>
        /// Counts down from 5 once both sides are ready, and is stopped as soon as either side
        /// unreadies.
        /// </summary>
        private ReadyTimerModule _readyTimer;
		
        /// <summary>
        /// Format applied to DateTime.UtcNow in the lobby-entry log lines.
        /// </summary>
        private const string DateTimeFormat = "ddd MMM d yyyy HH:mm:ss";
        /// <summary>
        /// Current lobby settings. Reinitialize sets them locally, while OnLobbySettingsUpdate
        /// replaces the whole object with the one received. OnPooled nulls them, and
        /// InitializeLanceModule does nothing while they are null.
        /// </summary>
        private MultiplayerLobbySettings _settings;

        /// <summary>
        /// Data manager cached in Init. PopulateData, PopulateLanceLists and
        /// GetLanceBattleValueByID read definitions from it.
        /// </summary>
        private DataManager dm;

        /// <summary>
        /// Raised with the new local ready state after the Ready button toggles it. It is not
        /// raised when SetReady is called directly.
        /// </summary>
        public UnityEvent<bool> ReadyStatusChange { get; protected set; }

        public bool Ready { get; protected set; }

        /// <summary>
        /// Set from the first remote player in OnAddedToHierarchy and from PlayerLobbyReady
        /// messages, and cleared when the opponent disconnects or the module is pooled.
        /// </summary>
        public bool OpponentReady { get; protected set; }

        /// <summary>
        /// Holds the most recent popup created while handling Back, so that OnPooled can force it
        /// back into the pool.
        /// </summary>
        private GenericPopup cantLeaveWhileReadyWarningPopup;

        /// <summary>
        /// Applies host or join settings to the summary panel and map picker, pushes them to peers
        /// when hosting, and rebuilds the lance panel. It dereferences _mapModule without a check,
        /// so OnAddedToHierarchy must have run first.
        /// </summary>
        public void Reinitialize(MultiplayerLobbySettings settings, bool isHost)
        {
            _settings = settings;
            _isHost = isHost;

            // The listener is removed here and added back at the end so that assigning map and
            // mood below cannot call OnMapSelectedChanged, and so that repeated calls do not stack
            // duplicate subscriptions.
            this._mapModule.OnSelectionChanged.RemoveListener(OnMapSelectedChanged);

            if (settings != null)
            {
                if (this.matchTypeText != null)
                {
                    this.matchTypeText.SetText("SKIRMISH", Array.Empty<object>());
                }
                if (this.roundLimitText != null)
                {
                    this.roundLimitText.SetText(settings.TurnLimitText, Array.Empty<object>());
                }
                if (this.stockMechsToggle != null)
                {
                    this.stockMechsToggle.isOn = settings.StockMechsOnly;
                }
                // These texts and the toggle are not null-checked, so the prefab must assign them.
                this.lanceValueText.SetText(settings.MaxLanceSize.DisplayName, Array.Empty<object>());
                this.phaseTimerText.SetText(settings.PhaseLengthText, Array.Empty<object>());
                // The full-lance toggle only displays the setting; it can never be changed from
                // this screen.
                this.requireFullLanceToggle.interactable = false;
                this.requireFullLanceToggle.isOn = settings.RequireFullLance;

                this.lobbyInfoText.SetText(_isHost ? "HOST GAME" : "JOIN GAME", Array.Empty<object>());
                this.lobbyNameText.SetText(settings.LobbyName, Array.Empty<object>());
            }

            // Only the host may change the map; joining players see the host's choice.
            if(_mapModule != null)
            {
                _mapModule.SetInteractable(_isHost);
            }
            // Map and mood are assigned only once the map module has options loaded.
            if (settings != null && this._mapModule != null && this._mapModule.HasOptions())
            {
                this._mapModule.SelectedMap = settings.Map;
                this._mapModule.SelectedMood = settings.Mood;
            }

            this._mapModule.OnSelectionChanged.AddListener(OnMapSelectedChanged);

            // Returns at once unless this player hosts an active network session.
            SendUpdatedSettings();
            // Does nothing until the definition load has finished; LoadComplete calls it again
            // later.
            InitializeLanceModule();
        }

        /// <summary>
        /// Readying locks the map and lance menu, saves the current lance, sends it to the peer,
        /// and starts the countdown if the opponent is already ready. Unreadying reverses the
        /// locks, restoring map editing for the host only, and stops the countdown. The ready
        /// status itself is sent by ReceiveButtonPress, not here.
        /// </summary>
        public void SetReady(bool isReady)
        {
            Ready = isReady;

            if (isReady)
            {
                this.readyButtonText.SetText("Unready", Array.Empty<object>());
                this._mapModule.SetInteractable(false);
                this._lancePreviewModule.LockMenu(true);

                LanceConfiguration lanceConfig = this._lancePreviewModule.GetLanceConfiguration();
                // Stores the lance under the key for the preview's lance value; for example, a
                // maxLanceValue of 400 gives the key "MP-400". InitializeLanceModule reads the
                // same key back using MaxCBills.
                _playerSettings.CloudSettings.LastUsedLances[CostToUID(_lancePreviewModule.maxLanceValue)] = lanceConfig;

                // The lance is saved to user settings before it is sent, so it persists even if
                // the send fails.
                Save.ActiveOrDefaultSettings.SaveUserSettings();
				
                this._networkGameInstance.NetworkAPI.SendLance(lanceConfig);

                // If the opponent is not ready yet, OnPlayerLobbyReady starts the timer when their
                // ready message arrives.
                if (OpponentReady)
                {
                    _readyTimer.StartTimer(5);
                }

                return;
            }

            this.readyButtonText.SetText("Ready", Array.Empty<object>());
            this._readyTimer.StopTimer();
            this._mapModule.SetInteractable(_isHost);
            this._lancePreviewModule.LockMenu(false);
        }

        /// <summary>
        /// Only "Back" and "Ready" are acted on. Any other name passes through the default branch
        /// and returns after the base class has handled it.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            switch (button)
            {
                default:
                    if (button != "Back")
                    {
                        return;
                    }
                    // A ready player cannot leave and only gets a warning; they must unready
                    // first.
                    if (this.Ready)
                    {
                        cantLeaveWhileReadyWarningPopup = GenericPopupBuilder.Create(GenericPopupType.Warning, "It is not possible to leave while ready.").Render();
                        return;
                    }

                    // A confirmation is needed only when remote players are present. An empty
                    // lobby is left at once, at the end of this branch.
                    if (_networkGameInstance.ActiveSession != null && _networkGameInstance.ActiveSession.RemotePlayers.Count > 0)
                    {
                        string message = this._isHost ? Localize.Strings.T("There are others players in your lobby.\nAre you sure you want to disconnect?") : Localize.Strings.T("Are you sure you want to disconnect?");

                        cantLeaveWhileReadyWarningPopup = GenericPopupBuilder.Create(GenericPopupType.Warning, message)
                            .AddButton("Return", null, true, null)
                            .AddButton("Confirm", new System.Action(() => { LeaveLobby(); }), true, null)
                            .Render();

                        return;
                    }

                    LeaveLobby();
                    break;
                // The order is toggle, notify local listeners, then send to the peer. Other code
                // calls this button path to unready and inform the opponent in one step.
                case "Ready":
                    this.SetReady(!this.Ready);
                    this.ReadyStatusChange.Invoke(this.Ready);
                    this._networkGameInstance.NetworkAPI.SendLobbyReadyStatus(this.Ready);
                    break;
            }
        }

        /// <summary>
        /// Pools this screen first, which runs OnPooled and unsubscribes, resets ready state and
        /// pools the child modules. It then resets the network instance and opens the game browser.
        /// </summary>
        public void LeaveLobby()
        {
            Pool(false);

            // The state is read before Reset, so the check reflects the lobby being left; servers
            // are stopped only when this instance was hosting.
            var hosted = _networkGameInstance.State == NetworkGameInstanceState.Server;
			
            _networkGameInstance.Reset();
            if (hosted)
            {
                _networkGameInstance.GameInstance.NetworkServerManager.StopAllServers();
            }

            ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<GameBrowser>(string.Empty);
        }

        /// <summary>
        /// Creates or fetches every child module through the UI manager and wires them to this
        /// screen. Any settings already applied are pushed into the map picker, and the opponent
        /// panel reflects the first remote player, if there is one.
        /// </summary>
        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();

            ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetReferenceResolution(BTCanvasScale.DEFAULT);

            this._mapModule = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<MapModule>(string.Empty);

            this._opponentStatusModule = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<OpponentStatusModule>(string.Empty);

            this._chatModule = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatChatModule>(string.Empty);

            this._readyTimer = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<ReadyTimerModule>(string.Empty);

            this._profileBreadcrumb = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<ProfileBreadcrumb>(string.Empty);
			
            // Setup lance preview
            _lancePreviewModule = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<LancePreviewPanel>(string.Empty);
            // worldPositionStays false makes the panel take the anchor's local space; a zero
            // anchoredPosition then places it exactly on the anchor.
            _lancePreviewModule.CachedRectTransform.SetParent(lancePreviewAnchor, worldPositionStays: false);
            _lancePreviewModule.CachedRectTransform.anchoredPosition = Vector2.zero;

            // Breadcrumb customization
            _profileBreadcrumb.CanLaunchManager = false;

            // Must be set before SetReady or InitializeLanceModule run, because both use its cloud
            // settings.
            _playerSettings = Save.ActiveOrDefaultSettings.Settings;

            if (this._mapModule != null)
            {
                this._mapModule.LoadMultiplayerMaps();
                this._mapModule.OnSelectionChanged.AddListener(OnMapSelectedChanged);
                if (_settings != null)
                {
                    this._mapModule.SelectedMap = _settings.Map;
                    this._mapModule.SelectedMood = _settings.Mood;
                }
            }

            if (this._opponentStatusModule != null)
            {
                // Only the first remote player is shown, because the panel tracks a single
                // opponent. With no remote players it shows a waiting message instead.
                if (_networkGameInstance.ActiveSession != null && _networkGameInstance.ActiveSession.RemotePlayers.Any())
                {
                    var firstRemote = _networkGameInstance.ActiveSession.RemotePlayers.FirstOrDefault();
                    this._opponentStatusModule.SetPlayerInfo(firstRemote);
                    this.OpponentReady = firstRemote.IsReady;

                    if (firstRemote.IsReady)
                    {
                        this._opponentStatusModule.SetReady("READY");
                    }
                    else
                    {
                        this._opponentStatusModule.SetStatus("NOT READY");
                    }
                }
                else
                {
                    this._opponentStatusModule.SetWaiting("WAITING FOR OPFOR");
                }
            }
        }

        /// <summary>
        /// Subscribes to lobby events and builds one load request for pilot, lance and mech
        /// definitions. Each of the three blocks rescans only when its cache is empty or its size
        /// differs from the resource count. It queues every non-template entry that is not already
        /// cached and records the ID in a temp list. LoadComplete runs when the request finishes.
        /// </summary>
        public override void Init()
        {
            base.Init();
            this._networkGameInstance = UnityGameInstance.BattleTechGame.NetworkGameInstance;
            this.ReadyStatusChange = new UnityReadyEvent();
			
            this.dem.AddSubscriber(MessageCenterMessageType.PlayerJoined, new ReceiveMessageCenterMessage(this.OnPlayerJoined));
            this.dem.AddSubscriber(MessageCenterMessageType.PlayerLobbyReady, new ReceiveMessageCenterMessage(this.OnPlayerLobbyReady));
            this.dem.AddSubscriber(MessageCenterMessageType.OnLobbySettingsUpdate, new ReceiveMessageCenterMessage(this.OnLobbySettingsUpdate));
            this.dem.AddSubscriber(MessageCenterMessageType.PlayerDisconnected, new ReceiveMessageCenterMessage(this.OnUserDisconnected));
            this.dem.AddSubscriber(MessageCenterMessageType.NetworkEvent, new ReceiveMessageCenterMessage(this.OnNetworkEvent));

            dm = UnityGameInstance.BattleTechGame.DataManager;

            var loadRequest = dm.CreateLoadRequest(LoadComplete);

            var allPilots = dm.ResourceLocator.AllEntriesOfResource(BattleTechResourceType.PilotDef);
            // Pilots already cached are matched by description ID and are not queued again.
            if (pilotList.Count == 0 || pilotList.Count != allPilots.Length)
            {
                for (int i = 0; i < allPilots.Length; i++)
                {
                    var entry = allPilots[i];
                    if (!entry.IsTemplate)
                    {
                        if (pilotList.Find(x => x.Description.Id == entry.Id) == null)
                        {
                            loadRequest.AddBlindLoadRequest(BattleTechResourceType.PilotDef, entry.Id, false);
                            // The temp lists are what PopulateData reads, and DataLoaded reports
                            // false while any of them is non-empty.
                            tempPilotList.Add(entry.Id);
                        }
                    }
                }
            }

            var allLances = dm.ResourceLocator.AllEntriesOfResource(BattleTechResourceType.LanceDef);
            if (lanceList.Count == 0 || lanceList.Count != allLances.Length)
            {
                for (int i = 0; i < allLances.Length; i++)
                {
                    var entry = allLances[i];
                    if (!entry.IsTemplate)
                    {
                        // Lances are cached as IDs, not definitions, so this check is a plain
                        // string lookup.
                        if (!lanceList.Contains(entry.Id))
                        {
                            loadRequest.AddBlindLoadRequest(BattleTechResourceType.LanceDef, entry.Id, false);
                            tempLanceList.Add(entry.Id);
                        }
                    }
                }
            }

            var stockMechEntries = dm.ResourceLocator.AllEntriesOfResource(BattleTechResourceType.MechDef);
            if (stockMechs.Count == 0 || stockMechs.Count != stockMechEntries.Length)
            {
                for (int i = 0; i < stockMechEntries.Length; i++)
                {
                    var entry = stockMechEntries[i];
                    if (!stockMechEntries[i].IsTemplate)
                    {
                        if (stockMechs.Find(x => x.Description.Id == entry.Id) == null)
                        {
                            loadRequest.AddBlindLoadRequest(BattleTechResourceType.MechDef, entry.Id, false);
                            tempMechList.Add(entry.Id);
                        }
                    }
                }
            }

            // Starts the queued loads; LoadComplete is the callback given to CreateLoadRequest
            // above.
            loadRequest.ProcessRequests(10);
        }

        /// <summary>
        /// Writes one lobby-entry line, or an "Unknown player" line when given null, always stamped
        /// with the server token and UTC time.
        /// </summary>
        private void LogPlayerEntered(NetworkPlayerInfo networkPlayerInfo)
        {
            if (networkPlayerInfo != null)
                gameInfoLogger.Log($"Player {networkPlayerInfo.Handle} (ID: {networkPlayerInfo.PlayerID}, Host: {networkPlayerInfo.IsHost}, Slot: {networkPlayerInfo.PlayerSlot}) entered lobby (token: {this._networkGameInstance.ServerToken}) @ {DateTime.UtcNow.ToString(DateTimeFormat)}");
            else
                gameInfoLogger.Log($"Unknown player entered lobby (token: {this._networkGameInstance.ServerToken}) @ {DateTime.UtcNow.ToString(DateTimeFormat)}");
        }

        /// <summary>
        /// Connected logs the local player's entry. Disconnected leaves the lobby and then shows
        /// the server's message. SuddenDisconnect shows a reconnect curtain. GameConnectionFailure
        /// hides the curtain and offers a confirm popup. Other event types are ignored.
        /// </summary>
        private void OnNetworkEvent(MessageCenterMessage message)
        {
            var msg = (NetworkEventMessage)message;

            switch (msg.EventType)
            {
                case NetworkEventType.Connected:
                    if (this._networkGameInstance.ActiveSession != null)
                        LogPlayerEntered(this._networkGameInstance.ActiveSession.Player);
                    else
                        LogPlayerEntered(null);
                    break;
                case NetworkEventType.Disconnected:

                    this.LeaveLobby();
                    GenericPopupBuilder.Create(GenericPopupType.Info, msg.Message).AddButton("Return", null, true, null).Render();
                    break;
                case NetworkEventType.SuddenDisconnect:
                    LoadingCurtain.ShowPopup("Connection lost to host\nAttempting to reconnect...");
                    break;
                case NetworkEventType.GameConnectionFailure:
                    LoadingCurtain.Hide(true);

                    // This cleanup stops all servers without checking whether this instance
                    // hosted, unlike LeaveLobby, and pools this screen only after opening the
                    // browser.
                    var cb = new System.Action(() =>
                    {
                        this._networkGameInstance.Reset();
                        this._networkGameInstance.GameInstance.NetworkServerManager.StopAllServers();
                        UIManager.Instance.GetOrCreateUIModule<GameBrowser>(string.Empty);

                        this.Pool(false);

                    }
                    );
                    GenericPopupBuilder.Create("CONNECTION LOST", "Connection has been lost to host.").AddButton("Confirm", cb, true, null)
                        .AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill, 0f, true)
                        .Render();
                    break;

            }
        }

        /// <summary>
        /// Only the host of an active network session broadcasts settings; for anyone else this
        /// method is a no-op.
        /// </summary>
        private void SendUpdatedSettings()
        {
            var session = UnityGameInstance.BattleTechGame.NetworkGameInstance;
            if (!session.IsNetworkGameActive() || !session.ActiveSession.IsHost)
                return;

            this._networkGameInstance.NetworkAPI.SendGameSettings(this._settings);
        }

        /// <summary>
        /// Copies the picker's map and mood into _settings and broadcasts them. It needs _settings
        /// to be non-null; Reinitialize and OnLobbySettingsUpdate provide it before adding this
        /// listener.
        /// </summary>
        private void OnMapSelectedChanged()
        {
            _settings.Map = this._mapModule.SelectedMap;
            _settings.Mood = this._mapModule.SelectedMood;

            SendUpdatedSettings();
        }

        /// <summary>
        /// Callback passed to the lance preview's SetData; the lance argument is not read. An
        /// invalid lance forces an unready through the button path, which also tells the peer.
        /// SetReady then writes "Ready" to the button, and the "Unavailable" text below overwrites
        /// it.
        /// </summary>
        private void OnLanceValueUpdate(LanceDef lance)
        {
            if (_lancePreviewModule.LanceValid)
            {
                readyButton.SetState(ButtonState.Enabled);
                readyButtonText.SetText("Ready");
            }
            else
            {
                if (Ready)
                {
                    ReceiveButtonPress("Ready");
                }
                readyButton.SetState(ButtonState.Unavailable);
                readyButtonText.SetText("Unavailable");
            }
        }

        /// <summary>
        /// Handles a player dropping out. If the dropped player is the local one, a timeout popup
        /// is shown; if it is the host, a host-left popup is shown; both lead back to the main
        /// menu. If the opponent leaves, the lobby waits again and the local player is unreadied. A
        /// null player is logged and ignored.
        /// </summary>
        private void OnUserDisconnected(MessageCenterMessage message)
        {
            var cb = new System.Action(() =>
            {
                Pool(false);
                UIManager.Instance.GetOrCreateUIModule<MainMenu>(string.Empty);
            });

            var msg = (PlayerDisconnectedMessage)message;

            if(msg.Player == null)
            {
                logger.Log("Oops! Player was null!");
                return;
            }

            // Compared by player ID, so this branch detects the local player's own connection
            // being dropped.
            if (msg.Player.PlayerID == this._networkGameInstance.ActiveSession.Player.PlayerID)
            {
                GenericPopupBuilder.Create("CONNECTION LOST", "Connection to server timed out")
                    .AddButton("Confirm", cb, true, null)
                    .AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill, 0f, true)
                    .Render();
            }
            else if (msg.Player.IsHost)
            {
                GenericPopupBuilder.Create("CONNECTION LOST", "Host has left the game")
                    .AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill, 0f, true)
                    .AddButton("Confirm", cb, true, null).Render();

            }
            else
            {
                if (this._opponentStatusModule != null)
                {
                    this._opponentStatusModule.SetWaiting("WAITING FOR ENEMY");
                }
                this.OpponentReady = false;
                // Goes through the button path so that the peer and the ReadyStatusChange
                // listeners both learn of the unready.
                if (Ready)
                    ReceiveButtonPress("Ready");
            }
        }

        /// <summary>
        /// A newly joined opponent always starts as NOT READY in the status panel; the join is then
        /// logged.
        /// </summary>
        private void OnPlayerJoined(MessageCenterMessage message)
        {
            var msg = (PlayerJoinedMessage)message;

            if (this._opponentStatusModule != null)
            {
                this._opponentStatusModule.SetPlayerInfo(msg.PlayerInfo);
                this._opponentStatusModule.SetStatus("NOT READY");
            }

            if (msg != null && msg.PlayerInfo != null)
                LogPlayerEntered(msg.PlayerInfo);
            else
                LogPlayerEntered(null);
        }

        /// <summary>
        /// Mirrors the opponent's ready flag. The countdown runs only while both sides are ready;
        /// any other combination stops it.
        /// </summary>
        private void OnPlayerLobbyReady(MessageCenterMessage message)
        {
            var msg = (PlayerLobbyReadyMessage)message;
            this.OpponentReady = msg.IsReady;

            _opponentStatusModule.SetPlayerInfo(msg.Player);

            if (this.OpponentReady)
            {
                this._opponentStatusModule.SetReady("READY");
            }
            else
            {
                this._opponentStatusModule.SetStatus("NOT READY");
            }

            if (Ready && OpponentReady)
            {
                this._readyTimer.StartTimer(5);
            }
            else
            {
                this._readyTimer.StopTimer();
            }
        }

        /// <summary>
        /// Applies settings received from the host. The map listener is detached meanwhile so that
        /// setting the map and mood does not call OnMapSelectedChanged and rebroadcast them.
        /// </summary>
        private void OnLobbySettingsUpdate(MessageCenterMessage message)
        {
            _mapModule.OnSelectionChanged.RemoveListener(this.OnMapSelectedChanged);

            var msg = (LobbySettingsUpdateMessage)message;
            this._settings = msg.Settings;

            if(this.matchTypeText != null)
            {
                this.matchTypeText.SetText("SKIRMISH", Array.Empty<object>());
            }
            if (this.roundLimitText != null)
            {
                // Any value above -1 is a count; for example, 10 shows "10 Rounds", while -1 shows
                // "Infinite".
                if (_settings.TurnLimit > -1)
                {
                    this.roundLimitText.SetText("{0} Rounds", new object[] { _settings.TurnLimit });
                }
                else
                {
                    this.roundLimitText.SetText("Infinite");
                }
            }
            if (this.stockMechsToggle != null)
            {
                this.stockMechsToggle.isOn = _settings.StockMechsOnly;
            }
            // Same rule as the round limit; for example, 60 shows "60 Seconds", while -1 shows
            // "Infinite".
            if (_settings.PhaseLength > -1)
            {
                this.phaseTimerText.SetText("{0} Seconds", new object[] { _settings.PhaseLength });
            }
            else
            {
                this.phaseTimerText.SetText("Infinite");
            }
            this.lanceValueText.SetText(_settings.MaxLanceSize.DisplayName, Array.Empty<object>());
            this.requireFullLanceToggle.interactable = false;
            this.requireFullLanceToggle.isOn = _settings.RequireFullLance;
            this.lobbyNameText.SetText(_settings.LobbyName, Array.Empty<object>());

            // Re-run because lance size, stock-only and full-lance rules may all have changed, and
            // those decide which lances and mechs the panel offers.
            InitializeLanceModule();

                // The map is replaced only when the received settings name a map, and the mood
                // only when one is given; otherwise the picker keeps its current value.
                if(!string.IsNullOrEmpty(_settings.Map?.Map?.MapName))
                {
                this._mapModule.SelectedMap = _settings.Map;
                }
            if (_settings.Mood != null)
            {
                this._mapModule.SelectedMood = _settings.Mood;
                }

                this._mapModule.OnSelectionChanged.AddListener(this.OnMapSelectedChanged);
            }

        /// <summary>
        /// Undoes Init and OnAddedToHierarchy so the module can be reused. The subscribers are
        /// removed with new delegates built from the same target and method, which compare equal to
        /// the ones added in C#.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();

            this._isHost = false;

            this.dem.RemoveSubscriber(MessageCenterMessageType.PlayerJoined, new ReceiveMessageCenterMessage(this.OnPlayerJoined));
            this.dem.RemoveSubscriber(MessageCenterMessageType.PlayerLobbyReady, new ReceiveMessageCenterMessage(this.OnPlayerLobbyReady));
            this.dem.RemoveSubscriber(MessageCenterMessageType.OnLobbySettingsUpdate, new ReceiveMessageCenterMessage(this.OnLobbySettingsUpdate));
            this.dem.RemoveSubscriber(MessageCenterMessageType.PlayerDisconnected, new ReceiveMessageCenterMessage(this.OnUserDisconnected));
            this.dem.RemoveSubscriber(MessageCenterMessageType.NetworkEvent, new ReceiveMessageCenterMessage(this.OnNetworkEvent));

            // SetReady(false) uses the timer, map and lance modules, so it must run before they
            // are pooled and nulled below.
            this.SetReady(false);
            this.OpponentReady = false;

            if(this._mapModule != null)
            {
                this._mapModule.OnSelectionChanged.RemoveListener(this.OnMapSelectedChanged);
                this._mapModule.Pool(false);
                this._mapModule = null;
            }
            if(this._lancePreviewModule != null)
            {
                this._lancePreviewModule.Pool(false);
                this._lancePreviewModule = null;
            }
            if(this._opponentStatusModule != null)
            {
                this._opponentStatusModule.Pool(false);
                this._opponentStatusModule = null;
            }
            if(this._chatModule != null)
            {
                this._chatModule.Pool(false);
                this._chatModule = null;
            }
            if (this._readyTimer != null)
            {
                this._readyTimer.Pool(false);
                this._readyTimer = null;
            }
            if(this._profileBreadcrumb != null)
            {
                this._profileBreadcrumb.Pool(false);
                this._profileBreadcrumb = null;
            }
            // ForcePool is used so that a popup still open is taken down together with the lobby.
            if(this.cantLeaveWhileReadyWarningPopup != null)
            {
                this.cantLeaveWhileReadyWarningPopup.ForcePool();
                this.cantLeaveWhileReadyWarningPopup = null;
            }

            // With _settings null, InitializeLanceModule does nothing until new settings arrive.
            this._settings = null;

            // Clear cached data
            stockMechs.Clear();
            // Emptying the caches makes the count checks in the next Init queue a full reload.
            pilotList.Clear();
            lanceList.Clear();

            tempMechList.Clear();
            tempPilotList.Clear();
            tempLanceList.Clear();

            stockMechDict.Clear();
            lanceDefList.Clear();
            lanceGroupList.Clear();

            logger.Log("ArenaLobby pooled.");
        }

        #region Driven from arena module
        /// <summary>
        /// Builds the key for a saved lance from a lance value; for example, a cost of 12000000
        /// gives "MP-12000000". SetReady and InitializeLanceModule must pass the same value for a
        /// saved lance to be found.
        /// </summary>
        private string CostToUID(int cost)
        {
            return "MP-" + cost;
        }

        /// <summary>
        /// IDs queued by Init and not yet processed by PopulateData; all three being empty is what
        /// DataLoaded checks.
        /// </summary>
        List<string> tempLanceList = new List<string>();
        List<string> tempPilotList = new List<string>();
        List<string> tempMechList = new List<string>();

        /// <summary>
        /// Mirrors stockMechs by description ID. It is used to skip duplicate IDs and to look up
        /// costs in GetLanceBattleValueByID.
        /// </summary>
        Dictionary<string, MechDef> stockMechDict = new Dictionary<string, MechDef>();
        private List<MechDef> stockMechs = new List<MechDef>();
        private List<PilotDef> pilotList = new List<PilotDef>();
        private List<string> lanceList = new List<string>();

        /// <summary>
        /// Maps each default lance size's MaxCBills to the lances tagged for it.
        /// InitializeLanceModule indexes it by the settings' MaxCBills, so that value must be one
        /// of the default definitions.
        /// </summary>
        Dictionary<int, List<LanceDef>> lanceGroupList = new Dictionary<int, List<LanceDef>>();
        List<LanceDef> lanceDefList = new List<LanceDef>();

        /// <summary>
        /// Moves the queued IDs into the validated caches. Pilots and lances already cached are
        /// skipped, and anything that fails the skirmish rules is dropped. Each mech is copied and
        /// refreshed before validation and is added to both the list and the dictionary. Every temp
        /// list is cleared afterwards, even for entries that were skipped.
        /// </summary>
        private void PopulateData()
        {
            foreach (var pilotDefId in tempPilotList)
            {
                var def = dm.PilotDefs.Get(pilotDefId);
                if (pilotList.Find(x => x.Description.Id == def.Description.Id) == null)
                {
                    if (MechValidationRules.PilotIsValidForSkirmish(def))
                    {
                        pilotList.Add(def);
                    }
                }
            }

            tempPilotList.Clear();

            foreach (var lanceDefId in tempLanceList)
            {
                if (dm.LanceDefs.Exists(lanceDefId))
                {
                    var def = dm.LanceDefs.Get(lanceDefId);
                    if (!lanceList.Contains(def.Description.Id))
                    {
                        // The full-lance rule is applied only when settings exist; before that,
                        // lances are checked as if partial lances were allowed.
                        if (MechValidationRules.LanceIsValidForSkirmish(
                            def,
                            (_settings != null && _settings.RequireFullLance),
                            false)
                            )
                        {
                            lanceList.Add(lanceDefId);
                        }
                    }
                }
            }

            tempLanceList.Clear();

            foreach (var mechDefId in tempMechList)
            {
                // A repeated ID is logged and skipped, which keeps the Add below from throwing on
                // a duplicate key.
                if (stockMechDict.ContainsKey(mechDefId))
                {
                    Debug.LogWarning("Identical MechDef IDs found in temp list " + mechDefId);
                    continue;
                }
                else if (dm.MechDefs.Exists(mechDefId))
                {
                    var original = dm.MechDefs.Get(mechDefId);
                    // The validated copy is what gets cached and offered, not the definition held
                    // by the data manager.
                    var def = new MechDef(original, null, true);
                    def.Refresh();
                    if (MechValidationRules.MechIsValidForSkirmish(def, false))
                    {
                        stockMechs.Add(def);
                        stockMechDict.Add(def.Description.Id, def);
                    }
                }
            }

            tempMechList.Clear();
        }

        /// <summary>
        /// Callback of the load request made in Init; it fills the caches and then builds the lance
        /// panel.
        /// </summary>
        private void LoadComplete(LoadRequest loadRequest)
        {
            PopulateData();
            OnAllDataLoaded();
        }

        /// <summary>
        /// True when no queued IDs remain. This is also true straight away if Init found nothing to
        /// queue.
        /// </summary>
        private bool DataLoaded
        {
            get
            {
                return (tempLanceList.Count < 1 && tempPilotList.Count < 1 && tempMechList.Count < 1);
            }
        }

        private void OnAllDataLoaded()
        {
            InitializeLanceModule();
        }

        /// <summary>
        /// Runs only when the data is loaded and settings exist; otherwise it returns silently and
        /// relies on a later caller. Once the cloud-saved lances have been refreshed, it rebuilds
        /// the lance groups and configures the preview for the current lance size.
        /// </summary>
        private void InitializeLanceModule()
        {
            logger.Log("[ArenaLobby.InitializeLanceModule]");
            if (DataLoaded && _settings != null)
            {
                logger.Log("[ArenaLobby.InitializeLanceModule] data loaded");
                // Pull cloud saves asynchronously
                _playerSettings.CloudSettings.LastUsedLances.RequestAndRefresh(dm, () =>
                {
                    PopulateLanceLists();

                    var session = UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession;
                    // Without a network session the profile's multiplayer heraldry is used; with
                    // one, the heraldry follows the player's slot.
                    string heraldryDefId = session == null ? _networkGameInstance.GameInstance.ProfileManager.ActiveSession.MultiplayerHeraldry.Description.Id 
                                                           : HeraldryDef.HeraldryDefIdForPlayerSlot(session.PlayerSlot);

                    // A fixed team GUID is used when there is no session; otherwise the session's
                    // team GUID is used.
                    string teamGuid = session == null ? "bf40fd39-ccf9-47c4-94a6-061809681140" : session.TeamGUID;

                    var lastUsedLance = _playerSettings.CloudSettings.LastUsedLances[CostToUID(_settings.MaxLanceSize.MaxCBills)];
                    // The saved lance is offered only if it holds units for this team GUID;
                    // otherwise the preview starts without one.
                    bool hasLastUsedLanceCachedAndValid = lastUsedLance != null && lastUsedLance.LanceCount(teamGuid) > 0;

                    _lancePreviewModule.SetData(
                        "Player Lance",
                        "Random Lance",
                        UIManager.Instance.dataManager,
                        teamGuid,
                        heraldryDefId,
                        lanceGroupList[_settings.MaxLanceSize.MaxCBills],
                        stockMechs,
                        pilotList,
                        hasLastUsedLanceCachedAndValid ? lastUsedLance : null,
                        4,
                        _settings.MaxLanceSize.MaxCBills,
                        !_settings.RequireFullLance,
                        _settings.StockMechsOnly,
                        this.OnLanceValueUpdate,
                        _lancePreviewModule.lastLanceId
                        );

                    // The loading curtain is hidden only after the panel has its data, so the
                    // player never sees an empty lance panel.
                    if(_settings != null && LoadingCurtain.IsVisible)
                    {
                        logger.Log("[ArenaLobby.InitializeLanceModule] hiding loading curtain");
                        LoadingCurtain.Hide(true);							   
                    }
                });
            }
        }

        /// <summary>
        /// Rebuilds the lance groups from the cached IDs. Each lance is validated again because
        /// RequireFullLance may have changed since it was loaded. Fresh collections are created on
        /// every call, so the Add below does not collide with keys from an earlier call.
        /// </summary>
        private void PopulateLanceLists()
        {
            lanceGroupList = new Dictionary<int, List<LanceDef>>();
            lanceDefList = new List<LanceDef>();

            for (int i = 0; i < lanceList.Count; i++)
            {
                if (dm.LanceDefs.Exists(lanceList[i]))
                {
                    LanceDef lance = dm.LanceDefs.Get(lanceList[i]);
                    if (MechValidationRules.LanceIsValidForSkirmish(
                        lance,
                            (_settings != null && _settings.RequireFullLance),
                            false)
                            )
                    {
                        lanceDefList.Add(lance);
                    }
                }
            }

            foreach (var lanceSizeDef in MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions)
            {
                ZENVORIA.Collections.TagSet cBillTags = MechValidationRules.GetTagsForCBillValue(lanceSizeDef.MaxCBills);

                // ContainsAny means a lance whose tags match several value tiers appears in each
                // of those groups.
                lanceGroupList.Add(lanceSizeDef.MaxCBills, lanceDefList.FindAll(x => x.LanceTags.ContainsAny(cBillTags)));
            }
        }

        /// <summary>
        /// Sums the cost of every unit in the lance. The preview's custom mech defs are searched
        /// first, then the stock cache; a unit found in neither is logged and adds 0. For example,
        /// units costing 3 and 5 plus one missing unit give 8. An empty or unknown ID returns 0.
        /// </summary>
        private int GetLanceBattleValueByID(string id)
        {
            int lanceValue = 0;
            if (string.IsNullOrEmpty(id) || !dm.LanceDefs.Exists(id))
            {
                return 0;
            }
            
            LanceDef lanceDef = dm.LanceDefs.Get(id);

            for (int i = 0; i < lanceDef.LanceUnits.Length; i++)
            {
                string mechName = lanceDef.LanceUnits[i].unitId;
                MechDef stockMech = null; 

                stockMech = _lancePreviewModule.customMechDefs.Find(x => x.Description.Id == mechName);
                if (stockMech != null)
                {
                    lanceValue += stockMech.Description.Cost;
                }
                else if (stockMechDict.TryGetValue(mechName, out stockMech))
                {
                    lanceValue += stockMech.Description.Cost;
                }
                else
                {
                    logger.LogWarning("ArenaLobby GetLanceBattleValue could not find mechDef " + mechName);
                }
            }

            return lanceValue;
        }
        #endregion
    }
}
