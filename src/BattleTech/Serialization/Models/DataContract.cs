/*
 * Describes how one serializable type is handled: its ID and contract name, the functionality type
 * paired with its data (protobuf message) type, the field pairs between them, factory and parser
 * delegates, and hooks run around serialization. The constructor leaves every collection empty
 * rather than null. The delegate properties stay null until they are assigned. GetParser calls
 * ParserGetter on each request, and GetFields filters the field pairs by target flags under one of
 * three mask rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Serialization.Factories;
using Google.Protobuf;
using Newtonsoft.Json;
using Vexe.Extensions;
namespace BattleTech.Serialization.Models {
    public class DataContract {
        public delegate void PreSerializationMethod(object instance);
        public delegate void PostSerializationMethod(object instance);
        public delegate void PostDeserializationMethod(object instance);
        public delegate object FunctionalityObjectConstructor(params object[] constructorParameters);
        public delegate object DataObjectConstructor(params object[] constructorParameters);
        public delegate object GetParserProperty();
        public uint ID { get; set; }
        public string ContractName { get; set; }
        public System.Type FunctionalityObjectType { get; set; }
        public Type DataObjectType { get; set; }
        public List<DataContractFieldPair> DataContractFields { get; set; }
        public List<IUpgradeFactory> RegisteredUpgradeBuilders { get; set; }
        public DataObjectConstructor DataObjectFactory { get; set; }
        public FunctionalityObjectConstructor FunctionalityObjectFactory { get; set; }
        public GetParserProperty ParserGetter { get; set; }
        public PreSerializationMethod[] PreSerializationMethods { get; set; }
        public PostSerializationMethod[] PostSerializationMethods { get; set; }
        public PostDeserializationMethod[] PostDeserializationMethods { get; set; }
        public List<Type> GenericReferenceTypes { get; set; }

        /// <summary>
        /// Empty arrays and lists mean hook loops and field filtering work on a contract with
        /// nothing registered. The factories and ParserGetter are left null, so they must be set
        /// before use.
        /// </summary>
        public DataContract() {
            PreSerializationMethods = new PreSerializationMethod[0];
            PostSerializationMethods = new PostSerializationMethod[0];
            PostDeserializationMethods = new PostDeserializationMethod[0];
            DataContractFields = new List<DataContractFieldPair>();
            RegisteredUpgradeBuilders = new List<IUpgradeFactory>();
            GenericReferenceTypes = new List<Type>();
        }

        public MessageParser<T> GetParser<T>() where T : IMessage<T> {
            // ParserGetter must already be set. The `as` cast gives null if the returned object is
            // not a MessageParser<T>.
            return ParserGetter() as MessageParser<T>;
        }

        public MessageParser GetParser() {
            return ParserGetter() as MessageParser;
        }

        /// <summary>
        /// Picks one comparison delegate and then copies the matching pairs into a new list in
        /// their original order, leaving DataContractFields untouched. An unknown operation throws
        /// before any field is checked.
        /// </summary>
        public List<DataContractFieldPair> GetFields(SerializationTarget target, TargetMaskOperation targetOption) {
            TargetOptionMethod comparisonMethod = null;
            if (targetOption == TargetMaskOperation.HAS_ALL) {
                comparisonMethod = TargetOption_HasAll;
            }
            else if (targetOption == TargetMaskOperation.EQUALS) {
                comparisonMethod = TargetOption_Equals;
            }
            else if (targetOption == TargetMaskOperation.HAS_ANY) {
                comparisonMethod = TargetOption_HasAny;
            }
            else {
                throw new ArgumentException($"Invalid Target Option: {targetOption}");
            }
            var original = DataContractFields;
            // The capacity is the upper bound, because at most every field matches.
            List<DataContractFieldPair> filteredFields = new List<DataContractFieldPair>(original.Count);
            for (int i = 0; i < original.Count; i++) {
                DataContractFieldPair field = original[i];
                if (comparisonMethod(field.SerializationTargets, target)) {
                    filteredFields.Add(field);
                }
            }
            return filteredFields;
        }

        private delegate bool TargetOptionMethod(SerializationTarget fieldFlags, SerializationTarget requestFlags);
        private bool TargetOption_HasAll(SerializationTarget fieldFlags, SerializationTarget requestFlags) {
            // Every requested bit must be set on the field. For example, field 0b011 with request
            // 0b001 matches, but request 0b101 does not. A request of 0 matches every field.
            return (fieldFlags & requestFlags) == requestFlags;
        }
        private bool TargetOption_Equals(SerializationTarget fieldFlags, SerializationTarget requestFlags) {
            return fieldFlags == requestFlags;
        }
        private bool TargetOption_HasAny(SerializationTarget fieldFlags, SerializationTarget requestFlags) {
            // At least one bit must be shared, so a request of 0 matches no field.
            return (fieldFlags & requestFlags) != 0;
        }
    }
}
