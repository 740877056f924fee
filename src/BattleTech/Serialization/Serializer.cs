using System;
using System.Linq;
using System.Reflection;
using BattleTech.Serialization.Factories;
using BattleTech.Serialization.Handlers;
using BattleTech.Serialization.Models;
using BattleTech.Serialization.Utility;
using ZENVORIA;
using ZENVORIA.Util;
using ZENVORIA.Logging;
using Vexe.Extensions;

namespace BattleTech.Serialization {
    /// <summary>
    /// Static entry point for the serialization protocol. Setup runs lazily on first use, and every
    /// serialize or deserialize call runs under one shared lock.
    /// </summary>
    public static class Serializer {

#region Public Methods
        /// <summary>
        /// Serializes the given instance using BattleTech Serialization Protocol.
        /// </summary>
        /// <typeparam name="T">Type of provided instance.</typeparam>
        /// <param name="instance">Instance to serialize.</param>
        /// <param name="target">Serialization field target. This dictates what class members should be written into serialized data.</param>
        /// <param name="maskOperation">The semantics used for comparing if a data field is a suitable target. If <see cref="TargetMaskOperation.EQUALS"/> is set,
        /// then only data fields whos Serialization Target is exactly the same as the provided target option.</param>
        /// <returns>Serialized byte array.</returns>
        public static byte[] Serialize<T>(T instance, SerializationTarget target = SerializationTarget.All, TargetMaskOperation maskOperation = TargetMaskOperation.HAS_ANY) where T : class {
            // The first call pays for a reflection scan of every loaded assembly. Assemblies
            // loaded after that scan are never looked at.
            if (!initialized) {
                PrepareSerializer();
            }
            // An unregistered type is logged and yields a zero-length array instead of throwing,
            // so callers must treat an empty result as "nothing written".
            if (!dataContractManager.ContainsContract(typeof(T))) {
                logger.LogError($"No class contract exists for {typeof(T).Name}. Did you try to serialize this by mistake?");
                return new byte[0];
            }
            // A new ProtobufSerialization is built for each call over the shared static managers.
            // The lock means only one call runs at a time, across both directions.
            lock (lockObject) {
                ProtobufSerialization serialization = new ProtobufSerialization(dataContractManager, serializationFactoryManager, classResolver, serializationHandlers);
                return serialization.Serialize(instance, target, maskOperation);
            }
        }

        /// <summary>
        /// Serializes the given instance using BattleTech Serialization Protocol.
        /// </summary>
        /// <param name="instance">Instance to serialize.</param>
        /// <param name="instanceType">The actual type of the instance. It must have serialization contracts already.</param>
        /// <param name="target">Serialization field target. This dictates what class members should be written into serialized data.</param>
        /// <param name="maskOperation">The semantics used for comparing if a data field is a suitable target. If <see cref="TargetMaskOperation.EQUALS"/> is set,
        /// then only data fields whos Serialization Target is exactly the same as the provided target option.</param>
        /// <returns>Serialized byte array.</returns>
        public static byte[] Serialize(object instance, Type instanceType, SerializationTarget target = SerializationTarget.All, TargetMaskOperation maskOperation = TargetMaskOperation.HAS_ANY) {
            if (!initialized) {
                PrepareSerializer();
            }
            if (!dataContractManager.ContainsContract(instanceType)) {
                logger.LogError($"No class contract exists for {instanceType.Name}. Did you try to serialize this by mistake?");
                return new byte[0];
            }
            lock (lockObject) {
                ProtobufSerialization serialization = new ProtobufSerialization(dataContractManager, serializationFactoryManager, classResolver, serializationHandlers);
                return serialization.Serialize(instance, target, maskOperation);
            }
        }

        /// <summary>
        /// Deserializes the given instance using BattleTech Serialization protocol.
        /// </summary>
        /// <typeparam name="T">Type of provided instance.</typeparam>
        /// <param name="data">Data to deserialize into instance.</param>
        /// <param name="target">Serialization field target. This dictates what class members should be read out of the serialized data.</param>
        /// <param name="maskOperation">The semantics used for comparing if a data field is a suitable target. If <see cref="TargetMaskOperation.EQUALS"/> is set,
        /// then only data fields whos Serialization Target is exactly the same as the provided target option.</param>
        /// <param name="instance">Instance to deserialize into. If this parameter is provided, then no instance will be created and the provided instance will have data deserialized into it.</param>
        /// <exception cref="Exception">If the class has attempted to expose an abstract class's default costructor, which is impossible.</exception>
        /// <returns>Instance with data deserilized into it.</returns>
        public static T Deserialize<T>(byte[] data, SerializationTarget target = SerializationTarget.All, TargetMaskOperation maskOperation = TargetMaskOperation.HAS_ANY, object instance = null) where T : class {
            // This holds when T is MonoBehaviour or a type derived from it. Such a T
            // needs a caller-supplied instance, because one cannot be constructed here.
            if (typeof(UnityEngine.MonoBehaviour).IsAssignableFrom(typeof(T))) {
                if (instance == null) {
                    logger.LogError("Serializer cannot create MonoBehaviours.");
                    return null;
                }
            }
            if (!initialized) {
                PrepareSerializer();
            }
            // The instance is created before the contract check, so a type without a contract gets
            // back a fresh default-constructed object, not null.
            if (instance == null) {
                instance = typeof(T).DelegateForCtor().Invoke();
            }
            // Without a contract, the data is ignored and the instance is returned untouched.
            if (!dataContractManager.ContainsContract(typeof(T))) {
                logger.LogError($"No class contract exists for {typeof(T).Name}. Did you try to deserialize this by mistake?");
                return (T) instance;
            }
            lock (lockObject) {
                ProtobufSerialization serialization = new ProtobufSerialization(dataContractManager, serializationFactoryManager, classResolver, serializationHandlers);
                return serialization.Deserialize(data, target, maskOperation, (T) instance);
            }
        }

        /// <summary>
        /// Deserializes the given instance using BattleTech Serialization protocol.
        /// </summary>
        /// <param name="data">Data to deserialize into instance.</param>
        /// <param name="instanceType">Type of instance to create.</param>
        /// <param name="target">Serialization field target. This dictates what class members should be read out of the serialized data.</param>
        /// <param name="maskOperation">The semantics used for comparing if a data field is a suitable target. If <see cref="TargetMaskOperation.EQUALS"/> is set,
        /// then only data fields whos Serialization Target is exactly the same as the provided target option.</param>
        /// <exception cref="Exception">If the class has attempted to expose an abstract class's default costructor, which is impossible.</exception>
        /// <returns>Instance with data deserilized into it.</returns>
        public static object Deserialize(byte[] data, Type instanceType, SerializationTarget target = SerializationTarget.All, TargetMaskOperation maskOperation = TargetMaskOperation.HAS_ANY) {
            // This overload takes no target instance, so a new object is always created.
            object instance = null;
            if (!initialized) {
                PrepareSerializer();
            }
            if (instance == null) {
                // ScriptableObjects must come from CreateInstance rather than a constructor. The
                // lookup uses the short type name only.
                if (instanceType.IsSubclassOf(typeof(UnityEngine.ScriptableObject))) {
                    instance = UnityEngine.ScriptableObject.CreateInstance(instanceType.Name);
                }
                else {
                    instance = instanceType.DelegateForCtor().Invoke();
                }
            }
            if (!dataContractManager.ContainsContract(instanceType)) {
                logger.LogError($"No class contract exists for {instanceType.Name}. Did you try to deserialize this by mistake?");
                return instance;
            }
            lock (lockObject) {
                ProtobufSerialization serialization = new ProtobufSerialization(dataContractManager, serializationFactoryManager, classResolver, serializationHandlers);
                return serialization.Deserialize(data, target, maskOperation, instance);
            }
        }

        /// <summary>
        /// This does not trigger PrepareSerializer, and classResolver is only created there.
        /// Initialize first.
        /// </summary>
        public static bool HasContract(Type type) {
            return classResolver.HasType(type);
        }

        public static bool HasContract<T>() {
            return classResolver.HasType(typeof(T));
        }
#endregion
#region Necessary Serializer Initialization
        public static string dataObjectNamespace = "BattleTech.DataObjects";
        private static bool initialized = false;
        private static DataContractManager dataContractManager;
        private static SerializationFactoryManager serializationFactoryManager;
        private static IContractFieldSerializationHandler[] serializationHandlers;
        private static ClassTypeResolver classResolver;
        /// <summary>
        /// Factories are every concrete ISerializationFactory in the loaded assemblies. Each one
        /// needs a parameterless constructor, since it is invoked with no arguments.
        /// </summary>
        public static void PrepareSerializer() {
            if (initialized) { return; }
            var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            var interfaceFactory = typeof(ISerializationFactory);
            var factoryTypes = loadedAssemblies.SelectMany(a => a.GetTypesSafe())
                                               .Where(t => interfaceFactory.IsAssignableFrom(t))
                                               .Where(t => t.IsClass && !t.IsAbstract && !t.IsInterface)
                                               .ToArray();
            // The resolver is created first because the handlers and the contract manager are both
            // built on it.
            classResolver = new ClassTypeResolver();
            var arrayHandler = new ArraySerializationHandler(classResolver);
            var enumHandler = new EnumSerializationHandler(classResolver);
            serializationHandlers = new IContractFieldSerializationHandler[] {
                arrayHandler,
                new ClassSerializationHandler(),
                new DictionarySerializationHandler(arrayHandler, enumHandler),
                enumHandler,
                new ByteSerializationHandler()
            };
            dataContractManager = new DataContractManager(classResolver);
            // Contract generation fills the resolver's mapping table. HasContract and type IDs
            // depend on this step.
            dataContractManager.GenerateContracts(loadedAssemblies.ToArray());
            serializationFactoryManager = new SerializationFactoryManager(factoryTypes.Select(t => t.DelegateForCtor<ISerializationFactory>().Invoke(null)).ToList());
            serializationFactoryManager.Initialize();
            // The flag is set last, so an exception partway through leaves it false and the next
            // call repeats the full setup.
            initialized = true;
        }
#endregion
        private static readonly ILog logger = Logger.GetLogger("Serialization");
        private static object lockObject = new object();
    }
}
