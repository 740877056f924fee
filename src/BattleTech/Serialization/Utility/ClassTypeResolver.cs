/*
 * Keeps a list of type-to-ID mappings, where each ID is a hash of the contract name. Registration
 * is keyed by contract name, while lookups go by type or by ID, each one a linear scan of the
 * list. A name already claimed by a different type is logged and gets 0 instead of an ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Serialization.Models;
using ZENVORIA.Logging;
namespace BattleTech.Serialization.Utility {
    public class ClassTypeResolver {
        private static readonly ILog logger = Logger.GetLogger("Serialization");
        public List<ClassReferenceMapping> ClassMappingTable { get; set; }
        public ClassTypeResolver() {
            ClassMappingTable = new List<ClassReferenceMapping>();
        }
        public Type ResolveType(uint classID) {
            // The ID must already be registered, because the result of FirstOrDefault is
            // dereferenced directly.
            return ClassMappingTable.FirstOrDefault(cmt => cmt.ID == classID).ClassType;
        }
        public bool HasType(Type type) {
            return ClassMappingTable.FirstOrDefault(cmt => cmt.ClassType == type) != null;
        }
        /// <summary>
        /// Callers should confirm the type with HasType first. A missing mapping is logged before
        /// its ID is read.
        /// </summary>
        public uint GetTypeIdentifier(Type type) {
            var match = ClassMappingTable.FirstOrDefault(cmt => cmt.ClassType == type);
            if (match == null) {
                logger.LogError($"Null mapping for type [{type}]");
            }
            return match.ID;
        }
        public uint RegisterEnum(Type type, SerializableEnumAttribute attribute) {
            var registeredEnum = ClassMappingTable.FirstOrDefault(c => c.ClassName == attribute.ContractName);
            if (registeredEnum != null) {
                // This repeats the name lookup but also compares the type. The same enum
                // registering twice gets its existing ID back.
                if (ClassMappingTable.Any(c => c.ClassName == attribute.ContractName && c.ClassType != type)) {
                    logger.LogError($"Super bad!! Duplicate Contract Name Detected. Duplicate name was {registeredEnum.ClassName} registered by {registeredEnum.ClassType.Name} and attempted again by {type.Name}.");
                    return 0;
                }
                return registeredEnum.ID;
            }
            else {
                var mapping = new ClassReferenceMapping() { ClassType = type, ClassName = attribute.ContractName, ID = HashString(attribute.ContractName) };
                ClassMappingTable.Add(mapping);
                return mapping.ID;
            }
        }
        public uint HashString(string text) {
            // A null or empty name yields 0, the same value that is returned for a duplicate.
            if (string.IsNullOrEmpty(text)) return 0;
            uint hashedValue = 23;
            foreach (char character in text) {
                // Example: "A" gives 23*31+65 = 778, and "AB" gives 778*31+66 = 24184. The uint
                // arithmetic wraps modulo 2^32 in the default unchecked context. Registration
                // compares names, not IDs.
                hashedValue = hashedValue * 31 + character;
            }
            return hashedValue;
        }
        /// <summary>
        /// Keyed by contract name. A new name gets its hash as the ID; a name already taken by
        /// another type is logged as a duplicate and gets 0.
        /// </summary>
        public uint RegisterClass(Type type, SerializableContractAttribute attribute) {
            var contractGroup = ClassMappingTable.FirstOrDefault(c => c.ClassName == attribute.ContractName);
            if (contractGroup != null) {
                if (contractGroup.ClassType != type) {
                    logger.LogError($"Super bad!! Duplicate Contract Name Detected. Duplicate name was {contractGroup.ClassName} registered by {contractGroup.ClassType.Name} and attempted again by {type.Name}.");
                    return 0;
                }
                else {
                    // This finds the same entry as contractGroup, so the same type registering
                    // again gets its existing ID.
                    return ClassMappingTable.FirstOrDefault(c => c.ClassName == attribute.ContractName).ID;
                }
            }
            else {
                var mapping = new ClassReferenceMapping() { ClassType = type, ClassName = attribute.ContractName, ID = HashString(attribute.ContractName) };
                ClassMappingTable.Add(mapping);
                return mapping.ID;
            }
        }
    }
}
