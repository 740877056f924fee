/*
 * Event message reporting a change in player visibility for one actor, given by GUID. The
 * constructor passes a null first argument and the GUID second to EncounterObjectMessage. There is
 * no extra payload or binary save logic, and JSON uses this class as the type.
 */
namespace BattleTech
{
    public class PlayerVisibilityChangedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.PlayerVisibilityChanged;
            }
        }
        
        /// <summary>
        /// Exposes the inherited affectedObjectGuid read-only under a visibility-specific name.
        /// </summary>
        public string VisibilityChangedGuid
        {
            get
            {
                return this.affectedObjectGuid;
            }
        }

        public PlayerVisibilityChangedMessage(string actorGUID) : 
            base(null, actorGUID)
        {
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<PlayerVisibilityChangedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<PlayerVisibilityChangedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<PlayerVisibilityChangedMessage>(new PlayerVisibilityChangedMessage("0"));
        }
    }
}
