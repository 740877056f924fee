/*
 * Per-field serialization handler: CanHandle tests a contract field and value, and Deserialize and
 * Serialize convert that field through a ProtobufSerialization instance.
 */
using System.Collections.Generic;
using BattleTech.Serialization.Models;

namespace BattleTech.Serialization.Handlers
{
	public interface IContractFieldSerializationHandler
	{
		bool CanHandle(DataContractFieldPair contractField, object value);

		/// <summary>
		/// Takes a map of already deserialized objects keyed by uint and returns a
		/// DeserializedClassResult.
		/// </summary>
		DeserializedClassResult Deserialize(ProtobufSerialization serializer, DataContractFieldPair contractField, object instance, object fieldValue, Dictionary<uint, object> deserializedReferences);

		bool Serialize(ProtobufSerialization serializer, DataContractFieldPair contractField, object dataObject, object fieldValue, List<object> processedReferences);
	}
}
