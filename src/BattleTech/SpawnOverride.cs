using BattleTech.Serialization;
using ZENVORIA.Collections;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// This consumable structure overrides the Spawns attached to a UnitSpawnPointGameLogic
    /// if they match the required tags.
    /// </summary>
    [SerializableContract("SpawnOverride")]
    public class SpawnOverride : SpawnableUnit
    {
        /// <summary>
        /// Saved with the game; OverrideSpawnPoint adds one per call.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int unitsOverriden;

        [SerializableMember(SerializationTarget.SaveGame)]
        public TagSet requiredTags = new TagSet();

        public SpawnOverride(string unitID, string pilotId, UnitType unitType) : base(string.Empty, unitID, pilotId, unitType)
        {
        }

        SpawnOverride() : base()
        {

        }


        /// <summary>
        /// Only counts calls; the spawn point argument is not read.
        /// </summary>
        public void OverrideSpawnPoint(UnitSpawnPointGameLogic unitSpawnPoint)
        {
            // For designers
            unitsOverriden++;
        }




    }
}
