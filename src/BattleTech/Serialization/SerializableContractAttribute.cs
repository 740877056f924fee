/*
 * Marks a class, struct or interface with a contract name and an optional array of upgrade
 * factories, which are created once when the attribute is constructed.
 */
using System;
using Vexe.Extensions;
using BattleTech.Serialization.Factories;

namespace BattleTech.Serialization {
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public class SerializableContractAttribute : Attribute {

        public string ContractName { get; set; }
        public IUpgradeFactory[] UpgradeFactories { get; set; }

        public SerializableContractAttribute(string name)
        {
            this.ContractName = name;
            this.UpgradeFactories = new IUpgradeFactory[0];
        }

        public SerializableContractAttribute(string name, params Type[] upgradeFactories)
        {
            this.ContractName = name;
            this.UpgradeFactories = new IUpgradeFactory[upgradeFactories.Length];
            for (int i = 0; i < upgradeFactories.Length; i++) {
                // Each listed type is instantiated through its parameterless constructor; a type
                // that does not implement IUpgradeFactory leaves a null entry because of the as
                // cast.
                var con = upgradeFactories[i].DelegateForCtor(Type.EmptyTypes);
                this.UpgradeFactories[i] = con.Invoke(null) as IUpgradeFactory;
            }
        }
        
    }
    
}
