using System.Collections.Generic;

namespace BattleTech.UI
{
	/// <summary>
	/// Sensor-shadow move: the unit walks a path that keeps it in another unit's shadow. No melee
	/// targets are offered.
	/// </summary>
	public class SelectionStateShadowMove : SelectionStateMove
	{
		public SelectionStateShadowMove(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
		{
			SelectionType = SelectionType.ShadowMove;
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
			this.SelectedActor.Pathing.SetShadowing();
		}
	}
}
