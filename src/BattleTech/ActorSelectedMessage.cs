/*
 * Event message announcing that an actor became selected, identified by its GUID alone. The
 * constructor gives EncounterObjectMessage a null first argument and the GUID second. Binary
 * storage comes entirely from the base, and JSON conversion uses the shared utility with this
 * type.
 */
namespace BattleTech
{
    public class ActorSelectedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ActorSelectedMessage;
            }
        }

        public ActorSelectedMessage(string ActorGUID)
            : base(null, ActorGUID)
        {

        }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorSelectedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ActorSelectedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorSelectedMessage>(new ActorSelectedMessage("0"));
        }
    }
}
