/*
 * Event message for a turn event finishing for an actor, built like the turn-event-added message:
 * the actor GUID fills both EncounterObjectMessage arguments. It holds no other data, keeps the
 * inherited binary format, and maps JSON through the shared utility using this class.
 */
namespace BattleTech
{
    public class TurnEventCompletedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.TurnEventCompleted;
            }
        }

        public TurnEventCompletedMessage(string actorGUID) :
            base(actorGUID, actorGUID)
        {
        }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<TurnEventCompletedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<TurnEventCompletedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<TurnEventCompletedMessage>(new TurnEventCompletedMessage("0"));
        }
    }
}
