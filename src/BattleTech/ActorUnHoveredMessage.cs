/*
 * Event message for an actor that is no longer hovered. It carries the actor's GUID as
 * EncounterObjectMessage's second argument beside a null first. It adds no payload or binary save
 * logic, and its JSON is read and written through the shared utility with this concrete type.
 */
namespace BattleTech
{
    public class ActorUnHoveredMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ActorUnHoveredMessage;
            }
        }

        public ActorUnHoveredMessage(string actorGUID) : 
            base(null, actorGUID)
        {
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorUnHoveredMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ActorUnHoveredMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorUnHoveredMessage>(new ActorUnHoveredMessage("0"));
        }
    }
}
