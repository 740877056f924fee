/*
 * Shows a floating message over a combatant, can frame it with the camera, and finishes on its own
 * timer. The constructor picks the first state. With a camera it starts in Delaying, opens a death
 * cam and takes its show time from the camera's delay for the message nature. Without one it goes
 * straight to ShowingResult, which publishes the floatie at once. OnUpdate feeds the stack
 * manager's progressive attack delta into Update, which moves Delaying to ShowingResult after 0.1
 * s and ShowingResult to Finished. Same-type sequences merge as children, and OnChildSequenceAdded
 * widens the camera to cover the merged combatants.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace BattleTech {
	public class ShowActorInfoSequence : MultiSequence {
		protected enum SequenceState {
			None,
			Delaying,
			ShowingResult,
			Finished
		}

		/// <summary>
		/// Seconds spent in Delaying before ShowingResult publishes the floatie.
		/// </summary>
		protected const float timeToDelay = 0.1f;

		public ICombatant owningCombatant { get; protected set; }
		public Localize.Text message { get; protected set; }
		public FloatieMessage.MessageNature messageNature { get; protected set; }
		public bool useCamera { get; protected set; }

		public ShowActorInfoSequence(ICombatant combatant, string message, FloatieMessage.MessageNature messageNature, bool useCamera) : this(combatant, new Localize.Text(message), messageNature, useCamera) { }

		protected SequenceState state { get; set; }
		protected float timeInCurrentState { get; set; }

		protected float timeStateBegan { get; set; }

		/// <summary>
		/// Default show time; the constructor replaces it only when the camera is used, and it also
		/// feeds FocalTimeRequired and the multi-target camera time.
		/// </summary>
		protected float timeToShowResult = 1.5f;

		public ShowActorInfoSequence(ICombatant combatant, Localize.Text message, FloatieMessage.MessageNature messageNature, bool useCamera) : base(combatant.Combat) {
			this.owningCombatant = combatant;
			this.message = message;
			this.messageNature = messageNature;
			this.useCamera = useCamera;
			if (useCamera) {
				this.SetState(SequenceState.Delaying);
				this.timeToShowResult = CameraControl.Instance.GetCameraDelayForMessageNature(messageNature);
			} else {
				this.SetState(SequenceState.ShowingResult);
			}
		}
		// Update the current sequence, may result in a state switch
		private void Update(float deltaTime) {
			this.timeInCurrentState += deltaTime;

			switch (this.state) {
				case SequenceState.Delaying:
					if (this.timeInCurrentState > timeToDelay) {
						this.SetState(SequenceState.ShowingResult);
					}
					break;
				case SequenceState.ShowingResult:
					// Without a camera the floatie is already out, so the next update finishes;
					// with one, the message holds for timeToShowResult seconds.
					if (this.useCamera == false || this.timeInCurrentState > this.timeToShowResult) {
						this.SetState(SequenceState.Finished);
					}
					break;
			}
		}

		private void SetState(SequenceState newState) {
			if (this.state == newState) {
				return;
			}

			// Change state and reset the timer
			this.state = newState;
			this.timeInCurrentState = 0.0f;
			this.timeStateBegan = Time.time;
			switch (newState) {
				case SequenceState.Delaying:
					// We need to locks on first to get their position, so have a little delay.
					if (this.useCamera) {
						SetCamera(CameraControl.Instance.ShowDeathCam(this.owningCombatant, false), MessageIndex);
					}
					break;
				case SequenceState.ShowingResult:
					// Shows very early so player sees it coming.
					this.Combat.MessageCenter.PublishMessage(new FloatieMessage(this.owningCombatant.GUID, this.owningCombatant.GUID, this.message, this.messageNature));
					break;
				case SequenceState.Finished:
					if (this.useCamera) {
						ClearCamera();
					}
					break;
			}
		}

		public override void OnChildSequenceAdded(IStackSequence childSequence) {
			base.OnChildSequenceAdded(childSequence);
			// Only merged info sequences matter here; the camera spans them if this sequence or
			// any child already uses a camera.
			if (childSequence is ShowActorInfoSequence sequence) {
				bool hasCameraSequence = this.useCamera;
				if (hasCameraSequence == false) {
					for (int index = 0; index < this.childSequences.Count; index++) {
						if (this.childSequences[index] is ShowActorInfoSequence showTargetsSequence) {
							if (showTargetsSequence.useCamera) {
								hasCameraSequence = true;
								break;
							}
						}
					}
				}

				if (hasCameraSequence) {
					List<Vector3> displayPoints = new List<Vector3>();
					// This is just the first one to act as a focal point for the others
					displayPoints.Add(this.owningCombatant.CurrentPosition);
					for (int index = 0; index < this.childSequences.Count; index++) {
						if (this.childSequences[index] is ShowActorInfoSequence showActorSequence) {
							displayPoints.Add(showActorSequence.owningCombatant.CurrentPosition);
						}
					}

					// Each point gets an equal share of the show time on top of what the current
					// camera has left: with timeToShowResult 1.5, three points and 1.0 s left, the
					// camera runs 1.0 + 1.5 / 3 = 1.5 s.
					if (displayPoints.Count > 1) {
						float totalCameraTime = (cameraSequence == null ? 0.0f : cameraSequence.TimeLeft);
						totalCameraTime += this.timeToShowResult / displayPoints.Count;
						SetCamera(CameraControl.Instance.ShowMultiplePositionsCam(displayPoints, totalCameraTime, false), MessageIndex);
					}
				}
			}
		}
		public override bool IsComplete {
			get {
				return this.state == SequenceState.Finished;
			}
		}

		/// <summary>
		/// Only camera-free instances can run as multi-sequence children.
		/// </summary>
		public override bool IsValidMultiSequenceChild {
			get {
				return this.useCamera == false;
			}
		}
		public override bool AutoCombineSameType {
			get {
				return true;
			}
		}

		public override Type DesiredParentType {
			get {
				return typeof(AttackStackSequence);
			}
		}

		public override bool IsParallelInterruptable {
			get {
				return false;
			}
		}

		public override bool IsCancelable {
			get {
				return false;
			}
		}
		/// <summary>
		/// Midpoint between where the combatant stands and the position it targets.
		/// </summary>
		public override Vector3 FocalPoint {
			get {
				return (owningCombatant.CurrentPosition + owningCombatant.TargetPosition) * 0.5f;
			}
		}

		public override ICombatant FocalCombatant {
			get {
				return owningCombatant;
			}
		}

		public override float FocalTimeRequired {
			get {
				if (useCamera == false) {
					return -1;
				}
				return timeToShowResult;
			}
		}

		public override void OnComplete() {
			base.OnComplete();
		}
		public override void OnCanceled() {
			base.OnCanceled();
		}

		public override void OnSuspend() {
			base.OnSuspend();
		}

		public override void OnResume() {
			base.OnResume();
		}

		public override void OnUndo() {
		}

		public override void OnUpdate() {
			base.OnUpdate();
			// Uses the stack manager's progressive attack delta rather than Unity's frame time, so
			// the timing follows that manager's pacing.
			this.Update(Combat.StackManager.GetProgressiveAttackDeltaTime());
		}

		public override void Load(ZENVORIA.Util.SerializationStream stream) {
		}

		public override void LoadComplete() {
		}

		public override void Save(ZENVORIA.Util.SerializationStream stream) {
		}

		public override bool ShouldSave() {
			return true;
		}

		public override int Size() {
			return 0;
		}
	}
}
