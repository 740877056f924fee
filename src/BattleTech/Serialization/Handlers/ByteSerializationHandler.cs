using System;
using System.Collections.Generic;
using BattleTech.Serialization.Models;
using Google.Protobuf;

namespace BattleTech.Serialization.Handlers
{
    /// <summary>
    /// Writes byte and byte[] members as a ByteString (a single byte as one byte). An empty
    /// ByteString, which is also what an unset member reads as, leaves the member as it is.
    /// </summary>
    public class ByteSerializationHandler : IContractFieldSerializationHandler
    {
        public bool CanHandle(DataContractFieldPair contractField, object value)
        {
            return contractField.ContractMemberType == typeof(ByteString);
        }

        public bool Serialize(ProtobufSerialization serializer, DataContractFieldPair contractField, object dataObject, object fieldValue, List<object> processedReferences)
        {
            var bytes = fieldValue as byte[] ?? new[] { Convert.ToByte(fieldValue) };
            contractField.ContractSetter(ref dataObject, ByteString.CopyFrom(bytes));
            return true;
        }

        public DeserializedClassResult Deserialize(ProtobufSerialization serializer, DataContractFieldPair contractField, object instance, object fieldValue, Dictionary<uint, object> deserializedReferences)
        {
            var bytes = (ByteString)fieldValue;
            if (bytes.Length > 0)
            {
                var type = contractField.InstanceMemberType;
                object value = type == typeof(byte) || type == typeof(byte?) ? bytes[0] : bytes.ToByteArray();
                contractField.InstanceSetter(ref instance, value);
            }
            return DeserializedClassResult.CreateSuccess();
        }
    }
}
