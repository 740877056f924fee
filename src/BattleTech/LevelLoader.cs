/*
 * Runs scene transitions as a small state machine held in static fields. LoadScene records the
 * target, the interstitial and the current scene, sets the state to Loading and loads the
 * "Loading" scene. A LevelLoader component's Start then runs the Load coroutine; no new load is
 * accepted until the state is back to Loaded. Load swaps in an "Empty" scene, unloads the old
 * scene, optionally adds an interstitial scene, loads the target and publishes
 * LevelLoadCompleteMessage. If an interstitial is up, it waits for SetInterstitialComplete before
 * removing it and notifying listeners. During the load, physics and logging can be throttled,
 * asset loading gets high background priority and the frame rate is capped at 15, all restored at
 * the end.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using ZENVORIA;

namespace BattleTech
{
    /// <summary>
    /// Handles loading of levels through messages.
    /// </summary>
    public class LevelLoader : MonoBehaviour
    {
        /// <summary>
        /// States run Loading, then InterstitialActive when an interstitial is shown, then
        /// InterstitialComplete after SetInterstitialComplete, then Loaded. Without an interstitial
        /// the state goes straight from Loading to Loaded.
        /// </summary>
        public enum LoadState
        {
            Loaded,
            Loading,
            InterstitialActive,
            InterstitialComplete
        }
        [NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("LevelLoader");

        /// <summary>
        /// These are static so the values set by the static LoadScene are seen by whichever
        /// instance runs Load.
        /// </summary>
        private static string loadTarget = "";
        private static string interstitialTarget = "";
        private static string activeScene = "";

        private static LoadState loaderState = LoadState.Loaded;
        
        private static Action interstitialComplete;

        /// <summary>
        /// Holds the physics time step while physics is throttled; null means there is nothing to
        /// restore.
        /// </summary>
        private float? lastTimeStep;

        public static bool CanLoadScene()
        {
            return loaderState == LoadState.Loaded;
        }

        /// <summary>
        /// Begin loading a new scene asynchronously by destroying the old scene load the Loading screen, load the new scene, destroy the Loader and Loading Screen.
        /// </summary>
        /// <param name="scene">the new scene to load</param>
        [ScriptBinding]
        public static bool LoadScene(string scene, string loadingInterstitialScene = null)
        {
            // Any state other than Loaded, including InterstitialComplete, rejects the call and
            // returns false.
            if (loaderState != LoadState.Loaded)
            {
                logger.LogError("LoaderState is not loaded and ready to load new scene. Current state: " + loaderState);
                return false;
            }

            loadTarget = scene;
            // Set before the state becomes Loading, because the setter refuses changes during
            // Loading.
            LoadingInterstitialName = loadingInterstitialScene;
            // Remembered so that Load can unload this scene after switching to Empty.
            activeScene = SceneManager.GetActiveScene().name;
            loaderState = LoadState.Loading;
            // Only the Loading scene is requested here; Load loads the actual target later.
            SceneManager.LoadSceneAsync("Loading");

            return true;
        }

        public static string LoaderTarget 
        {
            get 
            {
                string target = loadTarget;
                if (string.IsNullOrEmpty(target)) logger.LogError("LoaderTarget requested when none was set");
                return target;
            }
        }
        public static string LoadingInterstitialName 
        {
            get
            {
                return interstitialTarget;
            }
            set
            {
                // During a load the new value is dropped with a warning, so the interstitial that
                // Load is using stays unchanged.
                if (loaderState == LoadState.Loading)
                {
                    logger.LogWarning("Loader::Cannot change interstitial target during a load: "+ value);
                    return;
                }
                interstitialTarget = value;
            }
        }

        public static bool IsLoaded
        {
            get
            {
                // Also true in InterstitialActive and InterstitialComplete, so this can read true
                // while the Load coroutine is still finishing.
                return loaderState != LoadState.Loading;
            }
        }

        public static bool InterstitialLoaded
        {
            get
            {
                return loaderState == LoadState.InterstitialActive;
            }
        }
        public static void SetInterstitialComplete()
        {
            if(string.IsNullOrEmpty(LoadingInterstitialName)) logger.LogWarning("Loader::InterstitialComplete called with no interstitial in place");
            if (loaderState != LoadState.InterstitialActive) logger.LogWarning("Loader::InterstitialComplete called with invalid loader state" + loaderState);
            // The state is set even after a warning, and that ends the wait loop in Load.
            loaderState = LoadState.InterstitialComplete;
        }

        public static void AddInterstitialCompletionListener(Action completeListener)
        {
            // Listeners accumulate until Load calls them once and clears the delegate; they fire
            // only for loads that used an interstitial.
            interstitialComplete += completeListener;
        }

        private void Start()
        {
            // Both the component and its GameObject persist, because Load replaces scenes in
            // Single mode while it runs.
            DontDestroyOnLoad(this);
            DontDestroyOnLoad(gameObject);

            StartCoroutine(Load());
        }

        private IEnumerator Load()
        {
            EnablePhysics(false);
            EnableLogging(false);

            // The original frame rate and loading priority are saved so the end of Load can
            // restore them.
            int targetFPS = Application.targetFrameRate;
            ThreadPriority bgLoadPriority = Application.backgroundLoadingPriority;
            Application.backgroundLoadingPriority = ThreadPriority.High;

            Application.targetFrameRate = 15;

            Stopwatch levelLoadTimer = Stopwatch.StartNew();

            bool useInterstitial = !string.IsNullOrEmpty(interstitialTarget);
            // backup from a prefs value set by persistence
            if (!useInterstitial)
            {
                // Falls back to an interstitial name stored in PlayerPrefs. The key is deleted on
                // the next line whether or not it was used.
                interstitialTarget = PlayerPrefs.GetString("LoadingInterstitialName", null);
                useInterstitial = !string.IsNullOrEmpty(interstitialTarget);
            }
            PlayerPrefs.DeleteKey("LoadingInterstitialName"); // remove from prefs to make sure we don't reload it after a restart
            
            // Switching through Empty is skipped when the current scene, the target or the
            // interstitial is already named "Empty".
            if (SceneManager.GetActiveScene().name != "Empty" && loadTarget != "Empty" && interstitialTarget != "Empty")
            {
                // Loading Empty in the default Single mode replaces the loaded scenes. The old
                // scene is unloaded below only if it still reports isLoaded afterwards.
                yield return YieldForLoadOperation(SceneManager.LoadSceneAsync("Empty"));
                if (SceneManager.GetSceneByName(activeScene).isLoaded)
                {
                    logger.Log("Unloding Level " + activeScene);
                    yield return SceneManager.UnloadSceneAsync(activeScene);
                    activeScene = "";
                }

                SceneManager.SetActiveScene(SceneManager.GetSceneByName("Empty"));
            }

            // Empty everything

            yield return Resources.UnloadUnusedAssets();
            yield return null;

            if (useInterstitial)
            {
                logger.Log("Loading level " + interstitialTarget);
                // The interstitial is added alongside the current scenes and made active, then the
                // state moves to InterstitialActive so that InterstitialLoaded reads true.
                yield return YieldForLoadOperation(SceneManager.LoadSceneAsync(interstitialTarget, LoadSceneMode.Additive));
                SceneManager.SetActiveScene(SceneManager.GetSceneByName(interstitialTarget));
                // Objects tagged ClearCamera are destroyed here when an interstitial is shown, and
                // only at the end of Load otherwise.
                CleanupClearCameras();
                loaderState = LoadState.InterstitialActive;
                yield return null;
            }
            
            // Load the destination level

            logger.Log("Loading level " + LoaderTarget);
            // Single mode replaces the other loaded scenes, so Empty and the interstitial are
            // unloaded afterwards only if they are still loaded.
            yield return YieldForLoadOperation(SceneManager.LoadSceneAsync(LoaderTarget, LoadSceneMode.Single));

            // Remove the empty
            if (SceneManager.GetSceneByName("Empty").isLoaded)
            {
                logger.Log("Unloading Empty");
                yield return SceneManager.UnloadSceneAsync("Empty");

                // let static variables clean themselves up before we set the scene active
                yield return null;
            }

            // The target is made active only after Empty is gone and one frame has passed.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(LoaderTarget));

            levelLoadTimer.Stop();
            logger.Log(string.Format("Level {0} took {1}s to load", LoaderTarget, levelLoadTimer.ElapsedSeconds));

            // Published before the interstitial wait, so subscribers learn the target is loaded
            // while the interstitial may still be on screen.
            UnityGameInstance.BattleTechGame.MessageCenter.PublishMessage(new LevelLoadCompleteMessage(LoaderTarget,interstitialTarget));

            // Loops until a caller invokes SetInterstitialComplete. Without an interstitial the
            // state is still Loading, so this does not wait.
            while (loaderState == LoadState.InterstitialActive)
            {
                yield return null;
            }
            
            if (useInterstitial)
            {
                if (SceneManager.GetSceneByName(interstitialTarget).isLoaded)
                {
                    yield return SceneManager.UnloadSceneAsync(interstitialTarget);
                }

                if (interstitialComplete != null)
                {
                    interstitialComplete();
                    // Cleared after the call, so each listener fires for a single load.
                    interstitialComplete = null;
                }
            }

            if (SceneManager.GetSceneByName("Loading").isLoaded)
            {
                yield return SceneManager.UnloadSceneAsync("Loading");
            }

            // do full cleanup
            yield return Resources.UnloadUnusedAssets();
            yield return null;

            EnablePhysics(true);
            EnableLogging(true);
            if (!useInterstitial)
            {
                CleanupClearCameras();
            }
            Application.backgroundLoadingPriority = bgLoadPriority;
            Application.targetFrameRate = targetFPS;

            // Loaded is set only after every restore step, so CanLoadScene stays false until this
            // coroutine's cleanup is done.
            loaderState = LoadState.Loaded;
            Destroy(gameObject);
        }

        private IEnumerator YieldForLoadOperation(AsyncOperation loadOperation)
        {
            // Activation is forced on so that isDone can become true. The extra yield afterwards
            // gives the loaded scene one frame before Load continues.
            loadOperation.allowSceneActivation = true;
            while (!loadOperation.isDone)
            {
                yield return loadOperation;
            }
            yield return null;
        }

        private bool IsSceneActive(string sceneName)
        {
            // Returns false whenever activeScene is empty; otherwise it returns whether any loaded
            // scene has the name sceneName.
            if (!string.IsNullOrEmpty(activeScene))
            {
                for (int i = 0; i < SceneManager.sceneCount; i++)
                {
                    Scene scene = SceneManager.GetSceneAt(i);
                    if (scene.isLoaded && string.Compare(scene.name, sceneName) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void CleanupClearCameras()
        {
            GameObject[] clearCameras = GameObject.FindGameObjectsWithTag("ClearCamera");
            foreach (GameObject clearCamera in clearCameras)
            {
                Destroy(clearCamera);
            }
        }

        private void EnablePhysics(bool enable)
        {
            // Throttling happens only when the debug flag is set. fixedDeltaTime rises to 10
            // seconds so that fixed updates almost stop, and the saved step is restored once when
            // physics is enabled again.
            if (DebugBridge.DisablePhyscisOnLoad)
            {
                if(enable)
                {
                    if(lastTimeStep != null)
                    {
                        Time.fixedDeltaTime = lastTimeStep.Value;
                        lastTimeStep = null;
                    }
                }
                else
                {
                    lastTimeStep = Time.fixedDeltaTime;
                    Time.fixedDeltaTime = 10.0f;
                }
            }
        }
        private void EnableLogging(bool enable)
        {
            // Logging is left alone when all logging is disabled. Otherwise it is toggled only if
            // the override or the load-time debug flag is set, and the override always returns
            // false.
            if (DebugBridge.DisableAllLogging) return;
            if (!LoggingDisabledOverride && !DebugBridge.DisableLoggingOnLoad) return;

            ZENVORIA.Logging.Logger.IsLogging = enable;
            UnityEngine.Debug.unityLogger.logEnabled = enable;
        }

        private static bool LoggingDisabledOverride
        {
            get
            {
                return false;
            }
        }
    }
 }
