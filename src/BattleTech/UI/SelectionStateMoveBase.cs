/*
 * Holds the selection logic shared by the movement modes: the destination-locked flag, cycling
 * through targets and facing enemies, clicks and hovers on combatants, backing out, creating
 * movement or jump orders, and drawing range indicators. Subclasses supply the melee-specific
 * steps through abstract members, which SetTarget, ClearTarget, OnInactivate and BackOut call. A
 * state goes from a free cursor, to a hovered potential target, to a chosen target or locked
 * destination, and finally to published orders. Once Orders is set, most input handlers return
 * false or do nothing. The protected mouse fields let subclasses skip work when nothing has
 * changed.
 */
using System;
using System.Linq;
using BattleTech.Save;
using Localize;
using UnityEngine;

namespace BattleTech.UI
{
	public abstract class SelectionStateMoveBase : SelectionState
	{
		/// <summary>
		/// The cursor position and path end from the previous update, compared on each update to
		/// detect change.
		/// </summary>
		protected UnityEngine.Vector3 LastMousePos;

		protected UnityEngine.Vector3 LastPathDest;

		/// <summary>
		/// A one-shot request that the next mouse update redraw everything.
		/// </summary>
		protected bool ShouldUpdateAllMousePosUI;

		/// <summary>
		/// Whether the cursor was over HUD UI on the previous update.
		/// </summary>
		protected bool WasHoveringOverUI;

		private bool hasDestination = false;

		protected abstract string FireButtonString { get; }

		public bool HasDestination
		{
			get
			{
				return this.hasDestination;
			}
			// Only setting the value to true notifies the selection handler of changed state data.
			// Clearing it sends nothing.
			protected set
			{
				this.hasDestination = value;
				if (value)
				{
					this.HUD.SelectionHandler.NotifyChange(CombatSelectionHandler.SelectionChange.StateData);
				}
			}
		}

		public override Vector3 MouseFallBackPosWorld
		{
			get
			{
				if (this.hasDestination)
				{
					return this.PreviewPos;
				}
				return base.MouseFallBackPosWorld;
			}
		}

		public override bool IsPositionLocked
		{
			get
			{
				// The position is locked exactly when a destination has been chosen.
				return this.HasDestination;
			}
		}

		public override bool CanBackOut
		{
			get
			{
				// Backing out is possible only before orders exist and only when there is a
				// destination, target or facing enemy to undo.
				return this.Orders == null && (this.HasDestination || this.HasTarget || this.FacingEnemy != null);
			}
		}

		public override bool ConsumesMovement
		{
			get
			{
				return true;
			}
		}

		public override bool ConsumesFiring
		{
			get
			{
				// Firing is consumed only when a target is chosen. SelectionStateSprint replaces
				// this rule.
				return this.HasTarget;
			}
		}

		protected override bool showHeatWarnings
		{
			get
			{
				return true;
			}
		}

		protected override bool ShouldShowFiringArcs
		{
			get
			{
				return this.HasDestination || InputManagerExtended.Combat_ToggleFiringArcs(BTInput.Instance).IsPressed;
			}
		}

		public override bool CanActorUseThisState(AbstractActor actor)
		{
			// A null actor is accepted. Prone or non-operational actors are rejected.
			if (actor != null && (actor.IsProne || !actor.IsOperational))
			{
				return false;
			}
			return true;
		}

		public SelectionStateMoveBase(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor)
		{
		}

		public override void OnInactivate()
		{
			base.OnInactivate();
			CombatMovementReticle.Instance.HideReticle();
			this.HideFireButton(true);
			this.HUD.InWorldMgr.HideMeleeTargets();
			this.ClearTarget();
			this.ClearDestination();
		}

		public override bool ProcessSelectNext()
		{
			// Input is blocked only when orders exist during interleaved turns. With no target
			// this cycles actors; with a target it cycles targets.
			if (this.Orders != null && this.Combat.TurnDirector.IsInterleaved)
			{
				return false;
			}
			if (this.TargetedCombatant == null)
			{
				return this.HUD.SelectionHandler.SelectNextAvailableActor(true);
			}
			return this.ProcessTargetNext();
		}

		public override bool ProcessSelectPrevious()
		{
			if (this.Orders != null && this.Combat.TurnDirector.IsInterleaved)
			{
				return false;
			}
			if (this.TargetedCombatant == null)
			{
				return this.HUD.SelectionHandler.SelectPreviousAvailableActor(true);
			}
			return this.ProcessTargetPrevious();
		}

		/// <summary>
		/// Wraps to the start of the list. A missing or unlisted target gives an index of -1, so
		/// the first entry is chosen. With 3 targets and index 2 selected, index 0 comes next.
		/// Returns true only if the target actually changed, so a single target that is already
		/// selected gives false.
		/// </summary>
		public override bool ProcessTargetNext()
		{
			if (this.Orders != null || this.AllPossibleTargets.Count == 0)
			{
				return false;
			}
			ICombatant combatant = this.TargetedCombatant;
			int currentIndex = -1;
			if (combatant != null)
			{
				currentIndex = this.AllPossibleTargets.IndexOf(combatant);
			}
			int nextIndex = currentIndex + 1;
			if (nextIndex >= this.AllPossibleTargets.Count)
			{
				nextIndex = 0;
			}
			ICombatant target = this.AllPossibleTargets[nextIndex];
			this.SetTarget(target);
			return !(combatant == this.TargetedCombatant);
		}

		/// <summary>
		/// With 3 targets and none selected, -1 - 1 is negative and index 2 is chosen. From index 0
		/// it also wraps to the last entry.
		/// </summary>
		public override bool ProcessTargetPrevious()
		{
			if (this.Orders != null || this.AllPossibleTargets.Count == 0)
			{
				return false;
			}
			ICombatant combatant = this.TargetedCombatant;
			int currentIndex = -1;
			if (combatant != null)
			{
				currentIndex = this.AllPossibleTargets.IndexOf(combatant);
			}
			int previousIndex = currentIndex - 1;
			if (previousIndex < 0)
			{
				previousIndex = this.AllPossibleTargets.Count - 1;
			}
			ICombatant target = this.AllPossibleTargets[previousIndex];
			this.SetTarget(target);
			return !(combatant == this.TargetedCombatant);
		}

		/// <summary>
		/// Always returns true. With no detected enemies nothing changes. A facing enemy that is
		/// not an actor restarts the cycle at index 0.
		/// </summary>
		public override bool ProcessFaceTarget()
		{
			if (this.AllDetectedEnemies.Count == 0)
			{
				return true;
			}
			int enemyIndex = -1;
			if (this.FacingEnemy != null && this.FacingEnemy is AbstractActor)
			{
				enemyIndex = this.AllDetectedEnemies.IndexOf(this.FacingEnemy as AbstractActor);
			}
			enemyIndex++;
			if (enemyIndex >= this.AllDetectedEnemies.Count)
			{
				enemyIndex = 0;
			}
			this.FacingEnemy = this.AllDetectedEnemies[enemyIndex];
			return true;
		}

		/// <summary>
		/// The potential target is set before the selection handler is asked, so the path already
		/// leads toward the target. If the handler accepts, the melee destination starts at the
		/// actor's own position and the fire button is shown. If it refuses, the potential target
		/// is cleared again.
		/// </summary>
		protected void SetTarget(ICombatant target)
		{
			if (target != this.TargetedCombatant)
			{
				this.SetPotentialTarget(target);
				if (this.HUD.SelectionHandler.TrySelectTarget(target))
				{
					this.TargetedCombatant = target;
					this.SetMeleeDest(this.SelectedActor.CurrentPosition);
					this.ShowFireButton(this.FireButtonMode, this.FireButtonString);
					if (BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.autoCenterOnSelection)
					{
						CameraControl.Instance.ForceMovingToGroundPos(target.CurrentPosition, 0.95f);
						return;
					}
				}
				else
				{
					this.ClearPotentialTarget();
				}
			}
		}

		protected void ClearTarget()
		{
			if (this.HasTarget)
			{
				// The GUID is read before the field is nulled so that the cleared message can name
				// the target. The potential target is cleared even when there was no target.
				string targetedCombatantGuid = this.TargetedCombatant.GUID;
				this.TargetedCombatant = null;
				this.HideFireButton(true);
				this.Combat.MessageCenter.PublishMessage(new TargetClearedMessage(targetedCombatantGuid));
			}
			this.ClearPotentialTarget();
		}

		/// <summary>
		/// Each call undoes one step. A facing enemy is cleared first, then the target together
		/// with the destination. Anything else is logged as an error.
		/// </summary>
		public override void BackOut()
		{
			if (this.Orders != null)
			{
				return;
			}
			if (this.FacingEnemy != null)
			{
				this.HUD.SelectionHandler.ClearInfoTarget();
				return;
			}
			if (this.HasDestination)
			{
				this.ClearTarget();
				this.ClearDestination();
				return;
			}
			Debug.LogError(string.Format("Tried an invalid backout within {0}", this.SelectionType));
		}

		public override bool ProcessClickedCombatant(ICombatant combatant)
		{
			if (this.Orders != null && this.Combat.TurnDirector.IsInterleaved)
			{
				return false;
			}
			AbstractActor abstractActor = combatant as AbstractActor;
			if (abstractActor != null)
			{
				// A friendly actor that is dead, is the selected actor, or is clicked while a
				// destination is locked counts as a ground click. Other friendly actors get
				// selected, and after orders exist they are selected directly.
				if (abstractActor.team == this.SelectedActor.team)
				{
					if (this.Orders != null)
					{
						return this.HUD.SelectionHandler.TrySelectActor(abstractActor, true);
					}
					if (this.HasDestination || abstractActor.IsDead || abstractActor == this.SelectedActor)
					{
						return this.ProcessLeftClick(CameraControl.Instance.ScreenToGroundPosition);
					}
					return this.HUD.SelectionHandler.TrySelectActor(abstractActor, true);
				}
				else
				{
					// Enemy clicks count as ground clicks when a destination is set, the enemy is
					// dead, the actor has fired, or the state is neither Move nor Jump, which
					// includes Sprint.
					if (this.HasDestination || combatant.IsDead || this.SelectedActor.HasFiredThisRound || (this.SelectionType != SelectionType.Move && this.SelectionType != SelectionType.Jump))
					{
						return this.ProcessLeftClick(CameraControl.Instance.ScreenToGroundPosition);
					}
					if (this.AllPossibleTargets.Contains(abstractActor))
					{
						this.SetTarget(abstractActor);
						this.ShouldUpdateAllMousePosUI = true;
					}
					else
					{
						// An enemy outside the melee list is checked from the actor's current
						// position. In interleaved turns, a valid immediate target opens a fire
						// state.
						this.FiringPreview.Recalc(this.SelectedActor, this.SelectedActor.CurrentPosition, this.SelectedActor.CurrentRotation, false, false);
						if (this.Combat.TurnDirector.IsInterleaved && this.FiringPreview.IsValidImmediateTarget(abstractActor))
						{
							this.HUD.SelectionHandler.AddFireState(this.SelectedActor, abstractActor, CombatHUDAttackModeSelector.SelectedButton.Center);
							return true;
						}
						return false;
					}
				}
			}
			else
			{
				return this.ProcessLeftClick(CameraControl.Instance.ScreenToGroundPosition);
			}
			return false;
		}

		public bool CreateMoveOrders(bool isJump)
		{
			// Returns false for actors that are not Mechs.
			Mech actor = this.SelectedActor as Mech;
			if (actor == null)
			{
				return false;
			}
			MessageCenterMessage message = null;
			// abilityConsumesFiring holds whether movement-timed abilities were confirmed. It is passed on to
			// the invocation.
			bool abilityConsumesFiring = this.HUD.MechWarriorTray.ConfirmAbilities(AbilityDef.ActivationTiming.ConsumedByMovement);
			// While the tutorial suppresses the Done button, abilityConsumesFiring is also forced true when no
			// target is reachable from the preview position.
			if (!abilityConsumesFiring && this.HUD.MechWarriorTray.DoneWithMechButton.IsTutorialSuppressed)
			{
				this.FiringPreview.Recalc(this.SelectedActor, this.PreviewPos, this.PreviewRot, false, false);
				if (this.FiringPreview.AllPossibleTargets.Count < 1)
				{
					abilityConsumesFiring = true;
				}
			}
			if (isJump)
			{
				ICombatant noTarget = null;
				message = new MechJumpInvocation(actor, noTarget, abilityConsumesFiring);
			}
			else
			{
				message = new MechMovementInvocation(actor, abilityConsumesFiring);
			}
			// After publishing, the state is deactivated. Outside interleaved turns the next actor
			// is then auto-selected.
			base.PublishInvocation(this.Combat.MessageCenter, message);
			this.OnInactivate();
			this.HUD.PlayAudioEvent(AudioEventList_ui.ui_mech_move);
			if (!this.Combat.TurnDirector.IsInterleaved)
			{
				this.HUD.SelectionHandler.AutoSelectActor();
			}
			return true;
		}

		public override bool ProcessPressedButton(string button)
		{
			return base.ProcessPressedButton(button);
		}

		public override void ProcessMousePos(UnityEngine.Vector3 worldPos)
		{
			base.ProcessMousePos(worldPos);
			if (this.Orders == null)
			{
				// The weapon panel is refreshed only while no orders exist.
				this.HUD.WeaponPanel.RefreshInfoForPosition(false);
			}
		}

		public override bool ProcessHoveredCombatant(ICombatant target)
		{
			if (target.IsDead)
			{
				return false;
			}
			// A hover is taken as a potential target only before anything is chosen, and only for
			// a live enemy in the melee list.
			if (this.Orders == null && target.team != this.SelectedActor.team && !this.HasTarget && !this.HasDestination && this.AllPossibleTargets.Contains(target))
			{
				this.SetPotentialTarget(target);
				this.ShouldUpdateAllMousePosUI = true;
				return true;
			}
			return false;
		}

		public override void ProcessUnHoveredCombatant(ICombatant target)
		{
			// The potential target is cleared only when its own hover ends and no target has been
			// chosen.
			if (target == this.PotentialMeleeTarget && this.TargetedCombatant == null)
			{
				this.ClearPotentialTarget();
				this.ShouldUpdateAllMousePosUI = true;
			}
		}

		protected void ModifyRangeIndicators(bool setTargetingLines)
		{
			if (this.Orders == null && this.ShouldShowWeaponsUI)
			{
				// While a target or potential target exists, firing arcs and vision range are
				// hidden and only targeting lines are drawn. The last argument reports whether a
				// potential melee target exists.
				if (this.HasTarget || this.PotentialMeleeTarget != null)
				{
					WeaponRangeIndicators.Instance.HideFiringArcs();
					if (this.ShouldShowTargetingLines & setTargetingLines)
					{
						WeaponRangeIndicators.Instance.UpdateTargetingLines(this.SelectedActor, this.PreviewPos, this.PreviewRot, this.IsPositionLocked, this.TargetedCombatant, this.shouldUseMultiTargetLines, this.AllTargetedCombatants, this.PotentialMeleeTarget != null);
					}
					VisRangeIndicator.Instance.Hide();
					return;
				}
				if (this.ShouldShowFiringArcs)
				{
					WeaponRangeIndicators.Instance.UpdateFiringArcs(this.PreviewPos, this.PreviewRot);
					WeaponRangeIndicators.Instance.ShowFiringArcs();
				}
				else
				{
					WeaponRangeIndicators.Instance.HideFiringArcs();
				}
				// Without a target, targeting lines are drawn or hidden only when
				// setTargetingLines asks for it. The vision indicator follows the preview
				// position.
				if (setTargetingLines)
				{
					if (this.ShouldShowTargetingLines)
					{
						WeaponRangeIndicators.Instance.UpdateTargetingLines(this.SelectedActor, this.PreviewPos, this.PreviewRot, this.IsPositionLocked, this.TargetedCombatant, this.shouldUseMultiTargetLines, this.AllTargetedCombatants, false);
					}
					else
					{
						WeaponRangeIndicators.Instance.HideTargetingLines(this.Combat);
					}
				}
				VisRangeIndicator.Instance.UpdateIndicator(this.PreviewPos);
				return;
			}
			this.HideRangeIndicators();
		}

		protected void HideRangeIndicators()
		{
			WeaponRangeIndicators.Instance.HideFiringArcs();
			WeaponRangeIndicators.Instance.HideTargetingLines(this.Combat);
			VisRangeIndicator.Instance.Hide();
			// Hiding the indicators also hides the melee target markers.
			this.HUD.InWorldMgr.HideMeleeTargets();
		}

		/// <summary>
		/// SetTarget calls SetMeleeDest with the actor's current position, and SelectionStateMove
		/// calls it again with each click position.
		/// </summary>
		protected abstract void SetMeleeDest(UnityEngine.Vector3 worldPos);

		protected abstract int GetNumMeleeDests(ICombatant target);

		protected abstract CombatHUDFireButton.FireMode FireButtonMode { get; }

		protected abstract void SetPotentialTarget(ICombatant target);

		protected abstract void ClearPotentialTarget();

		protected abstract void ClearDestination();
	}
}
