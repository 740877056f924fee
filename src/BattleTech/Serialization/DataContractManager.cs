/*
 * Builds, and looks up in, a list of DataContract entries for the types found in a set of
 * assemblies. GenerateContracts clears the list, gives the same type array to two generators, and
 * lets each one add to or fill the shared list. Every lookup is a linear scan that returns the
 * first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BattleTech.Serialization.Models;
using BattleTech.Serialization.Utility;
using ZENVORIA.Util;

namespace BattleTech.Serialization {

    public class DataContractManager {
        private readonly IDataContractGenerator functionalityObjectGenerator;
        private readonly IDataContractGenerator dataObjectGenerator = new DataObjectContractGenerator();

        private readonly List<DataContract> dataContracts = new List<DataContract>();

        public DataContractManager(ClassTypeResolver classResolver) {
            this.functionalityObjectGenerator = new FunctionalityObjectGenerator(classResolver);
        }

        public void GenerateContracts(params Assembly[] forAssemblies)
        {
            // Clearing first means each call rebuilds only from the assemblies it is given;
            // contracts from an earlier call are dropped.
            this.dataContracts.Clear();

            var types = forAssemblies.SelectMany(a => a.GetTypesSafe()).ToArray();

            this.dataObjectGenerator.LoadTypes(types);
            this.functionalityObjectGenerator.LoadTypes(types);

            // The data-object pass runs first, so the functionality pass receives the list already
            // holding the contracts that the first pass added.
            this.dataObjectGenerator.GenerateContracts(this.dataContracts);
            this.functionalityObjectGenerator.GenerateContracts(this.dataContracts);
        }

        public bool ContainsContract(Type functionalityObjectType) {
            return this.dataContracts.Any(dc => dc.FunctionalityObjectType == functionalityObjectType);
        }

        public DataContract GetContract(Type functionalityObjectType) {
            return this.dataContracts.FirstOrDefault(dc => dc.FunctionalityObjectType == functionalityObjectType);
        }

        public uint GetClassID(System.Type type) {
            // The type must have a contract: FirstOrDefault yields null otherwise, and reading ID
            // on null throws NullReferenceException.
            return this.dataContracts.FirstOrDefault(dc => dc.FunctionalityObjectType == type).ID;
        }
        
        public DataContract GetContract(uint classType)
        {
            return this.dataContracts.FirstOrDefault(dc => dc.ID == classType);
        }
        
    }
}
