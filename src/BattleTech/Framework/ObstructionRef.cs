/*
 * Typed reference to an ObstructionGameLogic encounter object, saved under the ObstructionRef
 * contract. It can be built empty or from an obstruction.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("ObstructionRef")]
    public class ObstructionRef : BattleTech.EncounterObjectRef<ObstructionGameLogic>
    {
        public ObstructionRef()
        {
        }

        public ObstructionRef(ObstructionGameLogic ogl) : base(ogl)
        {
        }
    }
}
