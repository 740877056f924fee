/*
 * Turns RequestLoadLevel messages into scene loads, one request at a time. When the map or the
 * interstitial has an asset-bundle entry in the manifest, those bundles are loaded first and the
 * scene load starts from the bundle callback; otherwise it starts at once. AttemptLoadScene waits
 * until LevelLoader is idle and then calls LevelLoader.LoadScene. For a bundle-backed load the
 * request is kept in bundleRequest, so that both bundles can be unloaded by name when
 * LevelLoadComplete arrives.
 */
using BattleTech.Data;
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZENVORIA.Util;
using BattleTech;
using BattleTech.UI;

namespace BattleTech
{
    public class LevelLoadRequestListener : SceneSingletonBehavior<LevelLoadRequestListener>
    {
        private DataManager dataManager;
        protected override void Awake()
        {
            base.Awake();

            // Only an instance not ScheduledForDestruction is kept across scene loads and, in
            // Start, subscribes to load requests.
            if (!ScheduledForDestruction)
            {
                DontDestroyOnLoad(this);
                DontDestroyOnLoad(gameObject);
            }

        }

        private void Start()
        {
            if (!ScheduledForDestruction)
            {
                dataManager = UnityGameInstance.BattleTechGame.DataManager;
                UnityGameInstance.BattleTechGame.MessageCenter.AddSubscriber(MessageCenterMessageType.RequestLoadLevel, OnRequestLevelLoad);
            }
        }

        private LevelLoadRequestMessage request;
        private LevelLoadRequestMessage bundleRequest;

        private void OnRequestLevelLoad(MessageCenterMessage message)
        {
            // A second request that arrives while one is pending is logged and dropped, not
            // queued. The field is cleared in AttemptLoadScene after LoadScene is called, or in
            // LevelLoadedFromAssetbundles.
            if (request != null)
            {
                Debug.LogError(string.Format("Received LevelLoadRequest {0}, While one is already active {1}",(message as LevelLoadRequestMessage).MapName, request.MapName));
                return;
            }

            request = message as LevelLoadRequestMessage;

            if (message != null)
            {
                // Bundles are looked up using the map and interstitial scene names themselves as
                // manifest ids.
                VersionManifestEntry bundle = dataManager.ResourceLocator.EntryByID(request.MapName, BattleTechResourceType.AssetBundle);
                VersionManifestEntry interstitial = dataManager.ResourceLocator.EntryByID(request.Interstitial, BattleTechResourceType.AssetBundle, false);

                if(bundle != null || interstitial != null)
                {
                    // BundlesLoaded is the completion callback for this load request.
                    LoadRequest loadRequest = dataManager.CreateLoadRequest(this.BundlesLoaded, true);
                    if (bundle != null)
                    {
                        loadRequest.AddBlindLoadRequest(BattleTechResourceType.AssetBundle, bundle.Id, false);
                    }
                    if(interstitial != null)
                    {
                        loadRequest.AddBlindLoadRequest(BattleTechResourceType.AssetBundle, interstitial.Id, false);
                    }
                    loadRequest.ProcessRequests(10);
                }
                else
                {
                    StartCoroutine(AttemptLoadScene());
                }               
            }
        }     

        private IEnumerator AttemptLoadScene()
        {
            while (!LevelLoader.CanLoadScene())
            {
                yield return null;
            }

            LevelLoader.LoadScene(request.MapName, request.Interstitial);
            // Clearing the field lets the next request through. For a bundle load, the copy in
            // bundleRequest keeps the names needed for unloading.
            request = null;
        }

        private void BundlesLoaded(LoadRequest request)
        {
            // this.request is the pending message field, not the finished LoadRequest parameter of
            // the same name. It is copied before AttemptLoadScene clears it, because the unload
            // after LevelLoadComplete needs its map and interstitial names.
            bundleRequest = this.request;
            dataManager.MessageCenter.AddSubscriber(MessageCenterMessageType.LevelLoadComplete, LevelLoadedFromAssetbundles);
            StartCoroutine(AttemptLoadScene());
        }

        private void LevelLoadedFromAssetbundles(MessageCenterMessage message)
        {
            // The handler removes itself, so it acts on a single LevelLoadComplete for each
            // bundle-backed load.
            dataManager.MessageCenter.RemoveSubscriber(MessageCenterMessageType.LevelLoadComplete, LevelLoadedFromAssetbundles);
            if (bundleRequest != null)
            {
                dataManager.AssetBundleManager.UnloadByName(bundleRequest.MapName, false);
                dataManager.AssetBundleManager.UnloadByName(bundleRequest.Interstitial, false);
                bundleRequest = null;
            }
            request = null;
        }
    }
}
