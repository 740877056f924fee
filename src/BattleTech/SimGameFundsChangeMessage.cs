/*
 * Message of type OnSimGameFundsChange carrying a funds value as a public int field set by the
 * constructor. JSON conversion goes through JSONSerializationUtility.
 */
namespace BattleTech
{
    public class SimGameFundsChangeMessage: MessageCenterMessage
    {
        public int funds;
        
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnSimGameFundsChange;
            }
        }

        /// <summary>
        /// Stores the int unchanged, with no range check, so negative values pass through to
        /// handlers; the template uses zero.
        /// </summary>
        public SimGameFundsChangeMessage(int fundsValue)
        {
            this.funds = fundsValue;
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameFundsChangeMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<SimGameFundsChangeMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameFundsChangeMessage>(new SimGameFundsChangeMessage(0));
        }
    }
}
