/*
 * Event message for a click on an actor, carrying only that actor's GUID. It adds no fields or
 * binary save logic, so storage is whatever EncounterObjectMessage does, and JSON goes through the
 * shared utility typed as this class.
 */
namespace BattleTech
{
    public class ActorClickedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ActorClickedMessage;
            }
        }

		public ActorClickedMessage(string ActorGUID)
            : base(null, ActorGUID)
		{
			
		}


		public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorClickedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ActorClickedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorClickedMessage>(new ActorClickedMessage("0"));
        }
    }
}
