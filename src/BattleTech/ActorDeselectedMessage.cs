/*
 * Event message for an actor leaving selection, identified only by its GUID. The GUID is handed to
 * EncounterObjectMessage as the second argument, with the first left null. Binary storage is
 * inherited unchanged, and JSON conversion runs through the shared utility typed as this class.
 */
namespace BattleTech
{
    public class ActorDeselectedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ActorDeselectedMessage;
            }
        }

        public ActorDeselectedMessage(string deselectedActorGUID)
            : base(null, deselectedActorGUID)
        {

        }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorDeselectedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ActorDeselectedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorDeselectedMessage>(new ActorDeselectedMessage("0"));
        }
    }
}
