/*
 * Event message with no payload, signalling that the command tray was dismissed. As a plain
 * MessageCenterMessage subclass without fields, it relies on the inherited Size, Save and Load. It
 * differs from the invoked message only in its type tag and JSON type.
 */
namespace BattleTech
{
    public class CommandTrayDismissedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.CommandTrayDismissed;
            }
        }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CommandTrayDismissedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<CommandTrayDismissedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CommandTrayDismissedMessage>(new CommandTrayDismissedMessage());
        }
    }
}
