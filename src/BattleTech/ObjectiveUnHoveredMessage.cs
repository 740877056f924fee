/*
 * Counterpart to the objective hover message, sent for an objective that is no longer hovered and
 * identified by its GUID alone. The GUID goes in EncounterObjectMessage's second argument beside a
 * null first. Storage is inherited, and JSON uses the shared utility with this concrete type.
 */
namespace BattleTech
{
    public class ObjectiveUnHoveredMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ObjectiveUnHoveredMessage;
            }
        }

        public ObjectiveUnHoveredMessage(string objectiveGUID) : base(null, objectiveGUID)
        {
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ObjectiveUnHoveredMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ObjectiveUnHoveredMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ObjectiveUnHoveredMessage>(new ObjectiveUnHoveredMessage("0"));
        }
    }
}
