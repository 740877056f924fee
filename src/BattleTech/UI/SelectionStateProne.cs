using UnityEngine;

namespace BattleTech.UI
{
	/// <summary>
	/// A knocked-down mech can only stand up (the restart button reads STAND UP) or be done. Once
	/// the stand sequence completes, the selection handler gives the unit its move state.
	/// </summary>
	public class SelectionStateProne : SelectionStateNoActionAvailable
	{
		public SelectionStateProne(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
		{
			base.PriorityLevel = SelectionPriorityLevel.NoActionAvailable;
		}

		/// <summary>Like shut down: no arcs, lines or vision range while lying down.</summary>
		public override void OnAddToStack()
		{
			this.HideFireButton(true);
			WeaponRangeIndicators.Instance.HideFiringArcs();
			WeaponRangeIndicators.Instance.HideTargetingLines(this.Combat);
			VisRangeIndicator.Instance.Hide();
		}

		public override void OnResume()
		{
			base.OnResume();
			if (!this.HUD.MechWarriorTray.RestartButtonHolder.activeSelf)
			{
				this.HUD.MechWarriorTray.RestartButtonHolder.SetActive(true);
			}
		}

		public override void ProcessMousePos(Vector3 worldPos)
		{
		}

		public override bool ProcessPressedButton(string button)
		{
			if (button == "BTN_Restart" && this.Orders == null)
			{
				Mech mech = this.SelectedActor as Mech;
				if (mech != null)
				{
					this.PublishInvocation(this.Combat.MessageCenter, new MechStandInvocation(mech));
					return true;
				}
			}
			return base.ProcessPressedButton(button);
		}
	}
}
