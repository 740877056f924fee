/*
 * Event message that clears one actor from a multi-target set, carrying its GUID plus a flag for
 * whether firing is cleared. Only the GUID reaches the base class. No Size, Save or Load override
 * here writes the flag, so binary storage covers only what the base handles.
 */
namespace BattleTech
{
    public class ActorMultiTargetClearedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.ActorMultiTargetClearedMessage;
            }
        }
		/// <summary>
		/// Assigned only in the constructor; the private setter blocks later changes from outside.
		/// </summary>
		public bool ClearedForFiring { get; private set; }

        public ActorMultiTargetClearedMessage(string GUID, bool clearedForFiring) : base(null, GUID) {
			ClearedForFiring = clearedForFiring;
		} 
		
        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorMultiTargetClearedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ActorMultiTargetClearedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ActorMultiTargetClearedMessage>(new ActorMultiTargetClearedMessage("-1", false));
        }
    }
}
