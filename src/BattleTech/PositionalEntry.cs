/*
 * Captures an encounter object's name, GUID and position, and serializes them to and from JSON
 * through JSONSerializationUtility.
 */
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    public class PositionalEntry : IJsonTemplated
    {
        public string name;
        public string encounterObjectGuid;
        public Vector3 position;

        public PositionalEntry()
        {
        }

        /// <summary>
        /// Copies the three values once, so later changes to the encounter object are not reflected
        /// here.
        /// </summary>
        public PositionalEntry(EncounterObjectGameLogic encounterObject)
        {
            name = encounterObject.name;
            encounterObjectGuid = encounterObject.encounterObjectGuid;
            position = encounterObject.Position;
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public void FromJSON(string json)
        {
            // Overwrites this instance's fields from the JSON.
            JSONSerializationUtility.FromJSON(this, json);
        }

        public string GenerateJSONTemplate()
        {
            // Built from a default-constructed instance, so it shows field defaults rather than
            // this entry's data.
            return JSONSerializationUtility.ToJSON(new PositionalEntry());
        }
    }
}
