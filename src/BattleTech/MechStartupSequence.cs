using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech {
	/// <summary>
	/// Restarts a shut-down mech in order: venting and heat, then standing up if prone, then
	/// clearing IsShutDown. It consumes movement and firing, so it ends activation.
	/// </summary>
	public class MechStartupSequence : OrderSequence {
		// Set on construction
		Mech OwningMech;
		StartupState state = StartupState.None;
		private float timeInCurrentState;

		private MechHeatSequence heatSequence;
		private MechStandSequence standSequence;

		public MechStartupSequence(Mech mech) : base(mech) {
			this.OwningMech = mech;
			if (OwningMech.IsProne) {
				standSequence = new MechStandSequence(OwningMech);
			}

			// Pull out the child MechHeat sequence
			heatSequence = OwningMech.GetHeatSequence(RootSequenceGUID, true, true, OwningMech.GUID);


			// Start
			setState(StartupState.None);
		}

		// Update the current sequence, may result in a state switch
		private void update() {
			timeInCurrentState += Time.deltaTime; // UnityEngine.Time

			switch (state) {
				case StartupState.Starting:
					// If the rest of the sequence is "waiting", transition to the next state
					if (heatSequence.IsComplete) {
						setState(StartupState.Standing);
					}
					break;

				case StartupState.Standing:
					// If there is no stand sequence, entering Standing has already forced
					// Finished, so this only waits on a stand sequence that was pushed.
					bool standingComplete = standSequence != null && standSequence.IsComplete;

					if (standingComplete) {
						setState(StartupState.Finished);
					}
					break;
			}
		}

		private void setState(StartupState newState) {
			if (state == newState)
				return;

			// Change state and reset the timer
			this.state = newState;
			this.timeInCurrentState = 0.0f;

			// State change logic
			switch (newState) {
				case StartupState.Starting:
					if (OwningMech.GameRep != null) {
						OwningMech.GameRep.PlayVFX(8, OwningMech.Combat.Constants.VFXNames.heat_heatVent_shutdown, true, Vector3.zero, true, -1f);
						OwningMech.GameRep.StopManualPersistentVFX(OwningMech.Combat.Constants.VFXNames.heat_heatShutdown);
						if (!OwningMech.IsProne) {
							OwningMech.GameRep.PlayStartupAnim();
						}
						
							if(OwningMech.team.LocalPlayerControlsTeam)
								AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "friendly_mech_restart", null, null);
					}

					// The heat child takes this root GUID so it is grouped under the same
					// order.
					this.heatSequence.RootSequenceGUID = RootSequenceGUID;
					Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(heatSequence));
					break;

				case StartupState.Standing:
					if (standSequence != null) {
						standSequence.RootSequenceGUID = RootSequenceGUID;
						Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(standSequence));
					} else {
						// Force it to move on if there's no stand sequence
						setState(StartupState.Finished);
					}
					break;

				case StartupState.Finished:
					standSequence = null;
					Mech.heatLogger.Log($"Mech {OwningMech.DisplayName} restarts from shutdown");
					// The shutdown flag is cleared only after heat and standing have both
					// finished.
					OwningMech.IsShutDown = false;
					OwningMech.RestartCreatedEffects();
					OrdersAreComplete = true;

					break;
			}
		}

		#region Sequence

		public override bool ConsumesMovement { get { return true; } }

		public override bool ConsumesFiring { get { return true; } }

		public override void CompleteOrders() {
			ClearCamera();
			OwningMech.OnStartupComplete(SequenceGUID);
		}

		public override void OnUpdate() {
			base.OnUpdate();
			update();
		}

		// We don't want to generate heat, so delete the base MechHeatSequence before we finish
		protected override MechHeatSequence GetHeatSequence(Mech mech) { return null; }

		public override void OnAdded() {
			base.OnAdded();
			setState(StartupState.Starting);
			OwningMech.Combat.MessageCenter.PublishMessage(new ActorMoveBeginMessage(OwningMech.GUID, this));

			// Show the camera on our own if it's an enemy
			if (this.owningActor.team.GUID != Combat.LocalPlayerTeamGuid) {
				SetCamera(CameraControl.Instance.ShowMeleeCam(owningActor.CurrentPosition, owningActor.TargetPosition), MessageIndex);
			}
		}

		public override int Size() {
			return base.Size();
		}
		public override bool ShouldSave() {
			return base.ShouldSave();
		}
		public override void Save(SerializationStream stream) {
			base.Save(stream);
		}
		public override void Load(SerializationStream stream) {
			base.Load(stream);
		}
		public override void LoadComplete() {
			base.LoadComplete();
		}

		#endregion

		private enum StartupState {
			None,
			Starting,
			Standing,
			Finished
		}
	}
}
