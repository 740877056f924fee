/*
 * Handles single-target weapon fire. Possible targets come from the firing preview's immediate
 * targets, nearest first. Picking a target clears any called shot and, if the target is prone or
 * shut down, opens the called-shot pop-up. The chosen location is stored by SetCalledShot and
 * passed to the AttackInvocation as an int. BackOut drops a chosen called shot before it leaves
 * the state. Confirming filters the weapons able to attack the target, publishes the invocation
 * and stores the returned sequence as Orders.
 */
using BattleTech;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
    public class SelectionStateFire : SelectionStateTarget
    {
        /// <summary>
        /// Integer form of whichever location enum below is set; 0, with both enums at None, means
        /// no called shot. HasCalledShot looks only at the enums.
        /// </summary>
        public Int32 calledShotIntLocation = 0;
        public ArmorLocation calledShotLocation = ArmorLocation.None;
        public VehicleChassisLocations calledShotVLocation = VehicleChassisLocations.None;

        protected override bool ShouldShowWeaponsUI { get { return true; } }
        protected override string FireButtonString
        {
            get
            {
                // Prompts for a location only while one is required and not yet chosen; otherwise
                // the button text is empty.
                if (NeedsCalledShot && !HasCalledShot)
                {
                    return " ^^^ SELECT A LOCATION FOR CALLED SHOT! ^^^ ";
                }
                return "";
            }
        }

        protected override CombatHUDFireButton.FireMode FireMode { get { return CombatHUDFireButton.FireMode.Fire; } }

        protected override bool showHeatWarnings { get { return true; } }

        public virtual bool HasCalledShot
        {
            get
            {
                return ((calledShotLocation != ArmorLocation.None) || (calledShotVLocation != VehicleChassisLocations.None));
            }
        }
        private void ClearCalledShot()
        {
            this.calledShotIntLocation = 0;
            this.calledShotLocation = ArmorLocation.None;
            this.calledShotVLocation = VehicleChassisLocations.None;
        }
        /// <summary>
        /// Each overload resets the other enum, so at most one kind of location is set at a time.
        /// </summary>
        public void SetCalledShot(ArmorLocation location)
        {
            this.calledShotIntLocation = (int)location;
            this.calledShotLocation = location;
            this.calledShotVLocation = VehicleChassisLocations.None;
        }
        public void SetCalledShot(VehicleChassisLocations location)
        {
            this.calledShotIntLocation = (int)location;
            this.calledShotVLocation = location;
            this.calledShotLocation = ArmorLocation.None;
        }


        /// <summary>
        /// A null target needs no called shot. Here only prone or shut-down targets require one;
        /// subclasses redefine this rule.
        /// </summary>
        public virtual bool NeedsCalledShot
        {
            get
            {
                if (TargetedCombatant == null) return false;

                if (TargetedCombatant.IsProne || TargetedCombatant.IsShutDown)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Sums the heat of enabled weapons that will fire at the current target, truncating each
        /// to an int: 10.5 and 3.7 give 10 + 3 = 13. Non-mech actors, and states without a target,
        /// project 0.
        /// </summary>
        public override int ProjectedHeatForState
        {
            get
            {
                if (this.HasTarget)
                {
                    Mech mech = this.SelectedActor as Mech;
                    if (mech != null)
                    {
                        var heat = 0;
                        for (var i = 0; i < mech.Weapons.Count; i++)
                        {
                            var w = mech.Weapons[i];

                            if (w.IsEnabled && w.WillFire && w.WillFireAtTarget(TargetedCombatant))
                                heat += (int)w.HeatGenerated;
                        }

                        return heat;
                    }
                }
                return 0;
            }
        }

        public SelectionStateFire(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
        {
            SelectionType = SelectionType.Fire;
            this.PriorityLevel = SelectionPriorityLevel.BasicCommand;
        }

        public override void RefreshPossibleTargets()
        {
            this.AllPossibleTargets = CalcPossibleTargets(this.FiringPreview, this.SelectedActor, this.PreviewPos, this.PreviewRot);
        }

        /// <summary>
        /// ConvertAll with the identity copies the preview's list, so the sort does not reorder the
        /// preview's own targets. Distances are measured from the actor's current position, not the
        /// preview position: targets at 120 and 80 units come back as 80, then 120.
        /// </summary>
        public override List<ICombatant> CalcPossibleTargets(FiringPreviewManager firingPreview, AbstractActor actor, Vector3 position, Quaternion rotation)
        {
            firingPreview.Recalc(actor, position, rotation, false, false);
            var immediateTargets = firingPreview.AllImmediateTargets.ConvertAll(x => x);
            immediateTargets.Sort((x, y) => Vector3.Distance(x.CurrentPosition, actor.CurrentPosition).CompareTo(Vector3.Distance(y.CurrentPosition, actor.CurrentPosition)));
            return immediateTargets;
        }

        public override bool CanActorUseThisState(AbstractActor actor)
        {
            return true;
        }

        /// <summary>
        /// With a called shot set, backing out only clears it, and reopens the pop-up if the target
        /// still requires one. The state is left only when no called shot was set.
        /// </summary>
        public override void BackOut()
        {
            if (HasCalledShot)
            {
                ClearCalledShot();
                if (NeedsCalledShot && !HasCalledShot)
                {
                    this.HUD.ShowCalledShotPopUp(this.SelectedActor, this.HUD.SelectedTarget as AbstractActor);
                    return;
                }
            }
            else
            {
                base.BackOut();
            }
        }

        /// <summary>
        /// An inspected unit qualifies as a fire target when it exists, is not friendly to the
        /// local player, and at least one of the actor's weapons passes the generic attack filter
        /// for it.
        /// </summary>
        private bool ValidateInfoTargetAsFireTarget
        {
            get
            {
                ICombatant infoTarget = HUD.SelectionHandler.InfoTarget;
                if (infoTarget == null)
                    return false;

                if (Combat.LocalPlayerTeam.IsFriendly(infoTarget.team))
                    return false;

                var actorWeapons = SelectedActor.Weapons;
                if (WeaponFilters.GenericAttack.Filter(actorWeapons, infoTarget, false).Count > 0)
                {
                    return true;
                }
                return false;
            }
        }

        public override void OnAddToStack()
        {
            base.OnAddToStack();
            this.HUD.InWorldMgr.HideMeleeTargets();
            // Adopts the inspected unit as the target when entering without one, then clears the
            // inspection so it is not picked up again.
            if (TargetedCombatant == null && ValidateInfoTargetAsFireTarget)
            {
                this.SetTargetedCombatant(HUD.SelectionHandler.InfoTarget);
                HUD.SelectionHandler.ClearInfoTarget();
            }

            // Random idle animations are turned off for mech representations while aiming, and
            // turned back on in OnInactivate.
            if (this.SelectedActor.GameRep != null)
            {
                MechRepresentation mechRep = (this.SelectedActor.GameRep as MechRepresentation);
                if (mechRep != null)
                {
                    mechRep.ToggleRandomIdles(false);
                }
            }
            this.HUD.WeaponPanel.RefreshDisplayedWeapons(false, false);
            this.HUD.WeaponPanel.RefreshDisplayedEquipment();
        }
        public override void OnInactivate()
        {
            base.OnInactivate();
            this.ClearTargetedActor();
            if (this.SelectedActor.GameRep != null)
            {
                MechRepresentation mechRep = (this.SelectedActor.GameRep as MechRepresentation);
                if (mechRep != null)
                {
                    mechRep.ToggleRandomIdles(true);
                }
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            if (HasTarget)
            {
                // Reselects the stored target in the HUD after the state resumes.
                this.HUD.SelectionHandler.TrySelectTarget(TargetedCombatant);
            }
        }

        /// <summary>
        /// Ignored once orders exist or when the clicked unit is friendly. Returning true consumes
        /// the click even when TrySelectTarget fails and no target is set.
        /// </summary>
        public override bool ProcessClickedCombatant(ICombatant combatant)
        {
            if (this.Orders != null) return false;

            if (!Combat.HostilityMatrix.IsFriendly(combatant.team.GUID, Combat.LocalPlayerTeamGuid))
            {
                if (this.FiringPreview.IsValidImmediateTarget(combatant))
                {
                    if (this.HUD.SelectionHandler.TrySelectTarget(combatant))
                    {
                        this.SetTargetedCombatant(combatant);
                    }
                    return true;
                }
                // A building that is not an immediate target can still be chosen if the
                // longest-range weapon has both line of sight and line of fire to it.
                if (combatant.UnitType == UnitType.Building)
                {
                    Weapon weapon = this.SelectedActor.GetLongestRangeWeapon(true, false);
                    if (weapon != null && this.SelectedActor.HasLOSToTargetUnit(combatant) && this.SelectedActor.HasLOFToTargetUnit(combatant, weapon))
                    {
                        if (this.HUD.SelectionHandler.TrySelectTarget(combatant))
                        {
                            this.SetTargetedCombatant(combatant);
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        public override void SetTargetedCombatant(ICombatant target)
        {
            base.SetTargetedCombatant(target);

            // A new target always discards the previous called shot. Since HasCalledShot is then
            // false, the pop-up opens whenever the new target requires one. Non-actor targets
            // reach the pop-up as null.
            ClearCalledShot();
            if (NeedsCalledShot && !HasCalledShot)
            {
                this.HUD.ShowCalledShotPopUp(this.SelectedActor, target as AbstractActor);
            }
        }

        public override bool ProcessLeftClick(Vector3 worldPos)
        {
            if (Orders != null) { return false; }
            return false;
        }

        public override void ProcessMousePos(Vector3 worldPos)
        {
            base.ProcessMousePos(worldPos);
            // Once a target is chosen, firing arcs and the visibility range indicator are hidden
            // on every mouse move.
            if (HasTarget)
            {
                WeaponRangeIndicators.Instance.HideFiringArcs();
                VisRangeIndicator.Instance.Hide();
            }
        }

        /// <summary>
        /// Overridable hook for building the invocation. The called-shot location goes in as an
        /// int, 0 when none is set.
        /// </summary>
        protected virtual AttackInvocation GetAttackInvocation(List<Weapon> weaponsToUse)
        {
            return new AttackInvocation(this.SelectedActor, this.TargetedCombatant, weaponsToUse, MeleeAttackType.NotSet, calledShotIntLocation);
        }
        /// <summary>
        /// Without an actor or a target, nothing is published. A button other than fire confirm
        /// leaves the message null, which also returns false.
        /// </summary>
        protected override bool CreateFiringOrders(string button)
        {
            MessageCenterMessage msgToPublish = null;
            if (this.SelectedActor != null && this.HasTarget)
            {
                List<Weapon> allTargetWeapons = new List<Weapon>();
                if (button == "BTN_FireConfirm")
                {
                    // The filter's final argument is true here, but false when validating an
                    // inspected target.
                    allTargetWeapons = WeaponFilters.GenericAttack.Filter(this.SelectedActor, this.TargetedCombatant, true);
                    msgToPublish = GetAttackInvocation(allTargetWeapons);
                }
            }
            else
            {
                Debug.Log("no target?");
                return false;
            }

            if (msgToPublish == null)
            {
                Debug.Log("No invocation created");
                return false;
            }

            // Movement-timed and firing-timed abilities are both confirmed before the attack
            // message goes out.
            this.HUD.MechWarriorTray.ConfirmAbilities(AbilityDef.ActivationTiming.ConsumedByMovement);
            this.HUD.MechWarriorTray.ConfirmAbilities(AbilityDef.ActivationTiming.ConsumedByFiring);

            ReceiveMessageCenterMessage fcn = delegate (MessageCenterMessage message)
            {
                var sequenceMessage = message as AddSequenceToStackMessage;
                this.Orders = sequenceMessage.sequence;
            };

            // The subscriber is removed right after publishing, so Orders is set only if the
            // sequence message arrives during PublishMessage.
            this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.AddSequenceToStackMessage, fcn);
            this.Combat.MessageCenter.PublishMessage(msgToPublish);
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.AddSequenceToStackMessage, fcn);

            WeaponRangeIndicators.Instance.HideTargetingLines(this.Combat);
            return true;
        }

        /// <summary>
        /// Stores the sequence of an AddSequenceToStackMessage as Orders, the same work done by the
        /// temporary subscriber in CreateFiringOrders.
        /// </summary>
        public void AttackOrdersSet(MessageCenterMessage message)
        {
            var msg = message as AddSequenceToStackMessage;
            this.Orders = msg.sequence;
        }
    }
}
