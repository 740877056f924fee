/*
 * Event message adding an actor, named by GUID, to a multi-target selection. The GUID goes to
 * EncounterObjectMessage's second argument and the first is null. There is no extra payload, so
 * the inherited binary format is used, and JSON runs through the shared utility typed as this
 * class.
 */
namespace BattleTech
{
    public class ActorMultiTargetedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ActorMultiTargetedMessage;
            }
        }

        public ActorMultiTargetedMessage(string GUID)
            : base(null, GUID)
        { }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorMultiTargetedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ActorMultiTargetedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorMultiTargetedMessage>(new ActorMultiTargetedMessage("-1"));
        }
    }
}
