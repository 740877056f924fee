using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// The lance spawner of a player's lance. Each one registers its GUID when it builds the item
    /// registry, so a lance spawner GUID (for example one taken from a dropship GUID) can be told
    /// apart as a player's without a reference to the combat.
    /// </summary>
    [SerializableContract("PlayerLanceSpawnerGameLogic")]
    public class PlayerLanceSpawnerGameLogic : LanceSpawnerGameLogic
    {
        private static readonly HashSet<string> playerLanceGuids = new HashSet<string>();

        public static bool HACK_IsPlayerLanceGuid(string lanceSpawnerGuid)
        {
            return lanceSpawnerGuid != null && playerLanceGuids.Contains(lanceSpawnerGuid);
        }

        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);
            if (!string.IsNullOrEmpty(encounterObjectGuid))
            {
                playerLanceGuids.Add(encounterObjectGuid);
            }
        }

        /// <summary>
        /// The contract's units for this spawner's team fill its spawn points in order.
        /// </summary>
        public override void ContractInitialize()
        {
            base.ContractInitialize();
            if (Combat.IsLoadingFromSave)
            {
                return;
            }
            SpawnableUnit[] units = Combat.ActiveContract.Lances.GetLanceUnits(teamDefinitionGuid);
            UnitSpawnPointGameLogic[] spawnPoints = unitSpawnPointGameLogicList;
            for (int i = 0; i < spawnPoints.Length && i < units.Length; i++)
            {
                spawnPoints[i].OverrideSpawn(units[i]);
            }
        }

        protected virtual void OnDestroy()
        {
            if (encounterObjectGuid != null)
            {
                playerLanceGuids.Remove(encounterObjectGuid);
            }
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new PlayerLanceSpawnerGameLogic());
        }
    }
}
