/*
 * Serializable reference typed to UnitSpawnPointGameLogic under contract UnitSpawnPointRef, built
 * either empty or from a game logic object handed to the base constructor.
 */
using System;
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [Serializable]
    [SerializableContract("UnitSpawnPointRef")]
    public class UnitSpawnPointRef : EncounterObjectRef<UnitSpawnPointGameLogic>
    {
        public UnitSpawnPointRef()            
        {

        }

        public UnitSpawnPointRef(UnitSpawnPointGameLogic uspgl):base(uspgl)
        {

        }

    }
}
