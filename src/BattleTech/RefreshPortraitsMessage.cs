/*
 * Payload-free event message of type RefreshPortraits. It declares no constructor, so it compiles
 * only because EncounterObjectMessage has an accessible parameterless one. It keeps the inherited
 * storage and maps JSON through the shared utility typed as this class.
 */
namespace BattleTech
{
    public class RefreshPortraitsMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.RefreshPortraits;
            }
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<RefreshPortraitsMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<RefreshPortraitsMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<RefreshPortraitsMessage>(new RefreshPortraitsMessage());
        }
    }
}
