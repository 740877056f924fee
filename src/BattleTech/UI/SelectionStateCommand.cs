/*
 * Base selection mode for commander and pilot abilities that are not tied to an actor's movement
 * or weapons. It projects no heat, consumes neither movement nor firing, hides the weapons UI, and
 * ignores mouse, click and target-cycling input. Completion is tracked by a flag that subclasses
 * set on confirmation instead of by Orders. Cycling between actors is delegated to the selection
 * handler.
 */
using UnityEngine;

namespace BattleTech.UI
{
    public class SelectionStateCommand : SelectionState
    {
        public override int ProjectedHeatForState
        {
            get
            {
                return 0;
            }
        }

        public override bool CanBackOut
        {
            get
            {
                return false;
            }
        }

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
                return false;
            }
        }

        public override float ProjectedStabilityForState
        {
            get
            {
                return base.CurrentStability;
            }
        }

        /// <summary>
        /// Nothing in this class assigns it, so PreviewPos keeps its default value.
        /// </summary>
        private Vector3 previewVector { get; set; }

        public override Vector3 PreviewPos
        {
            get
            {
                return this.previewVector;
            }
        }

        private Quaternion previewRotation { get; set; }

        public override Quaternion PreviewRot
        {
            get
            {
                return this.previewRotation;
            }
        }

        protected override bool ShouldShowWeaponsUI
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Subclasses set this on confirmation; IsComplete reads it in place of the Orders-based
        /// check.
        /// </summary>
        protected bool isCommandComplete { get; set; }

        public override bool IsComplete
        {
            get
            {
                return this.isCommandComplete;
            }
        }

        /// <summary>
        /// Passes a null actor, so the base starts with an empty detected-enemy list.
        /// </summary>
        public SelectionStateCommand(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton) : base(Combat, HUD, FromButton, null)
        {
            this.SelectionType = SelectionType.CommandBase;
            base.PriorityLevel = SelectionPriorityLevel.BasicCommand;
        }

        public override bool CanActorUseThisState(AbstractActor actor)
        {
            return true;
        }

        public override void BackOut()
        {
        }

        /// <summary>
        /// Does not call the base version, so target refresh and range-indicator redraws are
        /// skipped. It only clears the fire button, camera targets, firing arcs and movement
        /// reticle.
        /// </summary>
        public override void OnAddToStack()
        {
            this.HideFireButton(true);
            CameraControl.Instance.ClearTargets();
            WeaponRangeIndicators.Instance.HideFiringArcs();
            CombatMovementReticle.Instance.HideReticle();
        }

        /// <summary>
        /// Hides the fire button without resetting torso twist, and leaves targeting lines
        /// untouched.
        /// </summary>
        public override void OnInactivate()
        {
            bool hasFromButton = this.FromButton != null;
            if (hasFromButton)
            {
                this.FromButton.ForceInactiveIfEnabled();
            }
            this.HideFireButton(false);
        }

        public override void RefreshPossibleTargets()
        {
        }

        public override bool ProcessSelectNext()
        {
            return this.HUD.SelectionHandler.SelectNextAvailableActor(true);
        }

        public override bool ProcessSelectPrevious()
        {
            return this.HUD.SelectionHandler.SelectPreviousAvailableActor(true);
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

        public override bool ProcessClickedCombatant(ICombatant actor)
        {
            return false;
        }

        public override bool ProcessLeftClick(Vector3 worldPos)
        {
            return false;
        }

        /// <summary>
        /// Empty, so no weapon indicators follow the mouse in command states.
        /// </summary>
        public override void ProcessMousePos(Vector3 worldPos)
        {
        }

        /// <summary>
        /// Returns false, so a subclass's base.ProcessPressedButton call ends here and never
        /// reaches the done-with-mech handling.
        /// </summary>
        public override bool ProcessPressedButton(string button)
        {
            return false;
        }
    }
}
