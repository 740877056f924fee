/*
 * Builds serialization contracts by reflection for types marked with
 * SerializableContractAttribute, and registers marked enums and abstract or interface types with
 * the ClassTypeResolver. LoadTypes has to run before GenerateContracts, which reads the type
 * arrays it fills. GenerateContracts pairs each concrete type with an existing contract whose data
 * object is named after the type plus "DataContract". When no such contract exists, it adds a
 * blank one and logs a warning, then hands each pair to GenerateContract. Closed generic types
 * collected in GenericReferenceTypes then go through the same pairing by their generic
 * definition's name.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using BattleTech.Serialization.Models;
using BattleTech.Serialization.Utility;
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using Vexe.Extensions;
using ILog = ZENVORIA.Logging.ILog;

namespace BattleTech.Serialization
{
    public partial class FunctionalityObjectGenerator : IDataContractGenerator
    {
        private static ILog logger = Logger.GetLogger("Serialization");

        /// <summary>
        /// Filled by LoadTypes with types that carry SerializableContractAttribute directly
        /// (inherit is false) and have no open generic parameters.
        /// </summary>
        private Type[] functionalityObjectTypes;
        private Type[] enumTypes;
        private Type[] genericObjectTypes;

        private readonly ClassTypeResolver classResolver;

        public FunctionalityObjectGenerator(ClassTypeResolver classResolver)
        {
            this.classResolver = classResolver;
        }

        /// <summary>
        /// Matches properties whose name, with trailing digits stripped, equals name ignoring case,
        /// and returns the one with the highest number. Example: for "Armor" with Armor, Armor2 and
        /// Armor10, both Armor2 and Armor10 beat 0, and 10 beats 2, so Armor10 is returned. Returns
        /// null when nothing matches.
        /// </summary>
        public PropertyInfo GetPropertyInfo(string name, PropertyInfo[] dataObjectProperties)
        {
            // find all properties
            var properties = dataObjectProperties
                .Where(p => numberTruncating.Replace(p.Name, "").Equals(name, StringComparison.InvariantCultureIgnoreCase)).ToArray();

            var highestNumber = 0;
            PropertyInfo lastProperty = null;
            for (int i = 0; i < properties.Length; i++)
            {
                // Takes the first run of digits anywhere in the name, not necessarily the trailing
                // run stripped above; an unnumbered name gives an empty string, which fails to
                // parse.
                var matched = regex.Match(properties[i].Name).Value;
                int value;
                if (!int.TryParse(matched, out value))
                {
                    // An unnumbered match is only a fallback: the first one seen is kept until a
                    // numbered property with a value above zero replaces it.
                    if (lastProperty == null)
                    {
                        lastProperty = properties[i];
                    }

                    continue;
                }

                // Strict comparison, so on equal numbers the earlier property stays, and a suffix
                // of 0 never beats the starting value of 0.
                if (highestNumber < value)
                {
                    highestNumber = value;
                    lastProperty = properties[i];
                }
            }

            return lastProperty;
        }

        /// <summary>
        /// The given list is changed in place and returned; null starts an empty one. Enums are
        /// registered first, then abstract types, then concrete contracts are generated, and
        /// generic references are handled last.
        /// </summary>
        public System.Collections.Generic.List<DataContract> GenerateContracts(System.Collections.Generic.List<DataContract> existingContracts = null)
        {
            if (existingContracts == null)
            {
                existingContracts = new System.Collections.Generic.List<DataContract>();
            }

            for (int i = 0; i < enumTypes.Length; i++)
            {
                var type = enumTypes[i];
                var enumAttribute = type.GetCustomAttributes(typeof(SerializableEnumAttribute), true).FirstOrDefault() as SerializableEnumAttribute;
                classResolver.RegisterEnum(type, enumAttribute);
            }

            // Abstract types and interfaces only get a class registration with the resolver, never
            // a contract.
            var abstractObjects = functionalityObjectTypes.Where(t => t.IsAbstract || t.IsInterface).ToArray();

            foreach (var type in abstractObjects)
            {
                var contractAttribute = type.GetCustomAttributes(typeof(SerializableContractAttribute), false).FirstOrDefault() as SerializableContractAttribute;
                classResolver.RegisterClass(type, contractAttribute);
            }

            var nonAbstractObjects = functionalityObjectTypes.Where(t => !t.IsAbstract && !t.IsInterface).ToArray();

            for (int i = 0; i < nonAbstractObjects.Length; i++)
            {
                var type = nonAbstractObjects[i];
                // find matching DataObject by name
                var dataObjectName = type.Name.Before("`") + "DataContract";
                var contract = existingContracts.FirstOrDefault(c => c.DataObjectType != null && c.DataObjectType.Name == dataObjectName);

                // otherwise create a new one
                if (contract == null)
                {
                    contract = new DataContract();
                    // The blank contract is added so it is returned too; its DataObjectType is
                    // null, so later name lookups in this method never match it.
                    existingContracts.Add(contract);
                    logger.LogWarning($"[{type.Name}] found but no matching Data Object was located. Have you regenerated your DataObjects recently?");
                }

                GenerateContract(type, contract);
            }

            // ToArray snapshots the contracts first because the loop body adds to
            // existingContracts; contracts added in this pass are not scanned for generic
            // references of their own.
            foreach (var contract in existingContracts.Where(c => c.GenericReferenceTypes.Count > 0).ToArray())
            {
                for (int i = 0; i < contract.GenericReferenceTypes.Count; i++)
                {
                    var genericType = contract.GenericReferenceTypes[i];

                    // Keyed by the generic definition, so Foo<int> and Foo<string> both land on
                    // FooDataContract, and GenerateContract runs on it once per closed form.
                    var dataObjectName = genericType.GetGenericTypeDefinition().Name.Before("`") + "DataContract";
                    var actualContract = existingContracts.FirstOrDefault(c => c.DataObjectType != null && c.DataObjectType.Name == dataObjectName);

                    // otherwise create a new one
                    if (actualContract == null)
                    {
                        actualContract = new DataContract();
                        existingContracts.Add(actualContract);

                        logger.LogWarning($"[{genericType.Name}] found but no matching Data Object was located. Have you regenerated your DataObjects recently?");
                    }

                    GenerateContract(genericType, actualContract);
                }
            }

            return existingContracts;
        }

        public void LoadTypes(params Type[] types)
        {
            // Open generics are excluded here; closed generic forms reach GenerateContract only
            // through GenericReferenceTypes.
            functionalityObjectTypes = types.Where(t => t.GetCustomAttributes(typeof(SerializableContractAttribute), false).Any()).Where(t => !t.ContainsGenericParameters).ToArray();
            enumTypes = types.Where(t => t.GetCustomAttributes(typeof(SerializableEnumAttribute), false).Any()).ToArray();
        }

        private static Regex regex = new Regex(@"(\d+)", RegexOptions.Singleline);
        /// <summary>
        /// Anchored at the end, so only a trailing digit run is removed when names are compared.
        /// </summary>
        private static Regex numberTruncating = new Regex(@"\d+$", RegexOptions.Singleline);
    }
}
