/*
 * Runs the sensor lock ability. The actor picks one detected enemy that lies within its sensor
 * range on the horizontal plane, and confirming publishes a SensorLockInvocation for that unit and
 * stores the returned sequence as Orders. Sound events follow the state: a sweep on entry, a soft
 * lock when a target is set, and the off and stop events when the target is cleared or the state
 * goes inactive.
 */
using BattleTech;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
    public class SelectionStateSensorLock : SelectionStateTarget
    {
        protected override bool ShouldShowWeaponsUI { get { return true; } }
        protected override bool ShouldShowFiringArcs { get { return false; } }
        protected override bool ShouldShowTargetingLines { get { return false; } }

        protected override CombatHUDFireButton.FireMode FireMode { get { return CombatHUDFireButton.FireMode.SensorLock; } }
        /// <summary>
        /// With a target, the ability's processed detail text is used when the button carries an
        /// ability, and a fixed description otherwise. Without a target, a selection prompt is
        /// shown.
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
                        return "Select any target within sensor range. Gain line-of-sight to that target, and a -2 accuracy bonus to hit it. Lasts until target's next activation.";
                }
                else
                    return "SELECT A DETECTED ENEMY WITHIN SENSOR RANGE";
            }
        }

        public SelectionStateSensorLock(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
        {
            SelectionType = SelectionType.TargetDetectedEnemy;
            this.PriorityLevel = SelectionPriorityLevel.BasicCommand;
        }

        public override bool CanActorUseThisState(AbstractActor actor)
        {
            return true;
        }

        public override int ProjectedHeatForState { get { return 0; } }

        public override void RefreshPossibleTargets()
        {
            this.AllPossibleTargets = CalcPossibleTargets(this.FiringPreview, this.SelectedActor, this.PreviewPos, this.PreviewRot);
        }

        /// <summary>
        /// Height is zeroed so only horizontal distance counts, the comparison is strict, and the
        /// actor's current position is used instead of the preview one. Example: with a sensor
        /// range of 500, an enemy 400 away horizontally and 300 higher is included, though its 3D
        /// distance is exactly 500.
        /// </summary>
        public override List<ICombatant> CalcPossibleTargets(FiringPreviewManager firingPreview, AbstractActor actor, Vector3 position, Quaternion rotation)
        {
            var targets = new List<ICombatant>();
            for (int i = 0; i < this.AllDetectedEnemies.Count; i++)
            {

                var vec = (actor.CurrentPosition - this.AllDetectedEnemies[i].CurrentPosition);
                vec.y = 0f;
                if (vec.magnitude < this.Combat.LOS.GetSensorRange(actor))
                {
                    targets.Add(this.AllDetectedEnemies[i]);
                }
            }
            return targets;
        }

        public override void OnAddToStack()
        {
            base.OnAddToStack();

            //sfx
            WwiseManager.PostEvent(AudioEventList_ui.ui_target_sensor_sweep_start, WwiseManager.GlobalAudioObject);
        }
        public override void OnInactivate()
        {
            base.OnInactivate();
            // Clears the camera's target set on leaving this state.
            CameraControl.Instance.ClearTargets();

            // sfx            
            WwiseManager.PostEvent(AudioEventList_ui.ui_target_sensor_lock_soft_off, WwiseManager.GlobalAudioObject);
            WwiseManager.PostEvent(AudioEventList_ui.ui_target_sensor_sweep_stop, WwiseManager.GlobalAudioObject);
        }

        public override void SetTargetedCombatant(ICombatant target)
        {
            base.SetTargetedCombatant(target);

            //sfx 
            WwiseManager.PostEvent(AudioEventList_ui.ui_target_sensor_lock_soft, WwiseManager.GlobalAudioObject);
        }

        /// <summary>
        /// The soft-lock-off sound matches the soft-lock sound played in SetTargetedCombatant.
        /// </summary>
        protected override void ClearTargetedActor()
        {
            base.ClearTargetedActor();
            WwiseManager.PostEvent(AudioEventList_ui.ui_target_sensor_lock_soft_off, WwiseManager.GlobalAudioObject);
        }

        public override bool ProcessClickedCombatant(ICombatant combatant)
        {
            if (this.Orders != null)
                return false;
            // Compares team objects directly, so any unit of another team passes. The
            // possible-target list then limits selection to detected enemies in range, and
            // non-actors such as buildings fail the cast.
            if (combatant.team != this.SelectedActor.team)
            {
                AbstractActor targetActor = combatant as AbstractActor;
                if (targetActor != null && this.AllPossibleTargets.Contains(targetActor))
                {
                    if (this.HUD.SelectionHandler.TrySelectTarget(targetActor))
                    {
                        this.SetTargetedCombatant(targetActor);
                    }
                    // Returning true consumes the click even if TrySelectTarget fails.
                    return true;
                }
            }
            return false;
        }

        public override bool ProcessLeftClick(Vector3 worldPos)
        {
            return false;
        }

        /// <summary>
        /// Only fire confirm builds an invocation; other buttons fall through to the base button
        /// handling.
        /// </summary>
        protected override bool CreateFiringOrders(string button)
        {
            if (button == "BTN_FireConfirm")
            {
                MessageCenterMessage msg = null;
                if (this.SelectedActor != null && this.HasTarget)
                {
                    msg = new SensorLockInvocation(this.SelectedActor, this.TargetedCombatant);
                }
                else
                {
                    Debug.Log("no target?");
                    return false;
                }

                if (msg == null)
                {
                    Debug.Log("No invocation created");
                    return false;
                }

                // Only movement-timed abilities are confirmed, not firing-timed ones.
                this.HUD.MechWarriorTray.ConfirmAbilities(AbilityDef.ActivationTiming.ConsumedByMovement);

                ReceiveMessageCenterMessage fcn = delegate (MessageCenterMessage message)
                {
                    var sequenceMessage = message as AddSequenceToStackMessage;
                    this.Orders = sequenceMessage.sequence;
                };

                // The subscriber lives only around PublishMessage, so Orders is set only if the
                // sequence message arrives during that call.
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
