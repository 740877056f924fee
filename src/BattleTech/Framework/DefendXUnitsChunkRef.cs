/*
 * Serializable reference typed to DefendXUnitsChunkGameLogic under contract name
 * DefendXUnitsChunkRef, with only an empty constructor.
 */
using BattleTech.Designed;
using BattleTech.Serialization;
using System;

namespace BattleTech.Framework
{


    [Serializable]
    [SerializableContract("DefendXUnitsChunkRef")]
    public class DefendXUnitsChunkRef : EncounterObjectRef<DefendXUnitsChunkGameLogic>
    {
        public DefendXUnitsChunkRef()
        {
        }
    }

}
