/*
 * Stores last-used lance setups for save games as a string-keyed dictionary, built from two
 * parallel lists: keys[i] belongs to lances[i]. Each read builds a new LanceConfiguration from the
 * stored SerializableLanceConfig, so edits to a returned configuration persist only when it is
 * assigned back. ValidateVsCustomLances and RequestAndRefresh drop whole entries whose units are
 * not valid custom units, are not owned, or have unowned chassis or pilots. RequestAndRefresh also
 * queues loads for the definitions still in use and runs Refresh once they arrive; Refresh then
 * strips single units whose definitions are missing or fail validation. SerializableLanceConfig
 * flattens a configuration into player keys plus units tagged by key, and KeyedSpawnableUnit turns
 * each unit to and from JSON around serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech;
using BattleTech.Data;
using BattleTech.Save;
using BattleTech.Serialization;
using BattleTech.UI;
using fastJSON;
using ZENVORIA.Data;
using UnityEngine;

namespace BattleTech
{
    #region Serialization

    /// <summary>
    /// Invariant: keys and lances have equal length and matching order. Add, Remove, Clear and the
    /// indexer change both lists together.
    /// </summary>
    [SerializableContract("LastUsedLances")]
    public class LastUsedLances : IDictionary<string, LanceConfiguration>
    {
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)] private List<string> keys = new List<string>();

        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        private List<SerializableLanceConfig> lances = new List<SerializableLanceConfig>();

        public LastUsedLances()
        {
        }

        /// <summary>
        /// Copies through Add, so a null or empty key, or a duplicate, throws just as it would on a
        /// direct Add.
        /// </summary>
        public LastUsedLances(Dictionary<string, LanceConfiguration> source)
        {
            foreach (var key in source.Keys)
                Add(key, source[key]);
        }

        /// <summary>
        /// A null argument removes nothing. A lance is marked as soon as one of its units has an id
        /// starting with UNLOCKED_ or CUSTOM_ that is not among the valid mechs. Units with other
        /// ids are never checked.
        /// </summary>
        public void ValidateVsCustomLances(SkirmishUnitsAndLances customUnitsAndLances)
        {
            if (customUnitsAndLances == null) return; // no custom lances defined
            var validMechs = customUnitsAndLances.GetValidMechs();

            var removeList = new List<int>();

            for (var i = 0; i < lances.Count; i++)
            {
                var l = lances[i];
                var spawnableUnits = l.ToLanceConfig().GetLanceUnits();

                foreach (var spawnableUnit in spawnableUnits)
                    if (spawnableUnit.UnitId.StartsWith("UNLOCKED_") ||
                        spawnableUnit.UnitId.StartsWith("CUSTOM_"))
                    {
                        // is this mech in the list of valid ones?
                        if (validMechs.Find(x => x.Description.Id == spawnableUnit.UnitId) == null)
                        {
                            removeList.Add(i);
                            // One failing unit is enough, and the break also keeps the index from
                            // being added twice.
                            break;
                        }
                    }
            }

            // remove invalid entries
            var nk = new List<string>();
            var nv = new List<SerializableLanceConfig>();
            // Rebuilds both lists together, skipping marked indices and keeping order. For keys
            // [A,B,C] with B marked, the result is [A,C].
            for (var i = 0; i < keys.Count; i++)
                if (!removeList.Contains(i))
                {
                    nk.Add(keys[i]);
                    nv.Add(lances[i]);
                }

            keys = nk;
            lances = nv;
        }

        /// <summary>
        /// Works unit by unit and never removes whole entries, so keys stay unchanged. Each lance
        /// is rebuilt, unusable units are collected and then removed, empty groups are cleared, and
        /// the result is written back into the same stored config.
        /// </summary>
        public void Refresh(DataManager dataManager)
        {
            Localize.Text text;

            for (var j = 0; j < lances.Count; j++)
            {
                var lanceConfiguration = lances[j].ToLanceConfig();
                var list = new List<SpawnableUnit>();
                // check that CustomUnits still exist, if not add them to the delete list
                foreach (var unit in lanceConfiguration.GetLanceUnits())
                {
                    switch (unit.unitType)
                    {
                        case UnitType.Mech:
                            // When a definition is missing, continue moves on to the next unit
                            // without calling Refresh on this one. Unit types other than Mech,
                            // Vehicle and Turret skip the existence check.
                            if (!((IDataItemStore<string>)dataManager.MechDefs).Exists(unit.UnitId))
                            {
                                list.Add(unit);
                                continue;
                            }

                            break;
                        case UnitType.Vehicle:
                            if (!((IDataItemStore<string>)dataManager.VehicleDefs).Exists(unit.UnitId))
                            {
                                list.Add(unit);
                                continue;
                            }

                            break;
                        case UnitType.Turret:
                            if (!((IDataItemStore<string>)dataManager.TurretDefs).Exists(unit.UnitId))
                            {
                                list.Add(unit);
                                continue;
                            }

                            break;
                    }

                    unit.Refresh(dataManager);
                    // check to make sure unit actually refreshed, otherwise add to delete list
                    if (unit.Unit != null && !MechValidationRules.ValidateSerializedMechs(unit.Unit, dataManager, out text))
                        list.Add(unit);
                }

                for (var k = 0; k < list.Count; k++)
                    lanceConfiguration.RemoveUnit(list[k].TeamDefinitionGuid, list[k]);

                lanceConfiguration.ClearEmptyLances();
                lances[j].FromLanceConfig(lanceConfiguration);
            }
        }

        /// <summary>
        /// The load request's callback runs Refresh and then onComplete, if given. Entries are
        /// pruned before ProcessRequests, so the callback's Refresh works on the pruned lists.
        /// Loads already queued for units of removed lances stay in the request.
        /// </summary>
        public void RequestAndRefresh(DataManager dataManager, Action onComplete)
        {
            var loadRequest = dataManager.CreateLoadRequest(request =>
            {
                Refresh(dataManager);
                if (onComplete != null)
                    onComplete();
            });
            var list = new List<int>();
            foreach (var lc in lances)
            {
                var lanceUnits = lc.ToLanceConfig().GetLanceUnits();
                foreach (var spawnableUnit in lanceUnits)
                {
                    // Once a lance is marked, its remaining units are skipped, which avoids extra
                    // loads and duplicate indices.
                    if (list.Contains(lances.IndexOf(lc)))
                        break;
                    // Check we own the unit defs
                    var ownsResource = dataManager.ContentPackIndex.IsResourceOwned(spawnableUnit.UnitId);
                    // if unit def id is unlocked, check it's prefab
                    if (ownsResource)
                    {
                        spawnableUnit.Init(dataManager);
                        switch (spawnableUnit.unitType)
                        {
                            case UnitType.Mech:
                                // The chassis check applies only when Init marked the unit
                                // Initialized. The lance is marked only when neither the chassis
                                // id nor its prefab is owned. Here continue moves to the next unit
                                // and skips the pilot check.
                                if (spawnableUnit.Initialized &&
                                    !dataManager.ContentPackIndex.IsResourceOwned(spawnableUnit.Unit.Chassis.Description.Id) &&
                                    !dataManager.ContentPackIndex.IsResourceOwned(spawnableUnit.Unit.Chassis.PrefabIdentifier))
                                {
                                    list.Add(lances.IndexOf(lc));
                                    continue;
                                }

                                // A MechDef load is queued only when the resource locator has an
                                // entry for the id.
                                var mechEntry = dataManager.ResourceLocator.EntryByID(spawnableUnit.UnitId, BattleTechResourceType.MechDef);
                                if (mechEntry != null)
                                    loadRequest.AddLoadRequest<MechDef>(BattleTechResourceType.MechDef, spawnableUnit.UnitId, null, false);
                                break;
                            case UnitType.Vehicle:
                                if (spawnableUnit.Initialized &&
                                    !dataManager.ContentPackIndex.IsResourceOwned(spawnableUnit.VUnit.Chassis.Description.Id) &&
                                    !dataManager.ContentPackIndex.IsResourceOwned(spawnableUnit.VUnit.Chassis.PrefabIdentifier))
                                {
                                    list.Add(lances.IndexOf(lc));
                                    continue;
                                }

                                var vehicleEntry = dataManager.ResourceLocator.EntryByID(spawnableUnit.UnitId, BattleTechResourceType.VehicleDef);
                                if (vehicleEntry != null)
                                    loadRequest.AddLoadRequest<VehicleDef>(BattleTechResourceType.VehicleDef, spawnableUnit.UnitId, null, false);
                                break;
                            case UnitType.Turret:
                                if (spawnableUnit.Initialized &&
                                    !dataManager.ContentPackIndex.IsResourceOwned(spawnableUnit.TUnit.Chassis.Description.Id) &&
                                    !dataManager.ContentPackIndex.IsResourceOwned(spawnableUnit.TUnit.Chassis.PrefabIdentifier))
                                {
                                    list.Add(lances.IndexOf(lc));
                                    continue;
                                }

                                var turretEntry = dataManager.ResourceLocator.EntryByID(spawnableUnit.UnitId, BattleTechResourceType.TurretDef);
                                if (turretEntry != null)
                                    loadRequest.AddLoadRequest<TurretDef>(BattleTechResourceType.TurretDef, spawnableUnit.UnitId, null, false);
                                break;
                        }

                        // Empty pilot ids and the commander pilot are never loaded or checked. Any
                        // other pilot that is not owned marks the lance.
                        if (!string.IsNullOrEmpty(spawnableUnit.PilotId) && spawnableUnit.PilotId != UnitSpawnPointGameLogic.PilotDef_Commander)
                        {
                            if (dataManager.ContentPackIndex.IsResourceOwned(spawnableUnit.PilotId))
                                loadRequest.AddLoadRequest<PilotDef>(BattleTechResourceType.PilotDef, spawnableUnit.PilotId, null, false);
                            else
                                list.Add(lances.IndexOf(lc));
                        }
                    }
                    else
                        list.Add(lances.IndexOf(lc));
                }
            }

            // remove invalid entries
            var nk = new List<string>();
            var nv = new List<SerializableLanceConfig>();
            // Same parallel rebuild as in ValidateVsCustomLances: indices in list are dropped from
            // both lists.
            for (var i = 0; i < keys.Count; i++)
                if (!list.Contains(i))
                {
                    nk.Add(keys[i]);
                    nv.Add(lances[i]);
                }

            keys = nk;
            lances = nv;

            // Starts processing the queued loads; Refresh and onComplete run from the completion
            // callback created above.
            loadRequest.ProcessRequests(10u);
        }

        #region IDictionary

        /// <summary>
        /// Returns the internal list itself rather than a copy, so changing it directly would break
        /// the pairing with lances.
        /// </summary>
        public ICollection<string> Keys => keys;
        /// <summary>
        /// Converts every stored lance on each access into a new list of new configurations.
        /// </summary>
        public ICollection<LanceConfiguration> Values => lances.ConvertAll(x => x.ToLanceConfig());
        public int Count => keys.Count;
        public bool IsReadOnly => false;

        /// <summary>
        /// The getter searches lances by their own Key instead of through keys, and returns null
        /// for an absent key rather than throwing. The setter appends a new pair when needed and
        /// then overwrites the config at that key's index.
        /// </summary>
        public LanceConfiguration this[string key]
        {
            get
            {
                var cfg = lances.Find(x => x.Key == key);
                return cfg == null ? null : cfg.ToLanceConfig();
            }
            set
            {
                if (!keys.Contains(key))
                {
                    keys.Add(key);
                    lances.Add(new SerializableLanceConfig(key));
                }

                lances[keys.IndexOf(key)].FromLanceConfig(value);
            }
        }

        /// <summary>
        /// Rejects null or empty keys and duplicates, then appends to both lists so the indices
        /// stay paired.
        /// </summary>
        public void Add(string key, LanceConfiguration value)
        {
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("Key is\tNULL");
            if (keys.Contains(key)) throw new ArgumentException("An element with the same key already exidsts " + key);
            keys.Add(key);
            var slc = new SerializableLanceConfig(key);
            slc.FromLanceConfig(value);
            lances.Add(slc);
        }

        public bool ContainsKey(string key)
        {
            return keys.Contains(key);
        }

        /// <summary>
        /// Removes the same index from both lists and reports whether the key was present.
        /// </summary>
        public bool Remove(string key)
        {
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("Key is\tNULL");
            var index = keys.IndexOf(key);
            if (index > -1)
            {
                lances.RemoveAt(index);
                keys.RemoveAt(index);
            }

            return index > -1;
        }

        /// <summary>
        /// ToLanceConfig always returns an object, so the result is true exactly when the key is
        /// found.
        /// </summary>
        public bool TryGetValue(string key, out LanceConfiguration value)
        {
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("Key is\tNULL");
            var index = keys.IndexOf(key);
            value = index > -1 ? lances[index].ToLanceConfig() : null;

            return value != null;
        }

        public void Add(KeyValuePair<string, LanceConfiguration> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            keys.Clear();
            lances.Clear();
        }

        /// <summary>
        /// Compares only the key; the value in item is ignored.
        /// </summary>
        public bool Contains(KeyValuePair<string, LanceConfiguration> item)
        {
            return ContainsKey(item.Key);
        }

        /// <summary>
        /// Writes Count pairs in stored order, starting at arrayIndex, each holding a new
        /// configuration.
        /// </summary>
        public void CopyTo(KeyValuePair<string, LanceConfiguration>[] array, int arrayIndex)
        {
            for (var i = 0; i < keys.Count; i++)
                array[arrayIndex + i] = new KeyValuePair<string, LanceConfiguration>(keys[i], lances[i].ToLanceConfig());
        }

        public bool Remove(KeyValuePair<string, LanceConfiguration> item)
        {
            return Remove(item.Key);
        }

        /// <summary>
        /// Enumerates a snapshot Dictionary, so later changes to the lists do not affect an
        /// enumeration already in progress.
        /// </summary>
        public IEnumerator<KeyValuePair<string, LanceConfiguration>> GetEnumerator()
        {
            var dict = new Dictionary<string, LanceConfiguration>();
            for (var i = 0; i < keys.Count; i++)
                dict.Add(keys[i], lances[i].ToLanceConfig());

            return dict.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Tags a spawnable unit with the player key of the lance group it belongs to, so groups can be
    /// rebuilt after loading.
    /// </summary>
    [SerializableContract("KeyedSpawnableUnit")]
    public class KeyedSpawnableUnit
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public string PlayerKey { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public SpawnableUnit Unit { get; private set; }

        public KeyedSpawnableUnit()
        {
        }

        public KeyedSpawnableUnit(string playerKey, SpawnableUnit unit)
        {
            PlayerKey = playerKey;
            Unit = unit;
        }

        /// <summary>
        /// Puts the unit's state into JSON before the save serializer writes it.
        /// </summary>
        [PreSerialization]
        private void PreSerialization()
        {
            Unit.StoreJSON();
        }


        /// <summary>
        /// Rebuilds the unit from the stored JSON after the save has been read.
        /// </summary>
        [PostDeserialization]
        private void PostDeserialization()
        {
            Unit.FromJSON();
        }
    }

    // SerializableLanceConfig
    [SerializableContract("SerializeableLanceConfig")]
    public class SerializableLanceConfig
    {
        /// <summary>
        /// Matches the dictionary key in LastUsedLances; the indexer getter looks entries up by
        /// this value.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string Key { get; private set; }

        /// <summary>
        /// Player keys in group order. The units list below holds every unit tagged with one of
        /// these keys.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)] private List<string> playerKeys = new List<string>();

        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        private List<KeyedSpawnableUnit> units = new List<KeyedSpawnableUnit>();

        public SerializableLanceConfig()
        {
        }

        public SerializableLanceConfig(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Does not check for duplicates; a key added twice would make ToLanceConfig add that
        /// group's units twice.
        /// </summary>
        public void AddPlayerKey(string playerKey)
        {
            playerKeys.Add(playerKey);
        }

        /// <summary>
        /// A unit is kept only if its player key was registered first with AddPlayerKey; otherwise
        /// it is silently ignored.
        /// </summary>
        public void AddUnit(string playerKey, SpawnableUnit unit)
        {
            if (playerKeys.Contains(playerKey))
                units.Add(new KeyedSpawnableUnit(playerKey, unit));
        }

        /// <summary>
        /// Walks the player keys in order and adds each matching unit, picking VUnit for vehicles,
        /// TUnit for turrets and Unit otherwise, together with its pilot. Units whose key is not in
        /// playerKeys are left out.
        /// </summary>
        public LanceConfiguration ToLanceConfig()
        {
            var lanceConfig = new LanceConfiguration();
            foreach (var playerKey in playerKeys)
            foreach (var unit in units.FindAll(x => x.PlayerKey == playerKey))
                lanceConfig.AddUnit(playerKey,
                    unit.Unit.unitType == UnitType.Vehicle ? unit.Unit.VUnit :
                    unit.Unit.unitType == UnitType.Turret ? unit.Unit.TUnit :
                    unit.Unit.Unit, unit.Unit.Pilot);

            return lanceConfig;
        }

        /// <summary>
        /// Replaces all content. Every key in config.Lances becomes a player key, even one with no
        /// units.
        /// </summary>
        public void FromLanceConfig(LanceConfiguration config)
        {
            playerKeys.Clear();
            units.Clear();

            var lances = config.Lances;
            foreach (var key in lances.Keys)
            {
                playerKeys.Add(key);
                foreach (var unit in lances[key])
                    units.Add(new KeyedSpawnableUnit(key, unit));
            }
        }

        public bool RemoveEmptyLances()
        {
            return true;
        }
    }

    #endregion
}
