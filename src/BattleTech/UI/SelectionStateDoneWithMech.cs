/*
 * Selection mode for an actor that is finishing its turn: the only input it accepts is the
 * done-with-mech button, and a successful press deactivates the state.
 */
using ZENVORIA.Logging;
using UnityEngine;
using fastJSON;

namespace BattleTech.UI
{
    public class SelectionStateDoneWithMech : SelectionStateNoActionAvailable
    {
        public SelectionStateDoneWithMech(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
        {
            this.SelectionType = SelectionType.DoneWithMech;
            base.PriorityLevel = SelectionPriorityLevel.NoActionAvailable;
        }

        /// <summary>
        /// Any button other than a valid done-with-mech press returns false.
        /// </summary>
        public override bool ProcessPressedButton(string button)
        {
            bool result;
            if (base.ProcessDoneWithMechButton(button))
            {
                this.OnInactivate();
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Uses the same interleaved and non-interleaved deselection rules as
        /// SelectionState.CanDeselect.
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
