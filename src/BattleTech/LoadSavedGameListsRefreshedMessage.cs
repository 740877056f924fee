/*
 * Event message with no payload, announcing that the lists on the load-saved-game screen were
 * refreshed. It has no fields or constructor, so storage is the inherited binary logic. JSON
 * conversion passes this class to the shared utility.
 */
namespace BattleTech
{
    public class LoadSavedGameListsRefreshedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.LoadSavedGameScreenListsRefreshed;
            }
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<LoadSavedGameListsRefreshedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<LoadSavedGameListsRefreshedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<LoadSavedGameListsRefreshedMessage>(new LoadSavedGameListsRefreshedMessage());
        }
    }
}
