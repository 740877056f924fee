/*
 * Serializable reference typed to PlayerLanceChunkGameLogic under contract name
 * PlayerLanceChunkRef, with only an empty constructor.
 */
using System;
using Newtonsoft.Json;
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [Serializable]
    [SerializableContract("PlayerLanceChunkRef")]
    public class PlayerLanceChunkRef : EncounterObjectRef<PlayerLanceChunkGameLogic>
    {
        public PlayerLanceChunkRef()
        {

        }
    }
}
