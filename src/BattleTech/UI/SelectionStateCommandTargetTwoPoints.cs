/*
 * Drives a commander ability aimed by two ground points. The first click locks positionA; the
 * second locks positionB, snapped to within FloatParam2 of it, and shows the confirm button. Mouse
 * moves redraw a line reticle between the locked points or toward the cursor, and skip the update
 * while the cursor is outside the IntParam1..IntParam2 range from the selected actor. Back-out
 * removes the last locked point, and confirming fires the ability for the local player's team with
 * both points and marks the command complete at once.
 */
using System.Linq;

using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class SelectionStateCommandTargetTwoPoints : SelectionStateCommand
    {
        private int numPositionsLocked = 0;

        protected int NumPositionsLocked
        {
            get
            {
                return this.numPositionsLocked;
            }
            set
            {
                this.numPositionsLocked = value;
                // Only locking a point notifies the selection handler; stepping back to zero does
                // not.
                if (value > 0)
                {
                    this.HUD.SelectionHandler.NotifyChange(CombatSelectionHandler.SelectionChange.StateData);
                }
            }
        }

        protected Vector3 positionA { get; set; }
        protected Vector3 positionB { get; set; }

        public SelectionStateCommandTargetTwoPoints(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton)
            : base(Combat, HUD, FromButton)
        {
            this.SelectionType = SelectionType.CommandTargetTwoPoints;
            this.PriorityLevel = SelectionPriorityLevel.CommanderAbility;
        }

        public override bool ProcessLeftClick(Vector3 worldPos)
        {
            if (this.NumPositionsLocked == 0)
            {
                // The first point is taken as clicked, with no range clamp.
                this.positionA = worldPos;
                
                this.NumPositionsLocked++;

                return true;
            }
            else if (this.NumPositionsLocked == 1)            
            {
                // The second point is snapped so it never lies farther than FloatParam2 from the
                // first.
                Vector3 endPos = this.SnapEndPos(worldPos);
                this.positionB = endPos;                

                this.NumPositionsLocked++;
                          
                this.ShowFireButton(CombatHUDFireButton.FireMode.Confirm, 
                    Ability.ProcessDetailString(this.FromButton.Ability).ToString(true));

                return true;
            }
            // Clicks after both points are locked are not consumed.
            return false;
        }

        public override bool ProcessClickedCombatant(ICombatant actor)
        {
            // Clicking a unit counts as a click on the ground under the cursor.
            return this.ProcessLeftClick(CameraControl.Instance.ScreenToGroundPosition);
        }

        public override bool CanBackOut
        {
            get
            {
                return this.NumPositionsLocked > 0;
            }
        }

        public override void BackOut()
        {
            // Back-out undoes one point at a time: going back from two points also hides the
            // confirm button, and going back from one returns to free aiming.
            if (this.NumPositionsLocked == 2)
            {
                this.HideFireButton(false);

                this.NumPositionsLocked--;
            }
            else if (this.NumPositionsLocked == 1)
            {
                this.NumPositionsLocked--;
            }
            else
            {
                Debug.LogError("Tried to back out of 2-point command state while backout unavailable");
            }
        }

        public override void ProcessMousePos(Vector3 worldPos)
        {
            float AbilityAOE = this.FromButton.Ability.Def.FloatParam1;

            float AbilityMinRange = this.FromButton.Ability.Def.IntParam1;
            float AbilityMaxRange = this.FromButton.Ability.Def.IntParam2;

            //This can get a worse result if the destination height is off by orders of magnitude from current position.
            float distance = Vector3.Distance(this.SelectedActor.CurrentPosition, worldPos);
            // An out-of-range cursor leaves the reticle where it was last drawn; with a range of
            // 50 to 200, a cursor 250 away skips the update. The check applies even after both
            // points are locked, though in that case the cursor is not used.
            if(distance < AbilityMinRange || distance > AbilityMaxRange)
            {
                return;
            }

            switch (this.NumPositionsLocked)
            {
                case 0:
                    CombatTargetingReticle.Instance.UpdateReticle(worldPos, AbilityAOE);
                    break;
                case 1:
                    Vector3 endPos = this.SnapEndPos(worldPos);
                    CombatTargetingReticle.Instance.UpdateReticle(this.positionA, endPos, AbilityAOE);
                    break;
                case 2:
                    CombatTargetingReticle.Instance.UpdateReticle(this.positionA, this.positionB, AbilityAOE);
                    break;
                default:
                    break;
            }            
        }
        
        /// <summary>
        /// Keeps the end point within FloatParam2 of positionA. The length includes height: with
        /// positionA at the origin, a cursor at (300,5,400) is about 500 away, so with a range of
        /// 100 the offset shrinks to about (60,1,80), and y is then replaced by the map's
        /// interpolated ground height there. A cursor within range is returned unchanged, height
        /// included.
        /// </summary>
        protected Vector3 SnapEndPos(Vector3 worldPos)
        {
            Vector3 endPosDirection = worldPos - this.positionA;

            float abilityRange = this.FromButton.Ability.Def.FloatParam2;

            if (endPosDirection.magnitude > abilityRange)
            {
                endPosDirection = Vector3.ClampMagnitude(endPosDirection, abilityRange);

                Vector3 clampedEndPos = this.positionA + endPosDirection;
                clampedEndPos.y = this.Combat.MapMetaData.GetLerpedHeightAt(clampedEndPos);

                return clampedEndPos;
            }

            return worldPos;
        }

        public override void OnInactivate()
        {
            base.OnInactivate();
            
            CombatTargetingReticle.Instance.HideReticle();
        }

        public override bool ProcessPressedButton(string button)
        {
            if (button == "BTN_FireConfirm")
            {
                this.HideFireButton(false);

                // Passes the local player team's GUID rather than a unit's GUID.
                this.FromButton.ActivateCommandAbility(this.Combat.LocalPlayerTeam.GUID, this.positionA,
                    this.positionB);
                
                // Completion is set immediately, without waiting for a sequence message.
                this.isCommandComplete = true;

                this.OnInactivate();

                return true;
            }
            return base.ProcessPressedButton(button);
        }
    }
}
