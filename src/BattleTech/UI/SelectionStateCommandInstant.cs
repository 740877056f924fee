/*
 * Selection mode for a commander ability that takes effect immediately. Confirming activates it on
 * behalf of the local player's team and completes the state.
 */
namespace BattleTech.UI
{
    public class SelectionStateCommandInstant : SelectionStateCommand
    {
        public SelectionStateCommandInstant(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton) : base(Combat, HUD, FromButton)
        {
            this.SelectionType = SelectionType.CommandInstant;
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
                // Activates with the local player team's GUID rather than an actor's.
                this.FromButton.ActivateCommandAbility(base.Combat.LocalPlayerTeam.GUID);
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
