/*
 * Pairs a target lance spawner with a destroy-X-units objective for an encounter chunk and handles
 * their validation and persistence, with no runtime behavior beyond the base class. Validate
 * appends each reference's problems to the base results, labelled with the field name. Size, Save
 * and Load cover the base data, then the spawner reference, then the objective reference, and the
 * three must keep that order in step.
 */
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;
using System.Collections.Generic;
namespace BattleTech.Designed
{
    [SerializableContract("DestroyXUnitsChunkGameLogic")]
    public class DestroyXUnitsChunkGameLogic : EncounterChunkGameLogic
    {
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef destroyTargetLanceSpawner = new LanceSpawnerRef();
        /// <summary>
        /// Expression-bodied, so it always reflects the reference's current GUID and is not
        /// serialized separately.
        /// </summary>
        public string destroyTargetLanceSpawnerGuid => destroyTargetLanceSpawner.EncounterObjectGuid;
        [SerializableMember(SerializationTarget.All)]
        public DestroyXUnitsObjectiveRef destroyXUnitsObjective = new DestroyXUnitsObjectiveRef();
        public string destroyXUnitsObjectiveGuid => destroyXUnitsObjective.EncounterObjectGuid;

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> validationEntries = base.Validate(encounterObjectDict);

            // The string argument labels each entry with the field name, so a designer can find
            // the setting at fault.
            validationEntries.AddRange(destroyTargetLanceSpawner.Validate(encounterObjectDict, this, DisplayName, "destroyTargetLanceSpawner"));
            validationEntries.AddRange(destroyXUnitsObjective.Validate(encounterObjectDict, this, DisplayName, "destroyXUnitsObjective"));

            return validationEntries;
        }

        public override int Size()
        {
            // Base data plus the spawner and objective references, the same items Save writes.
            return base.Size() + destroyTargetLanceSpawner.Size() + destroyXUnitsObjective.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            destroyTargetLanceSpawner.Save(stream);
            destroyXUnitsObjective.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            // Same order as Save: spawner reference first, then objective reference.
            destroyTargetLanceSpawner.Load(stream);
            destroyXUnitsObjective.Load(stream);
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
            return JSONSerializationUtility.ToJSON(new DestroyXUnitsChunkGameLogic());
        }
    }
}
