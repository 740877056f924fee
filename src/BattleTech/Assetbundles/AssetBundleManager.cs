using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BattleTech.ModSupport;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech.Assetbundles
{
    // The AssetBundleManager's job is to manage all the AssetBundles available to the game. The overall idea is that
    // the game can access an AssetBundle through this manager, and if the bundle is already loaded it can be instantly
    // provided, while if its not already loaded, it will be asynchronously loaded and passed out once complete.
    //
    // The AssetBundleManager works in conjunction with the BattleTechResourceLocator. The locator is used to quickly check
    // if a requested AssetBundle is available, and also to provide version and CRC information for requested AssetBundles.
    public class AssetBundleManager : MonoBehaviour
    {
        [NonSerialized, fastJSON.JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("Data.AssetBundleManager", LogLevel.Warning);

        private static readonly bool IO_REQUEST = true;
        private static readonly bool UNITY_WEB_REQUEST = true;

        // Path within streaming assets where assetbundles are stored
        private static string ASSETBUNDLES_PATH
        {
            // This is rebuilt on every read, so it always follows Application.streamingAssetsPath.
            get { return Path.Combine( Application.streamingAssetsPath, "data/assetbundles"); }
        }

        /// <summary>
        /// This is also the key of the base manifest's entry in loadOperations. Update removes that
        /// entry by this name when the load finishes.
        /// </summary>
        public const string ASSETBUNDLE_BASE_MANIFEST = "assetbundles-info";

        // Maps the provided string to a full path for loading with WWW/UnityWebReqest, along with checking for modded assetbundles
        private static string AssetBundleNameToFileURL( string assetBundleName )
        {
            // The override lookup is an exact key match on the requested name. Path.Combine
            // returns an absolute override unchanged and resolves a relative one under
            // ASSETBUNDLES_PATH.
            if( ModLoader.AreModsEnabled && ModLoader.ModAssetBundlePaths.ContainsKey( assetBundleName ) )
            {
                assetBundleName = ModLoader.ModAssetBundlePaths[assetBundleName];
            }
            return string.Format("file://{0}", Path.Combine(ASSETBUNDLES_PATH, assetBundleName));
        }

        // Maps the provided string to a full file path for loading through System.IO, checking for modded asset bundles the same way.
        private static string AssetBundleNameToFilepath( string assetBundleName )
        {
            if( ModLoader.AreModsEnabled && ModLoader.ModAssetBundlePaths.ContainsKey( assetBundleName ) )
            {
                assetBundleName = ModLoader.ModAssetBundlePaths[assetBundleName];
            }
            return Path.Combine( ASSETBUNDLES_PATH, assetBundleName );
        }

        // Used to track in-progress loads
        private Dictionary<string, AssetBundleLoadOperation> loadOperations = new Dictionary<string, AssetBundleLoadOperation>();

        // Lists of requests for bundles and asset to be fulfilled once those bundles complete loading
        private List<GenericAssetRequest> assetRequests = new List<GenericAssetRequest>();

        // Tracks a series of AssetBundleRequests within the manager. Primarily to hold the AssetBundleName which is used in callbacks
        private abstract class GenericAssetRequest
        {
            /// <summary>
            /// This runs once the bundle and all its manifest dependencies are ReadyForUse.
            /// ProcessAssetRequests then removes the request from assetRequests.
            /// </summary>
            public abstract void FinishRequest(AssetBundleTracker bundle);
            public string AssetName { get; private set; } // Name of the asset if this is an Asset request, else null
            public string AssetBundleName { get; private set; } // Name of the asset bundle containing this asset
            protected GenericAssetRequest(string assetName, string assetBundleName)
            {
                AssetName = assetName;
                AssetBundleName = assetBundleName;
            }
        }

        // Tracks Asset Requests to be fulfilled when the bundle gets loaded
        private class AssetRequest<T> : GenericAssetRequest where T : UnityEngine.Object
        {
            private readonly Action<T> callback;

            public AssetRequest(string assetName, string assetBundleName, Action<T> callback)
                : base(assetName, assetBundleName)
            {
                this.callback = callback;
            }

            /// <summary>
            /// A missing bundle, or no asset of that type and name, logs and returns null. The
            /// callback still runs, with null.
            /// </summary>
            public T GetAsset(AssetBundleTracker bundle)
            {
                if( bundle == null || !bundle.Contains<T>( AssetName ))
                {
                    logger.LogError( "AssetRequest could not locate asset in bundle" );
                    return null;
                }
                return bundle.LoadAsset<T>(AssetName);
            }

            public override void FinishRequest(AssetBundleTracker bundle)
            {
                if (callback != null)
                {
                    callback(GetAsset(bundle));
                }
            }
        }

        // Tracks AssetBundle loads to be done when the loaded completes
        private class AssetbundleRequest : GenericAssetRequest
        {
            private readonly Action<AssetBundle> callback;

            public AssetbundleRequest(string assetBundleName, Action<AssetBundle> callback)
                : base(null, assetBundleName)
            {
                this.callback = callback;
            }

            public override void FinishRequest(AssetBundleTracker tracker)
            {
                if( callback != null )
                {
                    callback( tracker.GetAssetbundle() );
                }
            }
        }
        
        // Maintains a list of currently loaded bundles
        private Dictionary<string, AssetBundleTracker> loadedBundles = new Dictionary<string, AssetBundleTracker>();

        // Temporary holder for asset bundles we need to catalog per the version manifest before we can start loading dependencies,
        // as we will need that info for the dependency references.
        private struct QueuedBundleRequest
        {
            public readonly string assetBundleName;
            public readonly VersionManifestEntry manifestEntry;

            public QueuedBundleRequest(string assetBundleName, VersionManifestEntry manifestEntry)
            {
                this.assetBundleName = assetBundleName;
                this.manifestEntry = manifestEntry;
            }
        }

        /// <summary>
        /// This holds the enum member's name as a string, to compare against
        /// VersionManifestEntry.Type in RequestBundle.
        /// </summary>
        private const string assetBundleResourceType = nameof(BattleTechResourceType.AssetBundle);

        // The BattleTech Resource Locator provides VersionManifestEntry data for the resources in the game
        private BattleTechResourceLocator resourceLocator;

        // The Asset Bundle Manifest provides hash information on built asset bundles. Used for dependency management.
        private AssetBundleManifest manifest;

        // Used to know when the loading of the Asset Bundle Manifest within the asset bundles has completed
        private AssetBundleLoadOperation currentLoadOperation;

        // Bundle requests are queued if we receive them before we load the Asset Bundle Manifest. 
        // These requests are needed to properly create dependencies.
        private List<QueuedBundleRequest> queuedBundleRequests;

        private bool inEditor;

        private const string kLoadBundlesInEditor = "loadBundlesInEditor";

        private const string kLoadBundlesInEditorMenuItem = "Studio/Data/AssetBundles/Test in Editor";

        private bool EditorFastLoad
        {
            get { return inEditor && !LoadAssetBundlesInEditor; }
        }

        /// <summary>
        /// The base manifest load is registered first. Until BaseManifestLoaded sets manifest,
        /// GenerateWebRequest only queues, so this is the only entry in loadOperations and Update
        /// drives it alone.
        /// </summary>
        private void Awake()
        {
            inEditor = false;
            if( EditorFastLoad == false )
            {
                if( IO_REQUEST )
                {
                    loadOperations.Add(ASSETBUNDLE_BASE_MANIFEST,
                        new AssetBundleIORequestOperation(AssetBundleNameToFilepath(ASSETBUNDLE_BASE_MANIFEST),
                            ASSETBUNDLE_BASE_MANIFEST, true, BaseManifestLoaded, 0, 0));
                }
                else if( UNITY_WEB_REQUEST )
                {
                    loadOperations.Add(ASSETBUNDLE_BASE_MANIFEST,
                        new AssetBundleWebRequestOperation(AssetBundleNameToFileURL(ASSETBUNDLE_BASE_MANIFEST),
                            ASSETBUNDLE_BASE_MANIFEST, true, BaseManifestLoaded, 0, 0));
                }
                else
                {
                    loadOperations.Add(ASSETBUNDLE_BASE_MANIFEST,
                        new AssetBundleWWWOperation(AssetBundleNameToFileURL(ASSETBUNDLE_BASE_MANIFEST),
                            ASSETBUNDLE_BASE_MANIFEST, true, BaseManifestLoaded, 0, 0));
                }
            }
        }

        // Internal callback for when the Base Manifest loads, which contains dependency information on the other asset bundles.
        private void BaseManifestLoaded(AssetBundleLoadOperation operation)
        {
            // manifest must be set before the loop below. While it is null, GenerateWebRequest
            // appends to queuedBundleRequests, the same list being walked.
            manifest = operation.AssetBundle.LoadAsset<AssetBundleManifest>("assetbundlemanifest");

            // Use the provided manifest to begin loading any queued requests
            if (queuedBundleRequests != null)
            {
                for (int i = 0; i < queuedBundleRequests.Count; i++)
                {
                    GenerateWebRequest(queuedBundleRequests[i].assetBundleName, queuedBundleRequests[i].manifestEntry);
                }
                // The queue is dropped after draining. Later requests never reach it because
                // manifest is now set.
                queuedBundleRequests = null;
            }
        }

        // Called by the BattleTechResourceLocator to provide itself to the AssetBundleManager created at boot time.
        public void SetResourceLocator(BattleTechResourceLocator resourceLocator)
        {
            this.resourceLocator = resourceLocator;
        }

        // Returns true if loaded and sets the bundle tracker, else returns false
        private bool IsBundleLoaded(string name, out AssetBundleTracker bundleTracker)
        {
            // Loaded means the bundle's own tracker is ReadyForUse and every name from
            // manifest.GetAllDependencies is in loadedBundles and ReadyForUse too. Keys match
            // exactly, so the case must agree with the manifest. In EditorFastLoad this returns
            // true with bundleTracker left null.
            bundleTracker = null;
            if (EditorFastLoad)
                return true;
            if (manifest == null)
                return false;

            bool bundleLoaded = false;
            if (loadedBundles.TryGetValue(name, out bundleTracker))
            {
                bundleLoaded = bundleTracker.ReadyForUse;
            }

            AssetBundleTracker dependencyTracker;
            string[] dependencies = manifest.GetAllDependencies(name);
            // Dependencies are only checked when the bundle itself is ready. A bundle with no
            // dependencies counts as loaded as soon as its own tracker is.
            bool dependenciesLoaded = dependencies.Length == 0;
            if( bundleLoaded && !dependenciesLoaded )
            {
                dependenciesLoaded = true;
                for( int i = 0; i < dependencies.Length; i++ )
                {
                    if( !loadedBundles.TryGetValue( dependencies[i], out dependencyTracker ) || !dependencyTracker.ReadyForUse )
                    {
                        dependenciesLoaded = false;
                        break;
                    }
                }
            }

            return bundleLoaded && dependenciesLoaded;
        }

        // Returns true if loaded, else returns false
        public bool IsBundleLoaded(string name)
        {
            AssetBundleTracker bundleTracker;
            return IsBundleLoaded(name, out bundleTracker);
        }

        // Unloads all bundles, even if various parts of the game are still using them via loaded objects/prefabs/game obects/shaders/etc
        public void ForceUnloadAll()
        {
            // Unload(true) also unloads objects already taken from each bundle. The dictionary is
            // cleared after the loop because removing entries inside foreach would break the
            // enumerator.
            foreach( string name in loadedBundles.Keys )
            {
                loadedBundles[name].Unload(true);
            }
            loadedBundles.Clear();
        }

        // Unloads all bundles automatically per their persistence setting. Should only unload bundles if not in use by other systems.
        public void AutoUnloadAll()
        {
            foreach( string name in loadedBundles.Keys )
            {
                AssetBundleTracker bundle = loadedBundles[name];
                // Persistent bundles keep their loaded objects and the rest unload theirs. Either
                // way every bundle leaves loadedBundles.
                bundle.Unload(!bundle.Persistent);
            }
            loadedBundles.Clear();
        }

        // Unload all bundles and follow the provided unload rule for loaded objects
        public void UnloadAll( bool unloadAllLoadedObjects )
        {
            foreach( string name in loadedBundles.Keys )
            {
                loadedBundles[name].Unload(unloadAllLoadedObjects);
            }
            loadedBundles.Clear();
        }

        /// <summary>
        /// Returns false for an unknown name or for a bundle that is not ReadyForUse. Such a bundle
        /// stays in loadedBundles.
        /// </summary>
        public bool UnloadByName( string name, bool unloadLoadedObjects )
        {
            if( loadedBundles.TryGetValue( name, out AssetBundleTracker tracker ) && tracker.ReadyForUse )
            {
                tracker.Unload( unloadLoadedObjects );
                loadedBundles.Remove( name );
                return true;
            }
            return false;
        }

        // Request that we load the provided assetBundle and call the callback to return the asset bundle to the caller.
        public void RequestBundle(string assetBundleName, Action<AssetBundle> loadedCallback)
        {
            // SetResourceLocator must have run before any request.
            if (resourceLocator == null)
            {
                throw new NullReferenceException("AssetBundleManager requires an instance of the BattleTechResourceLocator");
            }

            VersionManifestEntry versionEntry = resourceLocator.EntryByID(assetBundleName, BattleTechResourceType.AssetBundle, false);
            if (versionEntry == null)
            {
                logger.LogError("Could not find Version Manifest entry for AssetBundle: " + assetBundleName);
                // Each early exit still invokes the callback with null, so callers learn of the
                // failure.
                loadedCallback?.Invoke( null );
                return;
            }

            if (versionEntry.Type != assetBundleResourceType )
            {
                logger.LogError($"Requested Assetbundle {assetBundleName} is of incorrect resource type {versionEntry.Type}");
                loadedCallback?.Invoke( null );
                return;
            }

            // In editor fast load no bundle object exists, so the callback gets null.
            if (EditorFastLoad)
            {
                loadedCallback?.Invoke(null);
                return;
            }

            AssetBundleTracker tracker;
            if (IsBundleLoaded(assetBundleName, out tracker) && tracker.ReadyForUse)
            {
                if (loadedBundles.TryGetValue(assetBundleName, out tracker))
                {
                    loadedCallback?.Invoke(tracker.GetAssetbundle());
                    return;
                }
                else
                {
                    logger.LogError("Assetbundle reports as loaded but not found in dictionary. Please check name case: " + assetBundleName);
                    loadedCallback?.Invoke( null );
                    return;
                }
            }

            // Generate a request for the bundle, so we will be able to respond when it is done loading
            assetRequests.Add(new AssetbundleRequest(assetBundleName, loadedCallback));

            // The request was added just above, before this check. A second caller for a bundle
            // that is already loading is therefore answered when that load completes.
            if (loadOperations.ContainsKey(assetBundleName))
            {
                // Already loading this bundle, will satisfy on completion
                return;
            }

            // GenerateWebRequest also starts loads for any dependencies not yet loaded or loading.
            GenerateWebRequest(assetBundleName, versionEntry);
        }

        public void RequestAsset<T>( BattleTechResourceType type, string id,  Action<T> loadedCallback ) where T : UnityEngine.Object
        {
            if (resourceLocator == null)
            {
                throw new NullReferenceException("AssetBundleManager requires an instance of the BattleTechResourceLocator");
            }

            // The entry is looked up by the asset's own type and id. The bundle to load comes from
            // the entry's AssetBundleName, not from id.
            VersionManifestEntry versionEntry = resourceLocator.EntryByID( id, type, false);
            if (versionEntry == null)
            {
                logger.LogError($"Could not find Version Manifest entry for resource {id} of type {type}");
                loadedCallback?.Invoke( null );
                return;
            }
            if (versionEntry.IsAssetBundled == false)
            {
                logger.LogError($"Requested resource {id} of type {type} is not stored in an AssetBundle");
                loadedCallback?.Invoke( null );
                return;
            }

            string assetBundleName = versionEntry.AssetBundleName;
            logger.Log("Trying to load AssetBundle: " + assetBundleName);

            if (EditorFastLoad)
            {
                // EditorLoadAsset always returns null, so the callback gets null here.
                loadedCallback?.Invoke( EditorLoadAsset<T>(assetBundleName, id) );
                return;
            }

            AssetBundleTracker tracker;
            if (IsBundleLoaded(assetBundleName, out tracker) && tracker.ReadyForUse)
            {
                if (loadedBundles.TryGetValue(assetBundleName, out tracker))
                {
                    loadedCallback?.Invoke( tracker.LoadAsset<T>(id) );
                    return;
                }
                else
                {
                    logger.LogError("Assetbundle reports as loaded but not found in dictionary. Please check name case: " + assetBundleName);
                    loadedCallback?.Invoke( null );
                    return;
                }
            }

            // Generate a request for the asset, so we will be able to respond when it is done loading
            assetRequests.Add(new AssetRequest<T>(id, assetBundleName, loadedCallback));

            if (loadOperations.ContainsKey(assetBundleName))
            {
                // Already loading this bundle, will satisfy on completion
                return;
            }

            GenerateWebRequest(assetBundleName, versionEntry);
        }

        // Process the provided asset bundle name and start a web request load
        private void GenerateWebRequest(string assetBundleName, VersionManifestEntry versionEntry)
        {
            // Queue the request if the asset bundle manifest is not loaded yet
            if (manifest == null)
            {
                // The VersionManifestEntry is kept with the name, so the load can start with its
                // version data once the manifest arrives.
                if (queuedBundleRequests == null)
                {
                    queuedBundleRequests = new List<QueuedBundleRequest>();
                }
                queuedBundleRequests.Add(new QueuedBundleRequest(assetBundleName, versionEntry));
                return;
            }

            // If already loading, this request will be taken out with the existing load.
            if (loadOperations.ContainsKey(assetBundleName))
            {
                return;
            }

            // Build Dependency chain
            string[] dependencies = manifest.GetAllDependencies(assetBundleName);
            // Dependencies are registered before the bundle itself, recursively. The
            // loadOperations check keeps each name from being registered twice.
            for (int i = 0; i < dependencies.Length; i++)
            {
                AssetBundleTracker tracker;
                if (!loadedBundles.TryGetValue(dependencies[i], out tracker) || tracker.ReadyForUse == false)
                {
                    // We haven't yet generated a web request for this dependency.
                    if (!loadOperations.ContainsKey(dependencies[i]))
                    {
                        // A dependency with no manifest entry gets null here. It still loads
                        // below, with the defaults shown there.
                        VersionManifestEntry dependencyVersionEntry = resourceLocator.EntryByID(dependencies[i], BattleTechResourceType.AssetBundle, false);
                        GenerateWebRequest(dependencies[i], dependencyVersionEntry);
                    }
                }
            }

            // A null entry gives crc 0, hash 0 and persistent false.
            uint crc = versionEntry == null ? 0 : (uint)versionEntry.Version;
            uint hash = versionEntry == null ? 0 : versionEntry.AssetBundleCRC;
            bool persistent = versionEntry != null && versionEntry.IsAssetBundlePersistent;
            if (IO_REQUEST)
            {
                loadOperations.Add(assetBundleName, new AssetBundleIORequestOperation(AssetBundleNameToFilepath(assetBundleName),
                    assetBundleName, persistent, BundleLoaded, crc, hash));
            }
            else if (UNITY_WEB_REQUEST)
            {
                loadOperations.Add(assetBundleName, new AssetBundleWebRequestOperation(AssetBundleNameToFileURL(assetBundleName),
                    assetBundleName, persistent, BundleLoaded, crc, hash));
            }
            else
            {
                loadOperations.Add(assetBundleName, new AssetBundleWWWOperation(AssetBundleNameToFileURL(assetBundleName),
                    assetBundleName, persistent, BundleLoaded, crc, hash));
            }
        }

        private void BundleLoaded(AssetBundleLoadOperation operation)
        {
            // A failed bundle is never added to loadedBundles, so it and every bundle depending on
            // it keep reporting as not loaded.
            if( operation.IsError )
            {
                logger.LogError( $"AssetBundle {operation.AssetBundleName} failed to load with error {operation.Error}" );
                return;
            }

            loadedBundles.Add(operation.AssetBundleName, operation.Tracker);

            // Now that we have loaded this bundle, it is possible that it completes a request for some asset bundle
            ProcessAssetRequests();
        }

        // Scans for asset requests whose bundles requirements have been met
        private void ProcessAssetRequests()
        {
            // Walking backward lets RemoveAt run without skipping entries. Requests a callback
            // appends land past i and wait for a later bundle load.
            for (int i = assetRequests.Count - 1; i >= 0; i--)
            {
                GenericAssetRequest request = assetRequests[i];
                             
                AssetBundleTracker tracker;
                if (IsBundleLoaded(request.AssetBundleName, out tracker) && tracker.ReadyForUse)
                {
                    // One bundle load can complete many requests, including ones that waited on it
                    // only as a dependency.
                    request.FinishRequest(tracker);
                    assetRequests.RemoveAt(i);
                }
            }
        }

        // Returns the loaded Asset Bundle if it and its dependencies are loaded, else null.
        public AssetBundle GetLoadedAssetBundle( string assetBundleName )
        {
            AssetBundleTracker tracker;
            // Null when the bundle or any of its dependencies is not ready. This never starts a
            // load.
            if (IsBundleLoaded(assetBundleName, out tracker))
            {
                return tracker.GetAssetbundle();
            }
            else
            {
                return null;
            }            
        }

        // Returns an asset that is known to be loaded
        public T GetAssetFromBundle<T>(string assetName, string bundleName)
            where T : UnityEngine.Object
        {
            if (EditorFastLoad)
            {
                return EditorLoadAsset<T>(bundleName, assetName);
            }

            AssetBundleTracker tracker;
            // Returns null rather than starting a load when the bundle or a dependency is not
            // ready.
            if (!IsBundleLoaded(bundleName, out tracker))
            {
                return null;
            }

            return tracker.LoadAsset<T>(assetName);
        }

        private void Update()
        {
            // Only one operation advances per frame, and the next one starts only after MoveNext
            // returns false, so loads run one at a time. Removal uses the operation's
            // AssetBundleName, which is the key it was added under.
            if (loadOperations.Count > 0)
            {
                if (currentLoadOperation == null)
                {
                    currentLoadOperation = loadOperations.First().Value;
                }

                if (!currentLoadOperation.MoveNext())
                {
                    loadOperations.Remove(currentLoadOperation.AssetBundleName);
                    currentLoadOperation = null;
                }
            }
        }

        /// <summary>
        /// Always false, so EditorFastLoad equals inEditor.
        /// </summary>
        private static bool LoadAssetBundlesInEditor
        {
            get { return false; }
        }

        private static T EditorLoadAsset<T>(string assetBundleName, string assetName) where T : UnityEngine.Object
        {
            // The lowercased name is only used in the logged message. This always returns null.
            assetBundleName = assetBundleName.ToLower();
            UnityEngine.Debug.LogError(String.Format("assetName[{0}] assetBundleName[{1}] - No matching asset found. Please make sure the requested asset exists and is marked in the correct AssetBundle",
                assetName, assetBundleName));
            return null;
        }
    }
}
