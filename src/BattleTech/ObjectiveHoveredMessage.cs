/*
 * Event message for a hovered objective, holding only the objective GUID. The constructor passes
 * that GUID as EncounterObjectMessage's second argument, with the first null. It adds no binary
 * save logic, and JSON is read and written through the shared utility typed as this class.
 */
namespace BattleTech
{
    public class ObjectiveHoveredMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ObjectiveHoveredMessage;
            }
        }

        public ObjectiveHoveredMessage(string objectiveGUID) : base(null, objectiveGUID)
        {
        }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ObjectiveHoveredMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ObjectiveHoveredMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ObjectiveHoveredMessage>(new ObjectiveHoveredMessage("0"));
        }
    }
}
