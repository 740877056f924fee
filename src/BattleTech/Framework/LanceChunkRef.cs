/*
 * Serializable reference typed to LanceChunkGameLogic under contract name LanceChunkRef, with no
 * added members.
 */
using System;
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [Serializable]
    [SerializableContract("LanceChunkRef")]
    public class LanceChunkRef : EncounterObjectRef<LanceChunkGameLogic>
    {
        public LanceChunkRef()
        {

        }
    }
}
