/*
 * Selection mode for a shut-down mech. It hides all weapon and visibility indicators, offers a
 * restart button that publishes a startup invocation, and still accepts the done-with-mech button.
 * Its projected heat is the startup sink amount set against the mech's heatsink capacity.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    public class SelectionStateShutDown: SelectionStateNoActionAvailable
    {
        public SelectionStateShutDown(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
        {
            this.SelectionType = SelectionType.ShutDown;
            base.PriorityLevel = SelectionPriorityLevel.NoActionAvailable;
        }

        /// <summary>
        /// Does not call the base version, so no targets are refreshed and every indicator stays
        /// hidden.
        /// </summary>
        public override void OnAddToStack()
        {
            this.HideFireButton(true);
            WeaponRangeIndicators.Instance.HideFiringArcs();
            WeaponRangeIndicators.Instance.HideTargetingLines(this.Combat);
            VisRangeIndicator.Instance.Hide();
        }

        /// <summary>
        /// base.OnResume calls OnAddToStack virtually, which runs this class's hiding version, and
        /// forces the button active; the restart holder is then made visible again.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            bool isRestartHidden = !this.HUD.MechWarriorTray.RestartButtonHolder.activeSelf;
            if (isRestartHidden)
            {
                this.HUD.MechWarriorTray.RestartButtonHolder.SetActive(true);
            }
        }

        public override void ProcessMousePos(Vector3 worldPos)
        {
        }

        public override bool ProcessPressedButton(string button)
        {
            // Restart is handled only before Orders exist and only for a Mech; any other case
            // falls through to done-with-mech and base handling.
            bool isRestart = button == "BTN_Restart" && this.Orders == null;
            if (isRestart)
            {
                Mech mech = this.SelectedActor as Mech;
                bool isMech = mech != null;
                if (isMech)
                {
                    MechStartupInvocation invocation = new MechStartupInvocation(mech);
                    this.PublishInvocation(this.Combat.MessageCenter, invocation);
                    return true;
                }
            }
            bool result;
            if (base.ProcessDoneWithMechButton(button))
            {
                result = true;
            }
            else
            {
                result = base.ProcessPressedButton(button);
            }
            return result;
        }

        public override int ProjectedHeatForState
        {
            get
            {
                Mech mech = this.SelectedActor as Mech;
                // Requires the selected actor to be a Mech. The product is truncated before
                // negation; for example, MaxHeat 101, StartupSinkRatio 0.5 and capacity 30 give
                // -(int)50.5 + 30 = -50 + 30 = -20.
                return -(int)(mech.MaxHeat * base.Combat.Constants.Heat.StartupSinkRatio) + mech.AdjustedHeatsinkCapacity;
            }
        }

        /// <summary>
        /// Uses the same deselection rules as SelectionState.CanDeselect.
        /// </summary>
        public override bool CanDeselect
        {
            get
            {
                bool isInterleaved = base.Combat.TurnDirector.IsInterleaved;
                bool result;
                if (isInterleaved)
                {
                    result = (!base.SelectedActor.HasBegunActivation && !base.SelectedActor.StoodUpThisRound);
                }
                else
                {
                    result = (!base.SelectedActor.HasBegunActivation || (base.Orders != null && base.ConsumesFiring));
                }
                return result;
            }
        }
    }
}
