/*
 * Data-free event message announcing that key bindings were updated. With no fields or
 * constructor, it inherits Size, Save and Load unchanged. Its JSON methods and template pass this
 * concrete type to the shared serialization utility.
 */
namespace BattleTech
{
    public class KeyBindingsUpdatedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.KeyBindingsUpdated;
            }
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<KeyBindingsUpdatedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<KeyBindingsUpdatedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<KeyBindingsUpdatedMessage>(new KeyBindingsUpdatedMessage());
        }
    }
}
