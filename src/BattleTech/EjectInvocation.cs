/*
 * Carries an eject request for one actor as its GUID. On Invoke it resolves that actor and
 * publishes an EjectSequence for it, or returns false without publishing if the actor is not
 * found.
 */
namespace BattleTech
{
	using System;
	using Serialization;
	using UnityEngine;
	using System.Text;

	[SerializableContract("EjectInvocation")]
	public class EjectInvocation : InvocationMessage
	{
		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.EjectInvocation; } }

		[SerializableMember(SerializationTarget.Networking)]
		public string SourceGUID { get; private set; }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Source Guid = {0}\n", SourceGUID);
			return sb.ToString();
		}

		private EjectInvocation() { }

		/// <summary>
		/// Only the source's GUID is kept, and the actor is looked up again when Invoke runs.
		/// </summary>
		public EjectInvocation(AbstractActor source) :
			base(UnityEngine.Random.Range(0, 99999))
		{
			SourceGUID = source.GUID;
		}

		public override bool Invoke(CombatGameState combatGameState)
		{
			AbstractActor source = combatGameState.FindActorByGUID(SourceGUID);
			if (source == null)
			{
				logger.LogError(string.Format("EjectInvocation.Invoke failed! Source AbstractActor with GUID {0} not found!", SourceGUID));
				return false;
			}

			EjectSequence ejectSequence = new EjectSequence(source, false);
			PublishStackSequence(combatGameState.MessageCenter, ejectSequence, this);
			return true;
		}
	}
}
