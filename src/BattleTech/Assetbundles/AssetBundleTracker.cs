/*
 * Wraps one loaded AssetBundle and moves it through a small state machine that decides how assets
 * are looked up. PrepareForLoading starts an async load of every asset in the bundle and enters
 * Loading. UpdateLoading must then be polled: once that load is done, it files each asset into a
 * map keyed by runtime type and name, and enters Ready. ForceLoadFromBundle skips the map and
 * enters LoadFromBundle instead, so each lookup queries the bundle directly. Until one of those
 * two usable states is reached, Contains returns false, LoadAsset returns null and Unload does
 * nothing.
 */
using System;
using System.Collections.Generic;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech.Assetbundles
{
    // Tracks an AssetBundle within the manager
    internal class AssetBundleTracker : IDisposable
    {
        /// <summary>
        /// Initialized lasts until a load is started; Ready and LoadFromBundle are the only states
        /// counted as usable.
        /// </summary>
        public enum State { Initialized, Loading, Ready, LoadFromBundle  }

        private AssetBundle assetBundle;
        public AssetBundle GetAssetbundle() { return assetBundle; }

        /// <summary>
        /// Holds the async load of all assets until BuildObjectMap consumes it; it is null before
        /// PrepareForLoading and after the map is built.
        /// </summary>
        private AssetBundleRequest assetLoadRequest;
        private State CurrentState { get; set; }
        public bool ReadyForUse { get { return CurrentState == State.Ready || CurrentState == State.LoadFromBundle; } }
        private bool LoadFromBundle { get { return CurrentState == State.LoadFromBundle; } }
        public bool Persistent { get; private set; }

        // Loaded asset dictionaries, mapped by type then by object name. (Req used by asset loading and checks)
        private Dictionary<Type, Dictionary<string, UnityEngine.Object>> loadedObjects = new Dictionary<Type, Dictionary<string, UnityEngine.Object>>();

        public string Name
        {
            // Returns an empty string instead of throwing when no bundle was supplied.
            get { return assetBundle != null ? assetBundle.name : string.Empty; }
        }

        public AssetBundleTracker( AssetBundle bundle, bool persistent )
        {
            assetBundle = bundle;
            Persistent = persistent;
            CurrentState = State.Initialized;
        }

        public void PrepareForLoading()
        {
            // With a null bundle the state stays Initialized, so the tracker never becomes
            // ReadyForUse.
            if ( assetBundle != null )
            {
                assetLoadRequest = assetBundle.LoadAllAssetsAsync();
                CurrentState = State.Loading;
            }
        }

        /// <summary>
        /// Skips the async bulk load entirely; each later lookup goes to the bundle itself.
        /// </summary>
        public void ForceLoadFromBundle()
        {
            if ( assetBundle != null )
            {
                CurrentState = State.LoadFromBundle;
            }
        }

        public void UpdateLoading()
        {
            // Only a tracker in Loading has work to poll; calling this in any other state is a
            // no-op.
            if ( CurrentState != State.Loading )
            {
                return;
            }
            if( assetLoadRequest == null )
            {
                return;
            }
            if( assetLoadRequest.isDone )
            {
                BuildObjectMap();
                CurrentState = State.Ready;
            }
        }

        /// <summary>
        /// In Ready the lookup needs an exact runtime-type key, so asking for UnityEngine.Object
        /// will not find an asset stored as Texture2D; in LoadFromBundle the check is by name only
        /// and ignores T.
        /// </summary>
        public bool Contains<T>( string name ) where T : UnityEngine.Object
        {
            if( !ReadyForUse )
            {
                return false;
            }
            if( LoadFromBundle )
            {
                return assetBundle.Contains( name );
            }
            if( loadedObjects.TryGetValue( typeof( T ), out Dictionary<string, UnityEngine.Object> typeDictionary ) )
            {
                return typeDictionary.ContainsKey( name );
            }
            return false;
        }

        public T LoadAsset<T>( string name ) where T : UnityEngine.Object
        {
            if( !ReadyForUse )
            {
                return null;
            }

            if( LoadFromBundle )
            {
                return assetBundle.LoadAsset<T>( name );
            }

            if( loadedObjects.TryGetValue( typeof( T ), out Dictionary<string, UnityEngine.Object> typeDictionary ) && 
                typeDictionary.TryGetValue( name, out UnityEngine.Object loaded ) )
            {
                // The cast cannot fail here, because the inner dictionary was chosen by typeof(T),
                // which is the stored object's exact type.
                return loaded as T;
            }
            return null;
        }

        // Unloads the bundle and optionally unloads all objects loaded from the bundle
        public void Unload( bool? persistenceOverride = null )
        {
            if( !ReadyForUse )
            {
                return;
            }
            // An explicit argument wins; otherwise only non-persistent bundles destroy their
            // loaded objects. For example, Persistent true with no argument calls Unload(false),
            // which keeps the objects and the map.
            bool unloadAssets = persistenceOverride.HasValue ? persistenceOverride.Value : !Persistent;
            assetBundle.Unload(unloadAssets);
            if( unloadAssets )
            {
                // The map is kept when objects survive, so its entries still point at live
                // objects.
                ClearObjectMap();
            }
        }

        public void Dispose()
        {
            // After this the tracker is not meant to be used again: the bundle, the request and
            // the whole map are dropped.
            Unload( Persistent );
            assetBundle = null;
            assetLoadRequest = null;
            ClearObjectMap();
            loadedObjects = null;
        }

        private void BuildObjectMap()
        {
            if (assetLoadRequest == null || !assetLoadRequest.isDone )
            {
                return;
            }
            ClearObjectMap();
            foreach ( UnityEngine.Object loadedObject in assetLoadRequest.allAssets )
            {
                Type type = loadedObject.GetType();
                // Inner dictionaries are created lazily, one per concrete asset type.
                if ( !loadedObjects.TryGetValue( type, out Dictionary<string, UnityEngine.Object> dictionary ) )
                {
                    dictionary = new Dictionary<string, UnityEngine.Object>();
                    loadedObjects[type] = dictionary;
                }
                // The first asset with a given type and name wins; for example, a second Mesh also
                // named Body is silently ignored.
                if ( !dictionary.ContainsKey( loadedObject.name ) )
                {
                    dictionary.Add( loadedObject.name, loadedObject );
                }
            }
            // Dropping the finished request releases its asset array; any later call returns at
            // the guard above.
            assetLoadRequest = null;
        }

        private void ClearObjectMap()
        {
            // Each inner dictionary is emptied before the outer one, so no copies held elsewhere
            // still reference the assets.
            foreach ( Dictionary<string, UnityEngine.Object> subDictionary in loadedObjects.Values )
            {
                subDictionary.Clear();
            }
            loadedObjects.Clear();
        }
    }
}
