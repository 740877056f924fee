/*
 * Drives the combat chat panel through a state machine whose states decide which of two chat
 * windows is shown and whether BTInput dynamic actions are suspended. Init subscribes to chat and
 * player-disconnect messages from the game's MessageCenter and parks the module in Fixed.
 * CombatInit calls Init, wires the Active, Passive and Enabled handlers and moves to Passive.
 * Incoming messages are appended to both the active and passive list views, with the mute flag
 * applied to non-local items. Outgoing text leaves through SendInput, gated by an anti-spam delay
 * that Update counts down each frame. OnPooled undoes the subscriptions and clears both lists.
 */
using System;
using System.Collections;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using SVGImporter;

using BattleTech.UI.TMProWrapper;

using InControl;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_MP_combatChat")]
    public class CombatChatModule : UIModule
    {
        /// <summary>
        /// Set by SendInput and cleared at the top of the next Update or on pooling, so it is true
        /// from a send until this module's next Update runs.
        /// </summary>
        public static bool MessageSent { get; private set; } = false;

        /// <summary>
        /// Active and Enabled both show the active window; only Active focuses the input field.
        /// Passive shows the passive window. Fixed shows the active window, hides the passive one,
        /// and is skipped by the chat toggle and outside-click handling.
        /// </summary>
        public enum State
        {
            Active,
            Enabled,
            Passive,
            Fixed,
        }

        //AntiSpam
        private const float ANTI_SPAM_DELAY = 0.33f;

        /// <summary>
        /// False in Enabled even though the active window is visible then.
        /// </summary>
        public bool IsActive => CurrentChatState == State.Active;

        /// <summary>
        /// This rect, the chat button rect and the mute button rect are the areas
        /// DismissOnOutsideClick treats as inside; a click on any of them keeps the chat open.
        /// </summary>
        [SerializeField]
        private RectTransform _chatPanel = null;

        [SerializeField]
        private RectTransform _chatBtnTransform = null;

        [SerializeField]
        private RectTransform _muteBtnTransform = null;

        //input
        [SerializeField]
        [Tooltip("The field where users enter text for chat.")]
        private ZENVORIA_InputField _inputField = null;

        //active
        [SerializeField]
        [Tooltip("The parent gameobject for the chat window. Hidden on ReceiveButtonPress(\"Hide\")")]
        private GameObject _activeChatWindow = null;

        [SerializeField]
        private ActiveChatListView _activeChatList = null;

        //passive
        [SerializeField]
        [Tooltip("The parent gameobject for the chat window. Hidden on ReceiveButtonPress(\"Hide\")")]
        private GameObject _passiveChatWindow = null;

        [SerializeField]
        private PassiveChatListView _passiveChatList = null;

        [SerializeField]
        [Tooltip("The parent gameobject for the invite button for Steam or GOG users")]
        private GameObject _invitePanel = null;

        //button
        [SerializeField]
        private HBSDOTweenButton _chatBtn = null;

        /// <summary>
        /// Of the three chat button images, RefreshChatBtnState switches on one and off the other
        /// two: standard, dimmed or unread.
        /// </summary>
        [SerializeField]
        private SVGImage _chatStdImg = null;

        [SerializeField]
        private SVGImage _chatDimImg = null;

        [SerializeField]
        private SVGImage _chatUnreadImg = null;

        //mute
        [SerializeField]
        private HBSDOTweenButton _muteBtn = null;

        [SerializeField]
        private SVGImage _muteStdImg = null;

        [SerializeField]
        private SVGImage _muteDimImg = null;

        /// <summary>
        /// The constructor starts the machine in Active, but Init moves it to Fixed before any
        /// other use.
        /// </summary>
        private ZENVORIA.FSM.GenericMachine<State> _stateMachine =
            new ZENVORIA.FSM.GenericMachine<State>( (int)State.Active );

        /// <summary>
        /// Assigned in Init; SendInput and OnPooled dereference it, so Init must run first.
        /// </summary>
        private MessageCenter _messageCenter = null;

        private Save.ProfileManager _profileManager = null;

        //AntiSpam
        private float sendMessageDelay;

        #region UIModule

        /// <summary>
        /// "Chat" flips between Active and Passive, and Enabled also goes to Active; in Fixed the
        /// press is ignored. "Mute" flips the current mute flag.
        /// </summary>
        public override void ReceiveButtonPress( string button )
        {
            base.ReceiveButtonPress( button );
            switch( button )
            {
                case "Hide":
                    //no op
                    break;

                case "Send":
                    SendInput();
                    break;

                case "Chat":
                    switch( CurrentChatState )
                    {
                        case State.Active:
                            _stateMachine.SetState( (int)State.Passive );
                            break;
                        case State.Enabled:
                        case State.Passive:
                            _stateMachine.SetState( (int)State.Active );
                            break;
                        case State.Fixed:
                            //no op
                            break;
                    }
                    break;

                case "Mute":
                    SetMute( !_muted );
                    break;
            }
        }

        /// <summary>
        /// Kept across state changes; every state entry and OnStateChange reapply it through
        /// SetMute(_muted).
        /// </summary>
        private bool _muted = false;

        /// <summary>
        /// Marks every rendered non-local item in both lists, makes the input field read-only while
        /// muted and dims the mute button when not muted. Only rendered views are touched; messages
        /// added later take the flag in OnChatMessage.
        /// </summary>
        private void SetMute( bool muted )
        {
            //messages
            _muted = muted;
            // An empty list is neither walked nor refreshed.
            if( _activeChatList.DataSource.Count > 0 )
            {
                foreach( var item in _activeChatList.RenderedViews )
                {
                    if( null != item && !item.LocalMessage )
                        item.Muted = muted;
                }
                _activeChatList.Refresh();
            }

            if( _passiveChatList.DataSource.Count > 0 )
            {
                foreach( var item in _passiveChatList.RenderedViews )
                {
                    if( null != item && !item.LocalMessage )
                        item.Muted = muted;
                }
                _passiveChatList.Refresh();
            }

            //readOnly
            _inputField.readOnly = muted;

            //mute btn
            SetMuteBtnDimmed( !muted );
        }

        #endregion UIModule

        private State CurrentChatState => (State)_stateMachine.currentState.enumValue;

        #region CoreChat API

        /// <summary>
        /// An empty or missing field drops the chat to Passive from any state, including Fixed.
        /// </summary>
        public void SendInput()
        {
            if( null == _inputField || string.IsNullOrEmpty( _inputField.text ) )
            {
                _stateMachine.SetState( (int)State.Passive );
                return;
            }

            //AntiSpam
            if( !AntiSpam_OKToSend() )
                return;

            // While the anti-spam delay still runs the method has already returned, so the typed
            // text stays in the field for a later send.
            string message = _inputField.text;
            _inputField.SetText( string.Empty );
            AntiSpam_RestartDelay();

            // OnChatMessage returns early for LocalOrigin messages, so this module does not add
            // its own published message to its lists.
            _messageCenter.PublishMessage( new ChatMessage(
                _profileManager.ActiveSession.Callsign, message, true/*LocalOrigin*/ ) );

            MessageSent = true;
            // Active closes one frame later through DismissChat; Fixed refocuses the field for the
            // next message; Enabled and Passive stay as they are.
            switch( CurrentChatState )
            {
                case State.Active:
                    DismissActiveChat();
                    break;

                case State.Fixed:
                    _inputField.ActivateInputField();
                    break;
            }
        }

        /// <summary>
        /// Checked in order: the passive window showing with an unread message gives the unread
        /// image, the active window showing gives the standard image, and a hidden active window
        /// gives the dimmed image. The last two branches run only when their image is not already
        /// on. For example, with the passive window up and nothing unread, the dimmed image is
        /// chosen.
        /// </summary>
        private void RefreshChatBtnState()
        {
            if( _passiveChatWindow.activeInHierarchy && HasUnread() )
            {
                _chatStdImg.enabled = false;
                _chatDimImg.enabled = false;
                _chatUnreadImg.enabled = true;
            }
            else if( _activeChatWindow.activeInHierarchy && !_chatStdImg.enabled )
            {
                _chatStdImg.enabled = true;
                _chatDimImg.enabled = false;
                _chatUnreadImg.enabled = false;
            }
            else if( !_activeChatWindow.activeInHierarchy && !_chatDimImg.enabled )
            {
                _chatStdImg.enabled = false;
                _chatDimImg.enabled = true;
                _chatUnreadImg.enabled = false;
            }
        }

        /// <summary>
        /// Swaps the two images only when the wanted one is not already enabled.
        /// </summary>
        private void SetMuteBtnDimmed( bool dimmed )
        {
            if( dimmed && !_muteDimImg.enabled )
            {
                _muteDimImg.enabled = true;
                _muteStdImg.enabled = false;
            }
            else if( !dimmed && !_muteStdImg.enabled )
            {
                _muteDimImg.enabled = false;
                _muteStdImg.enabled = true;
            }
        }

        /// <summary>
        /// Only the active list's rendered views are inspected; the passive list never counts
        /// toward unread.
        /// </summary>
        private bool HasUnread()
        {
            bool hasUnread = false;

            if( _activeChatList.DataSource.Count > 0 )
            {
                foreach( var item in _activeChatList.RenderedViews )
                {
                    if( null != item && !item.MessageRead && !hasUnread )
                        hasUnread = true;
                }
            }
            return hasUnread;
        }

        /// <summary>
        /// Messages are marked read only while the active window is in the hierarchy. Callers run
        /// RefreshChatBtnState first, so the unread image is chosen before the marks are cleared.
        /// </summary>
        private void RefreshUnread()
        {
            if( _activeChatWindow.activeInHierarchy )
            {
                if( _activeChatList.DataSource.Count > 0 )
                {
                    foreach( var item in _activeChatList.RenderedViews )
                    {
                        if( null != item && !item.MessageRead )
                            item.MarkMessageRead();
                    }
                }
            }
        }

        #endregion CoreChat API

        #region AntiSpam

        /// <summary>
        /// Counts the delay down and clamps it at zero. With the delay at 0.33 and frames of 0.1
        /// seconds it goes 0.23, 0.13, 0.03, 0, and sending is allowed again from the fourth frame
        /// on.
        /// </summary>
        private void AntiSpam_Update( float delta )
        {
            if( sendMessageDelay > 0.0f )
                sendMessageDelay = Mathf.Max( sendMessageDelay - delta, 0.0f );
        }

        private bool AntiSpam_OKToSend()
        {
            return sendMessageDelay <= 0.0f;
        }

        private void AntiSpam_RestartDelay()
        {
            sendMessageDelay = ANTI_SPAM_DELAY;
        }

        #endregion AntiSpam
        #region MonoBehaviour

        /// <summary>
        /// Only the Fixed handlers are wired here, so a module that stops at Init stays in Fixed.
        /// The chat button is shown but its component is left disabled until CombatInit.
        /// </summary>
        public override void Init()
        {
            base.Init();

            var game = UnityGameInstance.BattleTechGame;
            _messageCenter = game.MessageCenter;
            _profileManager = game.ProfileManager;

            _messageCenter.AddSubscriber( MessageCenterMessageType.OnChatMessage, OnChatMessage );
            _messageCenter.AddSubscriber( MessageCenterMessageType.PlayerDisconnected, OnPlayerDisconnectedMessage );

            //states
            _stateMachine.AssignOnEnter( (int)State.Fixed, Fixed_OnEnter );
            _stateMachine.AssignOnExit( (int)State.Fixed, Fixed_OnExit );
            _stateMachine.SetState( (int)State.Fixed, false );

            //mute btn
            _muteBtn.gameObject.SetActive( true );
            _muteBtn.enabled = true;

            //chat btn
            _chatBtn.gameObject.SetActive( true );
            _chatBtn.enabled = false;
            _chatBtn.OnPointerEnterAction = ChatButtonPointerEnter;
            _chatBtn.OnPointerExitAction = ChatButtonPointerExit;

            //set up mute, btn state
            SetMute( false );
            RefreshChatBtnState();
            RefreshUnread();

            //AntiSpam
            sendMessageDelay = 0.0f;
        }

        /// <summary>
        /// Runs Init first, which sets Fixed, then wires the remaining handlers before entering
        /// Passive, so Passive_OnEnter is in place when that state is set.
        /// </summary>
        public void CombatInit()
        {
            Init();

            //states
            _stateMachine.AssignOnEnter( (int)State.Active, Active_OnEnter );
            _stateMachine.AssignOnExit( (int)State.Active, Active_OnExit );

            _stateMachine.AssignOnEnter( (int)State.Passive, Passive_OnEnter );
            _stateMachine.AssignOnExit( (int)State.Passive, Passive_OnExit );

            _stateMachine.AssignOnEnter( (int)State.Enabled, Enabled_OnEnter );
            _stateMachine.AssignOnExit( (int)State.Enabled, Enabled_OnExit );

            _stateMachine.AssignOnChange( OnStateChange );
            _stateMachine.SetState( (int)State.Passive, false );

            //mute btn
            SetMute( _muted );

            //chat btn
            _chatBtn.enabled = true;
        }

        /// <summary>
        /// Suppresses the toggle-chat binding and outside-click dismissal while the options menu is
        /// up or the state is Fixed. Releasing Return calls SendInput in every state.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if(MessageSent)
            {
                MessageSent = false;
            }

            //AntiSpam
            AntiSpam_Update( Time.deltaTime );

            //open/close chat state
            if( !SimGameOptionsMenu.isUp && State.Fixed != CurrentChatState )
            {
                if( InputManagerExtended.Combat_ToggleChat( BTInput.Instance ).WasPressed )
                {
                    switch( CurrentChatState )
                    {
                        case State.Active:
                            _stateMachine.SetState( (int)State.Passive );
                            break;
                        case State.Enabled:
                        case State.Passive:
                            _stateMachine.SetState( (int)State.Active );
                            break;
                    }
                }

                // Enabled is opened by hovering the chat button and closed by leaving it, so
                // outside clicks are not checked in that state.
                if( CurrentChatState != State.Enabled )
                    DismissOnOutsideClick();
            }
            if( InputManagerExtended.Key_Return( BTInput.Instance ).WasReleased )
                SendInput();
        }

        #endregion MonoBehaviour

        /// <summary>
        /// Turns a disconnect into a local system chat line carrying the player's handle.
        /// LocalOrigin is false, so OnChatMessage does not skip it.
        /// </summary>
        private void OnPlayerDisconnectedMessage( MessageCenterMessage message )
        {
            var dcMessage = message as PlayerDisconnectedMessage;
            OnChatMessage( new ChatMessage( string.Empty,
                Localize.Strings.T( "<<{0} has disconnected>>", dcMessage.Player.Handle ),
                    false/*LocalOrigin*/ ) { LocalOnly = true, SystemMessage = true } );
        }

        /// <summary>
        /// The same message object goes into both lists, and the alert sound plays when a non-local
        /// item arrives while unmuted. Any exception is logged as a warning, so a failure part-way
        /// through can leave the message in the active list alone.
        /// </summary>
        private void OnChatMessage( MessageCenterMessage message )
        {
            var chatMessage = message as ChatMessage;
            if( chatMessage.LocalOrigin )
                return; //do not react to messages sent locally

            try
            {
                bool play = false;

                //add to active chat
                _activeChatList.Add( chatMessage );
                _activeChatList.ScrollToBottom();
                // After scrolling to the bottom, the last rendered view is read as the newly added
                // message.
                var item = _activeChatList.RenderedViews.Last();
                if( !item.LocalMessage )
                {
                    item.Muted = _muted;
                    _activeChatList.Refresh();

                    play = !_muted;
                }

                //add to passive chat
                _passiveChatList.Add( chatMessage );
                _passiveChatList.ScrollToBottom();
                item = _passiveChatList.RenderedViews.Last();
                if( !item.LocalMessage )
                {
                    item.Muted = _muted;
                    _passiveChatList.Refresh();

                    play = !_muted;
                }

                //sfx
                if( play )
                {
                    WwiseManager.PostEvent<AudioEventList_ui>( AudioEventList_ui.ui_mp_chat_alert, WwiseManager.GlobalAudioObject );
                }
            }
            catch( Exception ex )
            {
                Debug.LogWarning( "Could not add incoming chat message due to exception\n" + ex.Message );
            }
        }

        /// <summary>
        /// The coroutine is started by name, so the switch to Passive happens one frame later.
        /// </summary>
        public void DismissActiveChat()
        {
            StartCoroutine( "DismissChat" );
        }

        /// <summary>
        /// Dynamic actions are switched back on here because Active and Enabled turn them off on
        /// entry.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();

            _messageCenter.RemoveSubscriber( MessageCenterMessageType.OnChatMessage, OnChatMessage );
            _messageCenter.RemoveSubscriber( MessageCenterMessageType.PlayerDisconnected, OnPlayerDisconnectedMessage );

            _activeChatList.Clear();
            _passiveChatList.Clear();

            BTInput.Instance.DynamicActions.Enabled = true;
            MessageSent = false;
        }

        private void Passive_OnEnter()
        {
            _passiveChatWindow.SetActive( true );

            //mute btn
            SetMute( _muted );

            //chat btn state
            RefreshChatBtnState();
            RefreshUnread();
        }

        private void Passive_OnExit()
        {
            _passiveChatWindow.SetActive( false );
        }

        /// <summary>
        /// Focuses the input field and turns off BTInput dynamic actions; Active_OnExit and
        /// OnPooled turn them back on.
        /// </summary>
        private void Active_OnEnter()
        {
            _activeChatWindow.SetActive( true );
            _inputField.ActivateInputField();

            BTInput.Instance.DynamicActions.Enabled = false;

            //mute btn
            SetMute( _muted );

            //chat btn state
            RefreshChatBtnState();
            RefreshUnread();
        }

        private void Active_OnExit()
        {
            _activeChatWindow.SetActive( false );
            BTInput.Instance.DynamicActions.Enabled = true;
        }

        private void Enabled_OnEnter()
        {
            _activeChatWindow.SetActive( true );
            BTInput.Instance.DynamicActions.Enabled = false;

            //mute btn
            SetMute( _muted );

            //chat btn state
            RefreshChatBtnState();
            RefreshUnread();
        }

        private void Enabled_OnExit()
        {
            _activeChatWindow.SetActive( false );
            BTInput.Instance.DynamicActions.Enabled = true;
        }

        /// <summary>
        /// Leaves dynamic actions as they are, unlike Active and Enabled.
        /// </summary>
        private void Fixed_OnEnter()
        {
            _activeChatWindow.SetActive( true );
            _passiveChatWindow.SetActive( false );
        }

        private void Fixed_OnExit()
        {
            _activeChatWindow.SetActive( false );
        }

        /// <summary>
        /// Runs on every state change, repeating the mute and button refresh that the enter
        /// handlers also do.
        /// </summary>
        private void OnStateChange( int i )
        {
            //mute btn
            SetMute( _muted );

            //chat btn state
            RefreshChatBtnState();
            RefreshUnread();
        }

        /// <summary>
        /// Waits one frame, so the state stays Active for the rest of the frame in which the send
        /// or click happened.
        /// </summary>
        private IEnumerator DismissChat()
        {
            yield return null;

            _stateMachine.SetState( (int)State.Passive, false );
            _inputField.SetText( string.Empty );
        }

        /// <summary>
        /// Uses the UI camera to test the mouse against the panel, chat button and mute button
        /// rects. It also runs in Passive, where a dismissal only reasserts Passive and clears the
        /// field.
        /// </summary>
        private void DismissOnOutsideClick()
        {
            if( InputManagerExtended.Mouse_LeftButton( BTInput.Instance ).WasPressed &&
                !RectTransformUtility.RectangleContainsScreenPoint(
                    _chatPanel, Input.mousePosition, ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UICamera ) &&
                !RectTransformUtility.RectangleContainsScreenPoint(
                    _chatBtnTransform, Input.mousePosition, ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UICamera ) &&
                !RectTransformUtility.RectangleContainsScreenPoint(
                    _muteBtnTransform, Input.mousePosition, ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UICamera ) )
            {
                    DismissActiveChat();
            }
        }

        /// <summary>
        /// Hovering the chat button previews the active window only from Passive.
        /// </summary>
        public void ChatButtonPointerEnter()
        {
            switch( CurrentChatState )
            {
                case State.Passive:
                    _stateMachine.SetState( (int)State.Enabled );
                    break;
            }
        }

        /// <summary>
        /// Leaving the button returns to Passive only if the hover opened Enabled; a click to
        /// Active is kept.
        /// </summary>
        public void ChatButtonPointerExit()
        {
            switch( CurrentChatState )
            {
                case State.Enabled:
                    _stateMachine.SetState( (int)State.Passive );
                    break;
            }
        }
    }
}
