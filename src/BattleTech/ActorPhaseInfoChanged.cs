/*
 * Event message saying an actor's phase information changed. Unlike the click, hover and selection
 * messages, it passes the actor GUID as both EncounterObjectMessage arguments instead of a null
 * first one. It has no other payload, and JSON is mapped with this class as the type.
 */
namespace BattleTech
{
    public class ActorPhaseInfoChanged : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnActorPhaseInfoChanged;
            }
        }

        public ActorPhaseInfoChanged(string actorGUID) :
            base(actorGUID, actorGUID)
        {
        }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorPhaseInfoChanged>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ActorPhaseInfoChanged>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorPhaseInfoChanged>(new ActorPhaseInfoChanged("0"));
        }
    }
}
