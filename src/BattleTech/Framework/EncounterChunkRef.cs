/*
 * Serializable reference typed to EncounterChunkGameLogic under contract EncounterChunkRef; it can
 * be built empty, from a game logic object, or from another reference.
 */
using System;
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [Serializable]
    [SerializableContract("EncounterChunkRef")]
    public class EncounterChunkRef : EncounterObjectRef<EncounterChunkGameLogic>
    {
        public EncounterChunkRef()
        {

        }

        public EncounterChunkRef(EncounterChunkGameLogic ecgl):base(ecgl)
        {

        }

        public EncounterChunkRef(EncounterChunkRef ecr) : base(ecr)
        {

        }
    }
}
