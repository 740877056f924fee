/*
 * Event message marking the start of a cinematic, with no fields and no constructor. It is built
 * with the parameterless default and stored by the inherited binary logic, and JSON goes through
 * the shared utility typed as this class.
 */
namespace BattleTech
{
    public class CinematicStartMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnCinematicStart;
            }
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CinematicStartMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<CinematicStartMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CinematicStartMessage>(new CinematicStartMessage());
        }
    }
}
