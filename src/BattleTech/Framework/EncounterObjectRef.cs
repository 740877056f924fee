/*
 * Non-generic reference to any EncounterObjectGameLogic, saved under the EncounterObjectRef
 * contract. It derives from the generic BattleTech.EncounterObjectRef of the same name. It can be
 * built empty, from an object, or copied from another reference.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("EncounterObjectRef")]
    public class EncounterObjectRef : BattleTech.EncounterObjectRef<EncounterObjectGameLogic>
    {
        public EncounterObjectRef()
        {
        }

        public EncounterObjectRef(EncounterObjectGameLogic eogl) : base(eogl)
        {
        }

        public EncounterObjectRef(EncounterObjectRef eor) : base(eor)
        {
        }
    }
}
