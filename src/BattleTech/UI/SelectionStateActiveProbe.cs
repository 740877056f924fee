/*
 * Drives the active probe ability in the combat HUD. Every detected enemy within a distance read
 * from the ability definition becomes a target, with no line-of-sight check, and a single
 * invocation covers them all. RefreshPossibleTargets rebuilds that list and refreshes the fire
 * button text, and HasTarget only reports whether the list is non-empty. Clicks on units or ground
 * are not handled, so confirming the fire button is the only way to act.
 */
using BattleTech;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
    public class SelectionStateActiveProbe : SelectionStateTarget
    {
        protected override bool ShouldShowWeaponsUI { get { return true; } }
        protected override bool ShouldShowFiringArcs { get { return false; } }
        protected override bool ShouldShowTargetingLines { get { return false; } }

        protected override bool showHeatWarnings { get { return true; } }

        protected override CombatHUDFireButton.FireMode FireMode { get { return CombatHUDFireButton.FireMode.ActiveProbe; } }
        /// <summary>
        /// With targets, this shows the ability's processed detail text when the button carries an
        /// ability, and a fixed placeholder otherwise. Without targets it reads the button's
        /// ability directly.
        /// </summary>
        protected override String FireButtonString
        {
            get
            {
                if (HasTarget)
                {
                    if (FromButton != null && FromButton.Ability != null)
                        return Ability.ProcessDetailString(FromButton.Ability).ToString(true);
                    else
                        return "TODO: active probe description. This string is in SelectionStateActiveProbe.";
                }
                else
                    return Ability.ProcessDetailString(FromButton.Ability).ToString(true);
            }
        }

        public SelectionStateActiveProbe(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
        {
            SelectionType = SelectionType.ActiveProbe;
            this.PriorityLevel = SelectionPriorityLevel.BasicCommand;
        }

        public override bool CanActorUseThisState(AbstractActor actor)
        {
            return true;
        }

        /// <summary>
        /// Heat is the ability definition's second float parameter truncated toward zero, so 7.9
        /// projects as 7.
        /// </summary>
        public override int ProjectedHeatForState { get { return (int)FromButton.Ability.Def.FloatParam2; } }

        public override void RefreshPossibleTargets()
        {
            this.AllPossibleTargets = CalcPossibleTargets(this.FiringPreview, this.SelectedActor, this.PreviewPos, this.PreviewRot);
            this.ShowFireButton(FireMode, FireButtonString);
        }

        /// <summary>
        /// Uses the actor's current position rather than the preview position and rotation passed
        /// in. Distance is full 3D, so height counts. Example: with a range of 300, an enemy 300
        /// away horizontally but 40 higher is about 302.7 away and is excluded; one exactly 300
        /// away would be included.
        /// </summary>
        public override List<ICombatant> CalcPossibleTargets(FiringPreviewManager firingPreview, AbstractActor actor, Vector3 position, Quaternion rotation)
        {
            // calc possible targets in range, ignoring LOS
            List<ICombatant> targets = new List<ICombatant>();
            // range check
            var range = this.FromButton.Ability.Def.FloatParam1;
            for (int i = 0; i < this.AllDetectedEnemies.Count; i++)
            {
                var dist = actor.CurrentPosition - this.AllDetectedEnemies[i].CurrentPosition;
                if (dist.magnitude <= range)
                {
                    targets.Add(this.AllDetectedEnemies[i]);
                }
            }

            return targets;
        }

        public override bool HasTarget
        {
            get
            {
                return this.AllPossibleTargets.Count > 0;
            }
        }

        /// <summary>
        /// The priming and sweep-start sounds are paired with the priming-off and sweep-stop sounds
        /// in OnInactivate.
        /// </summary>
        public override void OnAddToStack()
        {
            base.OnAddToStack();
            // sfx 
            WwiseManager.PostEvent(AudioEventList_activeProbe.activeProbe_priming_on, WwiseManager.GlobalAudioObject);

            WwiseManager.PostEvent(AudioEventList_ui.ui_target_sensor_sweep_start, WwiseManager.GlobalAudioObject);
        }
        /// <summary>
        /// Also posts the soft-lock-off sound, even though SetTargetedCombatant is empty in this
        /// state.
        /// </summary>
        public override void OnInactivate()
        {
            base.OnInactivate();

            // sfx 
            WwiseManager.PostEvent(AudioEventList_activeProbe.activeProbe_priming_off, WwiseManager.GlobalAudioObject);
            WwiseManager.PostEvent(AudioEventList_ui.ui_target_sensor_lock_soft_off, WwiseManager.GlobalAudioObject);

            WwiseManager.PostEvent(AudioEventList_ui.ui_target_sensor_sweep_stop, WwiseManager.GlobalAudioObject);
        }


        /// <summary>
        /// Left empty because the probe acts on every possible target rather than on one chosen
        /// unit.
        /// </summary>
        public override void SetTargetedCombatant(ICombatant target)
        {
        }

        protected override void ClearTargetedActor()
        {
        }

        /// <summary>
        /// Returning false leaves clicks on units unhandled by this state.
        /// </summary>
        public override bool ProcessClickedCombatant(ICombatant combatant)
        {
            return false;
        }

        public override bool ProcessLeftClick(Vector3 worldPos)
        {
            return false;
        }

        /// <summary>
        /// On confirm, the invocation takes the whole possible-target list. Any other button falls
        /// through to the base button handling.
        /// </summary>
        protected override bool CreateFiringOrders(string button)
        {
            if (button == "BTN_FireConfirm")
            {

                var msg = new ActiveProbeInvocation(SelectedActor, AllPossibleTargets);
                if (msg == null)
                {
                    Debug.Log("No invocation created");
                    return false;
                }

                // Abilities timed to be consumed by movement are confirmed before the invocation
                // is published.
                this.HUD.MechWarriorTray.ConfirmAbilities(AbilityDef.ActivationTiming.ConsumedByMovement);

                ReceiveMessageCenterMessage fcn = delegate (MessageCenterMessage message)
                {
                    var sequenceMessage = message as AddSequenceToStackMessage;
                    this.Orders = sequenceMessage.sequence;
                };

                // The subscriber exists only around PublishMessage, so Orders is set only if the
                // sequence message arrives during that call. No later sequence messages are
                // captured.
                this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.AddSequenceToStackMessage, fcn);
                this.Combat.MessageCenter.PublishMessage(msg);
                this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.AddSequenceToStackMessage, fcn);

                WeaponRangeIndicators.Instance.HideTargetingLines(this.Combat);
                return true;
            }
            else
            {
                return base.ProcessPressedButton(button);
            }
        }
    }
}
