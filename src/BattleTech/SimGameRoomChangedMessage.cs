/*
 * Message of type OnSimRoomStateChanged carrying the new DropshipLocation in a public field set by
 * the constructor. JSON conversion goes through JSONSerializationUtility.
 */
namespace BattleTech
{
    public class SimGameRoomChangedMessage: MessageCenterMessage
    {
        /// <summary>
        /// The field is spelled simGameRoomeState, and code referring to it must use that exact
        /// spelling.
        /// </summary>
        public DropshipLocation simGameRoomeState;
        
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnSimRoomStateChanged;
            }
        }

        public SimGameRoomChangedMessage(DropshipLocation state)
        {
            this.simGameRoomeState = state;
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameRoomChangedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<SimGameRoomChangedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses DropshipLocation.UNKNOWN as its placeholder room.
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameRoomChangedMessage>(new SimGameRoomChangedMessage(DropshipLocation.UNKNOWN));
        }
    }
}
