/*
 * Field-less message of type DataManagerLoadCompleteMessage, with JSON conversion delegated to
 * JSONSerializationUtility.
 */
namespace BattleTech
{
    public class DataManagerLoadCompleteMessage : MessageCenterMessage
    {
        /// <summary>
        /// Explicit parameterless constructor chaining to the base; GenerateJSONTemplate relies on
        /// it to build its blank instance.
        /// </summary>
        public DataManagerLoadCompleteMessage() : base(){}
        
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.DataManagerLoadCompleteMessage;
            }
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<DataManagerLoadCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<DataManagerLoadCompleteMessage>(this, json);
        }

        /// <summary>
        /// The template comes from a new instance, since the message holds no data to copy.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<DataManagerLoadCompleteMessage>(new DataManagerLoadCompleteMessage());
        }
    }
}
