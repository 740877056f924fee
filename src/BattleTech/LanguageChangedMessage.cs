/*
 * Defines a message-center notification of type OnLanguageChanged that carries no fields of its
 * own. Its JSON methods use JSONSerializationUtility, and its template is just a default instance.
 */
using ZENVORIA.Util;

namespace BattleTech
{
    public class LanguageChangedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnLanguageChanged;

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new LanguageChangedMessage());
        }
    }
}
