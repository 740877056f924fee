/*
 * Adds multiplayer behaviour to the combat HUD. Init caches the network game instance and message
 * center, creates the opposing-force breadcrumb module, and registers finite subscribers for
 * player-disconnect and network events; OnPooled removes them and drops the references. Both
 * handlers do nothing while ListeningForDisconnects is false. Otherwise they report connection
 * trouble with a popup whose button calls CloseCombatGame, which tears down networking and combat
 * and loads the main menu. Each handler returns true for the messages it acts on and false for
 * those it ignores.
 */
using UnityEngine;
using System;
using BattleTech;
using BattleTech.UI;
using ZENVORIA;
using ZENVORIA.Logging;
using BattleTech.Network;
using BattleTech.Network.Client;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_CombatHUDMultiplayer")]
    public class CombatHUDMultiplayer : UIModule
    {
        private static readonly ILog uiLogger = ZENVORIA.Logging.Logger.GetLogger("UI", LogLevel.Warning);

        private CombatHUD _combatHUD;

        private MessageCenter _messageCenter;      
        private NetworkGameInstance _networkGameInstance;

        /// <summary>
        /// Set true at the end of Init. While it is false, both handlers return false without
        /// acting.
        /// </summary>
        public bool ListeningForDisconnects { get; set; }

        /// <summary>
        /// Read through the combat HUD on each access, so it needs Init to have run.
        /// </summary>
        public CombatHUDPhaseTimeClock PhaseTimeClock
        {
            get
            {
                return this._combatHUD.PhaseTrack.phaseTimeClock;
            }
        }

        public CombatHUDOpforBreadcrumb OpForBreadcrumb { get; private set; }

        public void Init(CombatHUD combatHUD)
        {
            this._networkGameInstance = UnityGameInstance.BattleTechGame.NetworkGameInstance;
            this._messageCenter = UnityGameInstance.BattleTechGame.MessageCenter;
            this._combatHUD = combatHUD;

            OpForBreadcrumb = UIManager.Instance.GetOrCreateUIModule<CombatHUDOpforBreadcrumb>();
            // A failure is only logged; Init still registers the subscribers.
            if(OpForBreadcrumb == null)
            {
                uiLogger.LogError("Error creating OpFor breadcrumb!");
            }
            this._messageCenter.AddFiniteSubscriber(MessageCenterMessageType.PlayerDisconnected, new ReceiveMessageCenterMessageAutoDelete(this.OnUserDisconnected));
            this._messageCenter.AddFiniteSubscriber(MessageCenterMessageType.NetworkEvent, new ReceiveMessageCenterMessageAutoDelete(this.OnNetworkEvent));
            this.ListeningForDisconnects = true;
        }

        public override void OnPooled()
        {
            base.OnPooled();
            // These new delegates wrap the same methods on the same instance, so they compare
            // equal to the ones added in Init.
            this._messageCenter.RemoveFiniteSubscriber(MessageCenterMessageType.PlayerDisconnected, new ReceiveMessageCenterMessageAutoDelete(this.OnUserDisconnected));
            this._messageCenter.RemoveFiniteSubscriber(MessageCenterMessageType.NetworkEvent, new ReceiveMessageCenterMessageAutoDelete(this.OnNetworkEvent));
            this._messageCenter = null;
            this._networkGameInstance = null;
        }


        private bool OnNetworkEvent(MessageCenterMessage message)
        {
            if (!this.ListeningForDisconnects)
            {
                return false;
            }
            
            NetworkEventMessage networkEvent = (NetworkEventMessage)message;
            NetworkEventType eventType = networkEvent.EventType;
            // A sudden disconnect only shows a reconnecting message on the curtain and offers no
            // way to close the game.
            if (eventType == NetworkEventType.SuddenDisconnect)
            {
                LoadingCurtain.ShowPopup(String.Concat(new string[]
				{
					"Connection lost to host",
					Environment.NewLine,
					"Attempting to reconnect..."
				}));
                return true;
            }
            if (eventType == NetworkEventType.GameConnectionFailure)
            {
                // The curtain is hidden first so the popup, whose OK button closes the game, can
                // be seen.
                LoadingCurtain.Hide(true);
                GenericPopupBuilder.Create("CONNECTION LOST", "Connection has been lost to host.").AddButton("OK", new Action(this.CloseCombatGame), true, null).AddFader(new UIColorRef?(UIManager.Instance.UILookAndColorConstants.PopupBackfill), 0f, true).Render();
                return true;
            }
            // Every other event type except Disconnected is ignored here.
            if (eventType != NetworkEventType.Disconnected)
            {
                return false;
            }
            
            // The popup is skipped when another generic popup is already visible, but the event
            // still counts as handled. A non-empty message from the event replaces the default
            // text.
            if (!GenericPopup.PopupVisible)
            {
                string popupMessage = "ComStar battle simulation terminated by opponent.";
                if (!string.IsNullOrEmpty(networkEvent.Message))
                {
                    popupMessage = networkEvent.Message;
                }
                GenericPopupBuilder.Create(GenericPopupType.Info, popupMessage).AddButton("OK", new Action(this.CloseCombatGame), true, null).Render();
            }
            return true;
        }

        private bool OnUserDisconnected(MessageCenterMessage message)
        {
            if (!this.ListeningForDisconnects)
            {
                return false;
            }
            
            PlayerDisconnectedMessage disconnectedMessage = (PlayerDisconnectedMessage)message;

            // A local disconnection gets fixed text; otherwise the popup shows the reason carried
            // by the message.
            if(disconnectedMessage.LocalDisconnection)
            {
                GenericPopupBuilder.Create("CONNECTION LOST", "Connection with the server has been lost.").AddButton("OK", new Action(this.CloseCombatGame), true, null).AddFader(new UIColorRef?(UIManager.Instance.UILookAndColorConstants.PopupBackfill), 0f, true).Render();
            }
            else
            {
                GenericPopupBuilder.Create("CONNECTION LOST", disconnectedMessage.DisconnectReason).AddButton("Confirm", new Action(this.CloseCombatGame), true, null).AddFader(new UIColorRef?(UIManager.Instance.UILookAndColorConstants.PopupBackfill), 0f, true).Render();
            }
            
            return true;
        }

        /// <summary>
        /// Networking is reset and servers are stopped before the main menu is flagged to reopen
        /// multiplayer. Combat is then shut down and the main menu scene is loaded along with the
        /// second scene name.
        /// </summary>
        private void CloseCombatGame()
        {
            this._networkGameInstance.Reset();
            this._networkGameInstance.GameInstance.NetworkServerManager.StopAllServers();
            MainMenu.SetAutoLaunchMultiplayer();
            CombatGameState.ShutdownCombatState(true);
            LevelLoader.LoadScene("MainMenu", "Insterstitial_Cleanup");
        }
    }
}
