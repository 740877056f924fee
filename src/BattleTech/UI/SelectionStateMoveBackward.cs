using System.Collections.Generic;

namespace BattleTech.UI
{
	/// <summary>
	/// Reverse walk: the path is planned backward and no melee targets are offered.
	/// </summary>
	public class SelectionStateMoveBackward : SelectionStateMove
	{
		public SelectionStateMoveBackward(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
		{
			SelectionType = SelectionType.Backward;
			this.PriorityLevel = SelectionPriorityLevel.Move;
		}

		protected override List<ICombatant> GetAllMeleeTargets()
		{
			return new List<ICombatant>();
		}

		public override bool ProcessTargetNext()
		{
			return false;
		}

		public override void OnAddToStack()
		{
			base.OnAddToStack();
			// After the base call, which sets walking.
			this.SelectedActor.Pathing.SetBackward();
		}
	}
}
