/*
 * Lists multiplayer games so the player can browse, filter, sort and join them, and handles
 * request timeouts for multiplayer screens. Init sets up the response callbacks and filter
 * pipelines. On the first open it asks for lobby channels before the first refresh; later opens
 * reuse the channel cache. Games come either all at once in a matchmaking response or one at a
 * time from local network discovery, depending on the active profile type, and each arrival
 * updates the join button and the channel counters. Joining subscribes to network events and, once
 * connected, hands the stored game to the skirmish lobby. A successful games or channels response
 * halts every pending timeout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using ZENVORIA;
using ZENVORIA.Logging;
using Localize;
using BattleTech.Common;
using BattleTech.Common.Events;
using BattleTech.Common.Models;
using BattleTech.Data;
using BattleTech.Network;
using BattleTech.Network.Client;
using BattleTech.Network.Services;
using BattleTech.Network.Services.Types;
using BattleTech.Save;
using BattleTech.Save.Profiles;
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_MP_joinGame-Screen")]
    public class GameBrowser : MultiplayerUIModule
    {
        /// <summary>
        /// Seconds between automatic refreshes. Update compares this with the time since
        /// _lastAutoRefresh, so with 15 a refresh fires on the first frame more than 15 seconds
        /// after the last stamp.
        /// </summary>
        [SerializeField] private int _autoRefreshIntervalSeconds = 15;
        [SerializeField] private ServerListView _gameListView;
        [SerializeField] private ChannelListView _channelListView;
        [SerializeField] private LocalizableText _totalGamesText;
        [SerializeField] private LocalizableText _totalChannelGamesText;
        [SerializeField] private LocalizableText _totalOpenGamesText;
        [SerializeField] private LocalizableText _totalGamesShownText;
        [SerializeField] private LocalizableText _channelHeaderText;
        [SerializeField] private CanvasGroup _filterOptionsGroup;

        [SerializeField] private HBSDOTweenToggle _lobbyNameSortToggle;
        [SerializeField] private HBSDOTweenToggle _hostNameSortToggle;
        [SerializeField] private HBSDOTweenToggle _lanceBudgetSortToggle;
        [SerializeField] private HBSDOTweenToggle _timerSortToggle;
        [SerializeField] private HBSDOTweenToggle _mapSortToggle;
        [SerializeField] private HBSDOTweenToggle _lobbyAgeSortToggle;
        [SerializeField] private HBSDOTweenToggle _autoRefreshToggle;
        [SerializeField] private HBSDOTweenButton _joinGameButton;

        [SerializeField] private ZENVORIAMultiSelectDropdown _mapsFilterDropdown;
        [SerializeField] private ZENVORIAMultiSelectDropdown _lanceBudgetFilterDropdown;
        [SerializeField] private HBSDOTweenToggle _showPrivateGamesFilterToggle;
        [SerializeField] private HBSDOTweenToggle _customMechsFilterToggle;
        [SerializeField] private HBSDOTweenToggle _partialLanceFilterToggle;
        [SerializeField] private HBSDOTweenToggle _showFullGamesFilterToggle;


        /// <summary>
        /// Built in Init from the six sort toggles so that OnSortToggle and OnPooled can reset them
        /// together.
        /// </summary>
        private HBSDOTweenToggle[] _sortToggles;
        /// <summary>
        /// True only while a password-protected connect is pending. It blocks the escape key and is
        /// cleared by OnNetworkEvent on any event or by OnTimeout.
        /// </summary>
        private bool connecting;

        /// <summary>
        /// Created in Init and destroyed and nulled in OnPooled, so Init must run again after
        /// pooling before RefreshServers reads m_GetGamesResponse.
        /// </summary>
        private Callback<GetEnhancedGamesResponse> m_GetGamesResponse;
        private Callback<GetLobbyChannelsResponse> m_GetChannelsResponse;
        /// <summary>
        /// Holds the player's filters plus the channel filter. Each change is followed by a
        /// ToPipeline call whose result is assigned to the list view.
        /// </summary>
        private FilterPipelineBuilder<EnhancedNetworkGameInfo> _gameListFilterBuilder;
        /// <summary>
        /// A separate pipeline holding only OpenGameFilter. It feeds the open-games counter, so
        /// that count ignores the player's own filters.
        /// </summary>
        private IFilterPipeline<EnhancedNetworkGameInfo> _openGameFilter;
        /// <summary>
        /// MinValue makes the first eligible Update refresh at once, because the time elapsed since
        /// it exceeds any interval.
        /// </summary>
        private DateTime _lastAutoRefresh = DateTime.MinValue;
        private bool _filterOptionsVisible = false;
        /// <summary>
        /// Kept through OnPooled, unlike the channel list view, so a reopened browser fills its
        /// channel list from here without requesting channels again.
        /// </summary>
        private readonly List<LobbyChannelInfo> _channelCache = new List<LobbyChannelInfo>();

        private NetworkGameInstance _networkGameInstance;
        /// <summary>
        /// The game being joined, kept from JoinGame until a network event. The connected branch
        /// passes it to the skirmish lobby, and both the connected and the failure branches clear
        /// it.
        /// </summary>
        private NetworkGameInfo _joiningGameInfo;
        private ProfileBreadcrumb _profileBreadcrumb;
        private ProfileManager _profileManager;

        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("ClientAPI");


        public override void Init()
        {
            base.Init();
            _profileManager = ProfileManager.Instance;
            _networkGameInstance = UnityGameInstance.BattleTechGame.NetworkGameInstance;

            // GetLobbyChannels and GetGames below are answered through these two handlers.
            m_GetGamesResponse = Callback<GetEnhancedGamesResponse>.Create(OnGetGames);
            m_GetChannelsResponse = Callback<GetLobbyChannelsResponse>.Create(OnGetChannels);

            _sortToggles = new[]
            {
                _lobbyNameSortToggle,
                _hostNameSortToggle,
                _lanceBudgetSortToggle,
                _timerSortToggle,
                _mapSortToggle,
                _lobbyAgeSortToggle
            };

            // The list view starts with an empty pipeline; filters are added when a channel is
            // selected and when filters are confirmed.
            _gameListFilterBuilder = FilterPipelineBuilder<EnhancedNetworkGameInfo>.Create();
            _gameListView.ListViewItemFilter = _gameListFilterBuilder.ToPipeline();
            _channelListView.ListViewItemSorter = new ChannelIdComparer();
            _openGameFilter = FilterPipelineBuilder<EnhancedNetworkGameInfo>.Create().RegisterFilter(new OpenGameFilter()).ToPipeline();

            // Hides the panel, fills the dropdowns with every option selected and turns
            // auto-refresh on. Because SetAutoRefresh resets _lastAutoRefresh, the first Update
            // after Init starts a refresh.
            ToggleFilterOptionsVisibility(false);
            ResetAndPopulateFilterOptions();
            SetAutoRefresh(true);

            BattleTechAPI.Client.GetCompatibleMultiplayerVersions();
            // Games found on the local network arrive one at a time, from the first refresh on.
            dem.AddSubscriber(MessageCenterMessageType.ServerDiscovered, LocalServerDiscovered);

            // On the first open, channels are requested behind a loading popup with a 5-second
            // timeout, and OnGetChannels selects the first channel and refreshes. Later opens fill
            // the list from the cache, select index 0 and refresh at once.
            if (_channelCache.Count == 0)
            {
                LoadingCurtain.ShowPopup("Initializing ComStar module...");
                BattleTechAPI.Matchmaking.GetLobbyChannels();
                StartTimeout(5, OnTimeout);
            }
            else
            {
                _channelListView.AddRange(_channelCache);
                _channelListView.SelectedIndex = 0;
                RefreshServers();
            }
        }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();

            // Set as the last sibling so the breadcrumb is drawn above this screen; its manager
            // launch is switched off while browsing.
            _profileBreadcrumb = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<ProfileBreadcrumb>();
            _profileBreadcrumb.transform.SetAsLastSibling();
            _profileBreadcrumb.CanLaunchManager = false;
            RefreshJoinGameButton();
        }

        /// <summary>
        /// Each dropdown is cleared and refilled before SelectAll. After a reset every map and
        /// lance size is therefore selected, and Filter Confirm adds no map or budget filter. The
        /// four check-box toggles are set to Selected.
        /// </summary>
        private void ResetAndPopulateFilterOptions()
        {
            _mapsFilterDropdown.Initialize();
            _lanceBudgetFilterDropdown.Initialize();

            // Each map option keeps its MapAndEncounters object as data, and GameMapFilter
            // receives those objects on confirm.
            var releasedMaps = MetadataDatabase.Instance.GetReleasedMapsAndEncounters(false, true, true);

            _mapsFilterDropdown.Clear();
            _mapsFilterDropdown.AddRange(releasedMaps.Select(m => new ZENVORIADropdownToggleOptionData(m.Map.FriendlyName, m)).ToList());
            _mapsFilterDropdown.SelectAll();

            _lanceBudgetFilterDropdown.Clear();
            _lanceBudgetFilterDropdown.AddRange(MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions.Select(l => new ZENVORIADropdownToggleOptionData(l.DisplayName, l)));
            _lanceBudgetFilterDropdown.SelectAll();

            _partialLanceFilterToggle.SetState(ButtonState.Selected, false);
            _customMechsFilterToggle.SetState(ButtonState.Selected, false);
            _showPrivateGamesFilterToggle.SetState(ButtonState.Selected, false);
            _showFullGamesFilterToggle.SetState(ButtonState.Selected, false);
        }

        /// <summary>
        /// Shared by the channel request in Init and the games request in GetInternetServers. The
        /// screen goes back to the main menu with an error, and any connect subscription and the
        /// connecting flag are dropped.
        /// </summary>
        private void OnTimeout()
        {
            LoadingCurtain.Hide();
            ReceiveButtonPress("Back");
            GenericPopupBuilder.Create(GenericPopupType.Error, $"{Strings.T("A cosmic ray has disrupted ComStar relays.")}{Environment.NewLine}{Strings.T("We apologise for the inconvenience.")}").AddFader(UIManager.Instance.UILookAndColorConstants.FadeToHalfBlack).Render();

            dem.RemoveFiniteSubscriber(MessageCenterMessageType.NetworkEvent, OnNetworkEvent);
            connecting = false;
        }

        /// <summary>
        /// A failed response returns before HaltSemaphores, so the pending timeout still fires
        /// after its 5 seconds.
        /// </summary>
        private void OnGetChannels(GetLobbyChannelsResponse response)
        {
            if (!response.Success)
                return;

            _channelCache.AddRange(response.Channels);
            _channelListView.AddRange(response.Channels);
            _channelListView.SelectedIndex = 0;
            LoadingCurtain.Hide();
            // Halts every pending timeout, including the channel request's, before RefreshServers
            // starts the games request with a timeout of its own.
            HaltSemaphores();
            RefreshServers();
        }

        private void LocalServerDiscovered(MessageCenterMessage message)
        {
            ServerDiscoveredMessage serverDiscoveredMessage = (ServerDiscoveredMessage)message;
            // Each refresh in flight is answered (the channels' answer and the first auto-refresh start two in one frame):
            // a game already listed is not added again.
            if (_gameListView.DataSource.Any(g => g.LobbyId == serverDiscoveredMessage.GameInfo.LobbyId))
                return;
            // A new local game also updates the join button and the counters, as a full response
            // does.
            _gameListView.Add(serverDiscoveredMessage.GameInfo);
            RefreshJoinGameButton();
            ChannelRefreshInfo();
        }

        private void OnGetGames(GetEnhancedGamesResponse response)
        {
            if (!response.Success)
                return;

            // Stamping the answer time restarts the auto-refresh interval. With 15 seconds, the
            // next automatic refresh comes 15 seconds after this answer rather than after the
            // request.
            _lastAutoRefresh = DateTime.UtcNow;
            // The list is replaced, not merged, so games missing from the response disappear.
            _gameListView.Clear();
            _gameListView.AddRange(response.Games);

            _gameListView.ScrollToTop();
            RefreshJoinGameButton();
            ChannelRefreshInfo();
            LoadingCurtain.Hide();

            HaltSemaphores();
        }

        /// <summary>
        /// A games request still in flight is aborted first. The list is then emptied before either
        /// source refills it.
        /// </summary>
        public void RefreshServers()
        {
            if (m_GetGamesResponse.IsExecuting())
                m_GetGamesResponse.Abort();

            _gameListView.Clear();

            // Local profiles discover games on the local network, and the results arrive through
            // LocalServerDiscovered. Other profiles ask the matchmaking service, which answers
            // through OnGetGames.
            if (_profileManager.ActiveSession.ProfileType == ProfileType.Local)
                GetLocalServers();
            else
                GetInternetServers();
        }

        public void GetLocalServers()
        {
            _gameListView.Clear();
            _networkGameInstance.NetworkAPI.DiscoverGames();
        }

        public void GetInternetServers()
        {
            // Without internet nothing is requested and no popup or timeout starts, so the list
            // stays as RefreshServers left it, empty.
            if (!UnityGameInstance.Instance.InternetAvailable)
                return;

            LoadingCurtain.ShowPopup($"{Strings.T("Requesting conflicts from ComStar...")}");
            StartTimeout(5, OnTimeout);
            BattleTechAPI.Matchmaking.GetGames();
        }

        public override void ReceiveButtonPress(string button)
        {
            // The base class sees the press first; the cases below add this screen's behaviour.
            base.ReceiveButtonPress(button);

            switch (button)
            {
                case "Filter Options":
                    ToggleFilterOptionsVisibility();
                    break;

                case "Join":
                    // Repeats RefreshJoinGameButton's checks and also requires the button to be
                    // Enabled, so a double-click on a full or closed game does nothing.
                    var game = _gameListView.SelectedItem;
                    if (game != null && game.IsJoinable && game.PlayerCount < game.MaxPlayerCount && _joinGameButton.State == ButtonState.Enabled)
                        JoinGame(game);
                    break;

                case "Refresh":
                    RefreshServers();
                    break;

                case "Host":
                    // Host pools this screen and opens the skirmish lobby without a game, unlike a
                    // successful join.
                    Pool(false);
                    UIManager.Instance.GetOrCreateUIModule<MultiplayerSkirmishLobby>();
                    break;

                case "Back":
                    Pool(false);
                    UIManager.Instance.GetOrCreateUIModule<MainMenu>();
                    break;

                case "Filter Confirm":
                    ToggleFilterOptionsVisibility(false);
                    ClearPlayerFilters();
                    // Each check-box filter is added when its toggle is Enabled rather than
                    // Selected. ClearPlayerFilters has just removed all of them, so only the
                    // current choices remain, and the builder is reassigned with each
                    // ReplaceOrAddFilter result.
                    if (_customMechsFilterToggle.State == ButtonState.Enabled)
                        _gameListFilterBuilder = _gameListFilterBuilder.ReplaceOrAddFilter(new GameStockMechFilter(false));
                    if (_partialLanceFilterToggle.State == ButtonState.Enabled)
                        _gameListFilterBuilder = _gameListFilterBuilder.ReplaceOrAddFilter(new GamePartialLanceFilter(false));
                    if (_showPrivateGamesFilterToggle.State == ButtonState.Enabled)
                        _gameListFilterBuilder = _gameListFilterBuilder.ReplaceOrAddFilter(new GamePasswordFilter(false));
                    if (_showFullGamesFilterToggle.State == ButtonState.Enabled)
                        _gameListFilterBuilder = _gameListFilterBuilder.ReplaceOrAddFilter(new OpenGameFilter());
                    // Budget and map filters are added only when some options are unselected. With
                    // 6 maps and 4 selected, GameMapFilter gets those 4; with all 6 selected, no
                    // map filter is added.
                    if (_lanceBudgetFilterDropdown.SelectedCount != _lanceBudgetFilterDropdown.Count)
                        _gameListFilterBuilder = _gameListFilterBuilder.ReplaceOrAddFilter(new GameLanceBudgetFilter(_lanceBudgetFilterDropdown.SelectedItems.Select(i => i.Data as LanceSizeDef)));
                    if (_mapsFilterDropdown.SelectedCount != _mapsFilterDropdown.Count)
                        _gameListFilterBuilder = _gameListFilterBuilder.ReplaceOrAddFilter(new GameMapFilter(_mapsFilterDropdown.SelectedItems.Select(i => i.Data as MapAndEncounters)));
                    _gameListView.ListViewItemFilter = _gameListFilterBuilder.ToPipeline();
                    ChannelRefreshInfo();
                    break;

                case "Filter Reset":
                    ToggleFilterOptionsVisibility(false);
                    ClearPlayerFilters();
                    // The dropdowns and toggles return to their defaults after the filters are
                    // removed, so the panel matches the unfiltered list.
                    ResetAndPopulateFilterOptions();
                    ChannelRefreshInfo();
                    break;
            }
        }

        /// <summary>
        /// Removes the six player filter types and leaves the channel filter, so the selected
        /// channel still applies.
        /// </summary>
        public void ClearPlayerFilters()
        {
            _gameListFilterBuilder.RemoveFilters(typeof(GameMapFilter), typeof(GamePasswordFilter), typeof(GameLanceBudgetFilter), typeof(GamePartialLanceFilter), typeof(GameStockMechFilter), typeof(OpenGameFilter));
            _gameListView.ListViewItemFilter = _gameListFilterBuilder.ToPipeline();
        }

        public void OnChannelSelectionChanged()
        {
            var channel = _channelListView.SelectedItem;
            if (channel == null)
                return;

            // ReplaceOrAddFilter puts in a filter for the selected channel only. A null selection
            // returns early and leaves the current channel filter as it was.
            _gameListFilterBuilder.ReplaceOrAddFilter(new GameChannelFilter(new[] { channel }));
            _gameListView.ListViewItemFilter = _gameListFilterBuilder.ToPipeline();
            ChannelRefreshInfo();
        }

        /// <summary>
        /// Total and shown come from the list view's Count and VisibleCount. Both channel counts
        /// read DataSource, so they ignore player filters. For example, with 12 games listed, 5
        /// tagged with this channel id and 3 of those open, the texts show 12, 5 and 3 whatever the
        /// player has filtered.
        /// </summary>
        public void ChannelRefreshInfo()
        {
            var selectedChannel = _channelListView.SelectedItem;
            if (selectedChannel == null)
                return;

            _channelHeaderText.SetText("AVAILABLE GAMES : {0}", selectedChannel.Name);
            _totalGamesText.SetText("Total Games: {0}", _gameListView.Count);
            _totalGamesShownText.SetText("Games Shown: {0}", _gameListView.VisibleCount);
            _totalChannelGamesText.SetText("On This Channel: {0}", _gameListView.DataSource.Count(g => g.Channels.Contains(selectedChannel.Id)));
            _totalOpenGamesText.SetText("This Channel Open Games: {0}", _openGameFilter.Filter(_gameListView.DataSource).Count(g => g.Channels.Contains(selectedChannel.Id)));
        }

        public void OnGameDoubleClick()
        {
            // Refreshed first because the Join case requires the button to be Enabled.
            RefreshJoinGameButton();
            ReceiveButtonPress("Join");
        }

        public void OnGameClick()
        {
            RefreshJoinGameButton();
        }

        public void RefreshJoinGameButton()
        {
            // Needs a selection that is joinable and not full: 3 of 4 players enables the button,
            // 4 of 4 disables it.
            var joinable = _gameListView.SelectedItem != null && _gameListView.SelectedItem.MaxPlayerCount > _gameListView.SelectedItem.PlayerCount && _gameListView.SelectedItem.IsJoinable;
            _joinGameButton.SetState(joinable ? ButtonState.Enabled : ButtonState.Disabled);
        }

        public void JoinGame(NetworkGameInfo gameInfo)
        {
            // Stored before connecting because the connected branch of OnNetworkEvent reads it.
            _joiningGameInfo = gameInfo;

            // check whether the game is password protected
            if (gameInfo.PasswordLocked)
            {
                GenericPopupBuilder.Create(Strings.T("AUTHENTICATION REQUIRED"), Strings.T("Please enter the lobby's password:"))
                    .AddFader(UIManager.Instance.UILookAndColorConstants.FadeToHalfBlack)
                    .AddButton("Cancel", null, true)
                    .SetInputCharacterLimit(128)
                    .CancelOnEscape()
                    .AddInput("Password", password =>
                    {
                        // An empty entry shows a nested error and starts no connect.
                        if (string.IsNullOrEmpty(password))
                        {
                            GenericPopupBuilder.Create(GenericPopupType.Error, Strings.T("A password is required for private lobbies."))
                                .IsNestedPopupWithBuiltInFader()
                                .Render();
                            return;
                        }

                        LoadingCurtain.ShowPopup("Joining Game...");
                        ConnectToServer(gameInfo, password);
                    }, null, true, true)
                    .Render();
            }
            else
            {
                LoadingCurtain.ShowPopup("Joining Game...");
                ConnectToServer(gameInfo);
            }
        }

        public void ConnectToServer(NetworkGameInfo server, string password = null)
        {
            // Subscribes before calling Connect so the subscription is in place for any event the
            // connect raises.
            dem.AddFiniteSubscriber(MessageCenterMessageType.NetworkEvent, OnNetworkEvent);

            try
            {
                if (!server.PasswordLocked)
                    _networkGameInstance.Connect(server);
                else
                {
                    // The password is passed as a SHA256 hash from LoginCrypto. Only this path
                    // sets connecting, so escape stays blocked while a password join is pending.
                    _networkGameInstance.Connect(server, LoginCrypto.SHA256(password));
                    connecting = true;
                }
            }
            catch (Exception e)
            {
                // A throwing Connect hides the curtain, shows an error and resets the network
                // instance; the subscription added above stays.
                logger.LogException(e);
                LoadingCurtain.Hide();
                GenericPopupBuilder.Create(GenericPopupType.Error, Strings.T("ComStar is unable to establish a connection at this time.")).AddFader(UIManager.Instance.UILookAndColorConstants.FadeToHalfBlack).Render();
                _networkGameInstance.Reset();
            }
        }

        private bool OnNetworkEvent(MessageCenterMessage message)
        {
            // Cleared for every event type. Disconnect and failure events show the event's
            // message, and a connected event pools this screen and opens the skirmish lobby. The
            // method returns true for those events and false for any other type.
            connecting = false;
            NetworkEventMessage networkEventMessage = (NetworkEventMessage)message;
            if (networkEventMessage.EventType == NetworkEventType.Disconnected || networkEventMessage.EventType == NetworkEventType.GameConnectionFailure || networkEventMessage.EventType == NetworkEventType.ConnectionFailed)
            {
                LoadingCurtain.Hide();
                GenericPopupBuilder.Create(GenericPopupType.Error, $"{Strings.T("ComStar connection has been rejected:")}{Environment.NewLine}{Strings.T(networkEventMessage.Message)}").AddFader(UIManager.Instance.UILookAndColorConstants.FadeToHalfBlack).Render();
                _joiningGameInfo = null;
                // As after a connect that throws: the network instance is reset, so that another join can be tried.
                _networkGameInstance.Reset();
                return true;
            }
            if (networkEventMessage.EventType == NetworkEventType.Connected)
            {
                LoadingCurtain.Hide();
                Pool(false);
                UIManager.Instance.GetOrCreateUIModule<MultiplayerSkirmishLobby>().JoinLobby(_joiningGameInfo);
                _joiningGameInfo = null;
                return true;
            }
            return false;
        }

        public void ToggleFilterOptionsVisibility(bool? overrideVisibility = null)
        {
            // Finishes any running fade first, running its OnComplete, so a fade-out cannot
            // deactivate the panel after a fade-in has begun.
            _filterOptionsGroup.DOComplete();

            if (overrideVisibility != null)
            {
                // An explicit value sets visibility directly and returns before the flip at the
                // end; hiding also closes both dropdown lists.
                _filterOptionsVisible = overrideVisibility.Value;
                if (overrideVisibility.Value)
                {
                    _filterOptionsGroup.gameObject.SetActive(true);
                    _filterOptionsGroup.DOFade(1f, 0.2f);
                }
                else
                {
                    _filterOptionsGroup.DOFade(0f, 0.2f).OnComplete(() => _filterOptionsGroup.gameObject.SetActive(false));
                    _lanceBudgetFilterDropdown.HideDropdown();
                    _mapsFilterDropdown.HideDropdown();
                }

                return;
            }

            // Without a value the panel flips. A visible panel fades out over 0.2 seconds and then
            // deactivates; a hidden one is activated and then faded in.
            if (_filterOptionsVisible)
            {
                _filterOptionsGroup.DOFade(0f, 0.2f)
                    .OnComplete(() => _filterOptionsGroup.gameObject.SetActive(false));
                _lanceBudgetFilterDropdown.HideDropdown();
                _mapsFilterDropdown.HideDropdown();
            }
            else
            {
                _filterOptionsGroup.gameObject.SetActive(true);
                _filterOptionsGroup.DOFade(1f, 0.2f);
            }

            _filterOptionsVisible = !_filterOptionsVisible;
        }

        public void SetAutoRefresh(bool? forceEnabledState = null)
        {
            var isChecked = _autoRefreshToggle.IsChecked();
            // With no argument the toggle flips; a value forces it. Selected is the on state and
            // Enabled the off state. Resetting _lastAutoRefresh makes the next Update refresh if
            // auto-refresh is on.
            var autoRefreshNewState = forceEnabledState.HasValue ? forceEnabledState.Value : !isChecked;
            _autoRefreshToggle.SetState(autoRefreshNewState ? ButtonState.Selected : ButtonState.Enabled);
            _lastAutoRefresh = DateTime.MinValue;
        }

        /// <summary>
        /// Unknown sort names return without any change. The clicked toggle's state picks the
        /// order: Selected sorts ascending and any other state descending, both with the matching
        /// comparer. The other five toggles are then set to Enabled.
        /// </summary>
        public void OnSortToggle(string sortType)
        {
            HBSDOTweenToggle activeToggle = null;
            IComparer<EnhancedNetworkGameInfo> comparer = null;

            switch (sortType)
            {
                case "Lobby Name":
                    activeToggle = _lobbyNameSortToggle;
                    comparer = new LobbyNameComparer();
                    break;
                case "Host Name":
                    activeToggle = _hostNameSortToggle;
                    comparer = new HostNameComparer();
                    break;
                case "Lance Budget":
                    activeToggle = _lanceBudgetSortToggle;
                    comparer = new LanceBudgetComparer();
                    break;
                case "Timer":
                    activeToggle = _timerSortToggle;
                    comparer = new TimerComparer();
                    break;
                case "Map":
                    activeToggle = _mapSortToggle;
                    comparer = new MapComparer();
                    break;
                case "Lobby Age":
                    activeToggle = _lobbyAgeSortToggle;
                    comparer = new LobbyAgeComparer();
                    break;
                default:
                    return;
            }

            if (activeToggle.State == ButtonState.Selected)
            {
                _gameListView.SortOrder = SortOrder.Ascending;
                _gameListView.ListViewItemSorter = comparer;
            }
            else
            {
                _gameListView.SortOrder = SortOrder.Descending;
                _gameListView.ListViewItemSorter = comparer;
            }

            // Deselect the other toggles
            foreach (var toggle in _sortToggles.Where(t => t != activeToggle))
            {
                toggle.SetState(ButtonState.Enabled, false);
            }
        }

        protected override void Update()
        {
            base.Update();
            // While auto-refresh is on and more than the interval has passed, the time is stamped
            // before refreshing so the next frame does not refresh again.
            if (_autoRefreshToggle.IsChecked() && (DateTime.UtcNow - _lastAutoRefresh) > TimeSpan.FromSeconds(_autoRefreshIntervalSeconds))
            {
                _lastAutoRefresh = DateTime.UtcNow;
                RefreshServers();
            }
        }

        public override void OnPooled()
        {
            // Clears both lists and the sort state, destroys and nulls the response callbacks that
            // Init recreates, and pools the breadcrumb. The channel cache is kept.
            base.OnPooled();
            _gameListView.Clear();
            _channelListView.Clear();

            // Default sorting is last updated descending
            _gameListView.SortOrder = SortOrder.Descending;
            _gameListView.ListViewItemSorter = null;

            foreach (var toggle in _sortToggles)
            {
                toggle.SetState(ButtonState.Enabled, false);
            }

            m_GetGamesResponse.Destroy();
            m_GetGamesResponse = null;
            m_GetChannelsResponse.Destroy();
            m_GetChannelsResponse = null;

            if (_profileBreadcrumb != null)
            {
                _profileBreadcrumb.Pool(false);
                _profileBreadcrumb = null;
            }
        }

        public override bool HandleEscapeKeypress()
        {
            // Always reports the key as handled. While a password connect is pending it does
            // nothing; otherwise an open filter panel closes first, and only a later press goes
            // back.
            if (!connecting)
            {
                if (_filterOptionsVisible)
                    ToggleFilterOptionsVisibility();
                else
                    ReceiveButtonPress("Back");
            }
            return true;
        }
    }

    /// <summary>
    /// Base for multiplayer screens that need request timeouts. Each timeout runs as a coroutine on
    /// this module and is tracked until halted.
    /// </summary>
    public class MultiplayerUIModule : UIModule
    {
        private readonly List<TimeoutSemaphore> _semaphores = new List<TimeoutSemaphore>();

        /// <summary>
        /// The returned semaphore can be aborted on its own, while HaltSemaphores aborts every one
        /// started so far.
        /// </summary>
        protected virtual TimeoutSemaphore StartTimeout(int seconds, Action onElapsed)
        {
            var cancellationToken = new TimeoutSemaphore(seconds, onElapsed);
            StartCoroutine(cancellationToken.TimeoutCoroutine());

            _semaphores.Add(cancellationToken);
            return cancellationToken;
        }

        /// <summary>
        /// Aborting only sets a flag, so the coroutines still wait out their time but invoke
        /// nothing. The list is emptied so later halts do not revisit them.
        /// </summary>
        protected virtual void HaltSemaphores()
        {
            foreach (var token in _semaphores)
            {
                token.Abort();
            }

            _semaphores.Clear();
        }

        public override void OnPooled()
        {
            base.OnPooled();
            // Pooling halts all timeouts so none fires after the screen has been put away.
            HaltSemaphores();
        }
    }

    /// <summary>
    /// One-shot timeout: TimeoutCoroutine waits _timeoutSeconds, then invokes the callback unless
    /// Abort was called first. A null callback is skipped.
    /// </summary>
    public class TimeoutSemaphore
    {
        /// <summary>
        /// Set by Abort and read only once, after the wait.
        /// </summary>
        private bool _cancellationToken;

        private Action _onElapsed;

        public int _timeoutSeconds;

        public TimeoutSemaphore(int timeoutSeconds, Action onElapsed)
        {
            _timeoutSeconds = timeoutSeconds;
            _onElapsed = onElapsed;
        }

        public void Abort() => _cancellationToken = true;

        public IEnumerator TimeoutCoroutine()
        {
            yield return new WaitForSeconds(_timeoutSeconds);

            if (!_cancellationToken)
                _onElapsed?.Invoke();
        }
    }
}
