// Stand-in for fastJSON's JSON entry point: parsing to plain dictionaries/lists and writing objects,
// handed on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Numerics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using fastJSON.Reflection;

namespace fastJSON
{
	public static class JSON
	{
		/// <summary>Default parameters.</summary>
		public static JSONParameters Parameters = new JSONParameters();

		/// <summary>
		/// Parses JSON into plain values: objects become Dictionary&lt;string, object&gt;, arrays
		/// List&lt;object&gt;, integers long, other numbers double; strings, bools and null as they
		/// are. Dates stay strings.
		/// </summary>
		public static object Parse(string json)
		{
			using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				reader.FloatParseHandling = FloatParseHandling.Double;
				JToken token = JToken.ReadFrom(reader);
				while (reader.Read())
				{
					if (reader.TokenType != JsonToken.Comment)
					{
						throw new JsonReaderException("Unexpected content after the JSON value.");
					}
				}
				return ToPlain(token);
			}
		}

		/// <summary>The same as Parse: the untyped form of the data.</summary>
		public static object ToObject(string json, bool untyped)
		{
			return Parse(json);
		}

		/// <summary>Writes obj as indented JSON; see MemberResolver for what is written.</summary>
		public static string ToNiceJSON(object obj, JSONParameters parameters)
		{
			JsonSerializerSettings settings = new JsonSerializerSettings
			{
				ContractResolver = MemberResolver.For(parameters ?? Parameters),
				ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
				Formatting = Formatting.Indented,
				Converters = { new Newtonsoft.Json.Converters.StringEnumConverter(), new KeyValueDictionaryConverter() }
			};
			return JsonConvert.SerializeObject(obj, settings);
		}

		private static object ToPlain(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JProperty property in ((JObject)token).Properties())
					{
						dict[property.Name] = ToPlain(property.Value);
					}
					return dict;
				case JTokenType.Array:
					List<object> list = new List<object>();
					foreach (JToken item in (JArray)token)
					{
						list.Add(ToPlain(item));
					}
					return list;
				case JTokenType.Integer:
					object value = ((JValue)token).Value;
					return (value is BigInteger) ? (object)(double)(BigInteger)value : Convert.ToInt64(value);
				case JTokenType.Float:
					return Convert.ToDouble(((JValue)token).Value);
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}
	}
}
