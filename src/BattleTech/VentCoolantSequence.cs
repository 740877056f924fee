/*
 * Issues a vent-coolant order for an actor: adding it to the stack calls the actor's VentCoolant,
 * and the sequence reports itself complete at once.
 */
using ZENVORIA.Logging;
using System.Collections;
using UnityEngine;

namespace BattleTech {
	public class VentCoolantSequence : OrderSequence {
		[System.NonSerialized]
		[fastJSON.JsonIgnore]
		public static readonly ILog attackLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Attacking", LogLevel.Warning);

		public VentCoolantSequence(AbstractActor source) : base(source) {
		}

		/// <summary>
		/// Neither movement nor firing is consumed, so the base class ends the activation only for
		/// an auto-bracing actor or a forced end.
		/// </summary>
		public override bool ConsumesMovement {
			get { return false; }
		}

		public override bool ConsumesFiring {
			get { return false; }
		}

		public override void CompleteOrders() {
		}

		public override void OnAdded() {
			base.OnAdded();
			this.owningActor.VentCoolant();
		}

		/// <summary>
		/// Coroutine that waits half a second before playing the pilot-hurt voice line; it runs
		/// only when a MonoBehaviour starts it.
		/// </summary>
		public IEnumerator DelayPilotHurtVO() {
			yield return new WaitForSeconds(0.5f);
			AudioEventManager.PlayPilotVO(VOEvents.Pilot_Hurt, this.owningActor, null, null);
		}

		public override bool IsComplete {
			get {
				return true;
			}
		}

		#region Save/Load

		public override int Size() {
			return base.Size();
		}

		public override bool ShouldSave() {
			return base.ShouldSave();
		}

		public override void Save(ZENVORIA.Util.SerializationStream stream) {
			base.Save(stream);
		}
		public override void Load(ZENVORIA.Util.SerializationStream stream) {
			base.Load(stream);
		}

		public override void LoadComplete() {
			base.LoadComplete();
		}
		#endregion
	}
}
