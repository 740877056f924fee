/*
 * Runs the walk-move selection state for one actor: the mouse chooses a path destination, an enemy
 * can be chosen as a melee target, and the result is published as a movement or melee invocation.
 * Each mouse update goes through ProcessMousePos into UpdateMousePosUI, which updates the actor's
 * Pathing. When the path end changes or the position is locked, it rebuilds the firing preview,
 * melee targets and range indicators. A first left click locks the destination and a second issues
 * move orders. With a target chosen, clicks pick the melee position instead and the charge button
 * publishes the melee invocation. RefreshPossibleTargets clears hasFinishedPathing so that targets
 * are rebuilt on a later update.
 */
using BattleTech;
using BattleTech.UI;
using ZENVORIA;
using Localize;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleTech.UI
{
	public class SelectionStateMove : SelectionStateMoveBase
	{
		/// <summary>
		/// Becomes true once targets and indicators have been rebuilt for the current pathing.
		/// RecalcPossibleTargets skips its work while it is true, and RefreshPossibleTargets sets
		/// it back to false.
		/// </summary>
		private bool hasFinishedPathing = false;

		/// <summary>
		/// Preview position and rotation are taken from the pathing result, so the firing preview
		/// and indicators show the actor standing at the end of the current path.
		/// </summary>
		public override UnityEngine.Vector3 PreviewPos => this.SelectedActor.Pathing.ResultDestination;

		public override UnityEngine.Quaternion PreviewRot => UnityEngine.Quaternion.LookRotation(this.SelectedActor.Pathing.ResultAngleAsVector);

		protected override bool ShouldShowWeaponsUI => this.hasFinishedPathing || true;

		protected override CombatHUDFireButton.FireMode FireButtonMode => CombatHUDFireButton.FireMode.Engage;

		protected override string FireButtonString
		{
			get
			{
				// Before a melee position is chosen, the button text is a prompt. Afterwards it
				// describes the attack.
				if (!this.HasDestination)
				{
					return Strings.T("Select a Melee attack position.");
				}
				return Strings.T("Melee attack using Piloting skill to hit. Ignores EVASIVE. Hit removes GUARDED, deals damage and stability damage.");
			}
		}

		public SelectionStateMove(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
		{
			// SelectionStateSprint replaces both of these values after this constructor runs.
			SelectionType = SelectionType.Move;
			this.PriorityLevel = SelectionPriorityLevel.Move;
		}

		public override void RefreshFacingEnemy(ICombatant combatant)
		{
			// The facing target is handed to the actor's pathing rather than kept in this state.
			this.SelectedActor.Pathing.CurrentFacingTarget = combatant;
		}

		public override int ProjectedHeatForState
		{
			get
			{
				Mech selectedActor = this.SelectedActor as Mech;
				if (selectedActor != null)
				{
					// With a target, heat is walk heat plus each enabled, firing, melee-capable
					// weapon's heat, truncated per weapon. For example, WalkHeat 10 with weapons
					// at 5.7 and 3 gives 10 + 5 + 3 = 18.
					if (this.TargetedCombatant != null)
					{
						int heat = selectedActor.WalkHeat;
						for (int i = 0; i < selectedActor.Weapons.Count; i++)
						{
							if (selectedActor.Weapons[i].IsEnabled && selectedActor.Weapons[i].WillFire && selectedActor.Weapons[i].WeaponCategoryValue.CanUseInMelee)
							{
								heat += (int)selectedActor.Weapons[i].HeatGenerated;
							}
						}
						return heat;
					}
					// Without a target, walk heat counts only when a non-empty path exists.
					// Otherwise, and for actors that are not Mechs, the result is 0.
					if (this.SelectedActor.Pathing.CurrentPath != null && this.SelectedActor.Pathing.CurrentPath.Count > 0)
					{
						return selectedActor.WalkHeat;
					}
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
				// Waypoints are rebuilt from the current path, including the melee target and move
				// type. If GetDistFromWaypointList reports under 1, the mech counts as staying put
				// and RemainingStationary is used; otherwise Moving is used.
				List<WayPoint> wayPoints = ActorMovementSequence.ExtractWaypointsFromPath(selectedMech, selectedMech.Pathing.CurrentPath, selectedMech.Pathing.ResultDestination, selectedMech.Pathing.CurrentMeleeTarget, selectedMech.Pathing.MoveType);
				if (WayPoint.GetDistFromWaypointList(selectedMech.CurrentPosition, wayPoints) < 1f)
				{
					return selectedMech.GetMinStability(StabilityChangeSource.RemainingStationary, base.CurrentStability);
				}
				return selectedMech.GetMinStability(StabilityChangeSource.Moving, base.CurrentStability);
			}
		}

		public override void OnAddToStack()
		{
			base.OnAddToStack();
			this.HUD.InWorldMgr.ShowMeleeTargets(this.AllPossibleTargets, this.PotentialMeleeTarget);
			this.HUD.WeaponPanel.RefreshDisplayedWeapons(false, true);
			this.HUD.WeaponPanel.RefreshDisplayedEquipment();
			// Pathing is reset to walking, unlocked and pointed at the ground under the cursor
			// only when no selected ability consumes movement. Otherwise the pathing is left as it
			// is.
			if (!this.HUD.SelectionHandler.AnyAbilityConsumingResource(AbilityDef.ResourceConsumed.ConsumesMovement))
			{
				this.SelectedActor.Pathing.SetWalking();
				this.SelectedActor.Pathing.UnlockPosition();
				this.SelectedActor.Pathing.Update(CameraControl.Instance.ScreenToGroundPosition, false);
			}
			CombatMovementReticle.Instance.RefreshActor(this.SelectedActor);
			// Forces the next mouse update to do a full refresh even if the cursor has not moved.
			this.ShouldUpdateAllMousePosUI = true;
		}

		public override void RefreshPossibleTargets()
		{
			this.FiringPreview.ClearAllInfo();
			this.hasFinishedPathing = false;
			this.AllPossibleTargets.Clear();
		}

		/// <summary>
		/// Does its work at most once per reset. While the path grids are incomplete it only clears
		/// HasDestination, so a locked destination cannot survive that state, and it retries on
		/// each later update. Targets are collected only in interleaved turns and sorted nearest
		/// first. For example, enemies at 30 and 12 units are ordered 12 then 30, which is the
		/// order target cycling follows.
		/// </summary>
		private void RecalcPossibleTargets()
		{
			if (!this.hasFinishedPathing)
			{
				if (this.SelectedActor.Pathing.ArePathGridsComplete)
				{
					this.FiringPreview.Recalc(this.SelectedActor, this.PreviewPos, this.PreviewRot, true, false);
					if (this.Combat.TurnDirector.IsInterleaved)
					{
						this.AllPossibleTargets = GetAllMeleeTargets();
						this.AllPossibleTargets.Sort(delegate(ICombatant x, ICombatant y)
						{
							float distanceX = Vector3.Distance(x.CurrentPosition, this.SelectedActor.CurrentPosition);
							return distanceX.CompareTo(Vector3.Distance(y.CurrentPosition, this.SelectedActor.CurrentPosition));
						});
						this.HUD.InWorldMgr.ShowMeleeTargets(this.AllPossibleTargets, this.PotentialMeleeTarget);
					}
					VisRangeIndicator.Instance.Refresh(this.SelectedActor);
					WeaponRangeIndicators.Instance.RefreshFiringArcs(this.SelectedActor);
					this.hasFinishedPathing = true;
				}
				else if (this.HasDestination)
				{
					this.HasDestination = false;
				}
			}
		}

		protected override void SetPotentialTarget(ICombatant target)
		{
			// Combatants that are not actors are ignored. An actor becomes the pathing's melee
			// target, and the path is updated toward its position.
			AbstractActor abstractActor = target as AbstractActor;
			if (abstractActor != null)
			{
				this.PotentialMeleeTarget = abstractActor;
				this.SelectedActor.Pathing.SetMeleeTarget(abstractActor);
				this.SelectedActor.Pathing.Update(abstractActor.CurrentPosition, true);
				this.HUD.InWorldMgr.ShowMeleeTargets(this.AllPossibleTargets, this.PotentialMeleeTarget);
			}
		}

		protected override void ClearPotentialTarget()
		{
			this.PotentialMeleeTarget = null;
			this.SelectedActor.Pathing.ClearMeleeTarget();
			this.HUD.InWorldMgr.ShowMeleeTargets(this.AllPossibleTargets, this.PotentialMeleeTarget);
			WeaponRangeIndicators.Instance.RefreshFiringArcs(this.SelectedActor);
			VisRangeIndicator.Instance.Refresh(this.SelectedActor);
		}

		/// <summary>
		/// Unlocks the path. If the target has more than one melee position, the Engage button is
		/// shown again; because HasDestination is now false, its text is the position prompt.
		/// </summary>
		protected override void ClearDestination()
		{
			this.HasDestination = false;
			this.SelectedActor.Pathing.UnlockPosition();
			if (this.HasTarget && this.GetNumMeleeDests(this.TargetedCombatant) > 1)
			{
				this.ShowFireButton(CombatHUDFireButton.FireMode.Engage, this.FireButtonString);
			}
		}

		protected virtual List<ICombatant> GetAllMeleeTargets()
		{
			// An actor that has already fired this round gets an empty list. Otherwise every enemy
			// that CanEngageTarget accepts is returned as an ICombatant list.
			if (this.SelectedActor.HasFiredThisRound)
			{
				return new List<ICombatant>();
			}
			return (from x in this.Combat.AllEnemies.FindAll((AbstractActor x) => this.SelectedActor.CanEngageTarget(x)).ConvertAll((AbstractActor x) => x)
					select x).ToList<ICombatant>();
		}

		protected override void SetMeleeDest(UnityEngine.Vector3 worldPos)
		{
			this.SelectedActor.Pathing.SelectMeleeDest(worldPos);
			this.SelectedActor.Pathing.Update(worldPos, true);
			this.HUD.PlayAudioEvent(AudioEventList_ui.ui_mech_move_path_confirm);
			// HasDestination is set before the fire button is shown, so the button shows the
			// attack description rather than the prompt.
			this.HasDestination = true;
			this.ShowFireButton(CombatHUDFireButton.FireMode.Engage, this.FireButtonString);
		}

		protected override int GetNumMeleeDests(ICombatant target)
		{
			// A target that is not an AbstractActor is passed to pathing as null.
			return this.SelectedActor.Pathing.GetMeleeDestsForTarget(target as AbstractActor).Count;
		}

		public override bool ProcessLeftClick(UnityEngine.Vector3 worldPos)
		{
			// Clicks are ignored once orders exist or while the path grids are incomplete.
			if (this.Orders != null || !this.SelectedActor.Pathing.ArePathGridsComplete)
			{
				return false;
			}
			if (this.HasTarget)
			{
				this.SetMeleeDest(worldPos);
				this.ShouldUpdateAllMousePosUI = true;
				return true;
			}
			// The first click locks the path end if the actor may move there. It returns true even
			// when the move is not allowed, so the click is consumed either way. A click made
			// after the destination is locked creates walk orders.
			if (!this.HasDestination)
			{
				if (this.SelectedActor.IsAllowedToMoveToPosition(this.SelectedActor.Pathing.ResultDestination, this.PotentialMeleeTarget))
				{
					this.SelectedActor.Pathing.LockPosition();
					this.HUD.PlayAudioEvent(AudioEventList_ui.ui_mech_move_path_confirm);
					this.HasDestination = true;
					this.ShouldUpdateAllMousePosUI = true;
				}
				return true;
			}
			return this.CreateMoveOrders(false);
		}

		public override void OnInactivate()
		{
			base.OnInactivate();
		}

		public override void OnResume()
		{
			base.OnResume();
		}

		/// <summary>
		/// This override does not call the base one. A full update is forced when the flag is set
		/// or when the cursor has just left HUD UI. The flag is one-shot and is cleared after use.
		/// </summary>
		public override void ProcessMousePos(UnityEngine.Vector3 worldPos)
		{
			this.UpdateMousePosUI(worldPos, this.ShouldUpdateAllMousePosUI || (this.WasHoveringOverUI && !this.HUD.SelectionHandler.clickingOnHUDUI));
			this.ShouldUpdateAllMousePosUI = false;
			this.WasHoveringOverUI = this.HUD.SelectionHandler.clickingOnHUDUI;
		}

		/// <summary>
		/// An unchanged cursor without a forced update only stops the reticle rotation sound. With
		/// a target but no melee position yet, the melee destination follows the cursor.
		/// </summary>
		private void UpdateMousePosUI(UnityEngine.Vector3 worldPos, bool updateEverything = true)
		{
			if (worldPos == this.LastMousePos && !updateEverything)
			{
				CombatMovementReticle.Instance.StopRotateAudio();
				return;
			}
			this.LastMousePos = worldPos;
			if (this.Orders == null)
			{
				if (this.HasTarget && !this.HasDestination)
				{
					this.SelectedActor.Pathing.SelectMeleeDest(worldPos);
				}
				this.SelectedActor.Pathing.Update(worldPos, true);
			}
			// The update counts as changed when the path end moved or everything is forced. A
			// locked position still triggers the recalculation on every update.
			bool destinationChanged = this.SelectedActor.Pathing.ResultDestination != this.LastPathDest || updateEverything;
			this.LastPathDest = this.SelectedActor.Pathing.ResultDestination;
			if (destinationChanged || this.IsPositionLocked)
			{
				this.RecalcPossibleTargets();
				this.FiringPreview.Recalc(this.SelectedActor, this.PreviewPos, this.PreviewRot, true, false);
				this.ModifyRangeIndicators(true);
			}
			if (destinationChanged)
			{
				this.HUD.WeaponPanel.RefreshInfoForPosition(false);
			}
			// Once orders exist, the reticle is left alone and all range indicators are hidden.
			if (this.Orders == null)
			{
				CombatMovementReticle.Instance.UpdateReticle(this.SelectedActor, worldPos, false, this.PotentialMeleeTarget != null, this.HasTarget, destinationChanged);
				return;
			}
			this.HideRangeIndicators();
		}

		public override void BackOut()
		{
			base.BackOut();
			// After the base class undoes a step, the next mouse update is forced to redraw
			// everything.
			this.ShouldUpdateAllMousePosUI = true;
		}

		public override bool ProcessPressedButton(string button)
		{
			if (this.Orders != null)
			{
				return false;
			}
			if (button == "BTN_Charge")
			{
				return this.CreateMeleeOrders();
			}
			return base.ProcessPressedButton(button);
		}

		/// <summary>
		/// Returns false for actors that are not Mechs. Weapons come from the Charge filter, and
		/// the destination is the current path end. OnInactivate then clears the target and
		/// destination; unlike CreateMoveOrders, no next actor is auto-selected.
		/// </summary>
		public bool CreateMeleeOrders()
		{
			MessageCenterMessage o = null;
			Mech mech = this.SelectedActor as Mech;
			if (mech == null)
			{
				return false;
			}
			List<Weapon> list = WeaponFilters.Charge.Filter(mech, false, false, true);
			UnityEngine.Vector3 resultDestination = this.SelectedActor.Pathing.ResultDestination;
			o = new MechMeleeInvocation(mech, this.TargetedCombatant, list, resultDestination);
			base.PublishInvocation(this.Combat.MessageCenter, o);
			this.OnInactivate();
			this.HUD.PlayAudioEvent(AudioEventList_ui.ui_mech_move);
			return true;
		}
	}
}
