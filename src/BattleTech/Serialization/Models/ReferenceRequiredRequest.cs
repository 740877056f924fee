/*
 * Records a deferred assignment: an object waiting for another object, identified by ReferenceId
 * and ClassType, together with a delegate that stores the resolved value once it is available. One
 * factory adds the value to a generic dictionary under a fixed key, and the other passes it to a
 * property setter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace BattleTech.Serialization.Models {
    public struct ReferenceRequiredRequest {
        public object Instance { get; set; }
        public Action<object> ReferenceSetterDelegate { get; set; }
        public uint ReferenceId { get; set; }
        public uint ClassType { get; set; }

        /// <summary>
        /// The open generic Add method is used only for its name.
        /// </summary>
        private static readonly MethodInfo DictionaryAddMethod = typeof(Dictionary<,>).GetMethod("Add");
        public static ReferenceRequiredRequest CreateDictionaryRequest(object dictionaryInstance, object dictionaryKey, uint referenceID, uint classType) {
            var instanceType = dictionaryInstance.GetType();
            if (!instanceType.IsGenericType) throw new Exception("Not a dictionary!");
            // Finds the Add overload whose parameter types equal the instance's generic arguments;
            // for example, Dictionary<string, Foo> gives Add(string, Foo). IsGenericType is the
            // only check made, and a non-generic instance throws.
            var addMethod = instanceType.GetMethod(DictionaryAddMethod.Name, instanceType.GetGenericArguments());
            return new ReferenceRequiredRequest() {
                Instance = dictionaryInstance,
                ReferenceId = referenceID,
                ClassType = classType,
                ReferenceSetterDelegate = (input) => addMethod.Invoke(dictionaryInstance, new[] { dictionaryKey, input })
            };
        }
        /// <summary>
        /// The delegate receives a reference to the captured classInstance variable, so a setter
        /// that replaces the instance changes that captured copy, not the Instance property.
        /// </summary>
        public static ReferenceRequiredRequest CreatePropertyRequest(object classInstance, DataContractFieldPair.SetterMethod propertySetter, uint referenceID, uint classType) {
            return new ReferenceRequiredRequest() {
                Instance = classInstance,
                ReferenceId = referenceID,
                ClassType = classType,
                ReferenceSetterDelegate = (input) => propertySetter(ref classInstance, input)
            };
        }
    }
}
