/*
 * A lance chunk that adds a lance spawner reference to the shared chunk behaviour. Validation
 * appends the spawner reference's entries after the chunk's own. Size, Save and Load each handle
 * UnitSpawnGroup right after the base data, which keeps the three in the same order. JSON
 * conversion runs through JSONSerializationUtility, typed as LanceChunkGameLogic.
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
    [SerializableContract("LanceChunkGameLogic")]
    public class LanceChunkGameLogic : EncounterChunkGameLogic
    {
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef UnitSpawnGroup = new LanceSpawnerRef();

        /// <summary>
        /// A read-only view of the GUID held by UnitSpawnGroup.
        /// </summary>
        public string unitSpawnGroupGuid
        {
            get { return UnitSpawnGroup.EncounterObjectGuid; }
        }

        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            var result = base.Validate(encounterObjectDict);

            result.AddRange(UnitSpawnGroup.Validate(encounterObjectDict, this, DisplayName, "UnitSpawnGroup"));

            return result;
        }

        #region Serialization

        public override int Size()
        {
            var numBytes = base.Size();

            // Adds the spawner's bytes after the base total, in step with Save and Load.
            numBytes += UnitSpawnGroup.Size();

            return numBytes;
        }

        public override bool ShouldSave()
        {
            return true;
        }


        public override void Save(SerializationStream stream)
        {
            base.Save(stream);

            UnitSpawnGroup.Save(stream);
        }


        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            UnitSpawnGroup.Load(stream);
        }

        public override void LoadComplete()
        {
        }

        #endregion

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<LanceChunkGameLogic>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<LanceChunkGameLogic>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // Serializes a default-constructed instance, so the template shows a fresh, empty
            // spawner reference.
            return JSONSerializationUtility.ToJSON<LanceChunkGameLogic>(new LanceChunkGameLogic());
        }
    }
}
