/*
 * Keeps a registry of serialization factories and the exact types each one handles. Initialize has
 * to run before any lookup, since until then mappings is empty and every lookup finds nothing. For
 * each factory it records the type, a parameterless constructor delegate, and the result of
 * HandlesTypes once. Lookups match the exact Type, and when several factories list the same type,
 * the first in the constructor's list wins. GetFactoryForType builds a new factory on each call,
 * so the passed instances only describe types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Serialization.Factories;
using Vexe.Extensions;

namespace BattleTech.Serialization
{
    public class SerializationFactoryManager
    {
        private readonly List<ISerializationFactory> serializationFactories;
        private readonly List<SerializationFactoryMapping> mappings = new List<SerializationFactoryMapping>();
        private bool initialized = false;

        public SerializationFactoryManager(List<ISerializationFactory> serializationFactories)
        {
            this.serializationFactories = serializationFactories;
        }

        /// <summary>
        /// Repeated calls do nothing; factories added to the list after the first call are never
        /// mapped.
        /// </summary>
        public void Initialize()
        {
            if (initialized)
            {
                return;
            }

            for (int i = 0; i < serializationFactories.Count; i++)
            {
                var factory = serializationFactories[i];

                var mapping = new SerializationFactoryMapping()
                {
                    BlueprintInstance = factory,
                    Type = factory.GetType(),
                    Constructor = FastReflection.DelegateForCtor<ISerializationFactory>(factory.GetType(), Array.Empty<Type>()),
                    HandledTypes = factory.HandlesTypes()
                };

                mappings.Add(mapping);
            }

            initialized = true;
        }

        public bool CanHandleType(Type type)
        {
            return mappings.Any(m => m.HandledTypes.Contains(type));
        }

        public ISerializationFactory GetFactoryForType(Type handledType)
        {
            var mapping = mappings.FirstOrDefault(m => m.HandledTypes.Contains(handledType));
            if (mapping == null)
            {
                return null;
            }

            // A new instance per call, so Pack in ProtobufSerialization fills a factory that no
            // other serialization shares.
            var newly = mapping.Constructor();

            return newly;
        }

        public Type GetFactoryType(Type handledType)
        {
            var mapping = mappings.FirstOrDefault(m => m.HandledTypes.Contains(handledType));
            if (mapping == null)
            {
                return null;
            }


            return mapping.Type;
        }

        
    }

    /// <summary>
    /// One entry per registered factory, built by Initialize.
    /// </summary>
    public class SerializationFactoryMapping
    {
        public ISerializationFactory BlueprintInstance { get; set; }
        public Type Type { get; set; }
        public CtorInvoker<ISerializationFactory> Constructor { get; set; }
        public Type[] HandledTypes { get; set; }
    }

}
