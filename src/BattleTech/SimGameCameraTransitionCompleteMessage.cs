/*
 * Message of type OnSimGameCameraChangeComplete carrying the camera position as a plain int field
 * set by the constructor. JSON conversion goes through JSONSerializationUtility.
 */
namespace BattleTech
{
    public class SimGameCameraTransitionCompleteMessage: MessageCenterMessage
    {
        /// <summary>
        /// Public field rather than a property, so handlers can read or overwrite it directly after
        /// construction.
        /// </summary>
        public int cameraPosition;
        
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnSimGameCameraChangeComplete;
            }
        }

        public SimGameCameraTransitionCompleteMessage(int cameraPosition)
        {
            this.cameraPosition = cameraPosition;
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameCameraTransitionCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<SimGameCameraTransitionCompleteMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses position zero as its placeholder.
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameCameraTransitionCompleteMessage>(new SimGameCameraTransitionCompleteMessage(0));
        }
    }
}
