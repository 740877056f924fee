using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using Steamworks;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Typed, id-indexed view over one mutable manifest. Every public query refreshes the indexes
    /// first if the manifest entry count has changed.
    /// </summary>
    public class BattleTechResourceLocator : IDisposable
    {
        // Owns the manifest entirely, other things will need to query this when their lists change.
        private VersionManifest manifest { get; set; }

        // Reference to ContentPackIndex which allows resources to be filtered by pack ownership
        ContentPackIndex contentPackIndex;

        // Tracks the count of the current cached manifest, manifest can be mutable
        int typedEntriesCount;
        // Two cached dictionary structures for indexed access by type and id, one for main game, and one for content packs.
        Dictionary<BattleTechResourceType, Dictionary<string, VersionManifestEntry>> baseManifest;
        Dictionary<BattleTechResourceType, Dictionary<string, VersionManifestEntry>> contentPacksManifest;
        /// <summary>
        /// Addendum -&gt; type -&gt; id. Filled only for entries the manifest reports as belonging
        /// to an addendum.
        /// </summary>
        Dictionary<VersionManifestAddendum, Dictionary<BattleTechResourceType, Dictionary<string, VersionManifestEntry>>> addendumsManifest;

        Dictionary<string, VersionManifestMemoryStore> memoryStores = new Dictionary<string, VersionManifestMemoryStore>();
        /// <summary>
        /// Type -&gt; id -&gt; memory stores holding that entry. One id can be listed under several
        /// stores.
        /// </summary>
        Dictionary<BattleTechResourceType, Dictionary<string, List<VersionManifestMemoryStore>>> memoryStoreResourceIndex = new Dictionary<BattleTechResourceType, Dictionary<string, List<VersionManifestMemoryStore>>>();

        /// <summary>
        /// contentPackIndex is still null here, so the first refresh puts every entry into
        /// baseManifest.
        /// </summary>
        public BattleTechResourceLocator()
        {
            manifest = VersionManifestUtilities.LoadDefaultManifest();
            RefreshTypedEntries();
        }

        // Disconnects things which we no longer need to care about.
        public void Dispose()
        {
            if (contentPackIndex != null)
            {
                contentPackIndex.contentPackLoadedCallback -= RefreshTypedEntries;
            }
        }

        /// <summary>
        /// The split between base and content-pack lookups changes only at the next refresh, for
        /// example when the pack-loaded callback fires.
        /// </summary>
        public void SetContentPackIndex(ContentPackIndex contentPackIndex)
        {
            this.contentPackIndex = contentPackIndex;
            contentPackIndex.contentPackLoadedCallback += RefreshTypedEntries;
        }

        /// <summary>
        /// Addendum names act as keys. Applying one whose name is already in the manifest does
        /// nothing.
        /// </summary>
        public void ApplyAddendum(VersionManifestAddendum addendum)
        {
            if (!manifest.ContainsAddendum(addendum.Name))
            {
                manifest.ApplyAddendum(addendum);
                RefreshTypedEntries();
            }
        }

        /// <summary>
        /// Rebuilds only when the manifest reports that something was removed.
        /// </summary>
        public void RemoveAddendum(VersionManifestAddendum addendum)
        {
            if(manifest.RemoveAddendum(addendum))
            {
                RefreshTypedEntries();
            }
        }

        public VersionManifestAddendum GetAddendumByName(string name)
        {
            return manifest.GetAddendumByName(name);
        }

        /// <summary>
        /// Stores are keyed by Name, so a second store with the same name is ignored. The manifest
        /// is updated before the refresh so that the typed lookups include the store's entries.
        /// </summary>
        public void ApplyMemoryStore(VersionManifestMemoryStore memoryStore)
        {
            if(!memoryStores.ContainsKey(memoryStore.Name))
            {
                manifest.ApplyAddendum(memoryStore);

                memoryStores.Add(memoryStore.Name, memoryStore);

                memoryStore.SubscribeToContentsChanged(IndexMemoryStore);

                IndexMemoryStore(memoryStore);

                RefreshTypedEntries();
            }
        }

        public void RemoveMemoryStore(VersionManifestMemoryStore memoryStore)
        {
            if(memoryStores.ContainsKey(memoryStore.Name))
            {
                manifest.RemoveAddendum(memoryStore);

                memoryStores.Remove(memoryStore.Name);

                memoryStore.UnsubscribeToContentChanged(IndexMemoryStore);

                UnIndexMemoryStore(memoryStore);

                RefreshTypedEntries();
            }
        }

        /// <summary>
        /// Un-indexes first, so that re-running after a contents change starts clean. The Contains
        /// check keeps each store at most once per id.
        /// </summary>
        void IndexMemoryStore(VersionManifestMemoryStore memoryStore)
        {
            UnIndexMemoryStore(memoryStore);

            foreach (VersionManifestEntry entry in memoryStore)
            {
                var resourceType = entry.Type.FromString();

                Dictionary<string, List<VersionManifestMemoryStore>> resourceIndex;

                if(!memoryStoreResourceIndex.TryGetValue(resourceType, out resourceIndex))
                {
                    resourceIndex = new Dictionary<string, List<VersionManifestMemoryStore>>();
                    memoryStoreResourceIndex[resourceType] = resourceIndex;
                }

                List<VersionManifestMemoryStore> containingStores;

                if(!resourceIndex.TryGetValue(entry.Id, out containingStores))
                {
                    containingStores = new List<VersionManifestMemoryStore>();
                    resourceIndex[entry.Id] = containingStores;
                }

                if(!containingStores.Contains(memoryStore))
                {
                    containingStores.Add(memoryStore);
                }
            }
        }

        bool UnIndexMemoryStore(VersionManifestMemoryStore memoryStore)
        {
            bool removed = false;

            foreach (VersionManifestEntry entry in memoryStore)
            {
                var resourceType = entry.Type.FromString();

                Dictionary<string, List<VersionManifestMemoryStore>> resourceIndex;

                if (memoryStoreResourceIndex.TryGetValue(resourceType, out resourceIndex))
                {
                    List<VersionManifestMemoryStore> containingStores;

                    if (resourceIndex.TryGetValue(entry.Id, out containingStores))
                    {
                        removed |= containingStores.Remove(memoryStore);
                    }
                }
            }

            return removed;
        }

        /// <summary>
        /// Returns null rather than an empty list for an unknown type or id. The list returned is
        /// the live index list, so changing it changes the index.
        /// </summary>
        public List<VersionManifestMemoryStore> GetMemoryStoresContainingEntry(BattleTechResourceType resourceType, string id)
        {
            Dictionary<string, List<VersionManifestMemoryStore>> resourceIndex;

            if(!memoryStoreResourceIndex.TryGetValue(resourceType, out resourceIndex))
            {
                return null;
            }

            List<VersionManifestMemoryStore> containingStores;

            if(!resourceIndex.TryGetValue(id, out containingStores))
            {
                return null;
            }

            return containingStores;
        }

        /// <summary>
        /// Returns null when no store has that name.
        /// </summary>
        public VersionManifestMemoryStore GetMemoryStoreByName(string name)
        {
            VersionManifestMemoryStore memoryStore;

            if(!memoryStores.TryGetValue(name, out memoryStore))
            {
                return null;
            }

            return memoryStore;
        }

        // Refreshes the typed lookup entry dictionary from the canonical manifest
        void RefreshTypedEntries()
        {
            // Called from:
            // BattleTechResourceLocator constructor
            // After any manifest change (new entries)
            // After the last content pack finishes loading (this makes filterByOwnership work, it must be filtered after load)

            Type resourceTypeEnum = typeof(BattleTechResourceType);

            // Reset before the rebuild. If the count check below throws, this stays 0, so the next
            // query tries the refresh again while the manifest is not empty.
            typedEntriesCount = 0;

            // Set up our type dictionary for fast enumeration and fast lookup by typed Id
            baseManifest = new Dictionary<BattleTechResourceType, Dictionary<string, VersionManifestEntry>>();
            contentPacksManifest = new Dictionary<BattleTechResourceType, Dictionary<string, VersionManifestEntry>>();
            addendumsManifest = new Dictionary<VersionManifestAddendum, Dictionary<BattleTechResourceType, Dictionary<string, VersionManifestEntry>>>();

            // We work from a disposable copy of the manifest in typed form, removing any errors that may exist and are resolvable.
            int validatedEntriesCount = 0;
            var badEntriesToRemove = new List<VersionManifestEntry>();
            var overwrittenEntriesToRemove = new List<VersionManifestEntry>();

            // Put all of our manifest entries into type-lookup dictionaries
            foreach (VersionManifestEntry manifestEntry in manifest)
            {
                // Some DEFs don't have an ID associated...they were never used in mods in the first place, though. BEN-201
                if (String.IsNullOrEmpty(manifestEntry.Id))
                {
                    Debug.LogWarning("Entry ID invalid for file: " + manifestEntry.FileName);
                    badEntriesToRemove.Add(manifestEntry);
                    continue;
                }

                // Enum.Parse throws on a Type string that is not a BattleTechResourceType name,
                // which aborts the whole refresh.
                var entryTypeEnum = (BattleTechResourceType)Enum.Parse(resourceTypeEnum, manifestEntry.Type);

                // With no content pack index, every entry goes to baseManifest. Otherwise, entries
                // whose id is not owned go to contentPacksManifest.
                Dictionary<string, VersionManifestEntry> entryTypeDictionary;

                // Select a lookup group based on ownership in content packs.
                if (contentPackIndex == null || contentPackIndex.IsResourceOwned(manifestEntry.Id))
                {
                    if (!baseManifest.TryGetValue(entryTypeEnum, out entryTypeDictionary))
                    {
                        entryTypeDictionary = new Dictionary<string, VersionManifestEntry>();
                        baseManifest[entryTypeEnum] = entryTypeDictionary;
                    }
                }
                else
                {
                    if (!contentPacksManifest.TryGetValue(entryTypeEnum, out entryTypeDictionary))
                    {
                        entryTypeDictionary = new Dictionary<string, VersionManifestEntry>();
                        contentPacksManifest[entryTypeEnum] = entryTypeDictionary;
                    }
                }

                // Check for existing conflicting ID
                VersionManifestEntry alreadySetEntry;

                // For the same id and type in one group, the later entry wins. The earlier one is
                // queued for removal and is not counted. Example: 5 entries, one with an empty id
                // and two sharing an id, give 1 bad, 1 overwritten and 3 validated. After the
                // removals the manifest holds 3, which passes the check below.
                if (entryTypeDictionary.TryGetValue(manifestEntry.Id, out alreadySetEntry))
                {
                    Debug.LogWarning("Updating id:" + manifestEntry.Id + " from " + alreadySetEntry.GetRawPath() + " to " + manifestEntry.GetRawPath());
                    overwrittenEntriesToRemove.Add(alreadySetEntry);
                }
                else
                {
                    validatedEntriesCount++;
                }

                entryTypeDictionary[manifestEntry.Id] = manifestEntry;

                // Sort entries into addendums
                VersionManifestAddendum addendum = manifest.GetAddendumContainingEntry(manifestEntry.Id, manifestEntry.Type);

                if (addendum != null)
                {
                    Dictionary<BattleTechResourceType, Dictionary<string, VersionManifestEntry>> addendumDictionary;

                    if (!addendumsManifest.TryGetValue(addendum, out addendumDictionary))
                    {
                        addendumDictionary = new Dictionary<BattleTechResourceType, Dictionary<string, VersionManifestEntry>>();
                        addendumsManifest[addendum] = addendumDictionary;
                    }

                    if (!addendumDictionary.TryGetValue(entryTypeEnum, out entryTypeDictionary))
                    {
                        entryTypeDictionary = new Dictionary<string, VersionManifestEntry>();
                        addendumDictionary[entryTypeEnum] = entryTypeDictionary;
                    }

                    entryTypeDictionary[manifestEntry.Id] = manifestEntry;
                }
            }

            // Remove bad entries and duplicate entries if needed
            foreach (VersionManifestEntry badEntry in badEntriesToRemove)
            {
                // Removals wait until after the loop because the manifest is still being
                // enumerated during it.
                manifest.Remove(badEntry.Id, badEntry.Type);
            }

            foreach (VersionManifestEntry overwrittenEntry in overwrittenEntriesToRemove)
            {
                // If this throws an error it's because some id/file/type combination exists twice in the manifest
                manifest.RemoveByPath(overwrittenEntry.Id, overwrittenEntry.Type, overwrittenEntry.GetRawPath());
            }

            // This error should never be seen under any circumstance, I think.
            if (manifest.Count != validatedEntriesCount)
            {
                // Thrown when the removals did not bring the manifest down to the number of
                // distinct typed entries.
                throw new Exception("Manifest to ManifestLookupMap count mismatch");
            }

            // Stored so UpdateTypedEntriesIfNeeded can spot changes. A change that keeps the count
            // the same, such as one add and one remove, goes unnoticed.
            typedEntriesCount = validatedEntriesCount;
        }

        // Will check if the manifest has changed and if so refresh it. Makes sure the manifest is fresh, for instance in case someone added a json after the game booted and autorefresh was broken.
        void UpdateTypedEntriesIfNeeded()
        {
            // Adding or removing an entry changes the count
            if (typedEntriesCount != manifest.Count)
            {
                RefreshTypedEntries();
            }
        }

        /// <summary>
        /// Returns a copy of the raw manifest entries, without a refresh. Changing the array does
        /// not touch the manifest.
        /// </summary>
        public VersionManifestEntry[] AllEntries()
        {
            return new List<VersionManifestEntry>(manifest.Entries).ToArray();
        }

        /// <summary>
        /// Base entries come first, then content-pack entries. Entries in contentPacksManifest were
        /// unowned at the last refresh, so the filter re-checks ownership now. Order within each
        /// group follows Dictionary enumeration.
        /// </summary>
        public VersionManifestEntry[] AllEntriesOfResource(BattleTechResourceType type, bool filterByOwnership = false)
        {
            UpdateTypedEntriesIfNeeded();

            List<VersionManifestEntry> Entries = new List<VersionManifestEntry>();

            Dictionary<string, VersionManifestEntry> subDictionary;

            // Get the game packs entries
            if(baseManifest.TryGetValue(type, out subDictionary))
            {
                Entries.AddRange(subDictionary.Values);
            }

            // Get the content packs entries, possibly applying ownership filter
            if(contentPacksManifest.TryGetValue(type, out subDictionary))
            {
                if(!filterByOwnership)
                {
                    Entries.AddRange(subDictionary.Values);
                }
                else
                {
                    foreach(var entry in subDictionary.Values)
                    {
                        if(contentPackIndex.IsResourceOwned(entry.Id))
                        {
                            Entries.Add(entry);
                        }
                    }
                }
            }

            return Entries.ToArray();
        }

        public VersionManifestEntry[] AllEntriesOfResourceFromAddendum(BattleTechResourceType type, VersionManifestAddendum addendum, bool filterByOwnership = false)
        {
            UpdateTypedEntriesIfNeeded();

            List<VersionManifestEntry> Entries = new List<VersionManifestEntry>();

            Dictionary<BattleTechResourceType, Dictionary<string, VersionManifestEntry>> subDictionary;
            Dictionary<string, VersionManifestEntry> typeDictionary;

            if(addendumsManifest.TryGetValue(addendum, out subDictionary) && subDictionary.TryGetValue(type, out typeDictionary))
            {
                Entries.AddRange(typeDictionary.Values.Where(entry => !filterByOwnership || contentPackIndex == null || contentPackIndex.IsResourceOwned(entry.Id)));
            }

            return Entries.ToArray();
        }

        // Get a single entry from typed access lookup by id
        public VersionManifestEntry EntryByID(string id, BattleTechResourceType type, bool filterByOwnership = false)
        {
            // Make sure lookup table is fresh, as it's to be considered a "cache" of the canonical manifest in this case.
            UpdateTypedEntriesIfNeeded();

            VersionManifestEntry entry;

            Dictionary<string, VersionManifestEntry> subDictionary;

            if (baseManifest.TryGetValue(type, out subDictionary) && subDictionary.TryGetValue(id, out entry))
            {
                return entry;
            }

            if (contentPacksManifest.TryGetValue(type, out subDictionary) && subDictionary.TryGetValue(id, out entry))
            {
                if (!filterByOwnership || contentPackIndex.IsResourceOwned(id))
                {
                    return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes the entry from the typed lookups only. The manifest and typedEntriesCount are
        /// unchanged, so any later refresh rebuilds from the manifest and restores the entry.
        /// Enum.Parse throws for an unknown Type.
        /// </summary>
        public void RemoveEntry(VersionManifestEntry entry)
        {
            BattleTechResourceType resourceType = (BattleTechResourceType) Enum.Parse(typeof(BattleTechResourceType), entry.Type);

            if (baseManifest.ContainsKey(resourceType) && baseManifest[resourceType].ContainsKey(entry.Id))
            {
                baseManifest[resourceType].Remove(entry.Id);
            }

            if (contentPacksManifest.ContainsKey(resourceType) && contentPacksManifest[resourceType].ContainsKey(entry.Id))
            {
                contentPacksManifest[resourceType].Remove(entry.Id);
            }

            // Removing from the inner dictionaries while Where walks the outer one is allowed,
            // because the outer collection is not modified.
            foreach(var pair in addendumsManifest.Where(pair => pair.Value.ContainsKey(resourceType) && pair.Value[resourceType].ContainsKey(entry.Id)))
            {
                pair.Value[resourceType].Remove(entry.Id);
            }
        }
    }

}
