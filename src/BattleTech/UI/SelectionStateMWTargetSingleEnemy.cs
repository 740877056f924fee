/*
 * Aims a pilot ability at one enemy of the selected actor. Confirming activates the ability from
 * that actor onto the chosen target by GUID.
 */
namespace BattleTech.UI
{
	/// <summary>
	/// A pilot ability aimed at one enemy unit: a click picks it, the fire button confirms.
	/// </summary>
	public class SelectionStateMWTargetSingleEnemy : SelectionStateTargetSingleCombatantBase
	{
		public SelectionStateMWTargetSingleEnemy(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton) : base(Combat, HUD, FromButton)
		{
			this.SelectionType = SelectionType.TargetSingleEnemy;
			base.PriorityLevel = SelectionPriorityLevel.Ability;
			this.abilitySelectionText = FromButton != null && FromButton.Ability != null ? FromButton.Ability.Def.Description.Name : "";
		}

		protected override bool CanTargetCombatant(ICombatant potentialTarget)
		{
			// Unlike the ally variant, no team is required; the selected actor's IsEnemy decides
			// on its own. With no selected actor, nothing qualifies.
			return potentialTarget != null && !potentialTarget.IsDead && this.SelectedActor != null && this.SelectedActor.IsEnemy(potentialTarget);
		}

		public override bool ProcessPressedButton(string button)
		{
			if (button == "BTN_FireConfirm" && this.Target != null)
			{
				this.HideFireButton(false);
				// Activation uses the selected actor's GUID, so the actor is read again at confirm
				// time.
				this.FromButton.ActivateAbility(this.SelectedActor.GUID, this.Target.GUID);
				this.isCommandComplete = true;
				this.OnInactivate();
				return true;
			}
			// Other buttons, or a confirm before a target is picked, fall back to the base state.
			return base.ProcessPressedButton(button);
		}
	}
}
