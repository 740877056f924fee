/*
 * Loads single resources for the data manager and manages pooled prefabs. RequestResource reads
 * the manifest entry to decide where a resource lives: a memory store, an asset bundle, Unity
 * Resources or a plain file. It gets the raw form, lets Parse turn text or bytes into a def, keeps
 * the result through Store so Get finds it, and then calls back. The prefab methods first put the
 * prefab into the PrefabCache pool, loading it at once from Resources or an already loaded bundle.
 * Only then do they instantiate, precache or hand out pooled objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SVGImporter;
using UnityEngine;

namespace BattleTech.Data
{
    /// <summary>
    /// How one resource is found and read: defs and texts from their files, engine assets from
    /// Resources, asset bundles or image files, memory entries from their memory store.
    /// </summary>
    public partial class DataManager
    {
        /// <summary>
        /// Loads one resource unless it is already loaded (or, with allowRequestOverrides, loads it
        /// again). Exactly one of the callbacks is called, at once or when the load is done.
        /// </summary>
        internal void RequestResource(BattleTechResourceType type, string id, bool allowRequestOverrides, Action<object> loaded, Action<string> failed)
        {
            // With allowRequestOverrides the copy already loaded is ignored; the resource is read
            // again and replaces the old one in Store.
            object existing = allowRequestOverrides ? null : this.Get(type, id);
            if (existing != null)
            {
                loaded(existing);
                return;
            }
            // Checked after the cache lookup because Get already returns null for an empty id; the
            // empty id fails here instead of reaching the locator.
            if (string.IsNullOrEmpty(id))
            {
                failed(string.Format("Empty id requested for {0}", type));
                return;
            }
            // Asset bundles need no manifest entry: the bundle manager finds them by id and keeps
            // them itself, so the result does not pass through Store.
            if (type == BattleTechResourceType.AssetBundle)
            {
                if (this.AssetBundleManager == null)
                {
                    failed("No AssetBundleManager to load bundle " + id);
                    return;
                }
                this.AssetBundleManager.RequestBundle(id, bundle =>
                {
                    if (bundle != null) loaded(bundle); else failed("Failed to load asset bundle " + id);
                });
                return;
            }
            // From here on a manifest entry is required; its flags choose which of the loading
            // paths below applies.
            VersionManifestEntry entry = this.ResourceLocator.EntryByID(id, type, false);
            if (entry == null)
            {
                failed(string.Format("No manifest entry for {0} of type {1}", id, type));
                return;
            }
            // File-based textures are handed to the TextureManager, which loads and keeps them;
            // the callbacks pass straight through, without Store.
            if (type == BattleTechResourceType.Texture2D && this.TextureManager != null && entry.IsFileAsset)
            {
                this.TextureManager.RequestTexture(id, texture => loaded(texture), error => failed(error));
                return;
            }
            // The shared ending of every path below. A null resource means failure. Text or bytes
            // are parsed: def types become defs, other types stay raw. The result is stored before
            // loaded runs, so the callback can already find it with Get. A parse exception is
            // reported through failed instead of escaping to the caller.
            Action<object> keep = resource =>
            {
                if (resource == null)
                {
                    failed(string.Format("Failed to load {0} of type {1}", id, type));
                    return;
                }
                object stored;
                try
                {
                    stored = resource is string || resource is byte[] ? this.Parse(type, id, resource) : resource;
                }
                catch (Exception ex)
                {
                    failed(string.Format("Failed to read {0} of type {1}: {2}", id, type, ex));
                    return;
                }
                this.Store(type, id, stored);
                loaded(stored);
            };
            if (entry.IsMemoryAsset)
            {
                List<VersionManifestMemoryStore> memoryStores = this.ResourceLocator.GetMemoryStoresContainingEntry(type, id);
                // When several memory stores hold the entry, only the last one in the list is
                // asked, so a later store wins for the same id.
                Action<string, Action<object>> loadMethod = memoryStores != null && memoryStores.Count > 0 ? memoryStores[memoryStores.Count - 1].GetLoadMethod(type) : null;
                if (loadMethod == null)
                {
                    failed(string.Format("No memory store can load {0} of type {1}", id, type));
                    return;
                }
                // The memory store calls keep when it is done, which may be at once or later.
                loadMethod(id, keep);
                return;
            }
            Type assetType;
            // TryGetValue leaves assetType null for unlisted types, and Texture2D is still treated
            // as an asset. For example, Sprite gives typeof(Sprite) and isAsset true, and
            // Texture2D gives typeof(Texture2D) and true. MechDef gives typeof(TextAsset) and
            // false, so its contents are read as text and parsed.
            bool isAsset = assetTypes.TryGetValue(type, out assetType) || type == BattleTechResourceType.Texture2D;
            if (assetType == null)
            {
                assetType = isAsset ? typeof(Texture2D) : typeof(TextAsset);
            }
            if (entry.IsAssetBundled)
            {
                if (this.AssetBundleManager == null)
                {
                    failed(string.Format("No AssetBundleManager to load {0} of type {1}", id, type));
                    return;
                }
                // Asset types are passed through as objects; all other types arrive as text assets
                // whose text or bytes go on to be parsed.
                this.AssetBundleManager.RequestAsset<UnityEngine.Object>(type, id, asset => keep(isAsset ? asset : TextOf(type, asset as TextAsset)));
                return;
            }
            if (entry.IsResourcesAsset)
            {
                // Resources.Load is synchronous, so keep and the callbacks run before
                // RequestResource returns.
                UnityEngine.Object asset = Resources.Load(entry.ResourcesLoadPath, assetType);
                keep(isAsset ? asset : TextOf(type, asset as TextAsset));
                return;
            }
            // Not in memory, in a bundle or in Resources, so the entry is read from disk now. A
            // missing or unreadable file gives null, which keep reports as a failure.
            keep(this.ReadFile(type, id, entry.FilePath));
        }

        /// <summary>A text asset's contents: bytes for the binary types, else text.</summary>
        private static object TextOf(BattleTechResourceType type, TextAsset asset)
        {
            if (asset == null)
            {
                return null;
            }
            // The two binary types keep their raw bytes for their decoders; every other type uses
            // the asset's text.
            return binaryTypes.Contains(type) ? asset.bytes : asset.text;
        }

        /// <summary>A file's contents as the resource: text for defs, an image or asset otherwise.</summary>
        private object ReadFile(BattleTechResourceType type, string id, string path)
        {
            // A missing file is logged here and returns null, so the caller's failed callback
            // fires as well.
            if (!File.Exists(path))
            {
                logger.LogError(string.Format("Missing file {0} for {1} of type {2}", path, id, type));
                return null;
            }
            switch (type)
            {
                case BattleTechResourceType.Texture2D:
                case BattleTechResourceType.Sprite:
                    {
                        // The 2x2 size is only a starting point, because LoadImage resizes the
                        // texture to fit the image. LoadImage returns false for data it can't
                        // decode, which gives null.
                        Texture2D texture = new Texture2D(2, 2);
                        texture.name = id;
                        if (!texture.LoadImage(File.ReadAllBytes(path)))
                        {
                            return null;
                        }
                        if (type == BattleTechResourceType.Texture2D)
                        {
                            return texture;
                        }
                        // The sprite covers the whole texture, with its pivot at the centre.
                        Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                        sprite.name = id;
                        return sprite;
                    }
                case BattleTechResourceType.SVGAsset:
                    {
                        SVGAsset asset = ScriptableObject.CreateInstance<SVGAsset>();
                        asset.name = id;
                        return asset;
                    }
            }
            // The remaining engine asset types, such as prefabs, shaders and swatches, can't be
            // built from a loose file, so they fail with a logged error.
            if (assetTypes.ContainsKey(type))
            {
                logger.LogError(string.Format("{0} of type {1} can't be read from a plain file", id, type));
                return null;
            }
            // Everything else is a def or a text resource: binary types are read as bytes, the
            // rest as text, and keep then parses them.
            return binaryTypes.Contains(type) ? File.ReadAllBytes(path) : File.ReadAllText(path);
        }

        /// <summary>Turns loaded text or bytes into the stored resource: a def for def types, else the text.</summary>
        private object Parse(BattleTechResourceType type, string id, object raw)
        {
            StoreEntry entry;
            // Only def types registered through AddStore have a parser; constants, CSV and other
            // text types are kept as the text itself.
            if (this.stores.TryGetValue(type, out entry))
            {
                // The parser may throw, for bad JSON or a def type that can't be read from text;
                // RequestResource catches the exception and reports a failure.
                return entry.parse(id, raw);
            }
            return raw;
        }

        /// <summary>
        /// Gets the prefab at once, loading it now from Resources or an already loaded bundle when
        /// it isn't pooled yet. Null when it can't be had without waiting.
        /// </summary>
        private bool EnsurePrefab(string id, BattleTechResourceType type)
        {
            // Without a prefab cache nothing can be pooled, so every prefab method below gives up
            // or falls back.
            if (this.PrefabCache == null || string.IsNullOrEmpty(id))
            {
                return false;
            }
            if (this.PrefabCache.IsPrefabInPool(id))
            {
                return true;
            }
            // The id is looked up under the requested type first and then as a plain Prefab, so an
            // id listed only under Prefab is still found when another type is asked for.
            VersionManifestEntry entry = this.ResourceLocator.EntryByID(id, type, false);
            if (entry == null && type != BattleTechResourceType.Prefab)
            {
                entry = this.ResourceLocator.EntryByID(id, BattleTechResourceType.Prefab, false);
            }
            GameObject prefab = null;
            if (entry != null && entry.IsResourcesAsset)
            {
                prefab = Resources.Load<GameObject>(entry.ResourcesLoadPath);
            }
            else if (entry != null && entry.IsAssetBundled && this.AssetBundleManager != null)
            {
                // Only an asset from a bundle that is already loaded is returned; nothing here
                // waits for a bundle to load.
                prefab = this.AssetBundleManager.GetAssetFromBundle<GameObject>(id, entry.AssetBundleName);
            }
            if (prefab == null)
            {
                // As a last resort the id itself is treated as a Resources path.
                prefab = Resources.Load<GameObject>(id);
            }
            if (prefab == null)
            {
                logger.LogError(string.Format("Prefab {0} ({1}) is not loaded", id, type));
                return false;
            }
            // Once pooled, later calls return true at the IsPrefabInPool check without loading
            // again.
            this.PrefabCache.AddPrefabToPool(id, prefab);
            return true;
        }

        public GameObject PooledInstantiate(string id, BattleTechResourceType resourceType = BattleTechResourceType.Prefab, Vector3? position = null, Quaternion? rotation = null, Transform parent = null, bool forceInstantiate = false)
        {
            // Returns null when the prefab can't be pooled without waiting; a caller that can wait
            // uses PrecachePrefabAsync first.
            if (!this.EnsurePrefab(id, resourceType))
            {
                return null;
            }
            return this.PrefabCache.PooledInstantiate(id, position, rotation, parent, forceInstantiate);
        }

        public void PoolGameObject(string id, GameObject gameObj)
        {
            if (this.PrefabCache != null)
            {
                this.PrefabCache.PoolGameObject(id, gameObj);
            }
            else
            {
                // Without a prefab cache the object can't be pooled, so it is destroyed instead.
                UnityEngine.Object.Destroy(gameObj);
            }
        }

        public bool PrecachePrefab(string id, BattleTechResourceType resourceType, int count)
        {
            // EnsurePrefab runs first, and because of &&, the cache's own precache runs only once
            // the prefab is pooled.
            return this.EnsurePrefab(id, resourceType) && this.PrefabCache.PrecachePrefab(id, count);
        }

        /// <summary>Loads the prefab through a request and pools one instance when it is in.</summary>
        public void PrecachePrefabAsync(string id, BattleTechResourceType resourceType = BattleTechResourceType.Prefab, int count = 1)
        {
            LoadRequest request = this.CreateLoadRequest(null, false);
            // Once the request has loaded the prefab, this callback pools count instances, one by
            // default, through PrecachePrefab.
            request.AddLoadRequest<GameObject>(resourceType, id, (loadedId, prefab) => this.PrecachePrefab(loadedId, resourceType, count), false);
            // Only starts processing; the prefab is pooled later, when the request completes.
            request.ProcessRequests(1000u);
        }

        public bool IsPrefabInPool(string id)
        {
            // Returns false, not an exception, when there is no prefab cache.
            return this.PrefabCache != null && this.PrefabCache.IsPrefabInPool(id);
        }

        public UnityEngine.Object GetPooledPrefab(string id)
        {
            // Likewise null rather than an exception when no cache is set.
            return this.PrefabCache != null ? this.PrefabCache.GetPooledPrefab(id) : null;
        }

        public void ClearPooledGameObjects(IEnumerable<string> prefabNames)
        {
            if (this.PrefabCache != null)
            {
                this.PrefabCache.ClearPrefabs(prefabNames);
            }
        }
    }
}
