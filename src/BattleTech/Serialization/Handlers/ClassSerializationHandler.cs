using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BattleTech.DataObjects;
using BattleTech.Serialization.Factories;
using BattleTech.Serialization.Models;
using BattleTech.Serialization.Structs;
using Google.Protobuf;
using ZENVORIA.Logging;

namespace BattleTech.Serialization.Handlers
{
    /// <summary>
    /// Writes class members as NestedClass (class id, data, reference id) and reads them back. A
    /// class packed by a serialization factory is unpacked to the member's type. A member whose data
    /// object field is a message type nested in the data object (the lobby settings' lance size, map
    /// and mood) holds the member's data as the member's own data object writes it; a message center
    /// message carried as a queued message holds its message type and the message as a NestedClass.
    /// </summary>
    public class ClassSerializationHandler : IContractFieldSerializationHandler
    {
        private static readonly ILog logger = Logger.GetLogger("Serialization");

        /// <summary>The highest reference id met so far, per running serialization.</summary>
        private static readonly ConditionalWeakTable<ProtobufSerialization, StrongBox<uint>> highestReferenceIds = new ConditionalWeakTable<ProtobufSerialization, StrongBox<uint>>();

        public bool CanHandle(DataContractFieldPair contractField, object value)
        {
            return contractField.ContractMemberType == typeof(NestedClass) || contractField.ContractMemberType == typeof(HBSMQueuedMessage) || IsNestedMessage(contractField.ContractMemberType);
        }

        private static bool IsNestedMessage(Type contractMemberType)
        {
            return typeof(IMessage).IsAssignableFrom(contractMemberType) && contractMemberType.DeclaringType != null && contractMemberType.DeclaringType.Name == "Types";
        }

        public bool Serialize(ProtobufSerialization serializer, DataContractFieldPair contractField, object dataObject, object fieldValue, List<object> processedReferences)
        {
            if (contractField.ContractMemberType == typeof(HBSMQueuedMessage))
            {
                contractField.ContractSetter(ref dataObject, new HBSMQueuedMessage { MessageType1 = (int)((MessageCenterMessage)fieldValue).MessageType, Message1 = ToNestedClass(serializer, fieldValue, processedReferences) });
                return true;
            }
            if (IsNestedMessage(contractField.ContractMemberType))
            {
                var parser = (MessageParser)contractField.ContractMemberType.GetProperty("Parser").GetValue(null, null);
                contractField.ContractSetter(ref dataObject, parser.ParseFrom(serializer.SerializeClass(fieldValue, processedReferences).ClassData));
                return true;
            }
            contractField.ContractSetter(ref dataObject, ToNestedClass(serializer, fieldValue, processedReferences));
            return true;
        }

        public DeserializedClassResult Deserialize(ProtobufSerialization serializer, DataContractFieldPair contractField, object instance, object fieldValue, Dictionary<uint, object> deserializedReferences)
        {
            var setter = contractField.InstanceSetter;
            if (fieldValue is HBSMQueuedMessage queued)
            {
                fieldValue = queued.Message1;
            }
            else if (IsNestedMessage(contractField.ContractMemberType))
            {
                var target = serializer.ContractManager.GetContract(contractField.InstanceMemberType).FunctionalityObjectFactory();
                var result = serializer.DeserializeClass(((IMessage)fieldValue).ToByteArray(), target);
                foreach (var reference in result.DeserializedReferences)
                {
                    deserializedReferences[reference.Key] = reference.Value;
                }
                setter(ref instance, target);
                return DeserializedClassResult.CreateSuccess(result.ReferenceRequests);
            }
            return FromNestedClass(serializer, (NestedClass)fieldValue, contractField.InstanceMemberType, contractField.InstanceGetter(instance), false, deserializedReferences,
                value => setter(ref instance, value),
                (referenceId, classType) => ReferenceRequiredRequest.CreatePropertyRequest(instance, setter, referenceId, classType));
        }

        /// <summary>
        /// A null value is written as an empty NestedClass (reference id 0).
        /// </summary>
        internal static NestedClass ToNestedClass(ProtobufSerialization serializer, object value, List<object> processedReferences)
        {
            return value == null ? new NestedClass() : serializer.SerializeNestedClass(value, processedReferences);
        }

        /// <summary>
        /// Reference ids are given out in the order objects are first written, and objects are read
        /// in that same order. So an id above the highest one met so far is a new object (even when
        /// its data is empty because every field holds its default), and any other id refers to an
        /// object restored elsewhere: that one is linked through a request once the graph is read.
        /// An existing object of the stored class is filled in place when reuseExisting is set, or
        /// when it is an engine object, which cannot be constructed here.
        /// </summary>
        internal static DeserializedClassResult FromNestedClass(ProtobufSerialization serializer, NestedClass nested, Type targetType, object existing, bool reuseExisting, Dictionary<uint, object> deserializedReferences, Action<object> assign, Func<uint, uint, ReferenceRequiredRequest> requestReference)
        {
            if (nested == null || nested.ReferenceId == 0)
            {
                assign(null);
                return DeserializedClassResult.CreateSuccess();
            }

            var highest = highestReferenceIds.GetOrCreateValue(serializer);
            if (nested.ReferenceId <= highest.Value)
            {
                object known;
                if (deserializedReferences.TryGetValue(nested.ReferenceId, out known))
                {
                    assign(known);
                    return DeserializedClassResult.CreateSuccess();
                }
                return DeserializedClassResult.CreateSuccess(new List<ReferenceRequiredRequest> { requestReference(nested.ReferenceId, nested.ClassType) });
            }
            highest.Value = nested.ReferenceId;

            var contract = serializer.ContractManager.GetContract(nested.ClassType);
            if (contract == null)
            {
                logger.LogError($"No class contract exists for class id {nested.ClassType}; member of type {targetType} left unset.");
                return DeserializedClassResult.CreateSuccess();
            }
            var contractType = contract.FunctionalityObjectType;
            bool packed = typeof(ISerializationFactory).IsAssignableFrom(contractType);
            object target = null;
            if (!packed && existing != null && existing.GetType() == contractType && (reuseExisting || existing is UnityEngine.Object))
            {
                target = existing;
            }
            else
            {
                target = contract.FunctionalityObjectFactory();
            }
            if (target == null)
            {
                logger.LogError($"Cannot create an instance of {contractType} for a member of type {targetType}.");
                return DeserializedClassResult.CreateSuccess();
            }

            var result = serializer.DeserializeClass(nested.ClassData.ToByteArray(), target);
            foreach (var reference in result.DeserializedReferences)
            {
                deserializedReferences[reference.Key] = reference.Value;
            }

            object value = target;
            if (packed)
            {
                var factory = (ISerializationFactory)target;
                var unpackType = Nullable.GetUnderlyingType(targetType) ?? targetType;
                if (Array.IndexOf(factory.HandlesTypes(), unpackType) < 0)
                {
                    unpackType = factory.HandlesTypes()[0];
                }
                value = factory.Unpack(unpackType);
            }
            deserializedReferences[nested.ReferenceId] = value;
            assign(value);
            return DeserializedClassResult.CreateSuccess(result.ReferenceRequests);
        }
    }
}
