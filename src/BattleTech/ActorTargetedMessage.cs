/*
 * Event message marking an actor, given by GUID, as targeted. The GUID fills
 * EncounterObjectMessage's second argument and the first is null. There are no extra fields, so
 * binary storage is inherited, and JSON goes through the shared utility typed as this class.
 */
namespace BattleTech
{
    public class ActorTargetedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ActorTargetedMessage;
            }
        }

        public ActorTargetedMessage(string GUID)
            : base(null, GUID)
        { }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorTargetedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ActorTargetedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorTargetedMessage>(new ActorTargetedMessage("0"));
        }
    }
}
