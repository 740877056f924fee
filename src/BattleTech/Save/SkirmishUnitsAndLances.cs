/*
 * Keeps the player's custom mech and lance definitions for skirmish in save data, and serves them
 * to the game's resource loading through an in-memory manifest store. Each definition is wrapped
 * in a versioned holder that persists it as a JSON string and rebuilds a cached object from that
 * string when needed. After deserialization the store is rebuilt, duplicate ids are dropped, and
 * one manifest entry per stored id is registered so that lookups reach LoadMechDef or
 * LoadLanceDef. Mechs that fail validation or ownership checks are moved to an archive list, and
 * archived mechs that pass again are restored on the first validated query. Disallow filters are
 * static and shared by every instance.
 */
using BattleTech;
using BattleTech.Data;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using Localize;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.Save
{
    /// <summary>
    /// Top-level container for persisted custom units; customMechs, archivedCustomMechs and
    /// customLances are the persisted lists, and the memory store mirrors the ids in customMechs
    /// and customLances.
    /// </summary>
    [SerializableContract("SkirmishUnitsAndLances")]
    public class SkirmishUnitsAndLances
    {
        /// <summary>
        /// Static tag filter shared by all instances; while null, tag filtering is skipped in
        /// GetValidMechs, GetValidatedMechs and GetValidLances.
        /// </summary>
        [JsonIgnore]
        private static TagSet disallowedUnitTags;

        /// <summary>
        /// Static id filter applied after the tag filter; null turns it off.
        /// </summary>
        [JsonIgnore]
        private static List<string> LEGACY_disalowedUnitIds;
        [JsonIgnore]
        private static ILog logger = Logger.GetLogger("CustomUnitsAndLances");

        /// <summary>
        /// Taken from the running game when the object is created, and stamped as Hash on every new
        /// versioned entry added through AddOrUpdateMechDef or AddOrUpdateLanceDef.
        /// </summary>
        [JsonSerialized]
        private string currentHash = UnityGameInstance.GameDefinitionHash;

        /// <summary>
        /// Active custom mechs; lookups match on the definition's Description.Id.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.Persistence)]
        private List<VersionedMechDef> customMechs = new List<VersionedMechDef>();

        /// <summary>
        /// Persists a MechDef as a JSON string and keeps a lazily rebuilt MechDef parsed from it;
        /// the string is the persisted form, and the cached object is what callers receive.
        /// </summary>
        [SerializableContract("VersionedMechDef")]
        public class VersionedMechDef
        {
            [SerializableMember(SerializationTarget.Persistence)]
            public string Hash;

            [SerializableMember(SerializationTarget.Persistence)]
            private string mechDefJson;

            /// <summary>
            /// Reading gives the cached instance, so changes made to the returned object alter the
            /// stored copy in memory but not mechDefJson; the getter returns null while the JSON is
            /// null or empty.
            /// </summary>
            public MechDef MechDef
            {
                get
                {
                    Refresh();
                    return cachedMechDef;
                }
                set
                {
                    // The value is turned into JSON and parsed back, so after a set the cache
                    // holds a new MechDef, not the instance passed in.
                    mechDefJson = value.ToJSON();
                    cachedMechDef = null;
                    Refresh();
                }
            }

            private MechDef cachedMechDef;

            /// <summary>
            /// Parses only when nothing is cached and JSON exists; a cached object is never
            /// re-read, which is why the setter nulls the cache first.
            /// </summary>
            public void Refresh()
            {
                if (cachedMechDef == null && !string.IsNullOrEmpty(mechDefJson))
                {
                    cachedMechDef = new MechDef();
                    cachedMechDef.FromJSON(mechDefJson);
                }
            }

            public VersionedMechDef() { }

            public VersionedMechDef(string hash, MechDef def)
            {
                Hash = hash;
                cachedMechDef = null;
                mechDefJson = def.ToJSON();
                Refresh();
            }

            /// <summary>
            /// The cached field is not a serializable member, so it is rebuilt from the JSON right
            /// after loading.
            /// </summary>
            [PostDeserialization]
            private void PostDeserialize()
            {
                Refresh();
            }

            public override string ToString()
            {
                Refresh();
                return $"Hash: {Hash}\nInitalized:{cachedMechDef != null}\nId:{(cachedMechDef == null ? "UNKNOWN" : cachedMechDef.Description.Id)}\nJson:{mechDefJson}";
            }
        }

        /// <summary>
        /// Mechs moved out of customMechs by SendToArchive; ValidateArchivedMechs moves ones that
        /// pass again back, and ClearArchivedMechs empties it.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.Persistence)]
        private List<VersionedMechDef> archivedCustomMechs = new List<VersionedMechDef>();

        /// <summary>
        /// Active custom lances, looked up by LanceDef Description.Id.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.Persistence)]
        private List<VersionedLanceDef> customLances = new List<VersionedLanceDef>();

        /// <summary>
        /// Same JSON-plus-cache scheme as VersionedMechDef, except that every rebuilt LanceDef is
        /// given the "lance_type_custom" tag.
        /// </summary>
        [SerializableContract("VersionedLanceDef")]
        public class VersionedLanceDef
        {
            [SerializableMember(SerializationTarget.Persistence)]
            public string Hash;

            [SerializableMember(SerializationTarget.Persistence)]
            private string lanceDefJson;

            public LanceDef LanceDef
            {
                get
                {
                    Refresh();
                    return cachedLanceDef;
                }
                set
                {
                    cachedLanceDef = null;
                    lanceDefJson = value.ToJSON();
                    Refresh();
                }
            }

            private LanceDef cachedLanceDef;

            /// <summary>
            /// The tag is added to the cached object only; it reaches lanceDefJson only when
            /// UpdateJSON writes the cache back.
            /// </summary>
            private void Refresh()
            {
                if (cachedLanceDef == null && !string.IsNullOrEmpty(lanceDefJson))
                {
                    cachedLanceDef = new LanceDef();
                    cachedLanceDef.FromJSON(lanceDefJson);
                    cachedLanceDef.LanceTags.Add("lance_type_custom");
                }
            }

            /// <summary>
            /// Writes the cached LanceDef, including edits made to it in memory, back into the
            /// persisted string; it needs a cached object to exist.
            /// </summary>
            public void UpdateJSON()
            {
                lanceDefJson = cachedLanceDef.ToJSON();
            }

            public VersionedLanceDef() { }

            public VersionedLanceDef(string hash, LanceDef lanceDef)
            {
                Hash = hash;
                cachedLanceDef = null;
                lanceDefJson = lanceDef.ToJSON();
                Refresh();
            }

            [PostDeserialization]
            private void PostDeserialize()
            {
                Refresh();
            }
        }

        /// <summary>
        /// Carries no serialization attribute and starts true, so GetValidatedMechs runs
        /// ValidateArchivedMechs once per object.
        /// </summary>
        private bool needsFirstPass = true;

        [JsonIgnore]
        public const string MEMORY_STORE_ID = "CustomUnits";

        [JsonIgnore]
        private const string GRIFFIN_4N_ID = "mechdef_griffin_GRF-4N";

        /// <summary>
        /// Mech ids that GetValidatedMechs always treats as invalid and deletes outright instead of
        /// archiving.
        /// </summary>
        private static List<string> ignoredMechIds = new List<string>()
        {
            GRIFFIN_4N_ID

        };
        /// <summary>
        /// Not persisted; it is created by InitMemStore in the constructor and again after
        /// deserialization.
        /// </summary>
        [JsonIgnore]
        private VersionManifestMemoryStore MemoryStore { get; set; }

        public SkirmishUnitsAndLances()
        {
            InitMemStore();
        }

        /// <summary>
        /// Registers LoadMechDef and LoadLanceDef as the loaders the store calls for MechDef and
        /// LanceDef entries in it.
        /// </summary>
        private void InitMemStore()
        {
            MemoryStore = new VersionManifestMemoryStore(MEMORY_STORE_ID);

            MemoryStore.SetLoadingMethod(BattleTechResourceType.MechDef, LoadMechDef);
            MemoryStore.SetLoadingMethod(BattleTechResourceType.LanceDef, LoadLanceDef);
        }

        /// <summary>
        /// Mounts the resource store on the <see cref="DataManager"/>
        /// </summary>
        /// <param name="dataManager"></param>
        public void MountMemoryStore(DataManager dataManager)
        {
            dataManager.ResourceLocator.ApplyMemoryStore(MemoryStore);
        }

        /// <summary>
        /// Unmounts the resource store from the <see cref="DataManager"/>
        /// </summary>
        /// <param name="dataManager"></param>
        public void UnMountMemoryStore(DataManager dataManager)
        {
            dataManager.ResourceLocator.RemoveMemoryStore(MemoryStore);
        }

        /// <summary>
        /// Replaces the memory store with a fresh one, then registers a manifest entry for every
        /// stored mech and lance id.
        /// </summary>
        [PostDeserialization]
        private void PostDeserialize()
        {
            InitMemStore();

            // Runs before the entries are added so that each id is registered once.
            CleanDuplicateIds();

            MemoryStore.AddRange(customMechs.ConvertAll(x => VersionManifestEntry.CreateMemoryEntry(x.MechDef.Description.Id, BattleTechResourceType.MechDef.ToString(), DateTime.UtcNow)));
            MemoryStore.AddRange(customLances.ConvertAll(x => VersionManifestEntry.CreateMemoryEntry(x.LanceDef.Description.Id, BattleTechResourceType.LanceDef.ToString(), DateTime.UtcNow)));
        }

        /// <summary>
        /// Removes a duplicate objects
        /// </summary>
        private void CleanDuplicateIds()
        {
            // Walks from the end and keeps, for each id, the entry found last in the list.
            // Example: ids [A1, B, A2] give i=2 with A2, duplicates {A1}, one removal, list [B,
            // A2]; then B is alone and the result is [B, A2]. Lances follow the same steps.
            for (int i = customMechs.Count - 1; i >= 0; i--)
            {
                VersionedMechDef vmd = customMechs[i];
                List<VersionedMechDef> duplicates = customMechs.FindAll(x => x.MechDef.Description.Id == vmd.MechDef.Description.Id);
                if (duplicates.Count > 1)
                {
                    duplicates.Remove(vmd);
                    // Removed duplicates always sit below i, because entries above it were already
                    // deduplicated; each removal shifts vmd down one slot, so subtracting the
                    // count keeps i on vmd before the loop decrements it.
                    i -= customMechs.RemoveAll(x => duplicates.Contains(x));
                }
            }

            for (int i = customLances.Count - 1; i >= 0; i--)
            {
                VersionedLanceDef vld = customLances[i];
                List<VersionedLanceDef> duplicates = customLances.FindAll(x => x.LanceDef.Description.Id == vld.LanceDef.Description.Id);
                if (duplicates.Count > 1)
                {
                    duplicates.Remove(vld);
                    i -= (customLances.RemoveAll(x => duplicates.Contains(x)));
                }
            }
        }

        private void FillIgnoredList()
        {
            ignoredMechIds.Add(GRIFFIN_4N_ID);
        }

        /// <summary>
        /// Returns the stored <see cref="MechDef"/> objects that are not disallowed. This does NOT do any validation.
        /// </summary>
        public List<MechDef> GetValidMechs()
        {
            // The list holds the cached MechDef instances from the holders, filtered without
            // validation.
            List<MechDef> validMechs = customMechs.ConvertAll(x => x.MechDef);

            if (disallowedUnitTags != null)
            {
                validMechs.RemoveAll(x => x.MechTags.ContainsAny(disallowedUnitTags, true));
            }

            if (LEGACY_disalowedUnitIds != null)
            {
                validMechs.RemoveAll(x => LEGACY_disalowedUnitIds.Contains(x.Description.Id));
            }

            return validMechs;
        }

        /// <summary>
        /// Returns the stored <see cref="MechDef"/> objects that are not disallowed and pass validation.
        /// The stored mechs will be added to the blacklist if they do not pass (and removed if they do).
        /// </summary>
        /// <param name="dataManager"></param>
        /// <param name="invalidMechErrors"></param>
        public List<MechDef> GetValidatedMechs(DataManager dataManager, out Dictionary<string, Text> invalidMechErrors)
        {
            // The first call on this object first restores archived mechs that now pass, so they
            // take part in this query.
            if (needsFirstPass)
            {
                ValidateArchivedMechs(dataManager);
                needsFirstPass = false;
            }

            List<MechDef> validMechs = customMechs.ConvertAll(x => x.MechDef);

            if (disallowedUnitTags != null)
            {
                validMechs.RemoveAll(x => x.MechTags.ContainsAny(disallowedUnitTags, true));
            }

            if (LEGACY_disalowedUnitIds != null)
            {
                validMechs.RemoveAll(x => LEGACY_disalowedUnitIds.Contains(x.Description.Id));
            }

            if (dataManager == null)
            {
                UnityEngine.Debug.Log("Datamanager is null in GetValidatedMechs()");
            }

            Dictionary<string, Text> validationErrorMap = new Dictionary<string, Text>();
            List<MechDef> invalidMechs = new List<MechDef>();
            // Each mech is checked by id against the ignore list, against MechValidationRules, and
            // for content-pack ownership of its id, chassis id and chassis prefab; any failing
            // check marks it invalid.
            for (int i = 0; i < validMechs.Count; i++)
            {
                MechDef mech = validMechs[i];
                // These are the stored cached objects, so the DataManager assignment and Refresh
                // persist on them for later callers.
                if (mech.DataManager == null)
                {
                    mech.DataManager = dataManager;
                }

                mech.Refresh();

                if (ignoredMechIds.Contains(mech.Description.Id))
                {
                    invalidMechs.Add(mech);
                    continue;
                }
                if (!MechValidationRules.ValidateSerializedMechs(mech, dataManager, out Text validationText))
                {
                    invalidMechs.Add(mech);
                    // Errors are keyed by display name and only the first error per name is kept.
                    if (!validationErrorMap.ContainsKey(mech.Name))
                    {
                        validationErrorMap.Add(mech.Name, validationText);
                    }

                    validationText = new Text();
                }

                if (!dataManager.ContentPackIndex.IsResourceOwned(mech.Description.Id) ||
                    !dataManager.ContentPackIndex.IsResourceOwned(mech.Chassis.Description.Id) ||
                    !dataManager.ContentPackIndex.IsResourceOwned(mech.Chassis.PrefabIdentifier))
                {
                    invalidMechs.Add(mech);
                }
            }

            // Ignored ids are deleted from customMechs, lances and the store; any other invalid
            // mech goes to the archive.
            foreach (MechDef invalidMech in invalidMechs)
            {
                validMechs.Remove(invalidMech);
                if (ignoredMechIds.Contains(invalidMech.Description.Id))
                {
                    RemoveMechDef(invalidMech);
                    continue;
                }
                SendToArchive(invalidMech);
            }

            // Callers get null instead of an empty map when nothing failed validation.
            if (validationErrorMap.Count > 0)
            {
                invalidMechErrors = validationErrorMap;
            }
            else
            {
                invalidMechErrors = null;
            }

            // Saves after any moves to the archive or restores so the change is persisted.
            TriggerSave(dataManager);

            return validMechs;
        }

        /// <summary>
        /// Stores have been updated, we need to save for persistance.
        /// </summary>
        public void TriggerSave(DataManager dataManager)
        {
            // Saves now if the save manager is ready; otherwise a message subscriber waits for a
            // SaveManagerAvailable message reporting true, saves then, and returns true to mark it
            // done, while false keeps it waiting.
            if (dataManager.SaveManager.Available)
            {
                ActiveOrDefaultSettings.SaveUserSettings();
                return;
            }

            dataManager.MessageCenter.AddFiniteSubscriber(MessageCenterMessageType.SaveManagerAvailable, message =>
            {
                if (!((SaveManagerAvailable)message).Available)
                    return false;

                ActiveOrDefaultSettings.SaveUserSettings();
                return true;
            });
        }

        /// <summary>
        /// Unowned mechs are skipped before validation; the others get a DataManager and Refresh
        /// and are then checked with the same rules GetValidatedMechs uses.
        /// </summary>
        private void ValidateArchivedMechs(DataManager dataManager)
        {
            List<VersionedMechDef> validMechs = new List<VersionedMechDef>();
            foreach (VersionedMechDef mech in archivedCustomMechs)
            {
                if (!dataManager.ContentPackIndex.IsResourceOwned(mech.MechDef.Description.Id) ||
                    !dataManager.ContentPackIndex.IsResourceOwned(mech.MechDef.Chassis.Description.Id) ||
                    !dataManager.ContentPackIndex.IsResourceOwned(mech.MechDef.Chassis.PrefabIdentifier))
                {
                    continue;
                }

                if (mech.MechDef.DataManager == null)
                {
                    mech.MechDef.DataManager = dataManager;
                }

                mech.MechDef.Refresh();

                if (!MechValidationRules.ValidateSerializedMechs(mech.MechDef, dataManager, out Text validationText))
                {
                    continue;
                }

                validMechs.Add(mech);
            }

            // Moves happen after the scan because the foreach above enumerates
            // archivedCustomMechs, and changing that list during enumeration throws;
            // AddOrUpdateMechDef also registers a store entry for new ids.
            foreach (VersionedMechDef vmd in validMechs)
            {
                AddOrUpdateMechDef(vmd.MechDef);
                archivedCustomMechs.Remove(vmd);
            }
        }

        /// <summary>
        /// Removing through RemoveMechDef also strips the mech from every custom lance and from the
        /// memory store before it is archived.
        /// </summary>
        private void SendToArchive(VersionedMechDef versionedMech)
        {
            if (customMechs.Contains(versionedMech))
            {
                logger.Log($"Mech {versionedMech.MechDef.Description.Id} has been removed from customMechs to be added to Blacklist");
                RemoveMechDef(versionedMech.MechDef);
            }

            if (!archivedCustomMechs.Contains(versionedMech))
            {
                archivedCustomMechs.Add(versionedMech);
                logger.Log($"Mech {versionedMech.MechDef.Description.Id} has been added to the Blacklist");
            }
            else
            {
                logger.Log($"Mech {versionedMech.MechDef.Description.Id} was already found in Blacklist");
            }
        }

        /// <summary>
        /// Resolves the stored holder by id; a MechDef that is not in customMechs is only logged.
        /// </summary>
        private void SendToArchive(MechDef mech)
        {
            VersionedMechDef vMech = FindVersionedMechDef(mech.Description.Id, currentHash);
            if (vMech != null)
            {
                SendToArchive(vMech);
                return;
            }
            logger.Log($"Unable to find a VersionedMechDef in CustomLances for \'Mech {mech.Description.Id}");
        }

        /// <summary>
        /// Clears invalid mechs
        /// </summary>
        public void ClearArchivedMechs()
        {
            archivedCustomMechs.Clear();
            logger.Log("All Archived \'Mechs have been deleted");
        }

        /// <summary>
        /// Matches on id alone; the gameHash argument does not take part in the lookup, so the
        /// first entry with that id is returned.
        /// </summary>
        private VersionedMechDef FindVersionedMechDef(string id, string gameHash)
        {
            return customMechs.Find(x => x.MechDef.Description.Id == id);
        }

        /// <summary>
        /// Store loader for MechDef ids; the callback gets null and a warning is logged when the id
        /// is not in customMechs.
        /// </summary>
        private void LoadMechDef(string id, Action<object> callback)
        {
            MechDef mech = null;
            VersionedMechDef vmech = FindVersionedMechDef(id, currentHash);
            if (vmech == null)
            {
                logger.LogWarning($"Mech {id} requested, but not found. Game Hash may not match!");
            }
            else
            {
                mech = vmech.MechDef;
            }
            callback?.Invoke(mech);
        }

        /// <summary>
        /// Returns the <see cref="MechDef"/> object associated with the given Id
        /// </summary>
        /// <param name="id"></param>
        /// <param name="gameHash"></param>
        public MechDef GetMechDef(string id, string gameHash = null)
        {
            // The id must be stored, since .MechDef is read straight off the lookup result.
            gameHash = gameHash ?? currentHash;
            return FindVersionedMechDef(id, gameHash).MechDef;
        }

        /// <summary>
        /// Checks if there exists a <see cref="MechDef"/> object that has stored the exact given Id.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="gameHash"></param>
        public bool ContainsMechDef(string id, string gameHash = null)
        {
            gameHash = gameHash ?? currentHash;
            return FindVersionedMechDef(id, gameHash) != null;
        }

        /// <summary>
        /// Updates the given <see cref="MechDef"/>, or adds it to the collection if it doesn't exist
        /// </summary>
        /// <param name="mechDef"></param>
        public void AddOrUpdateMechDef(MechDef mechDef)
        {
            // A new id gets a holder stamped with currentHash and a store entry; an existing one
            // keeps its Hash and store entry and only has its JSON replaced.
            VersionedMechDef vmd = FindVersionedMechDef(mechDef.Description.Id, currentHash);
            if (vmd == null)
            {
                vmd = new VersionedMechDef(currentHash, mechDef);
                customMechs.Add(vmd);
                MemoryStore.Add(VersionManifestEntry.CreateMemoryEntry(mechDef.Description.Id, BattleTechResourceType.MechDef.ToString(), DateTime.UtcNow));
            }
            else
            {
                vmd.MechDef = mechDef;
            }
        }

        public void AddOrUpdateMechDefRange(IEnumerable<MechDef> range)
        {
            foreach (MechDef mechDef in range)
            {
                AddOrUpdateMechDef(mechDef);
            }
        }

        /// <summary>
        /// Tries to remove the given <see cref="MechDef"/> from the collection
        /// </summary>
        /// <param name="mechDef"></param>
        public bool RemoveMechDef(MechDef mechDef)
        {
            // Compares by the definition's id, so any MechDef with a matching id removes the
            // stored one.
            VersionedMechDef vmd = FindVersionedMechDef(mechDef.Description.Id, currentHash);
            if (vmd != null)
            {
                customMechs.Remove(vmd);

                //remove this mech from the lance lanceDefs while we are at it.
                foreach (VersionedLanceDef vld in customLances)
                {
                    // LanceUnits is copied into a list so units can be filtered and the lance
                    // given the result through ReplaceUnits.
                    List<LanceDef.Unit> tmpList = new List<LanceDef.Unit>(vld.LanceDef.LanceUnits);
                    tmpList.RemoveAll(x => x.unitId == mechDef.Description.Id);
                    vld.LanceDef.ReplaceUnits(tmpList.ToArray());
                    // Keeps each lance's persisted JSON in step with the edited cached LanceDef.
                    vld.UpdateJSON();
                }

                MemoryStore.Remove(mechDef.Description.Id, BattleTechResourceType.MechDef.ToString());

                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries to remove the <see cref="MechDef"/> with the given Id from the collection, from the stored <see cref="LanceDef"/> objects
        /// and from the <see cref="VersionManifestMemoryStore"/>.
        /// </summary>
        /// <param name="id"></param>
        public bool RemoveMechDef(string id)
        {
            // Same removal as the MechDef overload, driven by the id alone.
            VersionedMechDef vmd = FindVersionedMechDef(id, currentHash);
            if (vmd != null)
            {
                customMechs.Remove(vmd);

                //remove this mech from the lance lanceDefs while we are at it.
                foreach (VersionedLanceDef vld in customLances)
                {
                    List<LanceDef.Unit> tmpList = new List<LanceDef.Unit>(vld.LanceDef.LanceUnits);
                    tmpList.RemoveAll(x => x.unitId == id);
                    vld.LanceDef.ReplaceUnits(tmpList.ToArray());
                    vld.UpdateJSON();
                }

                MemoryStore.Remove(id, BattleTechResourceType.MechDef.ToString());

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes every stored <see cref="MechDef"/> that has the given tag and returns how many were removed.
        /// </summary>
        /// <param name="tag"></param>
        public int RemoveAllMechDefsWithTag(string tag)
        {
            int deleted = 0;
            // Iterates backwards so RemoveAt does not skip the element that slides into index i.
            // Only customMechs changes; lance units and memory-store entries are left as they are.
            for (int i = customMechs.Count - 1; i >= 0; i--)
            {
                if (customMechs[i].MechDef.MechTags.Contains(tag))
                {
                    deleted++;
                    customMechs.RemoveAt(i);
                }
            }
            return deleted;
        }

        /// <summary>
        /// Empties only the mech list; archive, lances and store are not touched.
        /// </summary>
        public void ClearMechDefs()
        {
            customMechs.Clear();
        }

        private VersionedLanceDef FindVersionedLanceDef(string id, string gameHash)
        {
            return customLances.Find(x => x.LanceDef.Description.Id == id);
        }

        /// <summary>
        /// Store loader for LanceDef ids, mirroring LoadMechDef.
        /// </summary>
        private void LoadLanceDef(string id, Action<object> callback)
        {
            LanceDef lance = null;
            VersionedLanceDef vlance = FindVersionedLanceDef(id, currentHash);
            if (vlance == null)
            {
                logger.LogWarning($"Lance {id} requested, but not found. Game Hash may not match!");
            }
            else
            {
                lance = vlance.LanceDef;
            }
            callback?.Invoke(lance);
        }

        /// <summary>
        /// Returns the <see cref="LanceDef"/> object associated with the given Id
        /// </summary>
        /// <param name="id"></param>
        /// <param name="gameHash"></param>
        public LanceDef GetLanceDef(string id, string gameHash = null)
        {
            gameHash = gameHash ?? currentHash;
            return FindVersionedLanceDef(id, gameHash).LanceDef;
        }

        /// <summary>
        /// Checks if there exists a <see cref="LanceDef"/> object that has stored the exact given Id.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="gameHash"></param>
        public bool ContainsLanceDef(string id, string gameHash = null)
        {
            gameHash = gameHash ?? currentHash;
            return FindVersionedLanceDef(id, gameHash) != null;
        }

        /// <summary>
        /// Returns the stored <see cref="LanceDef"/> objects that are allowed.
        /// </summary>
        public List<LanceDef> GetValidLances()
        {
            // A lance is dropped if any unit id found in customMechs carries a disallowed tag;
            // unit ids not in customMechs are not tag-checked. Then lances with a
            // legacy-disallowed unit are dropped, then lances left without units.
            List<LanceDef> lances = customLances.ConvertAll(x => x.LanceDef);

            if (disallowedUnitTags != null)
            {
                for (int i = lances.Count - 1; i >= 0; i--)
                {
                    bool hasTags = false;
                    for (int unit = 0; unit < lances[i].LanceUnits.Length; unit++)
                    {
                        // The lookup is repeated for each unit of each lance against the whole
                        // mech list.
                        VersionedMechDef lanceMech = customMechs.Find(x => x.MechDef.Description.Id == lances[i].LanceUnits[unit].unitId);
                        if (lanceMech != null && lanceMech.MechDef.MechTags.ContainsAny(disallowedUnitTags, true))
                        {
                            hasTags = true;
                            break;
                        }
                    }

                    if (hasTags)
                    {
                        lances.RemoveAt(i);
                    }
                }
            }

            if (LEGACY_disalowedUnitIds != null)
            {
                lances.RemoveAll(x => x.LanceUnits.Any(y => LEGACY_disalowedUnitIds.Contains(y.unitId)));
            }

            // Lances can end up empty once RemoveMechDef strips their last unit.
            lances.RemoveAll(x => x.LanceUnits.Count() <= 0);

            return lances;
        }

        public void CleanLanceDefs()
        {
            return;
        }

        /// <summary>
        /// Updates the given <see cref="LanceDef"/>, or adds it to the collection if it doesn't exist
        /// </summary>
        /// <param name="lanceDef"></param>
        public void AddOrUpdateLanceDef(LanceDef lanceDef)
        {
            // New ids are wrapped with currentHash and registered in the store; existing ones get
            // the new definition, which rebuilds the cache from JSON.
            VersionedLanceDef vld = FindVersionedLanceDef(lanceDef.Description.Id, currentHash);
            if (vld == null)
            {
                vld = new VersionedLanceDef(currentHash, lanceDef);
                customLances.Add(vld);
                MemoryStore.Add(VersionManifestEntry.CreateMemoryEntry(lanceDef.Description.Id, BattleTechResourceType.LanceDef.ToString(), DateTime.UtcNow));
            }
            else
            {
                vld.LanceDef = lanceDef;
            }

            // Tags the cached object after either path; this tag is not written to lanceDefJson
            // here.
            vld.LanceDef.LanceTags.Add("lance_type_custom");
        }

        public void AddOrUpdateLanceDefRange(IEnumerable<LanceDef> range)
        {
            // A null range is ignored instead of throwing.
            if (range == null)
            {
                return;
            }
            foreach (LanceDef lanceDef in range)
            {
                AddOrUpdateLanceDef(lanceDef);
            }
        }

        /// <summary>
        /// Tries to remove the <see cref="LanceDef"/> with the given Id from the collection
        /// </summary>
        /// <param name="id"></param>
        public bool RemoveLanceDef(string id)
        {
            VersionedLanceDef vld = FindVersionedLanceDef(id, currentHash);
            if (vld != null)
            {
                customLances.Remove(vld);
                MemoryStore.Remove(id, BattleTechResourceType.LanceDef.ToString());

                return true;
            }

            return false;

        }

        /// <summary>
        /// Same as the id overload, using the definition's Description.Id.
        /// </summary>
        public bool RemoveLanceDef(LanceDef lanceDef)
        {
            VersionedLanceDef vld = FindVersionedLanceDef(lanceDef.Description.Id, currentHash);
            if (vld != null)
            {
                customLances.Remove(vld);
                MemoryStore.Remove(lanceDef.Description.Id, BattleTechResourceType.LanceDef.ToString());

                return true;
            }

            return false;

        }

        /// <summary>
        /// Removes all <see cref="LanceDef"/> objects that match the given predicate and returns how many were removed.
        /// </summary>
        /// <param name="predicate"></param>
        public int RemoveLanceDefsContainingUnitsMatching(Func<LanceDef, bool> predicate)
        {
            // The predicate receives the whole LanceDef; a null predicate removes nothing and
            // returns 0.
            if (predicate == null)
            {
                return 0;
            }

            int deleted = 0;
            // Backwards so RemoveAt keeps the remaining indices valid; store entries for removed
            // lances stay registered.
            for (int i = customLances.Count - 1; i >= 0; i--)
            {
                if (predicate(customLances[i].LanceDef))
                {
                    deleted++;
                    customLances.RemoveAt(i);
                }
            }

            return deleted;
        }

        public void ClearLanceDefs()
        {
            customLances.Clear();
        }

        /// <summary>
        /// Replaces the shared tag filter for every instance.
        /// </summary>
        public static void SetDisallowedUnitTags(List<string> tags)
        {
            disallowedUnitTags = new TagSet(tags);
        }

        public static void SetDisallowedUnitTags(params string[] tags)
        {
            disallowedUnitTags = new TagSet(tags);
        }

        /// <param name="disallowedIds"></param>
        public static void LEGACY_SetDisallowedUnitIds(List<string> disallowedIds)
        {
            // Copies the list, so later edits to the caller's list do not change the filter.
            LEGACY_disalowedUnitIds = new List<string>(disallowedIds);
        }

        /// <summary>
        /// Clears all information about preventing a <see cref="MechDef"/> from being used on a <see cref="LanceDef"/>
        /// </summary>
        public static void ClearDisallowedUnitData()
        {
            // Nulling both fields turns off both filters in every query method.
            disallowedUnitTags = null;
            LEGACY_disalowedUnitIds = null;
        }
    }
}
