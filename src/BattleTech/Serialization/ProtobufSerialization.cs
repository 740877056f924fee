/*
 * Serializes objects to protobuf bytes and reads them back, using contracts from
 * DataContractManager. Serialize and Deserialize store the target mask and mask operation on this
 * object before working, so nested calls that handlers make back into this object select fields
 * with the same mask. The object therefore carries per-call state. Writing walks the contract
 * fields, copying each value into the generated message or passing it to the first handler that
 * accepts it. Instances met again through SerializeNestedClass are written as reference ids.
 * Reading parses the bytes, fills the given instance field by field, collects reference requests
 * from handlers, and resolves them at the end against an id-to-object map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BattleTech.DataObjects;
using BattleTech.Serialization.Factories;
using BattleTech.Serialization.Handlers;
using BattleTech.Serialization.Models;
using BattleTech.Serialization.Utility;
using Google.Protobuf;
using ZENVORIA.Logging;
using Vexe.Extensions;
using ILog = ZENVORIA.Logging.ILog;

namespace BattleTech.Serialization
{
    public class ProtobufSerialization : ProtobufBaseSerialization, ISerialization
    {
        private static readonly ILog logger = Logger.GetLogger("Serialization");

        private readonly ClassTypeResolver classResolver;

        public DataContractManager ContractManager { get; protected set; }
        public SerializationFactoryManager SerializationFactoryManager { get; protected set; }

        public SerializationTarget TargetMask { get; protected set; }
        public TargetMaskOperation MaskOperation { get; private set; }

        public List<IContractFieldSerializationHandler> SerializationHandlers { get; protected set; }


        public ProtobufSerialization(DataContractManager contractManager, SerializationFactoryManager factoryManager, ClassTypeResolver classResolver, IEnumerable<IContractFieldSerializationHandler> handlers)
        {
            this.ContractManager = contractManager;
            this.SerializationFactoryManager = factoryManager;
            this.SerializationHandlers = handlers.ToList();
            this.classResolver = classResolver;
        }

        /// <summary>
        /// DeserializeClass picks the contract from existingInstance's runtime type, so a non-null
        /// instance has to be passed; the returned value is result.Instance cast with as, which
        /// gives null if it is not a T.
        /// </summary>
        public T Deserialize<T>(byte[] data, SerializationTarget target, TargetMaskOperation maskOperation, T existingInstance = default(T)) where T : class
        {
            TargetMask = target;
            MaskOperation = maskOperation;

            var result = DeserializeClass(data, existingInstance);

            // References are attached only after the whole message has been read, so an id can
            // refer to an object that appears later in the data.
            CompleteReferences(result.ReferenceRequests, result.Instance, result.DeserializedReferences);

            return result.Instance as T;
        }

        public object Deserialize(byte[] data, SerializationTarget target, TargetMaskOperation maskOperation, object existingInstance = null)
        {
            TargetMask = target;
            MaskOperation = maskOperation;

            var result = DeserializeClass(data, existingInstance);

            CompleteReferences(result.ReferenceRequests, result.Instance, result.DeserializedReferences);

            return result.Instance;
        }

        /// <summary>
        /// Unlike the public Deserialize overloads, this leaves reference requests unresolved and
        /// returns them with the id-to-object map built while reading.
        /// </summary>
        public DeserializedClassResult DeserializeClass(byte[] data, object existingInstance)
        {
            var processedReferences = new Dictionary<uint, object>();
            var referenceRequests = new List<ReferenceRequiredRequest>();

            var contract = ContractManager.GetContract(existingInstance.GetType());
            var iMessage = contract.GetParser().ParseFrom(data);
            var contractFields = contract.GetFields(TargetMask, MaskOperation);

            var walker = DataObjectWalker.Create(iMessage);

            for (int i = 0; i < contractFields.Count; i++)
            {
                var contractField = contractFields[i];
                // A null from the contract getter means the field is absent from this message.
                var contractMemberValue = contractField.ContractGetter(iMessage);

                // this member doesn't exist in the serialization target
                if (contractMemberValue == null)
                {
                    // Upgrade builders are tried in registration order, and the first that returns
                    // true ends the search; if none does, the member keeps its current value.
                    if (contract.RegisteredUpgradeBuilders.Any())
                    {
                        for (int j = 0; j < contract.RegisteredUpgradeBuilders.Count; j++)
                        {
                            if (contract.RegisteredUpgradeBuilders[j].HandleUpgrade(contractField.MemberName, contractField.InstanceMemberType, existingInstance, walker, contractField.InstanceSetter))
                            {
                                break;
                            }
                        }
                    }

                    continue;
                }

                // if this is a repeated field but it's count is 0, let's ignore it
                if (IsRepeatedField(contractField) && (int)contractField.ContractMemberType.GetProperty("Count").GetValue(contractMemberValue, null) < 1)
                {
                    continue;
                }

                try
                {
                    // handle it
                    var handler = SerializationHandlers.FirstOrDefault(h => h.CanHandle(contractField, contractMemberValue));
                    if (handler == null)
                    {
                        // With no handler, the protobuf value is assigned to the instance member
                        // as is, and no reference requests arise.
                        contractField.InstanceSetter(ref existingInstance, contractMemberValue);
                        continue;
                    }

                    var result = handler.Deserialize(this, contractField, existingInstance, contractMemberValue, processedReferences);
                    // Reference requests from a result without Success are dropped.
                    if (result.Success)
                    {
                        referenceRequests.AddRange(result.ReferenceRequests);
                    }
                }
                catch (Exception e)
                {
                    logger.LogException($@"
Unable to deserialize {contract.FunctionalityObjectType.Name}:
    Contract: {contract.ContractName}
    Member Name: {contractField.MemberName}
    Contract Member Type: {contractField.ContractMemberType}
    Instance Member Type: {contractField.InstanceMemberFieldType}
    Serialization Targets: {contractField.SerializationTargets}
    Exception Message: {e.Message}
    Exception Stacktrace: {e.StackTrace}
", e);
                    // Deserialization rethrows after logging, while SerializeClass logs and
                    // carries on with the next field.
                    throw;
                }
            }

            // These run after every field is assigned but before the public Deserialize calls
            // CompleteReferences, so reference members are not yet attached when they run.
            for (int i = 0; i < contract.PostDeserializationMethods.Length; i++)
            {
                contract.PostDeserializationMethods[i].Invoke(existingInstance);
            }

            return new DeserializedClassResult()
            {
                Instance = existingInstance,
                DeserializedReferences = processedReferences,
                ReferenceRequests = referenceRequests
            };
        }

        private void CompleteReferences(List<ReferenceRequiredRequest> referenceRequests, object existingInstance, Dictionary<uint, object> deserializedReferences)
        {
            for (int i = 0; i < referenceRequests.Count; i++)
            {
                var request = referenceRequests[i];

                if (!deserializedReferences.ContainsKey(request.ReferenceId))
                {
                    // An unknown id is logged and skipped, leaving that member unset.
                    logger.LogError("Attempted to attach reference but found no reference by the key: " + request.ReferenceId + ", and class type: " + classResolver.ResolveType(request.ClassType).FullName + ", and class id: " + request.ClassType + ", for object instance of type: " + request.Instance.GetType().FullName);
                    continue;
                }
                var reference = deserializedReferences[request.ReferenceId];
                request.ReferenceSetterDelegate(reference);
            }
        }

        /// <summary>
        /// An instance already in processedReferences, compared by reference, is written as class
        /// id and reference id with no data, which keeps cycles from recursing forever. The
        /// instance is added before SerializeClass runs, so a pointer back to it from inside its
        /// own members also becomes a reference.
        /// </summary>
        public NestedClass SerializeNestedClass(object instance, List<object> processedReferences)
        {
            var type = instance.GetType();
            if (processedReferences.Any(pr => pr == instance))
            {
                // Uses the factory type's class id when a factory handles the type, matching the
                // contract SerializeClass uses when it serializes the factory in the instance's
                // place.
                var factoryType = SerializationFactoryManager.GetFactoryType(type) ?? type;
                return new NestedClass()
                {
                    ClassType = ContractManager.GetClassID(factoryType),
                    ReferenceId = GetReferenceIdFor(processedReferences, instance)
                };
            }

            processedReferences.Add(instance);

            var classResult = SerializeClass(instance, processedReferences);

            return new NestedClass()
            {
                ClassType = classResult.ClassID,
                ClassData = ByteString.CopyFrom(classResult.ClassData),
                ReferenceId = GetReferenceIdFor(processedReferences, instance)
            };
        }

        /// <summary>
        /// Ids are one-based positions in the processed list, so 0 means not found; e.g. the third
        /// distinct instance added gets id 3.
        /// </summary>
        private uint GetReferenceIdFor(List<object> references, object instance)
        {
            for (uint i = 0; i < references.Count; i++)
            {
                if (references[(int)i] == instance)
                {
                    return i + 1;
                }
            }

            return 0;
        }

        public byte[] Serialize<T>(T instance, SerializationTarget target, TargetMaskOperation maskOperation) where T : class
        {
            TargetMask = target;
            MaskOperation = maskOperation;

            // Starts with an empty reference list; only objects passed through
            // SerializeNestedClass are tracked for reuse.
            var result = SerializeClass(instance);

            return result.ClassData;
        }

        public SerializedClassResult SerializeClass(object serializableInstance, List<object> processedReferences = null)
        {
            if (processedReferences == null)
            {
                processedReferences = new List<object>();
            }

            object instanceToSerialize = serializableInstance;

            // When a factory handles the exact runtime type, a new factory is packed with the
            // instance and serialized in its place, using the factory's contract and fields; pre-
            // and post-serialization methods still run on the original instance.
            var factory = SerializationFactoryManager.GetFactoryForType(instanceToSerialize.GetType());
            if (factory != null)
            {
                factory.Pack(serializableInstance.GetType(), instanceToSerialize);
                instanceToSerialize = factory;
            }
            var contract = ContractManager.GetContract(instanceToSerialize.GetType());
            if (contract == null)
            {
                logger.LogError($"Contract is null for instanceType [{instanceToSerialize.GetType()}]. This usually means that this class is missing a SerializableContract attribute. Verify that the class has valid markup.");
            }
            if (contract.DataObjectFactory == null)
            {
                logger.LogError($"Contract.DataObjectFactory is null for instanceType [{instanceToSerialize.GetType()}]. This usually means that an item this class is serializing needs to have the protobuffs regenerated. Go do that.");    
            }
            // A fresh message object to receive the field values.
            var serialiedObject = contract.DataObjectFactory(null);
            var contractFields = contract.GetFields(TargetMask, MaskOperation);

            for (int i = 0; i < contract.PreSerializationMethods.Length; i++)
            {
                contract.PreSerializationMethods[i].Invoke(serializableInstance);
            }

            for (int i = 0; i < contractFields.Count; i++)
            {
                var contractField = contractFields[i];
                var instanceMemberValue = contractField.InstanceGetter(instanceToSerialize);

                // Null members are skipped, so the message keeps its default for that field.
                if (instanceMemberValue == null)
                {
                    continue;
                }

                try
                {
                    // handle it
                    var handler = SerializationHandlers.FirstOrDefault(h => h.CanHandle(contractField, instanceMemberValue));
                    if (handler == null)
                    {
                        contractField.ContractSetter(ref serialiedObject, instanceMemberValue);
                        continue;
                    }

                    // The handler writes into the message itself and may recurse through
                    // SerializeNestedClass with the same processedReferences list.
                    handler.Serialize(this, contractField, serialiedObject, instanceMemberValue, processedReferences);
                }
                catch (Exception e)
                {
                    logger.LogException($@"
Unable to serialize {contract.FunctionalityObjectType.Name}:
    Contract: {contract.ContractName}
    Member Name: {contractField.MemberName}
    Contract Member Type: {contractField.ContractMemberType}
    Instance Member Type: {contractField.InstanceMemberFieldType}
    Serialization Targets: {contractField.SerializationTargets}
    Exception Message: {e.Message}
    Exception Stacktrace: {e.StackTrace}
", e);
                }
            }

            using (var ms = new MemoryStream())
            {
                ((IMessage)serialiedObject).WriteTo(ms);
                // Post-serialization methods run after the message has been written to the stream
                // but before the bytes are copied out.
                for (int i = 0; i < contract.PostSerializationMethods.Length; i++)
                {
                    contract.PostSerializationMethods[i].Invoke(serializableInstance);
                }

                var result = new SerializedClassResult()
                {
                    ClassData = ms.ToArray(),
                    ClassID = contract.ID
                };

                return result;
            }
        }
    }
}
