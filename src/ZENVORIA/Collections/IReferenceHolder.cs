/*
 * Restores references by looking up encounter objects in a dictionary keyed by string.
 */
namespace ZENVORIA.Collections
{
    using BattleTech;
    using System.Collections.Generic;

    public interface IReferenceHolder
    {
        void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary);
    }
}
