/*
 * Message of type OnInternetDiscovered carrying an IP address string, which is given to the
 * constructor and kept in a settable property. JSON conversion goes through
 * JSONSerializationUtility.
 */
namespace BattleTech
{
    public class InternetDiscoveredMessage : MessageCenterMessage
    {
        public string IPAddress { get; set; }

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnInternetDiscovered;
            }
        }

        public InternetDiscoveredMessage(string ipAddress)
        {
            IPAddress = ipAddress;
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<InternetDiscoveredMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<InternetDiscoveredMessage>(this, json);
        }

        /// <summary>
        /// The template passes null for the address, so no address from this instance ends up in
        /// the template.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<InternetDiscoveredMessage>(new InternetDiscoveredMessage(null));
        }
    }
}
