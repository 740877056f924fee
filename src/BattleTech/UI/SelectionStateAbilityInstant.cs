/*
 * Selection mode for a pilot ability that takes effect immediately: entering the state shows a
 * confirm button with the ability's detail text, and pressing confirm activates the ability and
 * completes the state.
 */
using BattleTech;

namespace BattleTech.UI
{
    public class SelectionStateAbilityInstant : SelectionStateCommand
    {
        public SelectionStateAbilityInstant(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton) : base(Combat, HUD, FromButton)
        {
            this.SelectionType = SelectionType.MWInstant;
            base.PriorityLevel = SelectionPriorityLevel.CommanderAbility;
        }

        public override void OnAddToStack()
        {
            base.OnAddToStack();
            this.ShowFireButton(CombatHUDFireButton.FireMode.Confirm, Ability.ProcessDetailString(this.FromButton.Ability).ToString(true));
        }

        public override bool ProcessPressedButton(string button)
        {
            bool isConfirm = button == "BTN_FireConfirm";
            bool result;
            if (isConfirm)
            {
                this.HideFireButton(false);
                // Passes the selected actor's GUID as both arguments to the ability activation.
                this.FromButton.ActivateAbility(base.SelectedActor.GUID, base.SelectedActor.GUID);
                // Set before OnInactivate so that IsComplete already reads true when deactivation
                // runs.
                this.isCommandComplete = true;
                this.OnInactivate();
                result = true;
            }
            else
            {
                result = base.ProcessPressedButton(button);
            }
            return result;
        }
    }
}
