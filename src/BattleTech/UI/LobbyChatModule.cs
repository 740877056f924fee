/*
 * Runs a lobby chat panel. Text typed into the input field is published through the message center
 * as a ChatMessage. Incoming chat, player-joined and player-disconnected messages arrive through
 * subscriptions made in Init and removed in OnPooled. Joins and disconnects become local-only
 * system chat lines and also keep _remotePlayers current. The block button, the Block action and
 * the heraldry icon read that list's first entry. A mute flag keeps incoming messages out of the
 * list view and makes the input read-only, and a countdown advanced in Update limits how often
 * messages can be sent. Init fetches the message center, profile manager and network instance, so
 * it must run before anything sends or receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Common.Models;
using BattleTech.Network.Client;
using BattleTech.Save;
using BattleTech.UI.TMProWrapper;
using Localize;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_FE_optionalchat-Panel")]
    public class LobbyChatModule : UIModule
    {
        public enum State
        {
            Active,
            Enabled,
            Passive,
            Fixed
        }

        /// <summary>
        /// Orders chat items by Timestamp alone. Init sets the list to ascending order, so the
        /// oldest message is shown first and the newest last, which matches the ScrollToBottom call
        /// after each add.
        /// </summary>
        public class ChatMessageSorter : IComparer<ChatMessage>
        {
            public int Compare(ChatMessage x, ChatMessage y)
            {
                // CompareTo returns a negative value when x is earlier. For example, timestamps 5
                // and 9 put x before y; equal timestamps compare as 0.
                return x.Timestamp.CompareTo(y.Timestamp);
            }
        }

        /// <summary>
        /// Minimum number of seconds between two sends. AntiSpam_RestartDelay writes the same value
        /// as a literal, so a change must be made in both places.
        /// </summary>
        private const float ANTI_SPAM_DELAY = 0.33f;

        /// <summary>
        /// SendInput sets this flag to true, and this module's next Update sets it back to false.
        /// Other code can therefore see it true only in the short window after a send.
        /// </summary>
        public static bool MessageSent { get; private set; }

        [SerializeField]
        private RectTransform _chatPanel;

        [SerializeField]
        [Tooltip("The field where users enter text for chat.")]
        private ZENVORIA_InputField _inputField;
        
        [SerializeField]
        [Tooltip("The parent gameobject for the chat window. Hidden on ReceiveButtonPress(\"Hide\")")]
        private GameObject _activeChatWindow;

        [SerializeField]
        private ActiveChatListView _activeChatList;

        [SerializeField]
        [Tooltip("The parent gameobject for the invite button for Steam or GOG users")]
        private GameObject _invitePanel;
        
        [SerializeField]
        private HBSDOTweenToggle _muteBtn;

        [SerializeField]
        private ZENVORIAButton _blockButton;

        [SerializeField]
        private Image _playerIcon;
        
        private MessageCenter _messageCenter;

        private ProfileManager _profileManager;

        private NetworkGameInstance _networkGameInstance;

        /// <summary>
        /// Seeded from the active session in Init, then kept current by the join and disconnect
        /// handlers. Block, RefreshBlockButton and RefreshPlayerHeraldry look only at its first
        /// entry.
        /// </summary>
        private List<NetworkPlayerInfo> _remotePlayers = new List<NetworkPlayerInfo>();

        /// <summary>
        /// Every incoming message that is not of local origin is appended here, even while muted,
        /// so the history holds messages the list view skipped. OnPooled clears it.
        /// </summary>
        private List<ChatMessage> _messageHistory = new List<ChatMessage>();

        /// <summary>
        /// Seconds left before another send is allowed. AntiSpam_Update counts it down to 0, a send
        /// sets it to 0.33, and Init resets it to 0.
        /// </summary>
        private float sendMessageDelay;

        /// <summary>
        /// While true, incoming messages are kept in the history but not added to the list view,
        /// and the input field is read-only.
        /// </summary>
        private bool muted;

        public static bool IsActive { get; private set; }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);

            // Button names arrive as strings. A name with no case here gets only the base
            // handling.
            switch (button)
            {
                case "Hide":
                    break;
                case "Send":
                    SendInput();
                    break;
                case "Block":
                    // Block acts only on the first remote player. If the list is empty, nothing
                    // happens. If the blocked player is the host, the local player also leaves the
                    // skirmish lobby, provided one is open.
                    NetworkPlayerInfo networkPlayerInfo = _remotePlayers.FirstOrDefault();
                    if (networkPlayerInfo != null)
                    {
                        _networkGameInstance.BlockPlayer(networkPlayerInfo);
                        if (networkPlayerInfo.IsHost)
                        {
                            MultiplayerSkirmishLobby firstModule = UIManager.Instance.GetFirstModule<MultiplayerSkirmishLobby>();
                            if (firstModule != null)
                            {
                                firstModule.LeaveLobby();
                            }
                        }
                    }
                    break;
                case "Mute":
                    // Each press flips the current mute state.
                    SetMute(!muted);
                    break;
            }
        }

        /// <summary>
        /// Applies the flag to every rendered item that is not a local message, so the player's own
        /// lines stay unaffected, and then refreshes the list. The loop and refresh are skipped
        /// when the list has no data, but the input field's read-only state is always updated.
        /// </summary>
        private void SetMute(bool muted)
        {
            this.muted = muted;
            if (_activeChatList.DataSource.Count > 0)
            {
                foreach (ChatListViewItem renderedView in _activeChatList.RenderedViews)
                {
                    if (renderedView != null && !renderedView.LocalMessage)
                    {
                        renderedView.Muted = muted;
                    }
                }

                _activeChatList.Refresh();
            }
            _inputField.readOnly = muted;
        }

        /// <summary>
        /// Sends only non-empty text, and only once the countdown has reached 0. A press inside the
        /// window is dropped and the text stays in the field. Example: after a send at t=0, typing
        /// and pressing Return at t=0.2 sends nothing, while pressing again at t=0.4 publishes the
        /// text.
        /// </summary>
        public void SendInput()
        {
            if (!(_inputField == null) && !string.IsNullOrEmpty(_inputField.text))
            {
                if (!AntiSpam_OKToSend())
                {
                    return;
                }
                string text = _inputField.text;
                _inputField.SetText(string.Empty);
                AntiSpam_RestartDelay();
                _messageCenter.PublishMessage(new ChatMessage(_profileManager.ActiveSession.Callsign, text, true));
                MessageSent = true;
                // Refocuses the field so the player can keep typing after a send.
                _inputField.ActivateInputField();
            }
        }

        private bool HasUnread()
        {
            return false;
        }

        private void RefreshUnread()
        {
            if (_activeChatWindow.activeInHierarchy)
            {
                int _ = _activeChatList.DataSource.Count;
            }
        }

        /// <summary>
        /// Subtracts the frame time and clamps at 0. For example, 0.33 with two 0.2 s frames
        /// becomes 0.13 and then 0, never a negative value.
        /// </summary>
        private void AntiSpam_Update(float delta)
        {
            if (sendMessageDelay > 0f)
            {
                sendMessageDelay = Mathf.Max(sendMessageDelay - delta, 0f);
            }
        }

        private bool AntiSpam_OKToSend()
        {
            return sendMessageDelay <= 0f;
        }

        private void AntiSpam_RestartDelay()
        {
            sendMessageDelay = 0.33f;
        }

        /// <summary>
        /// The order of steps matters. Services are fetched first, because the subscriptions and
        /// refresh calls below use them. _remotePlayers is rebuilt before RefreshBlockButton and
        /// RefreshPlayerHeraldry read it. With no active session or no remote-player list, the list
        /// stays empty, the block button shows Unavailable and the icon stays hidden.
        /// </summary>
        public override void Init()
        {
            base.Init();

            GameInstance battleTechGame = UnityGameInstance.BattleTechGame;
            _messageCenter = battleTechGame.MessageCenter;
            _profileManager = battleTechGame.ProfileManager;
            _networkGameInstance = battleTechGame.NetworkGameInstance;

            _messageCenter.AddSubscriber(MessageCenterMessageType.OnChatMessage, OnChatMessage);
            _messageCenter.AddSubscriber(MessageCenterMessageType.PlayerJoined, OnPlayerJoinedMessage);
            _messageCenter.AddSubscriber(MessageCenterMessageType.PlayerDisconnected, OnPlayerDisconnectedMessage);

            _playerIcon.enabled = false;
            _muteBtn.gameObject.SetActive(value: true);
            _muteBtn.enabled = true;
            _remotePlayers.Clear();
            if (_networkGameInstance.ActiveSession != null && _networkGameInstance.ActiveSession.RemotePlayers != null)
            {
                _remotePlayers.AddRange(_networkGameInstance.ActiveSession.RemotePlayers);
            }

            _activeChatList.ListViewItemSorter = new ChatMessageSorter();
            _activeChatList.SortOrder = SortOrder.Ascending;
            // Every Init starts unmuted, whatever state the instance had before it was pooled.
            SetMute(muted: false);
            RefreshUnread();
            RefreshInvitePanel(_networkGameInstance.ActiveSession != null && _networkGameInstance.ActiveSession.RemotePlayers != null && _networkGameInstance.ActiveSession.RemotePlayers.Count > 0);
            RefreshBlockButton();
            RefreshPlayerHeraldry();
            // Clears the countdown so the first message can go out at once.
            sendMessageDelay = 0f;
        }

        /// <summary>
        /// Uses the heraldry for the first remote player's slot. When no remote player remains, for
        /// example after the last one disconnects, the icon is hidden instead.
        /// </summary>
        private void RefreshPlayerHeraldry()
        {
            var result = _remotePlayers.FirstOrDefault();
            if (result != null)
            {
                HeraldryDef.SetHeraldryImage(_networkGameInstance.GameInstance.DataManager,
                    HeraldryDef.HeraldryDefIdForPlayerSlot(result.PlayerSlot), _playerIcon);
            }
            else
            {
                _playerIcon.enabled = false;
            }
        }

        /// <summary>
        /// The button is Enabled while at least one remote player is listed and Unavailable
        /// otherwise. The join and disconnect handlers call this after changing the list.
        /// </summary>
        public void RefreshBlockButton()
        {
            if (_remotePlayers.Count > 0)
            {
                _blockButton.SetState(ButtonState.Enabled);
                return;
            }
            _blockButton.SetState(ButtonState.Unavailable);
        }

        public void HideBlockButton(bool doHide)
        {
            _blockButton.gameObject.SetActive(!doHide);
        }
        
        public void InputReadOnly(bool enabled)
        {
            _inputField.readOnly = enabled;
        }

        public void RefreshInvitePanel(bool opponentJoined)
        {
        }

        /// <summary>
        /// Return is routed to SendInput, so the keyboard path gets the same empty-text and
        /// countdown checks as the Send button.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if (MessageSent)
            {
                MessageSent = false;
            }
            AntiSpam_Update(Time.deltaTime);
            if (BTInput.Instance.Key_Return().WasPressed)
            {
                SendInput();
            }
        }

        /// <summary>
        /// Posts a local system line, removes the listed player with the same PlayerID (or nothing,
        /// if none matches), and then refreshes the block button and icon. The invite panel is
        /// refreshed only when the leaving player is not the local profile.
        /// </summary>
        private void OnPlayerDisconnectedMessage(MessageCenterMessage message)
        {
            PlayerDisconnectedMessage disconnectMessage = (PlayerDisconnectedMessage)message;
            
            OnChatMessage(new ChatMessage(string.Empty, Strings.T("<<{0} has disconnected>>", disconnectMessage.Player.Handle))
            {
                LocalOnly = true,
                SystemMessage = true
            });
            // Matching by PlayerID removes the entry even when the message carries a different
            // object for the same player.
            NetworkPlayerInfo networkPlayerInfo = _remotePlayers.FirstOrDefault((NetworkPlayerInfo r) => r.PlayerID == disconnectMessage.Player.PlayerID);
            if (networkPlayerInfo != null)
            {
                _remotePlayers.Remove(networkPlayerInfo);
            }
            RefreshBlockButton();
            if (disconnectMessage.Player.PlayerID != _profileManager.ActiveSession.ID)
            {
                RefreshInvitePanel(opponentJoined: false);
            }
            RefreshPlayerHeraldry();
        }

        /// <summary>
        /// Posts a local system line and appends the player without checking for duplicates, so a
        /// second join message for the same player adds a second entry.
        /// </summary>
        private void OnPlayerJoinedMessage(MessageCenterMessage message)
        {
            PlayerJoinedMessage msg = (PlayerJoinedMessage)message;
            OnChatMessage(new ChatMessage(string.Empty, Strings.T("<<{0} has joined>>", msg.PlayerInfo.Handle))
            {
                LocalOnly = true,
                SystemMessage = true
            });
            _remotePlayers.Add(msg.PlayerInfo);
            RefreshBlockButton();
            if (msg.PlayerInfo.PlayerID != _profileManager.ActiveSession.ID)
            {
                RefreshInvitePanel(opponentJoined: true);
            }
            RefreshPlayerHeraldry();
        }

        /// <summary>
        /// Posts the alert sound when unmuted and returns early for messages of local origin. Any
        /// other message is stored in the history and, unless muted, shown and scrolled to.
        /// </summary>
        private void OnChatMessage(MessageCenterMessage message)
        {
            ChatMessage chatMessage = (ChatMessage)message;
            if (!muted)
            {
                WwiseManager.PostEvent(AudioEventList_ui.ui_mp_chat_alert);
            }
            if (chatMessage.LocalOrigin)
            {
                return;
            }
            try
            {
                _messageHistory.Add(chatMessage);
                if (!muted)
                {
                    _activeChatList.Add(chatMessage);
                    _activeChatList.ScrollToBottom();
                    if (!chatMessage.LocalOrigin)
                    {
                        WwiseManager.PostEvent(AudioEventList_ui.ui_mp_chat_alert);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures while adding are logged as warnings, so the handler still returns
                // normally.
                Debug.LogWarning("Could not add incoming chat message due to exception\n" + ex.Message);
            }
        }

        /// <summary>
        /// Destroys the game object of a LobbyChatEntry that was dequeued from a chat history
        /// queue.
        /// </summary>
        private void _chatHistory_ElementDequeued(object sender, ElementDequeuedArgs<LobbyChatEntry> e)
        {
            UnityEngine.Object.Destroy(e.Element.gameObject);
        }

        /// <summary>
        /// Removes the subscriptions made in Init, so a pooled instance receives no chat or player
        /// messages. It also empties the field, list and history, re-enables dynamic input actions,
        /// resets the static flags and shows the block button again.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnChatMessage, OnChatMessage);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.PlayerJoined, OnPlayerJoinedMessage);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.PlayerDisconnected, OnPlayerDisconnectedMessage);
            _inputField.SetText(string.Empty);
            _activeChatList.Clear();
            _messageHistory.Clear();
            BTInput.Instance.DynamicActions.Enabled = true;
            _playerIcon.enabled = false;
            _playerIcon.sprite = null;
            IsActive = false;
            MessageSent = false;
            HideBlockButton(false);
        }
    }
}
