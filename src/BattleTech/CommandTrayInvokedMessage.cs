/*
 * Payload-free event message signalling that the command tray was invoked. It adds no fields, so
 * binary storage is whatever MessageCenterMessage provides. The JSON methods and template pass
 * this concrete type to the shared utility.
 */
namespace BattleTech
{
    public class CommandTrayInvokedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.CommandTrayInvoked;
            }
        }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CommandTrayInvokedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<CommandTrayInvokedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CommandTrayInvokedMessage>(new CommandTrayInvokedMessage());
        }
    }
}
