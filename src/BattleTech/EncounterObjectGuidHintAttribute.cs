using UnityEngine;

// ReSharper disable InconsistentNaming

namespace BattleTech
{
    /// <summary>
    /// An attribute that points to an object with a particular guid.
    /// </summary>
    public class EncounterObjectGuidHintAttribute : PropertyAttribute
    {
        public string encounterObjectGuid;

        /// <summary>
        /// Construct the attribute using a given guid.
        /// </summary>
        /// <param name="encounterObjectGuid"></param>
        public EncounterObjectGuidHintAttribute(string encounterObjectGuid)
        {
            // Stored as given; nothing here checks that an encounter object with this guid exists.
            this.encounterObjectGuid = encounterObjectGuid;
        }
    }
}
