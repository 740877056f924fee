/*
 * Drives the combat fire button. The mode chosen by the HUD sets its label and base state, Update
 * re-checks each frame whether the current selection can act, and OnClick turns the mode into a
 * HUD button event or a reserve or done message. Init must run before Update, which reads HUD
 * without a null check. Keyboard shortcuts for reserve, done and Return all go through OnClick,
 * which does nothing while dynamic input actions are disabled. Hovering in Reserve mode turns on
 * the phase track's reserve preview, and leaving hover or clicking turns it off.
 */
using System;
using BattleTech.UI.TMProWrapper;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Logging;
using InControl;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class CombatHUDFireButton : HBSDOTweenButton
    {
        public enum FireMode
        {
            None,
            Fire,
            Engage,
            DFA,
            Confirm,
            Reserve,
            DoneWithAll,
            SensorLock,
            ActiveProbe
        }

        [SerializeField]
        public LocalizableText FireText;

        /// <summary>
        /// Backing field; Init writes it directly so the label and state are left as they are.
        /// </summary>
        private FireMode currentFireMode;

        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.RoundSequence", LogLevel.Debug);

        public FireMode CurrentFireMode
        {
            get
            {
                return this.currentFireMode;
            }
            set
            {
                this.currentFireMode = value;
                switch (value)
                {
                    default:
                        return;
                    case FireMode.None:
                        this.FireText.SetText("FIRE");
                        this.SetState(ButtonState.Disabled, true);
                        return;
                    case FireMode.Fire:
                        this.FireText.SetText("FIRE");
                        return;
                    case FireMode.Engage:
                        this.FireText.SetText("ATTACK");
                        this.SetState(ButtonState.Enabled, false);
                        return;
                    case FireMode.DFA:
                        this.FireText.SetText("EXECUTE");
                        this.SetState(ButtonState.Enabled, false);
                        return;
                    case FireMode.Confirm:
                        this.FireText.SetText("CONFIRM");
                        this.SetState(ButtonState.Enabled, false);
                        return;
                    case FireMode.Reserve:
                        this.FireText.SetText("RESERVE");
                        this.SetState(ButtonState.Enabled, false);
                        return;
                    case FireMode.DoneWithAll:
                        this.FireText.SetText("DONE");
                        this.SetState(ButtonState.Enabled, false);
                        return;
                    case FireMode.SensorLock:
                        this.FireText.SetText("SENSOR LOCK");
                        this.SetState(ButtonState.Enabled, false);
                        return;
                    case FireMode.ActiveProbe:
                        this.FireText.SetText("ACTIVE PROBE");
                        this.SetState(ButtonState.Enabled, false);
                        return;
                }
            }
        }

        private CombatGameState Combat { get; set; }

        private CombatHUD HUD { get; set; }

        public void Init(CombatGameState Combat, CombatHUD HUD)
        {
            this.Combat = Combat;
            this.HUD = HUD;
            // Writes the backing field, so neither the label nor the state changes here.
            this.currentFireMode = FireMode.Fire;
        }

        private void Update()
        {
            // While combat input is blocked, all per-frame state checks and hotkeys are skipped.
            if (this.HUD.SelectionHandler.CombatInputBlocked)
            {
                return;
            }
            // The mode is read once, so if the Fire branch drops to None, the rest of this frame
            // still uses Fire.
            FireMode currentFireMode = this.CurrentFireMode;
            switch (currentFireMode)
            {
                case FireMode.None:
                    this.SetState(ButtonState.Disabled,false);
                    break;
                case FireMode.Fire:
                    if (this.HUD.SelectedActor == null || this.HUD.SelectedTarget == null)
                    {
                        Debug.LogError("error: showing fire button with invalid selection");
                        this.SetState(ButtonState.Disabled,false);
                        // Dropping to None lets later frames just disable the button without
                        // logging the error again.
                        this.CurrentFireMode = FireMode.None;
                    }
                    else
                    {
                        bool canFire = false;
                        SelectionStateFire selectionStateFire = this.HUD.SelectionHandler.ActiveState as SelectionStateFire;
                        if (selectionStateFire != null)
                        {
                            // For a multi-target fire, one displayed weapon slot with a target
                            // assigned is enough.
                            if (selectionStateFire.SelectionType == SelectionType.FireMulti)
                            {
                                SelectionStateFireMulti selectionStateFireMulti = selectionStateFire as SelectionStateFireMulti;
                                for (int i = 0; i < this.HUD.WeaponPanel.DisplayedWeaponSlots.Count; i++)
                                {
                                    CombatHUDWeaponSlot combatHUDWeaponSlot = this.HUD.WeaponPanel.DisplayedWeaponSlots[i];
                                    if (combatHUDWeaponSlot != null && combatHUDWeaponSlot.DisplayedWeapon != null && selectionStateFireMulti.GetSelectedTarget(combatHUDWeaponSlot.DisplayedWeapon) != null)
                                    {
                                        canFire = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // For a single target, a called shot must be chosen first when one
                                // is needed, then any enabled weapon that will fire at the target
                                // is enough.
                                if (!selectionStateFire.NeedsCalledShot || selectionStateFire.HasCalledShot)
                                {
                                    for (int j = 0; j < this.HUD.SelectedActor.Weapons.Count; j++)
                                    {
                                        if (this.HUD.SelectedActor.Weapons[j].IsEnabled && this.HUD.SelectedActor.Weapons[j].WillFireAtTarget(this.HUD.SelectedTarget))
                                        {
                                            canFire = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Outside a fire state, a sensor lock state with a target also counts.
                            SelectionStateSensorLock selectionStateSensorLock = this.HUD.SelectionHandler.ActiveState as SelectionStateSensorLock;
                            if(selectionStateSensorLock != null && selectionStateSensorLock.HasTarget)
                            {
                                canFire = true;

                            }
                        }
                        if (!canFire)
                        {
                            this.SetState(ButtonState.Unavailable, false);
                        }
                        else
                        {
                            // Only an Unavailable or Disabled base state is lifted to Enabled; any
                            // other base state is left alone.
                            if (this.BaseState == ButtonState.Unavailable || this.BaseState == ButtonState.Disabled)
                            {
                                this.SetState(ButtonState.Enabled, false);
                            }
                        }
                    }
                    break;
                case FireMode.Engage:
                case FireMode.DFA:
                    {
                        bool hasDestination = false;
                        // Engage and DFA need a move state that already has a destination.
                        SelectionStateMoveBase selectionStateMoveBase = this.HUD.SelectionHandler.ActiveState as SelectionStateMoveBase;
                        if (selectionStateMoveBase != null && selectionStateMoveBase.HasDestination)
                        {
                            hasDestination = true;
                        }
                        if (!hasDestination)
                        {
                            this.SetState(ButtonState.Unavailable, false);
                        }
                        else
                        {
                            if (this.BaseState == ButtonState.Unavailable || this.BaseState == ButtonState.Disabled)
                            {
                                this.SetState(ButtonState.Enabled, false);
                            }
                        }
                        break;
                    }
            }
            // Hotkeys only work while the UI root is enabled and combat chat is not active.
            if(this.HUD != null && LazySingletonBehavior<UIManager>.Instance.UIRoot.enabled && (this.HUD.CombatChatModule == null || !this.HUD.CombatChatModule.IsActive)) {
                if (currentFireMode == FireMode.Reserve && InputManagerExtended.Combat_ReserveAll(BTInput.Instance).WasPressed)
                {
                    this.OnClick();
                }
                else if (currentFireMode == FireMode.DoneWithAll && InputManagerExtended.Combat_DoneWithMech(BTInput.Instance).WasPressed)
                {
                    this.OnClick();
                }

                // Return clicks in any mode whose base state is neither Disabled nor Unavailable;
                // OnClick ignores modes that have no action.
                if(InputManagerExtended.Key_Return(BTInput.Instance).WasPressed && this.BaseState != ButtonState.Disabled && this.BaseState != ButtonState.Unavailable) {
                    this.OnClick();
                }
            }
        }

        public void OnClick()
        {
            // With dynamic actions off, nothing happens, not even clearing the reserve preview.
            if (!BTInput.Instance.DynamicActions.Enabled)
            {
                return;
            }
            // The reserve preview is cleared before any action runs.
            this.HUD.PhaseTrack.ShowingReservePreview = false;
            switch (this.currentFireMode)
            {
                default:
                    return;
                case FireMode.Fire:
                // Fire, Confirm, SensorLock and ActiveProbe all send the same BTN_FireConfirm
                // event.
                case FireMode.Confirm:
                case FireMode.SensorLock:
                case FireMode.ActiveProbe:
                    this.HUD.GenerateButtonEvent("BTN_FireConfirm");
                    return;
                case FireMode.Engage:
                    this.HUD.GenerateButtonEvent("BTN_Charge");
                    return;
                case FireMode.DFA:
                    this.HUD.GenerateButtonEvent("BTN_DFA");
                    // break here has the same effect as return.
                    break;
                case FireMode.Reserve:
                    this.DoReserveAction();
                    return;
                case FireMode.DoneWithAll:
                    this.DoDoneWithAllAction();
                    return;
            }
        }

        private void DoReserveAction()
        {
            // Defers the local player team for the current round, then hides the button.
            ReserveActorInvocation invocation = new ReserveActorInvocation(this.Combat.LocalPlayerTeam, ReserveActorAction.DEFER, this.Combat.TurnDirector.CurrentRound);
            this.Combat.MessageCenter.PublishMessage(invocation);
            this.HUD.HideFireButton();
        }

        private void DoDoneWithAllAction()
        {
            logger.Log("[DoDoneWithAllAction] ReserveActorInvocation");
            // Same as the reserve action, but marks the team as done instead of deferring.
            ReserveActorInvocation invocation = new ReserveActorInvocation(this.Combat.LocalPlayerTeam, ReserveActorAction.DONE, this.Combat.TurnDirector.CurrentRound);
            this.Combat.MessageCenter.PublishMessage(invocation);
            this.HUD.HideFireButton();
        }

        protected override void Highlighted_OnEnter()
        {
            base.Highlighted_OnEnter();
            if (this.currentFireMode == FireMode.Reserve)
            {
                // Only Reserve mode shows the preview on hover; Highlighted_OnExit clears it in
                // every mode.
                this.HUD.PhaseTrack.ShowingReservePreview = true;
            }
        }

        protected override void Highlighted_OnExit()
        {
            base.Highlighted_OnExit();
            this.HUD.PhaseTrack.ShowingReservePreview = false;
        }
    }
}
