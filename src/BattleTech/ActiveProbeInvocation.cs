/*
 * Turns an active-probe request into a network-serializable message that holds actor GUIDs rather
 * than actor references. On Invoke it resolves those GUIDs against the combat state and publishes
 * an ActiveProbeSequence for the found actors.
 */
namespace BattleTech
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using Serialization;
	using UnityEngine;
	using Utility;

	[SerializableContract("ActiveProbeInvocation")]
	public class ActiveProbeInvocation : InvocationMessage
	{
		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.ActiveProbeInvocation; } }

		[SerializableMember(SerializationTarget.Networking)]
		public string SourceGUID { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public List<string> TargetGUIDs { get; private set; }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Source Guid = {0}\n", SourceGUID);
			foreach (string g in TargetGUIDs)
			{
				sb.AppendFormat("Target Guid = {0}\n", g);
			}
			return sb.ToString();
		}

		private ActiveProbeInvocation() { }

		/// <summary>
		/// The base constructor receives a random integer from 0 to 99998, because Unity's integer
		/// Random.Range excludes its upper bound.
		/// </summary>
		public ActiveProbeInvocation(AbstractActor source, List<ICombatant> targets) :
			base(UnityEngine.Random.Range(0, 99999))
		{
			SourceGUID = source.GUID;
			TargetGUIDs = new List<string>();
			foreach (ICombatant target in targets)
			{
				TargetGUIDs.Add(target.GUID);
			}
		}

		public override bool Invoke(CombatGameState combatGameState)
		{
			// A missing source aborts the whole probe: Invoke returns false and publishes nothing.
			AbstractActor source = combatGameState.FindActorByGUID(SourceGUID);
			if (source == null)
			{
				logger.LogError(string.Format("ActiveProbe.Invoke failed! Source AbstractActor with GUID {0} not found!", SourceGUID));
				return false;
			}

			List<AbstractActor> targets = new List<AbstractActor>();
			for (int index = 0; index < this.TargetGUIDs.Count; index++)
			{
				AbstractActor target = combatGameState.FindActorByGUID(this.TargetGUIDs[index]);
				// An unresolved target is only logged and skipped, unlike a missing source. The
				// sequence may then hold fewer targets than were requested, even none, and Invoke
				// still returns true.
				if (target == null)
				{
					logger.LogError(string.Format("SensorLock.Invoke target GUID {0} not found!", TargetGUIDs[index]));
					continue;
				}
				targets.Add(target);
			}
			ActiveProbeSequence sensorLock = new ActiveProbeSequence(source, targets);
			PublishStackSequence(combatGameState.MessageCenter, sensorLock, this);
			return true;
		}
	}
}
