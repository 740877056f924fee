/*
 * Signals that the credits have finished and adds no fields of its own, so its message type alone
 * tells it apart. Its JSON template is a freshly constructed instance.
 */
using ZENVORIA.Util;

namespace BattleTech
{
    public class CreditsCompleteMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnCreditsComplete;
            }
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<CreditsCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new CreditsCompleteMessage());
        }
    }
}
