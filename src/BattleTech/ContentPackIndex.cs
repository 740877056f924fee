using System;
using System.Collections.Generic;
using BattleTech.Collections;
using BattleTech.Data;
using Steamworks;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Which content packs the manifest lists, which resources belong to each, and which packs the
    /// player owns. Ownership is asked of the store; a resource of a pack the player doesn't own
    /// is not owned. Until the packs are loaded every resource counts as base game.
    /// </summary>
    public class ContentPackIndex
    {
        /// <summary>Called each time the packs have been (re)loaded and their ownership checked.</summary>
        public event Action contentPackLoadedCallback;

        private readonly DataManager dataManager;
        private readonly Dictionary<string, ContentPackDef> packs = new Dictionary<string, ContentPackDef>();
        private readonly Dictionary<string, bool> owned = new Dictionary<string, bool>();
        private readonly Dictionary<string, string> resourcePacks = new Dictionary<string, string>();
        private readonly List<string> loadedPackIds = new List<string>();

        public ContentPackIndex(DataManager dataManager)
        {
            this.dataManager = dataManager;
        }

        /// <summary>
        /// Loads every ContentPackDef the manifest lists, then indexes their resources and checks
        /// ownership. Packs already loaded are loaded again only with reload.
        /// </summary>
        public void LoadContentPacksFromManifest(bool reload)
        {
            if (reload)
            {
                this.packs.Clear();
            }
            LoadRequest request = this.dataManager.CreateLoadRequest(r => this.OnContentPacksLoaded(), false);
            request.AddAllOfTypeLoadRequest<ContentPackDef>(BattleTechResourceType.ContentPackDef, (id, def) =>
            {
                if (string.IsNullOrEmpty(def.Name))
                {
                    def.Name = id;
                }
                this.packs[def.Name] = def;
            }, false);
            request.ProcessRequests(10u);
        }

        private void OnContentPacksLoaded()
        {
            this.resourcePacks.Clear();
            this.loadedPackIds.Clear();
            foreach (KeyValuePair<string, ContentPackDef> pack in this.packs)
            {
                this.loadedPackIds.Add(pack.Key);
                VersionManifestAddendum addendum = this.dataManager.ResourceLocator.GetAddendumByName(pack.Key);
                if (addendum != null)
                {
                    foreach (VersionManifestEntry entry in addendum)
                    {
                        this.resourcePacks[entry.Id] = pack.Key;
                    }
                }
                this.owned[pack.Key] = this.AskStore(pack.Value);
            }
            this.WriteOwnershipToMetadata();
            if (this.contentPackLoadedCallback != null)
            {
                this.contentPackLoadedCallback();
            }
        }

        private bool AskStore(ContentPackDef pack)
        {
            return pack.SteamAppId != 0 && SteamApps.BIsDlcInstalled(new AppId_t(pack.SteamAppId));
        }

        /// <summary>The metadata queries filter content by the ContentPack table, so it gets the same answers.</summary>
        private void WriteOwnershipToMetadata()
        {
            try
            {
                MetadataDatabase mdd = MetadataDatabase.Instance;
                foreach (KeyValuePair<string, ContentPackDef> pack in this.packs)
                {
                    mdd.UpdateContentPack(pack.Value, this.owned[pack.Key]);
                }
                foreach (KeyValuePair<string, string> item in this.resourcePacks)
                {
                    VersionManifestEntry entry = this.FindEntry(item.Key);
                    mdd.UpdateContentPackItem(entry != null ? entry.Type : string.Empty, item.Key, item.Value);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("ContentPackIndex: could not write content pack ownership to the metadata database: " + ex.Message);
            }
        }

        private VersionManifestEntry FindEntry(string id)
        {
            foreach (VersionManifestEntry entry in this.dataManager.ResourceLocator.AllEntries())
            {
                if (entry.Id == id)
                {
                    return entry;
                }
            }
            return null;
        }

        /// <summary>
        /// Whether the player owns the pack. With refresh the store is asked again; unknown packs
        /// are not owned.
        /// </summary>
        public bool IsContentPackOwned(string contentPackId, bool refresh = false)
        {
            ContentPackDef pack;
            if (string.IsNullOrEmpty(contentPackId) || !this.packs.TryGetValue(contentPackId, out pack))
            {
                return false;
            }
            if (refresh || !this.owned.ContainsKey(contentPackId))
            {
                this.owned[contentPackId] = this.AskStore(pack);
            }
            return this.owned[contentPackId];
        }

        /// <summary>Resources outside every pack are owned; those in a pack only if the pack is.</summary>
        public bool IsResourceOwned(string resourceId)
        {
            string pack;
            if (string.IsNullOrEmpty(resourceId) || !this.resourcePacks.TryGetValue(resourceId, out pack))
            {
                return true;
            }
            return this.IsContentPackOwned(pack, false);
        }

        public bool AreContactPacksOwned(IEnumerable<string> contentPackIds)
        {
            if (contentPackIds != null)
            {
                foreach (string id in contentPackIds)
                {
                    if (!this.IsContentPackOwned(id, false))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public List<string> GetOwnedContentPacks()
        {
            return this.loadedPackIds.FindAll(id => this.IsContentPackOwned(id, false));
        }

        public ReadOnlyList<string> GetAllLoadedContentPackIds()
        {
            return new ReadOnlyList<string>(this.loadedPackIds);
        }
    }
}
