/*
 * Aims a commander ability at a hostile unit. Candidates are judged through the hostility matrix,
 * relative to the local player's team rather than a selected actor, and confirming fires the
 * ability for that team.
 */
namespace BattleTech.UI
{
	/// <summary>
	/// A commander ability aimed at one unit hostile to the local player's team: a click picks it, the fire button confirms.
	/// </summary>
	public class SelectionStateCommandTargetSingleEnemy : SelectionStateTargetSingleCombatantBase
	{
		public SelectionStateCommandTargetSingleEnemy(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton) : base(Combat, HUD, FromButton)
		{
			this.SelectionType = SelectionType.CommandTargetSingleEnemy;
			base.PriorityLevel = SelectionPriorityLevel.CommanderAbility;
			// Without a button or ability, the selection label is empty.
			this.abilitySelectionText = FromButton != null && FromButton.Ability != null ? FromButton.Ability.Def.Description.Name : "";
		}

		protected override bool CanTargetCombatant(ICombatant potentialTarget)
		{
			// A living unit qualifies only when its team is an enemy of the local player's team. A
			// unit with no team never qualifies.
			return potentialTarget != null && !potentialTarget.IsDead && potentialTarget.team != null && this.Combat.HostilityMatrix.IsEnemy(this.Combat.LocalPlayerTeam, potentialTarget.team);
		}

		public override bool ProcessPressedButton(string button)
		{
			if (button == "BTN_FireConfirm" && this.Target != null)
			{
				this.HideFireButton(false);
				// Passes the team GUID and the target object itself. Afterwards the command is
				// marked complete and the state deactivates.
				this.FromButton.ActivateCommandAbility(this.Combat.LocalPlayerTeam.GUID, this.Target);
				this.isCommandComplete = true;
				this.OnInactivate();
				return true;
			}
			// Other buttons, or a confirm before a target is chosen, go to the base state.
			return base.ProcessPressedButton(button);
		}
	}
}
