/*
 * Announces that an actor's move has ended. Unlike the begin message it carries no sequence, only
 * the actor GUID, which is passed to the base as both of its arguments.
 */
using System;
using ZENVORIA.Util;

namespace BattleTech
{
	public class ActorMoveEndMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.ActorMoveEnd;
			}
		}
		
		public ActorMoveEndMessage(string actorGUID) : base(actorGUID, actorGUID)
		{

		}

		public override String ToJSON()
		{
			return JSONSerializationUtility.ToJSON(this);
		}

		public override void FromJSON(String json)
		{
			JSONSerializationUtility.FromJSON(this, json);
		}

		public override String GenerateJSONTemplate()
		{
			// The template serializes an instance built with GUID "0".
			return JSONSerializationUtility.ToJSON(new ActorMoveEndMessage("0"));
		}
	}
}
