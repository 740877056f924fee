/*
 * Event message raised for a hovered actor, holding nothing but the actor GUID. The GUID goes to
 * EncounterObjectMessage's second parameter, with a null first argument. It keeps the inherited
 * binary format and maps JSON through the shared utility using this concrete type.
 */
namespace BattleTech
{
    public class ActorHoveredMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ActorHoveredMessage;
            }
        }

		public ActorHoveredMessage(string actorGUID)
			: base(null, actorGUID)
		{
		}


		public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorHoveredMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ActorHoveredMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorHoveredMessage>(new ActorHoveredMessage("0"));
        }
    }
}
