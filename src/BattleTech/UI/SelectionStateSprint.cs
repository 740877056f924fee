/*
 * Sprint variant of the move state. It reuses the walk flow but switches pathing to sprinting,
 * offers no melee targets, uses sprint heat, and consumes firing unless the actor can shoot after
 * sprinting.
 */
using BattleTech;
using BattleTech.UI;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
	public class SelectionStateSprint : SelectionStateMove
	{
		public override bool ConsumesFiring
		{
			get
			{
				return !this.SelectedActor.CanShootAfterSprinting;
			}
		}

		public override int ProjectedHeatForState
		{
			get
			{
				Mech selectedActor = this.SelectedActor as Mech;
				if (selectedActor != null)
				{
					return selectedActor.SprintHeat;
				}
				return 0;
			}
		}

		public override float ProjectedStabilityForState
		{
			get
			{
				Mech selectedMech = this.SelectedMech;
				if (selectedMech == null)
				{
					return 0f;
				}
				List<WayPoint> wayPoints = ActorMovementSequence.ExtractWaypointsFromPath(selectedMech, selectedMech.Pathing.CurrentPath, selectedMech.Pathing.ResultDestination, selectedMech.Pathing.CurrentMeleeTarget, selectedMech.Pathing.MoveType);
				if (WayPoint.GetDistFromWaypointList(selectedMech.CurrentPosition, wayPoints) < 1f)
				{
					return selectedMech.GetMinStability(StabilityChangeSource.RemainingStationary, base.CurrentStability);
				}
				// While sprinting, a moving mech keeps its current stability unchanged.
				return base.CurrentStability;
			}
		}

		public SelectionStateSprint(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
		{
			SelectionType = SelectionType.Sprint;
			// Priority is BasicCommand in interleaved turns and Move otherwise.
			if (Combat.TurnDirector.IsInterleaved)
			{
				this.PriorityLevel = SelectionPriorityLevel.BasicCommand;
				return;
			}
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

		public override void RefreshPossibleTargets()
		{
			// Only clears the preview. The target list and the parent's pathing flag are left as
			// they are.
			this.FiringPreview.ClearAllInfo();
		}

		public override bool CanActorUseThisState(AbstractActor actor)
		{
			return actor != null && actor.CanSprint && base.CanActorUseThisState(actor);
		}

		public override void OnAddToStack()
		{
			base.OnAddToStack();
			// Runs after the base call, so sprinting replaces any walking mode set there.
			// Abilities timed to firing are then cancelled.
			this.SelectedActor.Pathing.SetSprinting();
			this.HUD.MechWarriorTray.CancelAbilities(AbilityDef.ActivationTiming.ConsumedByFiring);
		}
	}
}
