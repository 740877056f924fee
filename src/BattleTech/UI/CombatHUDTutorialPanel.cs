/*
 * Shows one tutorial prompt at a time in a combat HUD panel and hides it once the player performs
 * the action the prompt teaches. The static ShowTutorial and DismissTutorial entry points look the
 * panel up through the UIManager and forward to the instance methods. The first ShowTutorialLocal
 * call stores the combat state and subscribes to its message center. From then on, each message
 * handler compares activePrompt against the prompt it ends, and either dismisses the panel or
 * advances it to a follow-up stage. Showing plays the panel's enabled animation state, while
 * dismissing plays the disabled state and makes the panel invisible half a second later.
 */
using System;
using System.Collections;
using DG.Tweening;
using ZENVORIA;
using InControl;
using BattleTech.Framework;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_COM_tutorialPanel")]
    public class CombatHUDTutorialPanel : UIModule, IPointerClickHandler
    {
        public LocalizableText Title;

        public LocalizableText Description;

        public LocalizableText WarningText;

        /// <summary>
        /// Animated button component on the same object. Its Enabled and Disabled states are the
        /// panel's shown and collapsed looks, and its BaseState is what click handling reads.
        /// </summary>
        private HBSDOTweenButton mainAnim;

        /// <summary>
        /// Last prompt passed to ShowTutorialLocal, and every message handler keys off it.
        /// Dismissal does not clear it, so after a prompt is dismissed the handlers still match
        /// that prompt until a new one is shown.
        /// </summary>
        private TutorialPromptIdentifier activePrompt;

        private CombatGameState combat;

        /// <summary>
        /// Counts round starts seen while InterleaveIntro is the active prompt, so that prompt
        /// stays up through one full round.
        /// </summary>
        private int numRoundsSinceInterleaveShown;

        /// <summary>
        /// True from a dismissal until the next show. While it is set, clicking the collapsed panel
        /// cannot reopen it.
        /// </summary>
        private bool isHiding;

        /// <summary>
        /// Pending coroutine that hides the panel after the fade. It is kept so that a new show or
        /// a repeated dismissal can cancel it.
        /// </summary>
        private Coroutine dismissRoutine;

        /// <summary>
        /// Asks the UIManager for the panel through GetOrCreateUIModule and shows the given prompt
        /// on it.
        /// </summary>
        public static void ShowTutorial(CombatGameState combat, TutorialPromptIdentifier prompt)
        {
            UIManager manager = LazySingletonBehavior<UIManager>.Instance;
            CombatHUDTutorialPanel tutorialPanel = manager.GetOrCreateUIModule<CombatHUDTutorialPanel>("", true);

            tutorialPanel.ShowTutorialLocal(combat, prompt);
        }

        /// <summary>
        /// Dismisses only if a panel module already exists; with none, the call does nothing.
        /// </summary>
        public static void DismissTutorial()
        {
            UIManager manager = LazySingletonBehavior<UIManager>.Instance;
            CombatHUDTutorialPanel tutorialPanel = manager.GetFirstModule<CombatHUDTutorialPanel>();
            if (tutorialPanel != null)
            {
                tutorialPanel.DismissTutorialLocal();
            }
        }

        public override void Init()
        {
            base.Init();
            // Must run before any show or dismiss, because both of them drive this animation
            // component.
            this.mainAnim = this.GetComponent<HBSDOTweenButton>();

        }

        /// <summary>
        /// Registers all nine combat message handlers, or unregisters them when subscribe is false.
        /// The same flag goes to every Subscribe call, so both directions cover the same set of
        /// messages.
        /// </summary>
        private void SubscribeMessages(bool subscribe)
        {
            this.combat.MessageCenter.Subscribe(MessageCenterMessageType.OnCombatGameDestroyed, new ReceiveMessageCenterMessage(this.OnCombatGameDestroyed), subscribe);
            this.combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorSelectedMessage, new ReceiveMessageCenterMessage(this.OnActorSelected), subscribe);
            this.combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorMoveBegin, new ReceiveMessageCenterMessage(this.OnMoveBegin), subscribe);
            this.combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAttackSequenceBegin, new ReceiveMessageCenterMessage(this.OnAttackBegin), subscribe);
            this.combat.MessageCenter.Subscribe(MessageCenterMessageType.AddSequenceToStackMessage, new ReceiveMessageCenterMessage(this.OnAddSequence), subscribe);
            this.combat.MessageCenter.Subscribe(MessageCenterMessageType.MoraleDefendInvocation, new ReceiveMessageCenterMessage(this.OnInvokeMoraleDefend), subscribe);
            this.combat.MessageCenter.Subscribe(MessageCenterMessageType.OnActorDestroyed, new ReceiveMessageCenterMessage(this.OnActorDestroyed), subscribe);
            this.combat.MessageCenter.Subscribe(MessageCenterMessageType.OnTurnActorActivateComplete, new ReceiveMessageCenterMessage(this.OnTurnActorComplete), subscribe);
            this.combat.MessageCenter.Subscribe(MessageCenterMessageType.OnRoundBegin, new ReceiveMessageCenterMessage(this.OnRoundBegin), subscribe);
        }

        /// <summary>
        /// Detaches every handler when the combat game goes away, so the panel stops reacting to
        /// that game's messages.
        /// </summary>
        private void OnCombatGameDestroyed(MessageCenterMessage message)
        {
            SubscribeMessages(false);
        }

        /// <summary>
        /// Selecting any actor while the first movement prompt is up advances the panel to the
        /// second movement stage.
        /// </summary>
        private void OnActorSelected(MessageCenterMessage message)
        {
            if (this.activePrompt == TutorialPromptIdentifier.Movement)
            {
                ShowTutorialLocal(this.combat, TutorialPromptIdentifier.MovementStageTwo);
            }
        }

        private void OnMoveBegin(MessageCenterMessage message)
        {
            // Starting a move ends the second movement stage or the non-interleaved intro. It also
            // advances the general morale prompt to its second stage.
            if (this.activePrompt == TutorialPromptIdentifier.MovementStageTwo 
                || this.activePrompt == TutorialPromptIdentifier.NonInterleaveIntro)
            {
                DismissTutorialLocal();
            }
            if(activePrompt == TutorialPromptIdentifier.MoraleGeneral)
            {
                ShowTutorialLocal(this.combat, TutorialPromptIdentifier.MoraleGeneralStageTwo);
            }
        }

        private void OnRoundBegin(MessageCenterMessage message)
        {
            if (this.activePrompt == TutorialPromptIdentifier.InterleaveIntro)
            {
                // Example: the first round start after InterleaveIntro is shown brings the count
                // to 1 and keeps the prompt. The second brings it to 2 and dismisses the prompt.
                numRoundsSinceInterleaveShown++;
                if(numRoundsSinceInterleaveShown > 1)
                {
                    DismissTutorialLocal();
                }
            }
        }

        private void OnTurnActorComplete(MessageCenterMessage message)
        {
            if (this.activePrompt == TutorialPromptIdentifier.MoraleGeneralStageTwo)
            {
                TurnActorActivateCompleteMessage turnActorActivateCompleteMessage = message as TurnActorActivateCompleteMessage;
                // Only the end of the local player team's activation dismisses the second morale
                // stage; other teams' activations leave it up.
                if(combat.LocalPlayerTeam.GUID == turnActorActivateCompleteMessage.TurnActorGUID)
                {
                    DismissTutorialLocal();
                }
            }
        }

        private void OnActorDestroyed(MessageCenterMessage message)
        {
            if (this.activePrompt == TutorialPromptIdentifier.Melee)
            {
                DismissTutorialLocal();
            }
        }

        private void OnAttackBegin(MessageCenterMessage message)
        {
            if (activePrompt == TutorialPromptIdentifier.Firing || activePrompt == TutorialPromptIdentifier.Evasive)
            {
                DismissTutorialLocal();
            }
        }

        private void OnAddSequence(MessageCenterMessage message)
        {
            if (this.activePrompt == TutorialPromptIdentifier.MoraleAttack)
            {
                // Only attack sequences flagged as morale attacks dismiss this prompt. Non-attack
                // sequences and ordinary attacks pushed onto the stack are ignored.
                AttackStackSequence attackSequence = (message as AddSequenceToStackMessage).sequence as AttackStackSequence;
                if (attackSequence != null && attackSequence.isMoraleAttack)
                {
                    DismissTutorialLocal();
                }
            }
        }

        private void OnInvokeMoraleDefend(MessageCenterMessage message)
        {
            if (this.activePrompt == TutorialPromptIdentifier.MoraleDefend)
            {
                DismissTutorialLocal();
            }
        }

        public void ShowTutorialLocal(CombatGameState combat, TutorialPromptIdentifier prompt)
        {
            // The combat state is captured, and handlers subscribed, only on the first call. The
            // prompt text below is still read from the combat argument of each call.
            if (this.combat == null)
            {
                this.combat = combat;
                SubscribeMessages(true);
            }

            // Set before the switch so the handlers react to the new prompt. For None the panel is
            // also dismissed, and the handlers then match None.
            activePrompt = prompt;
            switch (prompt)
            {
                case TutorialPromptIdentifier.None:
                    DismissTutorialLocal();
                    break;

                case TutorialPromptIdentifier.Movement:
                    {
                    // Every prompt passes an empty warning, which makes SetText hide the warning
                    // line.
                    ShowTutorial(combat.Constants.CombatUIConstants.MovementTutorialDesc.Name, combat.Constants.CombatUIConstants.MovementTutorialDesc.Details, "");
                    }
                    break;

                case TutorialPromptIdentifier.MovementStageTwo:
                    {

                    ShowTutorial(combat.Constants.CombatUIConstants.MovementStageTwoTutorialDesc.Name, combat.Constants.CombatUIConstants.MovementStageTwoTutorialDesc.Details, "");
                    }
                    break;

                case TutorialPromptIdentifier.Firing:
                    {
                        ShowTutorial(combat.Constants.CombatUIConstants.FiringTutorialDesc.Name, combat.Constants.CombatUIConstants.FiringTutorialDesc.Details, "");
                    }
                    break;

                case TutorialPromptIdentifier.Melee:
                    {
                        ShowTutorial(combat.Constants.CombatUIConstants.MeleeTutorialDesc.Name, combat.Constants.CombatUIConstants.MeleeTutorialDesc.Details, "");
                        break;
                    }
                case TutorialPromptIdentifier.MoraleAttack:
                    {
                    // The morale prompts insert the morale attack or defend display name into
                    // their localized description through Localize.Strings.T.
                    string title = combat.Constants.CombatUIConstants.MoraleAttackDescription.Name;
                    string description = Localize.Strings.T(combat.Constants.CombatUIConstants.MoraleAttackTutorialDesc.Details, title);

                    ShowTutorial(title, description, "");
                        break;
                    }
                case TutorialPromptIdentifier.MoraleDefend:
                    {
                        string title = combat.Constants.CombatUIConstants.MoraleDefendDescription.Name;
                        string description = Localize.Strings.T(combat.Constants.CombatUIConstants.MoraleDefendTutorialDesc.Details, title);

                        ShowTutorial(title, description, "");
                        break;
                    }
                case TutorialPromptIdentifier.NonInterleaveIntro:
                    {
                        ShowTutorial(combat.Constants.CombatUIConstants.NonInterleaveIntroTutorialDesc.Name, combat.Constants.CombatUIConstants.NonInterleaveIntroTutorialDesc.Details, "");
                        break;
                    }
                case TutorialPromptIdentifier.InterleaveIntro:
                    {
                        ShowTutorial(combat.Constants.CombatUIConstants.InterleaveIntroTutorialDesc.Name, combat.Constants.CombatUIConstants.InterleaveIntroTutorialDesc.Details, "");
                        break;
                    }
                case TutorialPromptIdentifier.MoraleGeneral:
                    {
                        ShowTutorial(combat.Constants.CombatUIConstants.MoraleGeneralTutorialDesc.Name, combat.Constants.CombatUIConstants.MoraleGeneralTutorialDesc.Details, "");
                        break;
                    }
                case TutorialPromptIdentifier.MoraleGeneralStageTwo:
                    {
                        // The second morale stage fills in both names, attack first and defend
                        // second, as format arguments of its description.
                        string morale = combat.Constants.CombatUIConstants.MoraleAttackDescription.Name;
                        string brace = combat.Constants.CombatUIConstants.MoraleDefendDescription.Name;

                        ShowTutorial(combat.Constants.CombatUIConstants.MoraleGeneralStageTwoTutorialDesc.Name, Localize.Strings.T(combat.Constants.CombatUIConstants.MoraleGeneralStageTwoTutorialDesc.Details, morale, brace), "");
                        break;
                    }

                case TutorialPromptIdentifier.CameraStageOne:
                    {
                        ShowTutorial(combat.Constants.CombatUIConstants.CameraStageOneTutorialDesc.Name, combat.Constants.CombatUIConstants.CameraStageOneTutorialDesc.Details, "");
                        break;
                    }
                case TutorialPromptIdentifier.CameraStageTwo:
                    {
                        ShowTutorial(combat.Constants.CombatUIConstants.CameraStageTwoTutorialDesc.Name, combat.Constants.CombatUIConstants.CameraStageTwoTutorialDesc.Details, "");
                        break;
                    }
                case TutorialPromptIdentifier.Evasive:
                    {
                        ShowTutorial(combat.Constants.CombatUIConstants.EvasiveTutorialDesc.Name, combat.Constants.CombatUIConstants.EvasiveTutorialDesc.Details, "");
                        break;
                    }
            }
        }

        public void ShowTutorial(string title, string description, string warningText)
        {
            // Cancels a pending hide, so a prompt shown within the half-second fade after a
            // dismissal is not made invisible by the old coroutine.
            if (this.dismissRoutine != null)
            {
                StopCoroutine(this.dismissRoutine);
                this.dismissRoutine = null;
            }
            this.Visible = true;
            this.isHiding = false;

            this.SetText(title, description, warningText);
            this.mainAnim.SetState(ButtonState.Enabled, true);
        }

        public void DismissTutorialLocal()
        {
            // Plays the disabled state at once and restarts the delayed hide, so repeated
            // dismissals leave only one hide coroutine running.
            this.isHiding = true;
            this.mainAnim.SetState(ButtonState.Disabled, true);
            if (this.dismissRoutine != null)
            {
                StopCoroutine(this.dismissRoutine);
            }
            this.dismissRoutine = StartCoroutine(this.DismissTutorialVisibility());
        }

        private IEnumerator DismissTutorialVisibility()
        {
            yield return new WaitForSeconds(0.5f); //Wait until the fade out finished
            this.Visible = false;
        }

        private void SetText(string title, string description, string warningText)
        {
            Title.SetText(title);
            Description.SetText(description);
            // A null or empty warning deactivates the warning object instead of showing a blank
            // line.
            if (String.IsNullOrEmpty(warningText))
            {
                WarningText.gameObject.SetActive(false);
            }
            else
            {
                WarningText.SetText(warningText);
                WarningText.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Clicking toggles the panel between its enabled and disabled animation states without
        /// hiding it, so the player can collapse and reopen a prompt. A panel collapsed by
        /// dismissal stays collapsed, because isHiding blocks the re-enable.
        /// </summary>
        public void OnPointerClick(PointerEventData data)
        {
            if (mainAnim.BaseState == ButtonState.Disabled)
            {
                if (!isHiding)
                {
                    mainAnim.SetState(ButtonState.Enabled, true);
                }
            }
            else
            {
                mainAnim.SetState(ButtonState.Disabled, true);
            }
        }

        // for mapping to a button press.
        public void OnButtonClick()
        {
            // Null pointer data is enough here, since OnPointerClick only reads the animation
            // state.
            this.OnPointerClick(null);
        }
    }
}
