/*
 * Payload-free event message marking the end of a cinematic. It derives directly from
 * MessageCenterMessage, with no constructor of its own and no save overrides. Only its type tag
 * and its JSON mapping through the shared utility set it apart.
 */
namespace BattleTech
{
    public class CinematicEndMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnCinematicEnd;
            }
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CinematicEndMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<CinematicEndMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CinematicEndMessage>(new CinematicEndMessage());
        }
    }
}
