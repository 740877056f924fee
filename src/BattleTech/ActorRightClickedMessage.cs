/*
 * Event message for a right-click on an actor, carrying only the actor GUID. The GUID is passed as
 * EncounterObjectMessage's second argument, with a null first. There are no binary save overrides
 * here, and ToJSON and FromJSON use the shared utility typed as this class.
 */
namespace BattleTech
{
    public class ActorRightClickedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ActorRightClickedMessage;
            }
        }

		public ActorRightClickedMessage(string ActorGUID)
            : base(null, ActorGUID)
		{
			
		}


		public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorRightClickedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ActorRightClickedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorClickedMessage>(new ActorClickedMessage("0"));
        }
    }
}
