/*
 * Serializable reference typed to WorldPointGameLogic under contract name WorldPointRef, adding
 * nothing to its base class.
 */
using System;
using Newtonsoft.Json;
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [Serializable]
    [SerializableContract("WorldPointRef")]
    public class WorldPointRef : EncounterObjectRef<WorldPointGameLogic>
    {

        public WorldPointRef()
        {

        }

    }
}
