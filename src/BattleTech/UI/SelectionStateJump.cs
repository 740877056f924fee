/*
 * Handles jump and death-from-above selection for a mech. Mouse moves drive JumpPathing and the
 * movement reticle through UpdateMousePosUI, and ShouldUpdateAllMousePosUI forces a full refresh
 * on the next mouse update after clicks, back-outs and activation. Without a target, a first left
 * click locks the jump destination and a second creates move orders. With a target, clicks pick
 * the DFA landing spot and the BTN_DFA button publishes a DFA invocation. A small tutorial popup
 * that closes on Escape sits alongside.
 */
using System;
using System.Collections.Generic;
using BattleTech;
using UnityEngine;
using TMPro;

namespace BattleTech.UI {
    public class SelectionStateJump : SelectionStateMoveBase {
		public override Vector3 PreviewPos { get { return SelectedActor.JumpPathing.ResultDestination; } }
		public override Quaternion PreviewRot { get { return Quaternion.LookRotation(SelectedActor.JumpPathing.ResultAngleAsVector); } }

		protected override bool ShouldShowWeaponsUI { get { return true; } }

		protected override CombatHUDFireButton.FireMode FireButtonMode { get { return CombatHUDFireButton.FireMode.DFA; } }

		protected override string FireButtonString {
			get {
				// The long explanation appears only once a landing spot is chosen; before that the
				// button asks the player to pick one.
				if (HasDestination) {
					return Localize.Strings.T("Jump attack using Piloting skill to hit. Ignores EVASIVE. Hit removes GUARDED, deals significant damage and stability damage. Attacker incurs leg damage and stability damage.");
				} else {
					return Localize.Strings.T("Select a Death-From-Above attack position.");
				}
			}
		}

		public override void RefreshFacingEnemy(ICombatant combatant) {
			SelectedActor.JumpPathing.CurrentFacingTarget = combatant;
		}

		/// <summary>
		/// Jump heat comes from the straight-line distance between the mech's previous position and
		/// the preview position. With a target, the heat of every enabled, firing, melee-capable
		/// weapon is added. Non-mechs project 0.
		/// </summary>
		public override int ProjectedHeatForState {
			get {
				Mech mech = SelectedActor as Mech;
				int heat = 0;
				if (mech != null) {
					float movedDistance = Vector3.Distance(mech.PreviousPosition, this.PreviewPos);
					heat = mech.CalcJumpHeat(movedDistance);
					if (TargetedCombatant != null) {
						for (int i = 0; i < mech.Weapons.Count; i++) {
							Weapon weapon = mech.Weapons[i];
							if (weapon.IsEnabled && weapon.WillFire && weapon.WeaponCategoryValue.CanUseInMelee) {
								heat += (int)weapon.HeatGenerated;
							}
						}
					}
					return heat;
				}
				return 0;
			}
		}

		public override float ProjectedStabilityForState {
			get {
				Mech selectedMech = SelectedMech;
                if (selectedMech == null) {
                    return 0f;
                }

                // DFA stability applies only with a melee target and the DFACausesSelfUnsteady
                // stat set; otherwise the jumping source is used.
                if (PotentialMeleeTarget != null && selectedMech.StatCollection.GetValue<Boolean>("DFACausesSelfUnsteady")) {
					return selectedMech.GetMinStability(StabilityChangeSource.DFA,this.CurrentStability);
				} 
                else {
					return selectedMech.GetMinStability(StabilityChangeSource.Jumping, this.CurrentStability);
				}
			}
		}

		public SelectionStateJump(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor) : base(Combat, HUD, FromButton, actor) {
			SelectionType = SelectionType.Jump;
			PriorityLevel = SelectionPriorityLevel.BasicCommand;
		}

		/// <summary>
		/// Only mechs with at least one working jump jet can enter this state.
		/// </summary>
		public override bool CanActorUseThisState(AbstractActor actor) {
			if (actor == null) {
				return false;
			}
			Mech mech = actor as Mech;
			if (mech == null || mech.WorkingJumpjets <= 0) {
				return false;
			}
			return base.CanActorUseThisState(actor);
		}

		protected override void ClearDestination() {
			HasDestination = false;

			SelectedActor.JumpPathing.UnlockPosition();

			// if we have more than one dest for the target, put the fire button back out and let the target allow us select a new destination (and possibly a new attacker pos)
			if (HasTarget) {
				if (GetNumMeleeDests(TargetedCombatant) > 1) {
					ShowFireButton(CombatHUDFireButton.FireMode.DFA, FireButtonString);
				}
			}
		}

		/// <summary>
		/// Shows DFA targets, releases any locked position and forces a full mouse refresh on the
		/// next ProcessMousePos call.
		/// </summary>
		public override void OnAddToStack() {
			base.OnAddToStack();
			HUD.InWorldMgr.ShowMeleeTargets(AllPossibleTargets, this.PotentialMeleeTarget);

			SelectedActor.JumpPathing.UnlockPosition();
			CombatMovementReticle.Instance.RefreshActor(SelectedActor);

			ShouldUpdateAllMousePosUI = true;
		}

        public override void RefreshPossibleTargets() {
            this.FiringPreview.Recalc(SelectedActor, PreviewPos, PreviewRot, true, true);
            AllPossibleTargets = GetAllDFATargets();
        }

		/// <summary>
		/// Only actors can become DFA targets; any other combatant is ignored here.
		/// </summary>
		protected override void SetPotentialTarget(ICombatant target) {
			AbstractActor actor = target as AbstractActor;
			if (actor != null) {
				PotentialMeleeTarget = actor;
				SelectedActor.JumpPathing.SetMeleeTarget(actor);
                SelectedActor.JumpPathing.UpdateCurrentPath();
				HUD.InWorldMgr.ShowMeleeTargets(AllPossibleTargets, PotentialMeleeTarget);
			}
		}

		protected override void ClearPotentialTarget() {
			this.PotentialMeleeTarget = null;

			SelectedActor.JumpPathing.ClearMeleeTarget();
			HUD.InWorldMgr.ShowMeleeTargets(AllPossibleTargets, PotentialMeleeTarget);
		}

		protected override void SetMeleeDest(Vector3 worldPos) {
			SelectedActor.JumpPathing.SelectMeleeDest(worldPos);

			// update the position and draw the path

			SelectedActor.JumpPathing.Update(worldPos);
			HUD.PlayAudioEvent(AudioEventList_ui.ui_mech_move_path_confirm);

			HasDestination = true;
			ShowFireButton(CombatHUDFireButton.FireMode.DFA, FireButtonString);
		}

		protected override int GetNumMeleeDests(ICombatant target) {
			return SelectedActor.JumpPathing.GetDFADestsForTarget(target as AbstractActor).Count;
		}

        /// <summary>
        /// Returns false once orders exist. With a target, each click sets the landing spot.
        /// Without one, the first click locks the destination only if the actor may move there, but
        /// the click is consumed either way; a click after locking creates move orders.
        /// </summary>
        public override bool ProcessLeftClick(Vector3 worldPos) {
			if (Orders != null) {
				return false;
			}

			if (SelectedActor.JumpPathing != null) {

				// if we have a target, set the melee destination
				if(HasTarget) {
					this.SetMeleeDest(worldPos);
					ShouldUpdateAllMousePosUI = true;
					return true;
				} else {
					// if we don't have a fixed dest, lock it in
					if (!HasDestination) {
						if (SelectedActor.IsAllowedToMoveToPosition(SelectedActor.JumpPathing.ResultDestination, PotentialMeleeTarget)) {
							SelectedActor.JumpPathing.LockPosition();
							HasDestination = true;
							HUD.PlayAudioEvent(AudioEventList_ui.ui_mech_move_path_confirm);
							ShouldUpdateAllMousePosUI = true;
						}
						return true;
					} else {
						ShouldUpdateAllMousePosUI = true;
						return CreateMoveOrders(true);
					}

				}

			}

			return false;
		}

		public override void BackOut() {
			base.BackOut();
			ShouldUpdateAllMousePosUI = true;
		}

		public override void ProcessMousePos(Vector3 worldPos) {
			// A full update is forced when flagged, or when the cursor was over HUD UI last time
			// and is not now, so the path catches up after the cursor leaves the UI.
			UpdateMousePosUI(worldPos, ShouldUpdateAllMousePosUI || (WasHoveringOverUI && !HUD.SelectionHandler.clickingOnHUDUI));

			ShouldUpdateAllMousePosUI = false;
			WasHoveringOverUI = HUD.SelectionHandler.clickingOnHUDUI;
		}

		private void UpdateMousePosUI(Vector3 worldPos, bool updateEverything = true) {
			// An unchanged mouse position with no forced update only stops the reticle's rotate
			// audio.
			if (worldPos == LastMousePos && !updateEverything) {
				CombatMovementReticle.Instance.StopRotateAudio();
				return;
			}
			LastMousePos = worldPos;

			if (Orders == null) {

				// if we have a target but NO locked dest, update the dest
				if(HasTarget && !HasDestination) {
					SelectedActor.JumpPathing.SelectMeleeDest(worldPos);
				}

				// update the position and draw the path
				SelectedActor.JumpPathing.Update(worldPos);
			}

			// The firing preview and range indicators are recalculated only when the position is
			// locked or the path end moved, while the weapon panel and reticle update on every
			// pass.
			bool destinationChanged = SelectedActor.JumpPathing.ResultDestination != LastPathDest || updateEverything;
			LastPathDest = SelectedActor.JumpPathing.ResultDestination;

			if (Orders == null) {
				if (IsPositionLocked || destinationChanged) {
					this.FiringPreview.Recalc(SelectedActor, PreviewPos, PreviewRot, true, true);
					this.ModifyRangeIndicators(true);
				}
				HUD.WeaponPanel.RefreshInfoForPosition(true);
				CombatMovementReticle.Instance.UpdateReticle(SelectedActor, worldPos, true, this.PotentialMeleeTarget != null, HasTarget, destinationChanged);
			}
		}

		protected List<ICombatant> GetAllDFATargets() {

			// An actor that has already fired this round gets no DFA targets.
			if(SelectedActor.HasFiredThisRound) {
				return new List<ICombatant>();
			}

            // Living actors other than the selected one are handed to CanDFATarget along with each
            // living enemy.
            List<AbstractActor> allActors = this.Combat.AllActors;
            allActors.Remove(SelectedActor);
            allActors.RemoveAll(x => x.IsDead);

            List<AbstractActor> targets = this.Combat.GetAllEnemiesOf(SelectedActor);
            targets.RemoveAll(x => x.IsDead);

            return targets.FindAll(x => SelectedActor.JumpPathing.CanDFATarget(x, allActors)).ConvertAll(x => x as ICombatant);
		}

		public override bool ProcessPressedButton(string button) {
            if (Orders != null) {
                return false;
            }

			if (button == "BTN_DFA") {
                return CreateDFAOrders();
			} else {
				return base.ProcessPressedButton(button);
			}
		}

        /// <summary>
        /// The callback is subscribed only around PublishMessage, so Orders is set from an
        /// AddSequenceToStackMessage published while that call runs. The state is then made
        /// inactive, and the result is true even if Orders stayed null.
        /// </summary>
        public bool CreateDFAOrders() {
			Mech mech = SelectedActor as Mech;
			if (mech == null) {
				return false;
			}

			List<Weapon> charges = BattleTech.WeaponFilters.Charge.Filter(mech, false, false, true);

			MechDFAInvocation invocation = new MechDFAInvocation(mech, TargetedCombatant, charges);
			// subscribe to the added event
			ReceiveMessageCenterMessage callback = (MessageCenterMessage message) => {
				AddSequenceToStackMessage stackAddition = message as AddSequenceToStackMessage;
				Orders = stackAddition.sequence;
			};
			Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.AddSequenceToStackMessage, callback);
			Combat.MessageCenter.PublishMessage(invocation);
			Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.AddSequenceToStackMessage, callback);

			OnInactivate();
			HUD.PlayAudioEvent(AudioEventList_ui.ui_mech_move);
			return true;
		}
    }

    [UIModule.PrefabNameAttr("uixPrfPanl_BASE_sensorWarfareReviewPopup")]
    public class SensorWarfareReviewPopup : SimpleMultiSlideTutorialPopup {
        /// <summary>
        /// Escape closes the popup and reports the key as handled.
        /// </summary>
        public override bool HandleEscapeKeypress() { Close(); return true; }
    }
}
