// Stand-in for fastJSON's member reflection: which fields and properties go into JSON, and how
// dictionaries are written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace fastJSON.Reflection
{
	/// <summary>
	/// Writes public instance fields, readonly ones included, and properties with a public getter
	/// (those without any setter only when ShowReadOnlyProperties is set), plus non-public ones
	/// marked [JsonSerialized]; members marked [JsonIgnore] are left out.
	/// </summary>
	internal sealed class MemberResolver : DefaultContractResolver
	{
		private static readonly MemberResolver plain = new MemberResolver(false);
		private static readonly MemberResolver withReadOnly = new MemberResolver(true);

		private readonly bool showReadOnly;

		private MemberResolver(bool showReadOnly)
		{
			this.showReadOnly = showReadOnly;
		}

		public static MemberResolver For(JSONParameters parameters)
		{
			return parameters.ShowReadOnlyProperties ? withReadOnly : plain;
		}

		protected override List<MemberInfo> GetSerializableMembers(Type objectType)
		{
			List<MemberInfo> members = new List<MemberInfo>();
			HashSet<string> names = new HashSet<string>();
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type type = objectType; type != null && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(flags))
				{
					if (Include(field, field.IsPublic) && names.Add(field.Name))
					{
						members.Add(field);
					}
				}
				foreach (PropertyInfo property in type.GetProperties(flags))
				{
					MethodInfo getter = property.GetGetMethod(true);
					if (getter == null || property.GetIndexParameters().Length > 0)
					{
						continue;
					}
					// A read-only property of its own type (a normalised copy, say) would recurse forever.
					// A property with a setter of any access can be read back, so it is written (defs keep theirs private).
					bool readOnly = property.GetSetMethod(true) == null;
					bool shown = getter.IsPublic && (!readOnly || (showReadOnly && property.PropertyType != type));
					if (Include(property, shown) && names.Add(property.Name))
					{
						members.Add(property);
					}
				}
			}
			return members;
		}

		private static bool Include(MemberInfo member, bool shown)
		{
			if (member.IsDefined(typeof(JsonIgnore), true) || member.IsDefined(typeof(CompilerGeneratedAttribute), false))
			{
				return false;
			}
			return shown || member.IsDefined(typeof(JsonSerialized), true);
		}

		// A type that marks its own members for JSON (a tag set, say) is written as those members, not as a list.
		protected override JsonContract CreateContract(Type objectType)
		{
			return typeof(IEnumerable).IsAssignableFrom(objectType) && GetSerializableMembers(objectType).Exists(m => m.IsDefined(typeof(JsonSerialized), true))
				? CreateObjectContract(objectType)
				: base.CreateContract(objectType);
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			JsonProperty property = base.CreateProperty(member, memberSerialization);
			property.Ignored = false;
			property.Readable = true;
			return property;
		}
	}

	/// <summary>
	/// Writes every dictionary as a list of {"k": key, "v": value} entries, the form that the
	/// readers in src turn back into dictionaries.
	/// </summary>
	internal sealed class KeyValueDictionaryConverter : JsonConverter
	{
		public override bool CanRead { get { return false; } }

		public override bool CanConvert(Type objectType)
		{
			return typeof(IDictionary).IsAssignableFrom(objectType);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteStartArray();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				writer.WriteStartObject();
				writer.WritePropertyName("k");
				serializer.Serialize(writer, entry.Key);
				writer.WritePropertyName("v");
				serializer.Serialize(writer, entry.Value);
				writer.WriteEndObject();
			}
			writer.WriteEndArray();
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}
	}
}
