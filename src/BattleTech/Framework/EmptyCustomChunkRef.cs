/*
 * Serializable reference typed to EmptyCustomChunkGameLogic under contract EmptyCustomChunkRef;
 * its constructor only calls the parameterless base constructor.
 */
using BattleTech.Designed;
using BattleTech.Serialization;
using System;

namespace BattleTech.Framework
{

    [Serializable]
    [SerializableContract("EmptyCustomChunkRef")]
    public class EmptyCustomChunkRef : BattleTech.EncounterObjectRef<EmptyCustomChunkGameLogic>
    {
        public EmptyCustomChunkRef() : base()
        {
        }

    }
}
