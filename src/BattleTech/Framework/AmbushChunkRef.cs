/*
 * Serializable reference typed to AmbushChunkGameLogic under contract name AmbushChunkRef, adding
 * nothing to its base class.
 */
using BattleTech.Serialization;
using System;

namespace BattleTech.Framework
{

    [Serializable]
    [SerializableContract("AmbushChunkRef")]
    public class AmbushChunkRef : EncounterObjectRef<BattleTech.Designed.AmbushChunkGameLogic>
    {
        public AmbushChunkRef()
        {

        }
    }
}
