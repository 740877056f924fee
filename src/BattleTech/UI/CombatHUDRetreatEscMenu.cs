/*
 * Runs the combat escape-menu panel that holds the retreat, escape and menu buttons. Init stores
 * the combat and HUD references, hides the retreat button in skirmish or priority contracts, and
 * subscribes to action-button result messages; OnCombatGameDestroyed removes that subscription.
 * The subscription lets other systems suppress or restore the retreat button. Each frame, Update
 * enables the retreat button while the local team is active with no order in progress. Pressing it
 * opens a confirmation popup, and confirming publishes a MissionRetreatMessage.
 */
using System;
using System.Linq;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_COM_RetreatEscMenu")]
    public class CombatHUDRetreatEscMenu : UIModule
    {
        public void Init(CombatGameState Combat, CombatHUD HUD)
        {
            this.Combat = Combat;
            this.HUD = HUD;

            base.Init();

            // This cached flag also makes Update skip all retreat-button state handling in
            // skirmish matches.
            this.isArena = Combat.ActiveContract.ContractTypeValue.IsSkirmish;

            if (this.isArena || Combat.ActiveContract.IsPriorityContract)
            {
                this.RetreatButton.gameObject.SetActive(false);
            }
            else
            {
                this.RetreatButton.gameObject.SetActive(true);
            }
            
            // OnCombatGameDestroyed must later call this with false to remove the same handler.
            SubscribeMessages(true);
        }

        private void SubscribeMessages(bool subscribe)
        {
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActionButtonResultMessage, new ReceiveMessageCenterMessage(this.OnActionButtonResult), subscribe);
        }

        public void OnCombatGameDestroyed()
        {
            SubscribeMessages(false);
        }

        private void OnActionButtonResult(MessageCenterMessage message)
        {
            var aMessage = message as ActionButtonResultMessage;
            // Only results aimed at the Eject, Retreat or All buttons matter; other buttons and
            // other message types are ignored.
            if (aMessage != null && (aMessage.button == Framework.ActionButtonIdentifier.Eject || aMessage.button == Framework.ActionButtonIdentifier.Retreat || aMessage.button == Framework.ActionButtonIdentifier.All))
            {
                switch (aMessage.action)
                {
                    // Suppress hides the button whatever the contract type.
                    case Framework.ActionButtonAction.Supress:
                        this.RetreatButton.gameObject.SetActive(false);
                        break;
                    case Framework.ActionButtonAction.Reset:
                    case Framework.ActionButtonAction.Highlight:
                        // Reset and Highlight re-show the button only outside skirmish and
                        // priority contracts, so those contract types keep it hidden.
                        this.isArena = Combat.ActiveContract.ContractTypeValue.IsSkirmish;
                        if (!this.isArena && !Combat.ActiveContract.IsPriorityContract)
                        {
                            this.RetreatButton.gameObject.SetActive(true);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        protected override void Update()
        {
            base.Update();

            if (this.isArena)
            {
                return;
            }

            // An order running on the stack disables retreat even during the local player's turn.
            if (Combat.LocalPlayerTeam.IsActive && !Combat.StackManager.IsAnyOrderActive)
            {
                // Enabled is applied only when the state changes, while Disabled is reapplied
                // every frame that its condition holds.
                if (RetreatButton.BaseState != ButtonState.Enabled)
                {
                    RetreatButton.SetState(ButtonState.Enabled);
                }
            }
            else
            {
                RetreatButton.SetState(ButtonState.Disabled);
            }
        }

        public void OnEscapeButtonPressed()
        {
            HUD.SelectionHandler.EscapeButtonPressed = true;
        }

        public void OnRetreatButtonPressed()
        {
            // Presses are ignored while combat input is blocked.
            if (HUD.SelectionHandler.CombatInputBlocked)
            {
                return;
            }

            // The encounter's good-faith flag chooses which of the two retreat descriptions the
            // popup shows.
            BaseDescriptionDef description = (IsGoodFaithEffort()) ? Combat.Constants.CombatUIConstants.GoodFaithRetreatDesc : Combat.Constants.CombatUIConstants.BadFaithRetreatDesc;

            var g = GenericPopupBuilder.Create(description.Name, description.Details).CancelOnEscape();
            g.AddButton("Cancel", OnRetreatCancelled, true);
            g.AddButton("Withdraw", OnRetreatConfirmed, true);
            g.IsNestedPopupWithBuiltInFade = true;
            // The popup is stored on the selection handler; both button callbacks set it back to
            // null.
            HUD.SelectionHandler.GenericPopup = g.Render();
        }

        public bool IsGoodFaithEffort()
        {
            // Looks up the scene's EncounterLayerData on each call, so confirming reads the flag
            // again at that moment.
            return FindObjectOfType<EncounterLayerData>().IsGoodFaithEffort;
        }

        private void OnRetreatConfirmed()
        {
            var message = new MissionRetreatMessage(IsGoodFaithEffort());
            Combat.MessageCenter.PublishMessage(message);
            HUD.SelectionHandler.GenericPopup = null;
        }

        private void OnRetreatCancelled()
        {
            HUD.SelectionHandler.GenericPopup = null;
        }

        public void OnMenuButtonPressed()
        {
            HUD.SelectionHandler.MenuButtonPressed = true;
        }

        private CombatGameState Combat;
        private CombatHUD HUD;

        public HBSDOTweenButton RetreatButton;
        public HBSDOTweenButton EscapeButton;
        public HBSDOTweenButton MenuButton;
        private bool isArena;
    }
}
