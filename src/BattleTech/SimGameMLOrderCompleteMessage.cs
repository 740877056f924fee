/*
 * Message of type OnSimGameMLOrderComplete carrying a WorkOrderEntry_MechLab and a MechDef in
 * public fields, with JSON conversion through JSONSerializationUtility.
 */
namespace BattleTech
{
    public class SimGameMLOrderCompleteMessage : MessageCenterMessage
    {
        public MechDef mechDef;
        public WorkOrderEntry_MechLab workOrder;
        
        /// <summary>
        /// Private getter holding the type constant. The public MessageType override returns it, so
        /// changing the reported type means editing this line.
        /// </summary>
        private MessageCenterMessageType _messageType { get { return MessageCenterMessageType.OnSimGameMLOrderComplete; } }

        /// <summary>
        /// Arguments come as work order, then mech definition, the reverse of the field
        /// declarations. Both are stored as given and may be null, as in the template.
        /// </summary>
        public SimGameMLOrderCompleteMessage(WorkOrderEntry_MechLab workOrder, MechDef mechDef)
        {
            this.mechDef = mechDef;
            this.workOrder = workOrder;
        }

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return this._messageType;
            }
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameMLOrderCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<SimGameMLOrderCompleteMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameMLOrderCompleteMessage>(new SimGameMLOrderCompleteMessage(null, null));
        }
    }
}
