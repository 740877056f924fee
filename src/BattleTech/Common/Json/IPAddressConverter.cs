using System;
using System.Net;
using Newtonsoft.Json;

namespace BattleTech.Common.Json
{
    /// <summary>
    /// Writes an IPAddress as its text form and reads it back.
    /// </summary>
    public class IPAddressConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(IPAddress);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A null address is written as JSON null, which ReadJson turns back into null.
            writer.WriteValue(value == null ? null : value.ToString());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            string text = reader.Value as string;
            // A null, non-string or empty value reads as null. Any other text goes to
            // IPAddress.Parse, which throws a FormatException for text that is not a valid
            // address.
            return string.IsNullOrEmpty(text) ? null : IPAddress.Parse(text);
        }
    }
}
