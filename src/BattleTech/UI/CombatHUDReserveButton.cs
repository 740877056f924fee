/*
 * Shows a combat HUD button that, when it is the command button, lets the local team reserve its
 * turn. Setup stores the command flag and the phase track, and the first setup call builds one
 * gold-outlined color set that every instance then shares. A click publishes a
 * ReserveActorInvocation whose action depends on the turn director's phase state.
 * RefreshDeferrable sets the button's availability from the turn state. Pointer hover toggles a
 * reserve preview on the phase track.
 */
using ZENVORIA;
using ZENVORIA.Logging;
using JetBrains.Annotations;
using System;
using fastJSON;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    public class CombatHUDReserveButton : CombatHUDButtonBase
    {
        private bool isCommandButton;
        private CombatHUDPhaseTrack phaseTrack;

        /// <summary>
        /// Static, so all instances share it; it stays null until the first InitReserveButton call
        /// builds it.
        /// </summary>
        [CanBeNull] public static ColorOverrides reserveOverrides = null;

        [NonSerialized, JsonIgnore] private static readonly ILog logger = Logger.GetLogger("CombatLog.RoundSequence");

        public void InitReserveButton(CombatGameState Combat, CombatHUD HUD, CombatHUDPhaseTrack phaseTrack, InControl.PlayerAction playerAction, string GUID, bool isCommandButton)
        {
            base.Init(Combat, HUD, playerAction);
            
            this.isCommandButton = isCommandButton;
            this.phaseTrack = phaseTrack;
            InitButton(GUID);

            // Only the first initialized button builds the overrides; later buttons reuse that
            // same object.
            if (reserveOverrides == null)
            {
                reserveOverrides = new ColorOverrides(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants);
                reserveOverrides.outlineEnabledColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold;
                reserveOverrides.outlineSelectedColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold;
            }
        }

        public override void RefreshColors(AbstractActor actor, ColorOverrides overrides = null)
        {
            // The passed overrides argument is ignored, so every refresh uses the shared gold
            // outline set.
            base.RefreshColors(actor, reserveOverrides);
        }

        protected override void ExecuteClick()
        {
            // Buttons created with isCommandButton false do nothing when clicked.
            if (isCommandButton)
            {
                Team localPlayerTeam = Combat.LocalPlayerTeam;
                ReserveActorAction action;

                // Outside interleaved mode, or in the final phase, the team is marked DONE; in any
                // earlier interleaved phase it is DEFERred instead.
                if (!Combat.TurnDirector.IsInterleaved || Combat.TurnDirector.CurrentPhase == Combat.TurnDirector.LastPhase)
                {
                    logger.Log("[ExecuteClick] ReserveActorInvocation");
                    action = ReserveActorAction.DONE;
                }
                else
                {
                    action = ReserveActorAction.DEFER;
                }

                // The message carries the team, the chosen action and the current round number.
                var message = new ReserveActorInvocation(localPlayerTeam, action, Combat.TurnDirector.CurrentRound);
                Combat.MessageCenter.PublishMessage(message);
            }
        }

        public void RefreshDeferrable()
        {
            // Non-command buttons keep whatever state they already have.
            if (isCommandButton == false) { return; }
            // The button becomes clickable only if every condition holds: HUD and combat exist,
            // the local team is active, the phase is not the last one, either nothing is selected
            // or the active selection state has no orders, and the team can defer all available
            // actors. If any one fails, the button is disabled.
            if (HUD != null && Combat != null && Combat.LocalPlayerTeam != null && Combat.LocalPlayerTeam.IsActive && Combat.TurnDirector != null && Combat.TurnDirector.CurrentPhase != Combat.TurnDirector.LastPhase && (HUD.SelectedActor == null || HUD.SelectionHandler.ActiveState.Orders == null) && Combat.LocalPlayerTeam.CanDeferAllAvailableActors)
            {
                setState(ButtonState.Inactive, HUD.SelectedActor);
            }
            else
            {
                setState(ButtonState.Disabled, null);
            }
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            // The preview lasts only while the pointer stays over the button; OnPointerExit clears
            // it.
            phaseTrack.ShowingReservePreview = true;
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            phaseTrack.ShowingReservePreview = false;
        }
    }
}
