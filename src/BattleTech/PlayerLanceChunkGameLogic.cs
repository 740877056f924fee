/*
 * A chunk for the player's lance that adds a spawner reference for the player's spawn points to
 * the shared chunk behaviour. Validation reports problems with that reference under the label
 * playerSpawnPointGroup. Size, Save and Load handle the reference right after the base data, in
 * matching order. BuildItemRegistry and ContractInitialize only defer to the base.
 */
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("PlayerLanceChunkGameLogic")]
    public class PlayerLanceChunkGameLogic : EncounterChunkGameLogic
    {
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef playerSpawnPointGroup = new LanceSpawnerRef();

        /// <summary>
        /// A fixed GUID exposed as a static constant. JsonIgnore keeps it out of the JSON form.
        /// </summary>
        [JsonIgnore]
        public static readonly string DefaultPlayerLanceChunkGuid = "8fe4a1b2-232a-48da-9dab-4acb81926998";

        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);
        }


        public override void ContractInitialize()
        {
            base.ContractInitialize();
        }


        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            var result = base.Validate(encounterObjectDict);

            result.AddRange(playerSpawnPointGroup.Validate(encounterObjectDict, this, DisplayName, "playerSpawnPointGroup"));

            return result;
        }

        #region Serialization

        public override int Size()
        {
            var numBytes = base.Size();

            // Adds the spawner's bytes after the base total, in step with Save and Load.
            numBytes += playerSpawnPointGroup.Size();

            return numBytes;
        }


        public override bool ShouldSave()
        {
            return true;
        }


        public override void Save(SerializationStream stream)
        {
            base.Save(stream);

            playerSpawnPointGroup.Save(stream);
        }


        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            playerSpawnPointGroup.Load(stream);
        }

        #endregion

        public override string ToJSON()
        {
            // The generic type is inferred from this, so serialization is typed as
            // PlayerLanceChunkGameLogic.
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // Built from a fresh instance, so the spawner reference appears in its default state.
            return JSONSerializationUtility.ToJSON(new PlayerLanceChunkGameLogic());
        }
    }
}
