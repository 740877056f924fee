/*
 * Message of type OnSimGameContractComplete holding a reference to the finished Contract in a
 * public field set by the constructor. JSON conversion goes through JSONSerializationUtility.
 */
namespace BattleTech
{
    public class SimGameContractCompleteMessage : MessageCenterMessage
    {
        public Contract contract;
        
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnSimGameContractComplete;
            }
        }

        /// <summary>
        /// Stores the reference it is given without checks, so null is accepted; the template
        /// builder passes null.
        /// </summary>
        public SimGameContractCompleteMessage(Contract completedContract)
        {
            this.contract = completedContract;
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameContractCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<SimGameContractCompleteMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameContractCompleteMessage>(new SimGameContractCompleteMessage(null));
        }
    }
}
