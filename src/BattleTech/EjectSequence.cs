/*
 * Ejects the owning actor's pilot as soon as the sequence is added, and records it as a
 * pilot-ejection death tied to this sequence's root GUID. The sequence always reports itself
 * complete and spends both movement and firing. Its persistence methods only defer to the base
 * class.
 */
using System;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech
{
	/// <summary>
	/// Sequence that ejects the pilot of the owning actor. 
	/// </summary>
	public class EjectSequence : OrderSequence
	{
		[NonSerialized]
		[JsonIgnore]
		public static readonly ILog attackLogger = Logger.GetLogger("CombatLog.Attacking", LogLevel.Warning);

		public override bool ConsumesMovement => true;
		public override bool ConsumesFiring => true;

		public override bool IsComplete => true;

		/// <summary>
		/// Fixed at construction and passed unchanged to EjectPilot.
		/// </summary>
		private bool isSilent;

		public override void CompleteOrders()
		{
		}

        public override void OnAdded()
        {
            base.OnAdded();
            // The actor's own GUID is passed as the source, so the ejection is credited to the
            // actor itself.
            this.owningActor.EjectPilot(owningActor.GUID, RootSequenceGUID, DeathMethod.PilotEjection, isSilent);
        }

		public EjectSequence(AbstractActor source, bool isSilent) : base(source)
		{
			this.isSilent = isSilent;
		}

		public override int Size()
		{
			return base.Size();
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
		}

		public override void LoadComplete()
		{
			base.LoadComplete();
		}
	}


}
