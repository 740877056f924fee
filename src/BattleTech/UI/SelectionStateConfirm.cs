/*
 * Shared base for states that ask for one confirm click and nothing else. On entering the stack,
 * it clears firing arcs, the movement reticle and targeting lines, and shows the confirm button
 * with the subclass's FireButtonString. Pressing confirm calls the subclass's
 * CreateConfirmationOrders once and then inactivates the state, which hides the button. Targeting,
 * facing, clicks and mouse moves are all ignored, and the stability and position previews report
 * the actor's current values unchanged.
 */
using UnityEngine;

namespace BattleTech.UI
{
    public abstract class SelectionStateConfirm : SelectionState
    {
        protected abstract string FireButtonString { get; }

        /// <summary>
        /// Subclasses build and publish the command; returning false reports that none was issued.
        /// </summary>
        protected abstract bool CreateConfirmationOrders();
        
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
                return false; //We can't deselect ourselves, once we get to SelectionStateConfirmMorale, we have to use it.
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
                return this.CurrentStability; //Morale doesn't affect stability.
            }       
        }

        public override Vector3 PreviewPos
        {
            get
            {
                return this.SelectedActor.CurrentPosition;
            }
        }

        public override Quaternion PreviewRot
        {
            get
            {
                return this.SelectedActor.CurrentRotation;
            }
        }

        protected override bool ShouldShowWeaponsUI
        {
            get
            {
                return false;
            }
        }

        public SelectionStateConfirm(CombatGameState Combat, CombatHUD HUD,
            CombatHUDActionButton FromButton, AbstractActor actor)
            : base(Combat, HUD, FromButton, actor)
        {
            this.SelectionType = SelectionType.ConfirmBase;
            this.PriorityLevel = SelectionPriorityLevel.BasicCommand;
        }

        public override bool CanActorUseThisState(AbstractActor actor)
        {
            return true;
        }
        
        public override void BackOut()
        {
            //Confirm state cannot be backed out of
        }
        
        public override void OnAddToStack()
        {
            // Clears previews from earlier states so they are not left on screen while confirming.
            WeaponRangeIndicators.Instance.HideFiringArcs();
            CombatMovementReticle.Instance.HideReticle();
            WeaponRangeIndicators.Instance.HideTargetingLines(Combat);

            ShowFireButton(CombatHUDFireButton.FireMode.Confirm, this.FireButtonString);

            // The restart button is hidden while a confirm is pending.
            if (this.HUD.MechWarriorTray.RestartButtonHolder.activeSelf)
            {
                this.HUD.MechWarriorTray.RestartButtonHolder.SetActive(false);
            }
        }

        public override bool ProcessPressedButton(string button)
        {
            if (button == "BTN_FireConfirm")
            {
                // A second confirm after orders exist is refused, so the command cannot be issued
                // twice.
                if (this.Orders != null)
                {
                    return false;
                }

                bool result = this.CreateConfirmationOrders();

                // Inactivates whether or not orders were created, so a failed attempt also removes
                // the confirm button.
                this.OnInactivate();
                
                return result;
            }
            return base.ProcessPressedButton(button);
        }
        
        public override void OnInactivate()
        {
            base.OnInactivate();

            HideFireButton(false);
        }

        public override void RefreshPossibleTargets()
        {
            //We have no possible targets
        }

        public override bool ProcessSelectNext()
        {
            // Select next and select previous move on to another actor rather than cycling
            // targets.
            return this.HUD.SelectionHandler.SelectNextAvailableActor(true);
        }

        public override bool ProcessSelectPrevious()
        {
            return this.HUD.SelectionHandler.SelectPreviousAvailableActor(true);
        }

        public override bool ProcessTargetNext()
        {
            //Confirm state has no targets
            return false;
        }
        public override bool ProcessTargetPrevious()
        {
            //Confirm state has no targets
            return false;
        }

        public override bool ProcessFaceTarget()
        {
            //Confirm state has no facing
            return false;
        }
        
        public override bool ProcessClickedCombatant(ICombatant actor)
        {
            //If we have an actors click event, we make the assumption that the thing was not used, so process it through the general one.
            return false;
        }

        /// <summary>
        /// Ground clicks are not consumed.
        /// </summary>
        public override bool ProcessLeftClick(Vector3 worldPos)
        {
            return false;
        }

        public override void ProcessMousePos(Vector3 worldPos)
        {
        }
    }
}
