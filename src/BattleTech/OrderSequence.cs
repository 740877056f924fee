using InControl;
using UnityEngine;

namespace BattleTech {
	/// <summary>
	/// Base for an actor's orders. OnAdded starts activation and sets the moved and attacking
	/// flags. OnUpdate calls CompleteOrders once, after the subclass sets OrdersAreComplete and the
	/// base reports complete. OnComplete records firing and may end activation.
	/// </summary>
	public abstract class OrderSequence : MultiSequence {

		public AbstractActor owningActor;

		public bool hasOwningSequence;

		public bool isSpedUp;

		public abstract bool ConsumesMovement {
			get;
		}
		public abstract bool ConsumesFiring {
			get;
		}

		/// <summary>
		/// Example: a firing-only order from an actor that has not moved and can move after
		/// shooting returns false, so the actor may still move.
		/// </summary>
		public virtual bool ConsumesActivation {
			get {
				if (owningActor.AutoBrace) {
					return true;
				}

				if (this.ConsumesFiring) {
					if (this.ConsumesMovement || this.owningActor.HasMovedThisRound || !this.owningActor.CanMoveAfterShooting) {
						return true;
					}
				}
				// Always finish activation when moving after having fired this round.
				else if (this.ConsumesMovement && this.owningActor.HasFiredThisRound) {
					return true;
				}

				return false;
			}
		}
		public bool ForceActivationEnd { get; set; }

		private bool sequenceIsComplete { get; set; }

		public bool OrdersAreComplete { get; protected set; }

		public OrderSequence(AbstractActor actor) : base(actor.Combat) {
			this.owningActor = actor;
		}

		public abstract void CompleteOrders();

		protected override bool ShouldAutoCompleteCam {
			get {
				return base.ShouldAutoCompleteCam && OrdersAreComplete;
			}
		}

		public override bool IsComplete {
			get {
				if (sequenceIsComplete) {
					// The order is complete only when at most the camera child remains. An
					// end-of-turn heat child keeps it open until that child finishes.
					return ChildSequenceCount <= ((cameraSequence == null) ? 0 : 1);
				}

				return false;
			}
		}

		public override void OnUpdate() {
			base.OnUpdate();

			// Check for input on a single player game
			if (!Combat.NetworkGameInstance.IsNetworkGameActive() && InputManagerExtended.Combat_FFCurrentMove(BTInput.Instance).WasReleased) {
				isSpedUp = true;
			}

			// sequenceIsComplete ensures CompleteOrders and the heat child happen only once.
			if (OrdersAreComplete && base.IsComplete && !sequenceIsComplete) {
				sequenceIsComplete = true;
				CompleteOrders();

				// HACK: We need to add end of a turn heat sequence as we use the heat sequence to
				// drive any auto consume actor.  The goal is that actors should not be auto consumed
				// unless they've activated, and the activation sequence.  Mechs are currently the only
				// actors that auto consume. A nested order (a melee's move) leaves it to its owning
				// sequence, as it leaves the activation's end.
				if (ConsumesActivation && !hasOwningSequence) {
					Mech mech = this.owningActor as Mech;
					if (mech != null) {
						MechHeatSequence heatSequence = GetHeatSequence(mech);
						if (heatSequence != null) {
							AddChildSequence(heatSequence, MessageIndex);
						}
					}
				}
			}
		}

		protected virtual MechHeatSequence GetHeatSequence(Mech mech) {
			return mech.GenerateEndOfTurnHeat(this);
		}

		public override void OnAdded() {
			base.OnAdded();
			
			// We send an activation begin message right away to let things like the deployment indicator
			// know that its actor has activated right away.  See message explanation at the listing of the "ActivationBegin" message type.
			owningActor.OnActivationBegin(owningActor.GUID, RootSequenceGUID);
			if (ConsumesFiring) {
				owningActor.IsAttacking = true;

				// We start firing right away for sequences that don't move.
				if (!ConsumesMovement) {
					owningActor.OnFiringBegin();
				}
			}
			if (ConsumesMovement) {
				owningActor.HasMovedThisRound = true;
			}
		}

		public override void OnComplete() {
			if (ConsumesFiring) {
				owningActor.HasFiredThisRound = true;
				// A nested order leaves IsAttacking and activation end to its owning sequence.
				if (hasOwningSequence == false) {
					owningActor.IsAttacking = false;
				}
			}

			if (hasOwningSequence == false) {
				if (ConsumesActivation || ForceActivationEnd) {
					owningActor.OnActivationEnd(owningActor.GUID, RootSequenceGUID);
				}
			}

			base.OnComplete();
		}

		public override void OnCanceled() {
		}

		public override bool IsValidMultiSequenceChild {
			get {
				return true;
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
		/// Orders are never saved. ShouldSave is false and Size is zero.
		/// </summary>
		public override int Size() {
			return 0;
		}

		public override bool ShouldSave() {
			return false;
		}

		public override void Save(ZENVORIA.Util.SerializationStream stream) {
		}

		public override void Load(ZENVORIA.Util.SerializationStream stream) {
		}

		public override void LoadComplete() {
		}
	}
}
