/*
 * Typed reference to a DropshipGameLogic encounter object, saved under the DropshipRef contract.
 * It can be built empty or from a dropship.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("DropshipRef")]
    public class DropshipRef : BattleTech.EncounterObjectRef<DropshipGameLogic>
    {
        public DropshipRef()
        {
        }

        public DropshipRef(DropshipGameLogic dr) : base(dr)
        {
        }
    }
}
