/*
 * Lets one actor fire at several targets. Clicking adds valid enemies to an ordered target list,
 * up to the actor's MaxTargets. Each weapon is pointed at one list index through
 * weaponTargetIndices, where -1 means unassigned. The preview uses the actor's current position
 * and rotation, and called shots are switched off. On confirm, each target index gets a
 * sub-invocation holding the filtered weapons assigned to it, all inside one AttackInvocation.
 * BackOut and deactivation remove targets from the end of the list, publishing a cleared message
 * for each.
 */
using BattleTech;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
    public class SelectionStateFireMulti : SelectionStateFire
    {
        /// <summary>
        /// Filled in the constructor with every weapon of the actor mapped to -1. It is only
        /// created when the actor is non-null.
        /// </summary>
        private Dictionary<Weapon, Int32> weaponTargetIndices { get; set; }

        public override bool ConsumesMovement { get { return false; } }
        public override bool ConsumesFiring { get { return true; } }

        public override Vector3 PreviewPos { get { return this.SelectedActor.CurrentPosition; } }
        public override Quaternion PreviewRot { get { return this.SelectedActor.CurrentRotation; } }

        /// <summary>
        /// Backing out is allowed only before orders exist and while at least two targets remain,
        /// so the first target cannot be removed this way.
        /// </summary>
        public override bool CanBackOut { get { return base.Orders == null && this.AllTargetedCombatantsCount > 1; } }
        public override bool NeedsCalledShot { get { return false; } }
        public override bool HasCalledShot { get { return false; } }

        /// <summary>
        /// Removes only the most recently added target; the guard matches CanBackOut.
        /// </summary>
        public override void BackOut()
        {
            if (this.AllTargetedCombatantsCount > 1)
            {
                RemoveTargetedCombatant();
                return;
            }
            Debug.LogError("Tried an invalid backout within SelectionStateFire");
        }

        public override void OnAddToStack()
        {
            base.OnAddToStack();
            // Frames all possible targets with the camera; ClearTargets undoes this in
            // OnInactivate.
            CameraControl.Instance.SetTargets(this.AllPossibleTargets);
            if (this.SelectedActor.GameRep != null)
            {
                MechRepresentation mechRep = (this.SelectedActor.GameRep as MechRepresentation);
                if (mechRep != null)
                {
                    mechRep.ToggleRandomIdles(false);
                }
            }
        }

        public override void OnInactivate()
        {
            base.OnInactivate();
            RemoveAllTargetedCombatants();
            CameraControl.Instance.ClearTargets();
            if (this.SelectedActor.GameRep != null)
            {
                MechRepresentation mechRep = (this.SelectedActor.GameRep as MechRepresentation);
                if (mechRep != null)
                {
                    mechRep.ToggleRandomIdles(true);
                }
            }
        }

        private void RemoveAllTargetedCombatants()
        {
            // Removes from the end until the list is empty, which also keeps
            // mostRecentTargetedCombatant from reading an empty list.
            while (AllTargetedCombatantsCount != 0)
            {
                RemoveTargetedCombatant();
            }
        }

        public override void SetTargetedCombatant(ICombatant target)
        {
            this.HUD.PlayAudioEvent(AudioEventList_ui.ui_target_lock_soft);
            base.SetTargetedCombatant(target);
        }

        private ICombatant mostRecentTargetedCombatant
        {
            get {
                return AllTargetedCombatants[AllTargetedCombatants.Count - 1];
            }
        }
        /// <summary>
        /// Defaults to the last target. The cleared message carries the removed index as a string,
        /// taken before removal. A target not in the list changes nothing and publishes nothing.
        /// </summary>
        private void RemoveTargetedCombatant(ICombatant target = null, bool clearedForFiring = false)
        {
            if (target == null)
            {
                target = mostRecentTargetedCombatant;
            }
            if (AllTargetedCombatants.Contains(target))
            {
                int targetIndex = AllTargetedCombatants.IndexOf(target);
                AllTargetedCombatants.RemoveAt(targetIndex);
                this.Combat.MessageCenter.PublishMessage(new ActorMultiTargetClearedMessage(targetIndex.ToString(), clearedForFiring));
            }
        }

        /// <summary>
        /// Only adds: a combatant already targeted, or any beyond MaxTargets, is ignored. Each add
        /// plays the hard-lock sound, shows the fire button and publishes the target's GUID.
        /// </summary>
        public void ToggleTargetedCombatant(ICombatant target)
        {
            if(target == null)
            {
                Debug.LogError("warning: attempted to toggle a null target!");
                return;
            }
            if (this.AllTargetedCombatants.Contains(target) == false && this.AllTargetedCombatantsCount < this.SelectedActor.MaxTargets)
            {
                this.HUD.PlayAudioEvent(AudioEventList_ui.ui_target_lock_hard);
                this.AllTargetedCombatants.Add(target);
                this.HUD.ShowFireButton(CombatHUDFireButton.FireMode.Fire, "", this.showHeatWarnings);
                this.Combat.MessageCenter.PublishMessage(new ActorMultiTargetedMessage(target.GUID));
            }
        }

        /// <summary>
        /// Counts each weapon only under the target index it is assigned to, and only if it will
        /// fire at that target. Example: weapon A (heat 10) on index 0, B (heat 5) on index 1 and C
        /// on -1 give 15.
        /// </summary>
        public override int ProjectedHeatForState
        {
            get
            {
                if (this.AllTargetedCombatantsCount > 0)
                {
                    Mech mech = this.SelectedActor as Mech;
                    if (mech != null)
                    {
                        var heat = 0;
                        for (var j = 0; j < this.AllTargetedCombatants.Count; j++)
                        {
                            for (var i = 0; i < mech.Weapons.Count; i++)
                            {
                                var w = mech.Weapons[i];
                                if (w.IsEnabled && w.WillFire && this.weaponTargetIndices[w] == j && w.WillFireAtTarget(this.AllTargetedCombatants[j]))
                                    heat += (int)w.HeatGenerated;
                            }
                        }

                        return heat;
                    }

                }
                return 0;
            }
        }

        public SelectionStateFireMulti(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
        {
            SelectionType = SelectionType.FireMulti;
            this.PriorityLevel = SelectionPriorityLevel.BasicCommand;
            if (actor != null)
            {
                weaponTargetIndices = new Dictionary<Weapon, int>();
                for (var i = 0; i < actor.Weapons.Count; i++)
                {
                    weaponTargetIndices.Add(actor.Weapons[i], -1);
                }
            }
        }

        /// <summary>
        /// The base class checks hostility and reach and sets the single selected target. The unit
        /// is then added to the multi-target list.
        /// </summary>
        public override bool ProcessClickedCombatant(ICombatant actor)
        {
            if (base.ProcessClickedCombatant(actor))
            {
                ToggleTargetedCombatant(actor);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Requires more than one non-melee weapon that has ammo and is not disabled; one laser
        /// plus a melee weapon is not enough.
        /// </summary>
        public override bool CanActorUseThisState(AbstractActor actor)
        {
            if (actor == null) return false;
            var weps = new List<Weapon>();
            for (var i = 0; i < actor.Weapons.Count; i++)
            {
                var w = actor.Weapons[i];
                if (w.Type != WeaponType.Melee && w.HasAmmo && !w.IsDisabled)
                    weps.Add(w);
            }
            return (weps.Count > 1);
        }

        /// <summary>
        /// The button is not checked here, because ProcessPressedButton sends only fire confirm to
        /// this method.
        /// </summary>
        protected override bool CreateFiringOrders(string button)
        {
            AttackInvocation attackInvocation = null;
            if (this.SelectedActor != null && this.AllTargetedCombatants.Count > 0)
            {
                attackInvocation = new AttackInvocation(this.SelectedActor);
                var weaponsList = new List<Weapon>();

                for (var i = 0; i < AllTargetedCombatants.Count; i++)
                {
                    // collect the weapons assigned to this target index
                    var target = AllTargetedCombatants[i];
                    // The list is reused for each target index and rebuilt from the weapons
                    // assigned to that index.
                    weaponsList.Clear();
                    for (var j = 0; j < this.SelectedActor.Weapons.Count; j++)
                    {
                        Weapon weapon = this.SelectedActor.Weapons[j];
                        if (weaponTargetIndices[weapon] == i) weaponsList.Add(weapon);
                    }
                    var filteredWeapons = WeaponFilters.GenericAttack.Filter(weaponsList, target, true);

                    // Targets left with no usable weapon get no sub-invocation. If none get one,
                    // nothing is published and false is returned. The last argument is a
                    // called-shot location of 0.
                    if (filteredWeapons.Count > 0)
                        attackInvocation.AddSubInvocation(AllTargetedCombatants[i], filteredWeapons, MeleeAttackType.NotSet, 0);
                }
            }
            else
            {
                Debug.Log("no target?");
                return false;
            }

            if (attackInvocation != null && attackInvocation.NumSubInvocations > 0)
            {
                this.PublishInvocation(this.Combat.MessageCenter, attackInvocation);

                WeaponRangeIndicators.Instance.HideTargetingLines(this.Combat);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the weapon to the next target index it can fire at, or to -1 after the last.
        /// Example with three targets and the weapon on index 0, able to hit index 2 but not 1: it
        /// skips 1 and returns 2. The next call passes the end and returns -1, and the call after
        /// that starts again from index 0.
        /// </summary>
        public int CycleWeapon(Weapon weapon)
        {
            var idx = weaponTargetIndices[weapon];
            for (var i = 0; i <= AllTargetedCombatants.Count; i++)
            {
                idx++;
                if (idx >= AllTargetedCombatants.Count)
                {
                    idx = -1;
                    break;
                }
                else if (weapon.WillFireAtTarget(AllTargetedCombatants[idx])) break;
            }

            if (idx == -1 || weapon.WillFireAtTarget(AllTargetedCombatants[idx]) == false)
            {
                weaponTargetIndices[weapon] = -1;
                return -1;
            }

            weaponTargetIndices[weapon] = idx;
            return idx;
        }

        /// <summary>
        /// For a target not in the list, returns -1 and leaves the mapping unchanged. No range or
        /// line-of-fire check is made.
        /// </summary>
        public int AssignWeaponToTarget(Weapon weapon, ICombatant target)
        {
            if (this.AllTargetedCombatants.Contains(target) == false)
                return -1;

            var targetIndex = AllTargetedCombatants.IndexOf(target);
            weaponTargetIndices[weapon] = targetIndex;

            return targetIndex;

        }
        public ICombatant GetSelectedTarget(Weapon weapon)
        {
            if (weaponTargetIndices.ContainsKey(weapon) == false)
            {
                Debug.LogError("ERROR! multiFire did not contain key for " + weapon.Name);
            }
            var targetIndex = weaponTargetIndices[weapon];
            // An index of -1, or one past the end after targets were removed, gives null.
            if (targetIndex < 0 || targetIndex >= this.AllTargetedCombatantsCount)
            {
                return null;
            }
            return this.AllTargetedCombatants[targetIndex];
        }

        protected override void HideFireButton(bool cancelTorsoTwist)
        {
            this.HUD.HideFireButton();
            if (cancelTorsoTwist && this.SelectedActor.GameRep != null)
            {
                this.SelectedActor.GameRep.ReturnToNeutralFacing(true, 0.5f, -1, -1, null);
            }
        }

        /// <summary>
        /// Confirm is ignored once orders exist. The fire button is hidden without returning the
        /// torso to neutral facing, and then orders are built.
        /// </summary>
        public override bool ProcessPressedButton(string button)
        {
            if (button == "BTN_FireConfirm")
            {
                if (base.Orders != null) { return false; }
                this.HideFireButton(false);
                return this.CreateFiringOrders(button);
            }
            else
            {
                return base.ProcessPressedButton(button);
            }
        }
    }
}
