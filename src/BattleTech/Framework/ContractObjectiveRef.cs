/*
 * Typed reference to a ContractObjectiveGameLogic encounter object, saved under the
 * ContractObjectiveRef contract. It can be built empty, from an objective, or copied from another
 * reference through the generic base.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("ContractObjectiveRef")]
    public class ContractObjectiveRef : BattleTech.EncounterObjectRef<ContractObjectiveGameLogic>
    {
        public ContractObjectiveRef()
        {
        }

        public ContractObjectiveRef(ContractObjectiveGameLogic cogl ) : base(cogl)
        {
        }

        public ContractObjectiveRef(ContractObjectiveRef cor) : base(cor)
        {
        }
    }
}
