using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BattleTech.Common.Json
{
    /// <summary>
    /// Writes an IPEndPoint as { "Address": "...", "Port": n } and reads it back.
    /// </summary>
    public class IPEndPointConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(IPEndPoint);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            IPEndPoint endPoint = value as IPEndPoint;
            if (endPoint == null)
            {
                // Null becomes JSON null, which the first check in ReadJson turns back into null.
                writer.WriteNull();
                return;
            }
            writer.WriteStartObject();
            writer.WritePropertyName("Address");
            // The address goes out as its text form, the same form IPAddressConverter uses.
            writer.WriteValue(endPoint.Address.ToString());
            writer.WritePropertyName("Port");
            writer.WriteValue(endPoint.Port);
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            // JObject.Load expects the reader to be at the start of an object; any other token,
            // such as a bare string, throws here.
            JObject endPointJson = JObject.Load(reader);
            // Both properties are required: a missing Address hands IPAddress.Parse a null, and a
            // missing Port can't be cast to int, so either one throws. The port must also lie
            // within 0..65535, or the IPEndPoint constructor throws.
            return new IPEndPoint(IPAddress.Parse((string)endPointJson["Address"]), (int)endPointJson["Port"]);
        }
    }
}
