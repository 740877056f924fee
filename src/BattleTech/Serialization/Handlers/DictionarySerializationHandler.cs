/*
 * Converts dictionaries to and from protobuf MapField members of a data object. Serialize fills
 * the map the contract object already holds, converting each value by the map's value type and
 * each key through its invariant string form. FlattenedArray values go through the array handler,
 * EnumMember values through the enum handler, NestedClass values through
 * ClassSerializationHandler, and anything else through type conversion. Deserialize builds a new
 * dictionary of the member's type, converts the entries back the same way, collects reference
 * requests from class values, and sets the dictionary only after every entry is in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using BattleTech.DataObjects;
using BattleTech.Serialization.Models;
using Google.Protobuf.Collections;

namespace BattleTech.Serialization.Handlers
{
    /// <summary>
    /// Writes dictionaries into the data object's map, keys as invariant strings; list values go
    /// through the array handler, enum values through the enum handler, class values as
    /// NestedClass. An empty map leaves the member as it is, as an empty repeated field does.
    /// </summary>
    public class DictionarySerializationHandler : IContractFieldSerializationHandler
    {
        private readonly ArraySerializationHandler arrayHandler;
        private readonly EnumSerializationHandler enumHandler;

        public DictionarySerializationHandler(ArraySerializationHandler arrayHandler, EnumSerializationHandler enumHandler)
        {
            this.arrayHandler = arrayHandler;
            this.enumHandler = enumHandler;
        }

        public bool CanHandle(DataContractFieldPair contractField, object value)
        {
            var type = contractField.ContractMemberType;
            // The handler is chosen when the contract member is a MapField of any key and value
            // types.
            return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(MapField<,>);
        }

        public bool Serialize(ProtobufSerialization serializer, DataContractFieldPair contractField, object dataObject, object fieldValue, List<object> processedReferences)
        {
            // Entries are added to the map the contract object already holds; nothing clears it
            // first, so matching keys are overwritten and the others stay.
            var map = (IDictionary)contractField.ContractGetter(dataObject);
            var mapTypes = contractField.ContractMemberType.GetGenericArguments();
            foreach (DictionaryEntry entry in (IDictionary)fieldValue)
            {
                object value = entry.Value;
                if (mapTypes[1] == typeof(FlattenedArray))
                {
                    value = value == null ? null : arrayHandler.ToFlattenedArray(serializer, (IEnumerable)value, processedReferences);
                }
                else if (mapTypes[1] == typeof(EnumMember))
                {
                    value = value == null ? null : enumHandler.ToEnumMember(value);
                }
                else if (mapTypes[1] == typeof(NestedClass))
                {
                    value = ClassSerializationHandler.ToNestedClass(serializer, value, processedReferences);
                }
                else if (value != null)
                {
                    value = ConvertTo(value, mapTypes[1]);
                }
                // A map holds no null values, so those entries are left out.
                if (value != null)
                {
                    // Keys pass through invariant text and are then converted to the map key type,
                    // so an int key 5 becomes "5" for a string map or 5 again for an int map. Two
                    // keys with the same text collapse into one, and the later entry wins.
                    map[ConvertTo(Convert.ToString(entry.Key, CultureInfo.InvariantCulture), mapTypes[0])] = value;
                }
            }
            return true;
        }

        public DeserializedClassResult Deserialize(ProtobufSerialization serializer, DataContractFieldPair contractField, object instance, object fieldValue, Dictionary<uint, object> deserializedReferences)
        {
            var map = (IDictionary)fieldValue;
            if (map.Count == 0)
            {
                return DeserializedClassResult.CreateSuccess();
            }
            var dictionaryType = contractField.InstanceMemberType;
            var types = dictionaryType.GetGenericArguments();
            // An interface member type such as IDictionary<K,V> is built as Dictionary<K,V>; other
            // types need a parameterless constructor.
            var dictionary = (IDictionary)Activator.CreateInstance(dictionaryType.IsInterface ? typeof(Dictionary<,>).MakeGenericType(types) : dictionaryType);
            var requests = new List<ReferenceRequiredRequest>();
            foreach (DictionaryEntry entry in map)
            {
                var key = ConvertTo(entry.Key, types[0]);
                var value = entry.Value;
                // The runtime type of the stored value, not the member's declared type, picks the
                // conversion.
                if (value is FlattenedArray)
                {
                    dictionary[key] = arrayHandler.FromFlattenedArray(serializer, (FlattenedArray)value, types[1], null, ArraySerializationOptions.None, deserializedReferences, requests);
                }
                else if (value is EnumMember)
                {
                    dictionary[key] = enumHandler.FromEnumMember((EnumMember)value, types[1]);
                }
                else if (value is NestedClass)
                {
                    // The key is declared inside the loop body, so each closure captures its own
                    // key. An unresolved reference is recorded with the dictionary and key so that
                    // it can be stored later.
                    var result = ClassSerializationHandler.FromNestedClass(serializer, (NestedClass)value, types[1], null, false, deserializedReferences, v => dictionary[key] = v,
                        (referenceId, classType) => ReferenceRequiredRequest.CreateDictionaryRequest(dictionary, key, referenceId, classType));
                    requests.AddRange(result.ReferenceRequests);
                }
                else
                {
                    dictionary[key] = ConvertTo(value, types[1]);
                }
            }
            // The member is replaced, not merged, so any entries the instance held before are
            // gone.
            contractField.InstanceSetter(ref instance, dictionary);
            return DeserializedClassResult.CreateSuccess(requests);
        }

        private static object ConvertTo(object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Null values and values already of the target type pass through unchanged; a nullable
            // target is converted to its underlying type.
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsEnum)
            {
                // Enum.Parse accepts member names (case-sensitive) and numeric strings and throws
                // ArgumentException for anything else. Numbers go through Enum.ToObject, which
                // does not check them against the defined members.
                return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
