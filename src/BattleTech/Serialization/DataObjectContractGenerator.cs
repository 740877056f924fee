/*
 * Fills DataContract entries for protobuf message types from the data-object namespace. LoadTypes
 * must run first to select the candidate types. GenerateContracts then pairs each type whose name
 * contains "DataContract" with an existing contract by name, or appends a new contract.
 * GenerateContract attaches a factory and a parser getter built by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Google.Protobuf;
using BattleTech.Serialization.Models;
using ZENVORIA.Util;

namespace BattleTech.Serialization {
    public class DataObjectContractGenerator : IDataContractGenerator {

        private Type[] dataObjectTypes;

        public DataContract GenerateContract(Type type, DataContract existingContract = null)
        {
            if (existingContract == null) {
                existingContract = new DataContract();
            }

            // Uses Activator.CreateInstance with both public and non-public binding, so the
            // factory can call any constructor whose parameters match the array it is given.
            existingContract.DataObjectFactory = (parameters) => {
                return Activator.CreateInstance(type,
                    BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, parameters, null);
            };
            existingContract.DataObjectType = type;

            // Looked up once here and reused by the getter. The type must expose a static Parser
            // property, which is read with a null target; otherwise parserProperty is null and
            // ParserGetter throws when called.
            var parserProperty = type.GetProperty("Parser");

            existingContract.ParserGetter = () => {
                return parserProperty.GetValue(null, null);
            };

            return existingContract;
        }

        public List<DataContract> GenerateContracts(List<DataContract> existingContracts = null)
        {
            if (existingContracts == null) {
                existingContracts = new List<DataContract>();
            }

            // dataObjectTypes is null until LoadTypes has run, so calling this method first
            // throws.
            for (int i = 0; i < this.dataObjectTypes.Length; i++) {

                var type = this.dataObjectTypes[i];
                if (type.Name.Contains("DataContract")) {
                    var className = type.Name.Before("DataContract");
                    // The className that Before derives from the type name is matched against the
                    // simple Name of an already-set FunctionalityObjectType. Contracts without
                    // that type are never picked, and an unmatched type gets a new contract
                    // appended.
                    var contract = existingContracts.FirstOrDefault(c => c.FunctionalityObjectType != null && c.FunctionalityObjectType.Name == className);
                    if (contract == null) {
                        contract = new DataContract();
                        existingContracts.Add(contract);
                    }
                    contract = GenerateContract(type, contract);
                }
            }
            
            return existingContracts;
        }

        public void LoadTypes(params Type[] types) {
            var messageType = typeof(IMessage<>);
            // Keeps only types that implement some closed IMessage<T> and whose full name starts
            // with Serializer.dataObjectNamespace.
            this.dataObjectTypes =
                types.Where(t => t.GetInterfaces()
                     .Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == messageType))
                     .Where(t => t.FullName.StartsWith(Serializer.dataObjectNamespace)).ToArray();
        }
    }
}
