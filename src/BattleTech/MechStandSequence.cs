/*
 * Drives a mech from prone to standing as a small timed state machine: the constructor enters
 * Starting, each OnUpdate advances the timer and the state, and entering Standing calls
 * StandFromProne. The stand step ends when the mech's game representation reports an idle
 * animation or after six seconds, whichever comes first. Finished raises OrdersAreComplete so the
 * base OrderSequence can run CompleteOrders, which publishes a move-end message to pair with the
 * move-begin message from OnAdded.
 */
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech {
	public class MechStandSequence : OrderSequence {
		// Set on construction
		private Mech OwningMech;
		private MechStandState state = MechStandState.None;
		private float timeInCurrentState = 0.0f;

		private const float StartingTime = 0.0f;
		/// <summary>
		/// Upper bound in seconds on waiting for the idle animation, so a missing or stalled game
		/// representation cannot hold the sequence open.
		/// </summary>
		private const float StandingTime = 6.0f;

		// A sequence is a list of states that the mech must go through, and their corresponding time
		public MechStandSequence(Mech mech) : base(mech) {
			this.OwningMech = mech;
			this.setState(MechStandState.Starting);
		}

		// Update the current sequence, may result in a state switch
		private void update() {
			timeInCurrentState += Time.deltaTime; // UnityEngine.Time

			switch (this.state) {
				case MechStandState.Starting:
					// With StartingTime at zero, the first frame with a positive delta moves on to
					// Standing.
					if (timeInCurrentState > StartingTime) {
						setState(MechStandState.Standing);
					}
					break;

				case MechStandState.Standing:
					bool animationComplete = (OwningMech.GameRep != null && OwningMech.GameRep.IsInAnyIdle);
					bool animationTimeout = timeInCurrentState > StandingTime;
					if (animationComplete || animationTimeout) {
						setState(MechStandState.Finished);
					}
					break;
			}
		}

		private void setState(MechStandState newState) {
			// Keeps entry actions such as StandFromProne from running twice for the same state.
			if (this.state == newState)
				return;

			// Change state and reset the timer
			this.state = newState;
			this.timeInCurrentState = 0.0f;

			// State change logic
			switch (newState) {
				case MechStandState.Standing:
					OwningMech.StandFromProne();
					break;

				case MechStandState.Finished:
					OrdersAreComplete = true;
					break;
			}
		}

		#region Sequence

		/// <summary>
		/// With both Consumes flags false, the base ConsumesActivation is true only when the actor
		/// auto-braces.
		/// </summary>
		public override bool ConsumesMovement {
			get { return false; }
		}

		public override bool ConsumesFiring {
			get { return false; }
		}

		public override void CompleteOrders() {
			ClearCamera();
			OwningMech.Combat.MessageCenter.PublishMessage(new ActorMoveEndMessage(OwningMech.GUID));
		}

		public override void OnUpdate() {
			base.OnUpdate();
			// Runs after the base update, so a Finished state set here is seen by the base
			// completion check on the next frame.
			update();
		}

		public override void OnAdded() {
			base.OnAdded();
			OwningMech.LogStandBegin();
			OwningMech.Combat.MessageCenter.PublishMessage(new ActorMoveBeginMessage(OwningMech.GUID, this));

			// If not the local player's actor and it is fully visible, show the camera.
			if (this.owningActor.team.GUID != Combat.LocalPlayerTeamGuid && Combat.LocalPlayerTeam.VisibilityToTarget(this.owningActor) == VisibilityLevel.LOSFull) {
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

		private enum MechStandState {
			None,
			Starting,
			Standing,
			Finished
		}
	}
}
