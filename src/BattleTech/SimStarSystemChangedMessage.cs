/*
 * Message of type OnSimStarSystemChanged carrying the StarSystem moved to and the one moved from,
 * both public fields set by the constructor. JSON conversion goes through
 * JSONSerializationUtility.
 */
namespace BattleTech
{
    public class SimStarSystemChangedMessage: MessageCenterMessage
    {
        public StarSystem newLocation;
        public StarSystem oldLocation;
        
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnSimStarSystemChanged;
            }
        }

        /// <summary>
        /// The new location comes first, then the old one. Swapping them at a call site still
        /// compiles, since both are StarSystem, but reverses the move. The template passes null for
        /// both.
        /// </summary>
        public SimStarSystemChangedMessage(StarSystem newLocation, StarSystem oldLocation)
        {
            this.newLocation = newLocation;
            this.oldLocation = oldLocation;
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimStarSystemChangedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<SimStarSystemChangedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimStarSystemChangedMessage>(new SimStarSystemChangedMessage(null,null));
        }
    }
}
