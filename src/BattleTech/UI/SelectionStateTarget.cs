/*
 * Abstract base for firing states that need a chosen target. Choosing a target shows the confirm
 * button with the subclass's FireMode and text, and pressing it hands off to the subclass's
 * CreateFiringOrders. The select-next and select-previous keys cycle through AllPossibleTargets
 * with wrap-around, while the target-next, target-previous and face keys do nothing. Back-out
 * clears the target and announces it with a TargetClearedMessage; once Orders exist, back-out,
 * cycling and confirming are all refused.
 */
using BattleTech.UI.TMProWrapper;
using Localize;
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace BattleTech.UI
{
    public abstract class SelectionStateTarget : SelectionState
    {
        protected abstract string FireButtonString { get; }

        protected abstract CombatHUDFireButton.FireMode FireMode { get; }

        protected abstract bool CreateFiringOrders(string button);

        public override bool ConsumesMovement
        {
            get
            {
                return false;
            }
        }

        public override bool ConsumesFiring
        {
            get
            {
                return true;
            }
        }

        public override bool CanBackOut
        {
            get
            {
                // Back-out is possible only when a target is chosen and no orders have been
                // issued.
                return Orders == null && HasTarget;
            }
        }

        public override Vector3 PreviewPos
        {
            get { return SelectedActor.CurrentPosition; }
        }

        public override Quaternion PreviewRot
        {
            get { return SelectedActor.CurrentRotation; }
        }

        public virtual List<ICombatant> CalcPossibleTargets(FiringPreviewManager firingPreview, AbstractActor actor, Vector3 position, Quaternion rotation)
        {
            // The default returns null instead of a list.
            return null;
        }

        public override float ProjectedStabilityForState
        {
            get
            {
                Mech selectedMech = this.SelectedMech;
                if (selectedMech == null)
                {
                    return 0.0f;
                }
                // An actor that has not moved and cannot move after shooting is previewed at its
                // minimum stability for staying still; otherwise stability is shown unchanged.
                if (!selectedMech.HasMovedThisRound && !selectedMech.CanMoveAfterShooting)
                {
                    return selectedMech.GetMinStability(StabilityChangeSource.RemainingStationary, this.CurrentStability);
                }
                return this.CurrentStability;
            }
        }

        public SelectionStateTarget(CombatGameState Combat, CombatHUD HUD,
            CombatHUDActionButton FromButton, AbstractActor actor)
            : base(Combat, HUD, FromButton, actor)
        {
        }

        public override bool ProcessTargetNext()
        {
            return false;
        }

        public override bool ProcessTargetPrevious()
        {
            return false;
        }

        public override bool ProcessFaceTarget()
        {
            return false;
        }

        protected override bool ShouldShowFiringArcs
        {
            get
            {
                return false;
            }
        }
        
        public override void BackOut()
        {
            if (this.HasTarget)
            {
                this.ClearTargetedActor();
            }
            else
            {
                Debug.LogError("Tried an invalid backout within SelectionStateTarget");
            }
        }

        public override bool ProcessSelectNext()
        {
            if (this.Orders != null || this.AllPossibleTargets.Count == 0)
            {
                return false;
            }

            ICombatant currentTarget = this.TargetedCombatant;

            // With no current target, or one not in the list, the index stays at -1, so the next
            // target is the first.
            int currentTargetIndex = -1;
            if (currentTarget != null)
            {
                currentTargetIndex = this.AllPossibleTargets.IndexOf(currentTarget);
            }

            int nextTargetIndex = currentTargetIndex + 1;
            // Wraps to the start: with three targets and the current one at index 2, the next is
            // index 0.
            if (nextTargetIndex >= this.AllPossibleTargets.Count)
            {
                nextTargetIndex = 0;
            }

            ICombatant newTarget = this.AllPossibleTargets[nextTargetIndex];
            // The handler may refuse the target, in which case the current one stays.
            if (this.HUD.SelectionHandler.TrySelectTarget(newTarget))
            {
                this.SetTargetedCombatant(newTarget);
            }

            // Returns true only when the target actually changed, and clears the info target in
            // that case.
            if (currentTarget != this.TargetedCombatant)
            {
                this.HUD.SelectionHandler.ClearInfoTarget();
                return true;
            }

            return false;
        }

        public override bool ProcessSelectPrevious()
        {
            if (this.Orders != null || this.AllPossibleTargets.Count == 0)
            {
                return false;
            }

            ICombatant currentTarget = this.TargetedCombatant;

            int currentTargetIndex = -1;
            if (currentTarget != null)
            {
                currentTargetIndex = this.AllPossibleTargets.IndexOf(currentTarget);
            }

            // With no current target the index becomes -2 and wraps to the last entry; from index
            // 0 it also wraps to the last.
            int nextTargetIndex = currentTargetIndex - 1;
            if (nextTargetIndex < 0)
            {
                nextTargetIndex = this.AllPossibleTargets.Count - 1;
            }

            ICombatant newTarget = this.AllPossibleTargets[nextTargetIndex];
            if (this.HUD.SelectionHandler.TrySelectTarget(newTarget))
            {
                this.SetTargetedCombatant(newTarget);
            }

            if (currentTarget != this.TargetedCombatant)
            {
                this.HUD.SelectionHandler.ClearInfoTarget();
                return true;
            }

            return false;
        }

        //This function was made public for debugging simulated targets
        public virtual void SetTargetedCombatant(ICombatant target)
        {
            this.TargetedCombatant = target;

            // Choosing a target is what makes the confirm button appear.
            this.ShowFireButton(this.FireMode, this.FireButtonString);
        }

        protected virtual void ClearTargetedActor()
        {
            if (this.HasTarget)
            {
                // The GUID is read before clearing so the cleared message can name the old target.
                string oldTargetedGUID = this.TargetedCombatant.GUID;

                this.TargetedCombatant = null;
                this.HideFireButton(true);

                this.Combat.MessageCenter.PublishMessage(new TargetClearedMessage(oldTargetedGUID));
            }
        }

        public override bool ProcessPressedButton(string button)
        {
            if (button == "BTN_FireConfirm")
            {
                if (this.Orders != null)
                {
                    return false;
                }

                // The button is hidden before orders are created, whatever CreateFiringOrders
                // returns.
                this.HideFireButton(false);

                return this.CreateFiringOrders(button);
            }
            return base.ProcessPressedButton(button);
        }

        public override bool CanDeselect
        {
            get
            {
                // Deselecting is blocked while the actor has not moved this round and could still
                // move after shooting.
                return base.CanDeselect && (SelectedActor.HasMovedThisRound || !SelectedActor.CanMoveAfterShooting);
            }
        }
    }
}
