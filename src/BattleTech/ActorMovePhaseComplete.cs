/*
 * Signals that an actor's movement phase is complete. It carries only the actor GUID, given to the
 * base as both arguments, and serializes through the shared JSON utility.
 */
using System;
using ZENVORIA.Util;

namespace BattleTech
{
	public class ActorMovePhaseComplete : EncounterObjectMessage 
	{
		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.MovementPhaseComplete; } }

		public ActorMovePhaseComplete(string actorGUID) : base(actorGUID, actorGUID)
		{

		}

		public override String ToJSON() { return JSONSerializationUtility.ToJSON(this); }
		public override void FromJSON(String json) { JSONSerializationUtility.FromJSON(this, json); }
		/// <summary>
		/// The template is an instance built with GUID "0".
		/// </summary>
		public override String GenerateJSONTemplate() { return JSONSerializationUtility.ToJSON(new ActorMovePhaseComplete("0")); }

	}
}
