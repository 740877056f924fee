/*
 * Announces through the message center that an actor has begun moving, and carries the stack
 * sequence that performs the move. JSON reading and writing go through the shared serialization
 * utility.
 */
using ZENVORIA.Util;

namespace BattleTech
{
	public class ActorMoveBeginMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.ActorMoveBegin;
			}
		}

		public IStackSequence MoveSequence { get; private set; }

		/// <summary>
		/// The same GUID goes to both base constructor arguments. The sequence is stored as given
		/// and may be null.
		/// </summary>
		public ActorMoveBeginMessage(string actorGUID, IStackSequence MoveSequence) : base(actorGUID, actorGUID)
		{
			this.MoveSequence = MoveSequence;
		}

		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON(this);
		}

		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			// The template is built with GUID "0" and a null MoveSequence.
			return JSONSerializationUtility.ToJSON(new ActorMoveBeginMessage("0", null));
		}
	}
}
