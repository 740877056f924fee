/*
 * Event message for a turn event added on behalf of an actor. The actor GUID is passed as both
 * EncounterObjectMessage arguments, not with a null first as in the click and hover messages.
 * Nothing else is stored, and JSON runs through the shared utility with this type.
 */
namespace BattleTech
{
    public class TurnEventAddedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.TurnEventAdded;
            }
        }

        public TurnEventAddedMessage(string actorGUID) :
            base(actorGUID, actorGUID)
        {
        }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<TurnEventAddedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<TurnEventAddedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<TurnEventAddedMessage>(new TurnEventAddedMessage("0"));
        }
    }
}
