/*
 * Holds the references that pair a lance spawner with a defend-X-units objective in an encounter
 * chunk, along with their validation and persistence; the class adds no runtime behavior of its
 * own. Validate runs the base checks and writes any problems with the two references to the Unity
 * log as warnings instead of returning them. Size, Save and Load handle the base data, then the
 * spawner reference, then the objective reference, in that order.
 */
using BattleTech.Framework;
using BattleTech.Serialization;
using System.Collections.Generic;
using ZENVORIA.Util;
namespace BattleTech.Designed
{
    [SerializableContract("DefendXUnitsChunkGameLogic")]
    public class DefendXUnitsChunkGameLogic : EncounterChunkGameLogic
    {
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef defendLanceSpawner = new LanceSpawnerRef();
        /// <summary>
        /// Read-only accessor for the referenced spawner's GUID; it is not serialized on its own.
        /// </summary>
        public string defendLanceSpawnerGuid => defendLanceSpawner.EncounterObjectGuid;
        [SerializableMember(SerializationTarget.All)]
        public DefendXUnitsObjectiveRef defendXUnitsObjective = new DefendXUnitsObjectiveRef();
        public string defendXUnitsObjectiveGuid => defendXUnitsObjective.EncounterObjectGuid;

        public override List<EncounterObjectValidationEntry> Validate( Dictionary<string, EncounterObjectGameLogic> encounterObjectDict )
        {
            List<EncounterObjectValidationEntry> validationEntries = base.Validate(encounterObjectDict);
            // Reference problems are collected here only for logging; the returned list holds just
            // the base entries.
            List<EncounterObjectValidationEntry> warnings = new List<EncounterObjectValidationEntry>();

            warnings.AddRange(defendLanceSpawner.Validate(encounterObjectDict, this, DisplayName, "DefendLanceSpawner"));
            warnings.AddRange(defendXUnitsObjective.Validate(encounterObjectDict, this, DisplayName, "DefendXUnitsObjective"));

            foreach ( EncounterObjectValidationEntry warning in warnings )
            {
                UnityEngine.Debug.LogWarning(warning.validationError, warning.encounterObject);
            }

            return validationEntries;
        }

        public override int Size()
        {
            // Must equal what Save writes: base data, the spawner reference, then the objective
            // reference.
            return base.Size() + defendLanceSpawner.Size() + defendXUnitsObjective.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save( SerializationStream stream )
        {
            base.Save(stream);
            defendLanceSpawner.Save(stream);
            defendXUnitsObjective.Save(stream);
        }

        public override void Load( SerializationStream stream )
        {
            base.Load(stream);
            // Read in the same order Save wrote them; swapping the two would misread the stream.
            defendLanceSpawner.Load(stream);
            defendXUnitsObjective.Load(stream);
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON( string json )
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template is the JSON of a default instance with empty references.
            return JSONSerializationUtility.ToJSON(new DefendXUnitsChunkGameLogic());
        }
    }
}
