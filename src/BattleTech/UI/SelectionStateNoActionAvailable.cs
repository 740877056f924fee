using UnityEngine;

namespace BattleTech.UI
{
	/// <summary>
	/// The state of a unit that can't act this phase: it stays selected so its information shows,
	/// but it moves nowhere, targets nothing and only answers the Done With Mech button.
	/// </summary>
	public class SelectionStateNoActionAvailable : SelectionState
	{
		public SelectionStateNoActionAvailable(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
		{
			this.SelectionType = SelectionType.NoActionAvailable;
			base.PriorityLevel = SelectionPriorityLevel.NoActionAvailable;
		}

		/// <summary>The unit stays where it is.</summary>
		public override Vector3 PreviewPos
		{
			get
			{
				return this.SelectedActor.CurrentPosition;
			}
		}

		public override Quaternion PreviewRot
		{
			get
			{
				return this.SelectedActor.CurrentRotation;
			}
		}

		public override bool CanBackOut
		{
			get
			{
				return false;
			}
		}

		public override int ProjectedHeatForState
		{
			get
			{
				return 0;
			}
		}

		public override float ProjectedStabilityForState
		{
			get
			{
				return base.CurrentStability;
			}
		}

		public override bool ConsumesMovement
		{
			get
			{
				return false;
			}
		}

		public override bool ConsumesFiring
		{
			get
			{
				return false;
			}
		}

		protected override bool ShouldShowWeaponsUI
		{
			get
			{
				return false;
			}
		}

		public override bool CanActorUseThisState(AbstractActor actor)
		{
			return actor != null;
		}

		public override void BackOut()
		{
		}

		public override void RefreshPossibleTargets()
		{
			this.FiringPreview.ClearAllInfo();
		}

		public override bool ProcessSelectNext()
		{
			return this.HUD.SelectionHandler.SelectNextAvailableActor(true);
		}

		public override bool ProcessSelectPrevious()
		{
			return this.HUD.SelectionHandler.SelectPreviousAvailableActor(true);
		}

		public override bool ProcessTargetNext()
		{
			return false;
		}

		public override bool ProcessTargetPrevious()
		{
			return false;
		}

		public override bool ProcessFaceTarget()
		{
			return false;
		}

		/// <summary>A click on another unit of the same team selects it.</summary>
		public override bool ProcessClickedCombatant(ICombatant combatant)
		{
			AbstractActor actor = combatant as AbstractActor;
			if (actor != null && actor != this.SelectedActor && actor.team == this.SelectedActor.team)
			{
				return this.HUD.SelectionHandler.TrySelectActor(actor, true);
			}
			return false;
		}

		public override bool ProcessLeftClick(Vector3 worldPos)
		{
			return false;
		}
	}
}
