/*
 * Event message clearing a target identified by GUID. The constructor hands the GUID to
 * EncounterObjectMessage as the second argument after a null first. It has no further fields, so
 * binary storage is inherited, and JSON goes through the shared utility typed as this class.
 */
namespace BattleTech
{
    public class TargetClearedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.TargetClearedMessage;
            }
        }
		
		public TargetClearedMessage(string GUID)
            : base(null, GUID)
        { }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<TargetClearedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<TargetClearedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<TargetClearedMessage>(new TargetClearedMessage("-1"));
        }
    }
}
