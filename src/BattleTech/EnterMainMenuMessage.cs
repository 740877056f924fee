/*
 * Event message carrying no data, sent on entering the main menu. It uses the implicit
 * parameterless constructor and inherited binary storage. Its overrides only supply the type tag
 * and route JSON through the shared utility with this class.
 */
namespace BattleTech
{
    public class EnterMainMenuMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnEnterMainMenu;
            }
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<EnterMainMenuMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<EnterMainMenuMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<EnterMainMenuMessage>(new EnterMainMenuMessage());
        }
    }
}
