/*
 * Serializable reference typed to EscortChunkGameLogic under contract name EscortChunkRef, with
 * only an empty constructor.
 */
using BattleTech.Designed;
using BattleTech.Serialization;
using System;

namespace BattleTech.Framework
{



    [Serializable]
    [SerializableContract("EscortChunkRef")]
    public class EscortChunkRef : BattleTech.EncounterObjectRef<EscortChunkGameLogic>
    {
        public EscortChunkRef()
        {
        }
    }
}
