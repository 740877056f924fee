/*
 * Aims a pilot ability at a friendly unit of the selected actor. A candidate qualifies when it is
 * alive, has a team and is not an enemy of the selected actor. Confirming activates the ability
 * from that actor onto the target.
 */
namespace BattleTech.UI
{
	/// <summary>
	/// A pilot ability aimed at one friendly unit (the user included): a click picks it, the fire button confirms.
	/// </summary>
	public class SelectionStateMWTargetSingleAlly : SelectionStateTargetSingleCombatantBase
	{
		public SelectionStateMWTargetSingleAlly(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton) : base(Combat, HUD, FromButton)
		{
			this.SelectionType = SelectionType.TargetSingleAlly;
			base.PriorityLevel = SelectionPriorityLevel.Ability;
			this.abilitySelectionText = FromButton != null && FromButton.Ability != null ? FromButton.Ability.Def.Description.Name : "";
		}

		protected override bool CanTargetCombatant(ICombatant potentialTarget)
		{
			// Friendliness means "not an enemy" of the selected actor, so the actor itself
			// qualifies. With no selected actor, nothing qualifies.
			return potentialTarget != null && !potentialTarget.IsDead && this.SelectedActor != null && potentialTarget.team != null && !this.SelectedActor.IsEnemy(potentialTarget);
		}

		public override bool ProcessPressedButton(string button)
		{
			if (button == "BTN_FireConfirm" && this.Target != null)
			{
				this.HideFireButton(false);
				// Passes the GUIDs of the user and the target, unlike commander abilities, which
				// pass the team GUID and the target object.
				this.FromButton.ActivateAbility(this.SelectedActor.GUID, this.Target.GUID);
				this.isCommandComplete = true;
				this.OnInactivate();
				return true;
			}
			// Other buttons, or a confirm without a target, go to the base state.
			return base.ProcessPressedButton(button);
		}
	}
}
