/*
 * Keeps every loaded tagged object in two indexes: one list per TaggedObjectType, and one map from
 * GUID to object. It answers lookups by type, by required tags and by GUID. AddItem is the only
 * method that fills both indexes. Clear empties the type lists but keeps the GUID map, while
 * Nuclear empties both. Only the GUID map's keys and value type names are saved, as two parallel
 * lists snapshotted in PreSerialization; after a load, InitFromSave re-adds objects from the
 * combat state and logs any difference from that snapshot. Pattern-based tag queries go through
 * ItemRegistryQuery, built by WithType.
 */
using BattleTech.Serialization;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace BattleTech
{
    [SerializableContract("ItemRegistry")]
    public class ItemRegistry
    {
        // A registry of all tagged objects currently loaded
        private Dictionary<TaggedObjectType, List<ITaggedItem>> itemsByType;
        /// <summary>
        /// Not saved itself; when two objects share a GUID the last one added wins.
        /// </summary>
        private Dictionary<string, ITaggedItem> itemsByGuid;

        /// <summary>
        /// GUID keys captured at save time in map order, compared against the rebuilt map by
        /// InitFromSave.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private List<string> debugItemsByGuidKeys;

        /// <summary>
        /// Type names matching debugItemsByGuidKeys by index; InitFromSave tolerates this list
        /// being null or shorter.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private List<string> debugItemsByGuidValueTypes;

        public ItemRegistry()
        {
            itemsByType = new Dictionary<TaggedObjectType, List<ITaggedItem>>();
            // Creates an empty list for every enum value, so itemsByType[type] finds a key for any
            // type until ClearNonSerializedMembers removes them.
            Array types = Enum.GetValues(typeof(TaggedObjectType));

            for (int i = 0; i < types.Length; i++)
            {
                TaggedObjectType typeEnum = (TaggedObjectType)types.GetValue(i);
                itemsByType[typeEnum] = new List<ITaggedItem>();
            }

            itemsByGuid = new Dictionary<string, ITaggedItem>();
        }

        /// <summary>
        /// Appends without checking for repeats, so adding one item twice lists it twice by type
        /// but once by GUID. A different object with an existing GUID logs two errors, each
        /// attached to one of the two objects as Unity context, then replaces the earlier object in
        /// the GUID map while the earlier one stays in its type list.
        /// </summary>
        public void AddItem(ITaggedItem item)
        {
            TaggedObjectType type = item.Type;
            this.itemsByType[type].Add(item);

            // check for duplicate guids
            if (this.itemsByGuid.ContainsKey(item.GUID) && this.itemsByGuid[item.GUID] != item)
            {
                UnityEngine.Debug.LogError(string.Format("1st - Duplicate guid detected for item [{0}][{1}] with [{2}][{3}]", item.DisplayName, item.GUID, this.itemsByGuid[item.GUID].DisplayName, this.itemsByGuid[item.GUID].GUID), item as UnityEngine.Object);
                UnityEngine.Debug.LogError(string.Format("2nd - Duplicate guid detected for item [{0}][{1}] with [{2}][{3}]", item.DisplayName, item.GUID, this.itemsByGuid[item.GUID].DisplayName, this.itemsByGuid[item.GUID].GUID), this.itemsByGuid[item.GUID] as UnityEngine.Object);
            }

            this.itemsByGuid[item.GUID] = item;
        }

        /// <summary>
        /// Returns the first item of the type, or null when the list is empty or that item is not a
        /// T.
        /// </summary>
        public T GetObjectOfType<T>(TaggedObjectType type) where T : class, ITaggedItem
        {
            if (this.itemsByType[type].Count > 0)
            {
                return itemsByType[type][0] as T;
            }
            return null;
        }

        /// <summary>
        /// Returns the registry's own list, so changes made by callers change the registry.
        /// </summary>
        public List<ITaggedItem> GetObjectsOfType(TaggedObjectType type)
        {
            return itemsByType[type];
        }

        /// <summary>
        /// Builds a new list of the same length; an item that is not a T becomes a null entry
        /// rather than being skipped.
        /// </summary>
        public List<T> GetObjectsOfType<T>(TaggedObjectType type) where T : class, ITaggedItem
        {
            List<ITaggedItem> objects = this.GetObjectsOfType(type);

            List<T> castedObjects = new List<T>();
            for (int i = 0; i < objects.Count; i++)
            {
                T castedTaggedItem = objects[i] as T; // downcast!
                castedObjects.Add(castedTaggedItem);
            }

            return castedObjects;
        }

        public List<ITaggedItem> GetObjectsOfTypeWithTagSet(TaggedObjectType type, ZENVORIA.Collections.TagSet requiredTags)
        {
            // Items with null EncounterTags never match; matching is plain containment, without
            // the wildcard patterns ItemRegistryQuery supports.
            return itemsByType[type].FindAll(x => x.EncounterTags != null && x.EncounterTags.ContainsAll(requiredTags));
        }

        public List<ITaggedItem> GetObjectsWithTagSet(ZENVORIA.Collections.TagSet requiredTags)
        {
            List<ITaggedItem> items = new List<ITaggedItem>();
            // An empty required set returns no items rather than every item.
            if (requiredTags.Count == 0) return items;

            foreach (TaggedObjectType type in this.itemsByType.Keys)
            {
                if (this.itemsByType[type] != null)
                {
                    items.AddRange(this.itemsByType[type].FindAll(x => x.EncounterTags != null && x.EncounterTags.ContainsAll(requiredTags)));
                }
            }

            return items;
        }

        public ITaggedItem GetItemByGUID(string guid)
        {
            // An unknown GUID gives null instead of an exception.
            if (this.itemsByGuid.ContainsKey(guid))
            {
                return this.itemsByGuid[guid];
            }
            else
            {
                return null;
            }
        }

        public ItemType GetItemByGUID<ItemType>(string guid) where ItemType : class
        {
            // Also null when the item exists but is not an ItemType.
            return this.GetItemByGUID(guid) as ItemType;
        }

        /// <summary>
        /// Two lookups: the spawner by its GUID, then the lance by the spawner's LanceGuid; null if
        /// either misses.
        /// </summary>
        public Lance GetLanceFromLanceSpawnerGuid(string lanceSpawnerGuid)
        {
            Lance retLance = null;

            LanceSpawnerGameLogic spawner = this.GetItemByGUID<LanceSpawnerGameLogic>(lanceSpawnerGuid);
            if (spawner != null)
            {
                retLance = this.GetItemByGUID<Lance>(spawner.LanceGuid);
            }

            return retLance;
        }

        public void Clear()
        {
            Array types = Enum.GetValues(typeof(TaggedObjectType));

            for (int i = 0; i < types.Length; i++)
            {
                TaggedObjectType typeEnum = (TaggedObjectType)types.GetValue(i);
                this.itemsByType[typeEnum].Clear();
            }
        }

        /// <summary>
        /// Unlike Clear, this removes the type keys themselves, not just their contents; both
        /// null-conditional calls tolerate missing dictionaries.
        /// </summary>
        public void ClearNonSerializedMembers()
        {
            this.itemsByGuid?.Clear();
            this.itemsByType?.Clear();
        }

        // perform the last clear action
        public void Nuclear()
        {
            this.Clear();
            // Clear leaves the GUID map alone, so it needs its own clear.
            this.itemsByGuid.Clear();
        }

        // main entrypoint for querying
        public ItemRegistryQuery WithType(TaggedObjectType type)
        {
            // Starts with no tag filters; the query keeps this registry and reads its type list
            // only when searched.
            return new ItemRegistryQuery(this, type);
        }

        /// <summary>
        /// Snapshots the unsaved GUID map into the two saved lists just before serialization, with
        /// each key and its type name at the same index.
        /// </summary>
        [PreSerialization]
        private void PreSerialization()
        {
            this.debugItemsByGuidKeys = new List<string>(this.itemsByGuid.Count);
            this.debugItemsByGuidValueTypes = new List<string>(this.itemsByGuid.Count);

            foreach (KeyValuePair<string, ITaggedItem> kvp in this.itemsByGuid)
            {
                this.debugItemsByGuidKeys.Add(kvp.Key);
                this.debugItemsByGuidValueTypes.Add(kvp.Value.GetType().Name);
            }
        }


        /// <summary>
        /// Expects debugItemsByGuidKeys to have been restored from the save. Of the combatants,
        /// only buildings are re-added, followed by all actors, each team and each team's lances.
        /// Example: 12 keys saved and 10 rebuilt logs the count mismatch, then each of the two
        /// saved keys missing from the map.
        /// </summary>
        public void InitFromSave(CombatGameState combat)
        {
            foreach (ICombatant combatant in combat.GetAllCombatants())
            {
                Building building = combatant as Building;
                if (building != null)
                {
                    AddItem(building);
                }
            }

            foreach (AbstractActor unit in combat.AllActors)
            {
                AddItem(unit);
            }

            foreach (Team team in combat.Teams)
            {
                AddItem(team);

                foreach (Lance lance in team.lances)
                {
                    AddItem(lance);
                }
            }

            // compare lists
            if (this.debugItemsByGuidKeys.Count != this.itemsByGuid.Count)
            {
                string name = "itemsByGuid";
                UnityEngine.Debug.LogError($"{name} expected count {debugItemsByGuidKeys.Count} after Rehydrate. Actual Count {itemsByGuid.Count}.");

                if (this.debugItemsByGuidKeys.Count > this.itemsByGuid.Count)
                {
                    for (int ndx = 0; ndx < this.debugItemsByGuidKeys.Count; ndx++)
                    {
                        string k = this.debugItemsByGuidKeys[ndx];
                        string v = "not set (probably old save)";

                        if (this.debugItemsByGuidValueTypes != null && ndx < this.debugItemsByGuidValueTypes.Count) 
                        { 
                            v = this.debugItemsByGuidValueTypes[ndx]; 
                        }

                        if (!this.itemsByGuid.ContainsKey(k))
                        {
                            UnityEngine.Debug.LogError($"itemsByGuid Missing KEY {k} of type {v}");
                        }
                    }
                }
                else
                {
                    // When more keys were rebuilt than saved, reports each rebuilt key absent from
                    // the snapshot, using its live type name.
                    foreach (var p in this.itemsByGuid)
                    {
                        if (!this.debugItemsByGuidKeys.Contains(p.Key))
                        {
                            UnityEngine.Debug.LogError($"debugItemsByGuidKeys Missing KEY {p.Key} of type {p.Value.GetType().Name}");
                        }
                    }
                }
            }

        }

    }
}
