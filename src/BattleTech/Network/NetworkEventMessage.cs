/*
 * Message-center message of type NetworkEvent carrying an event kind, a text and its socket
 * connection, converted to and from JSON by JSONSerializationUtility.
 */
using BattleTech.Common;
using ZENVORIA.Util;

namespace BattleTech.Network
{
    public class NetworkEventMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.NetworkEvent;
        public NetworkEventType EventType { get; set; }
        public string Message { get; set; }

        public SocketConnection Connection { get; set; }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // Serializes a fresh instance, so the template holds only default values.
            return JSONSerializationUtility.ToJSON(new NetworkEventMessage());
        }
    }
}
