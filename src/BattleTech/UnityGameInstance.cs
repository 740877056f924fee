/*
 * Unity behaviour that starts, runs and shuts down the game. Awake parses command-line options,
 * adds the service manager, prepares the serializer, seeds Unity's random generator and calls
 * Reset, then shows a quit popup if Steam did not initialize. The first Reset checks internet
 * access, creates the GameInstance and sets up settings, saves and analytics, then hands off to
 * mod loading; the mod callback loads constants, the definition hash, dependencies and
 * localization. Later Reset calls clear combat and rebuild the constants directly. Update ticks
 * the game every frame and keeps the stored windowed flag in step with the screen, and
 * ShutdownGame tears services down before quitting.
 */
using BattleTech.Data;
using BattleTech.Network;
using BattleTech.Network.Services;
using BattleTech.Rendering;
using BattleTech.Save;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using BattleTech.UI;
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;
using fastJSON;

namespace BattleTech
{
    [ScriptBinding("game")]
    public class UnityGameInstance : LazySingletonBehavior<UnityGameInstance>
    {
        private const string STEAM_ERROR_HEADER = "Unable to initialize Steam API";

        private const string STEAM_ERROR_BODY = "Unable to initialize Steam API. Please try restarting Steam and make sure it's running.";

        private const string SettingsFileName = "settings.sav";

        public string debugDriverAddress;

        [NonSerialized]
        [JsonIgnore]
        public static readonly ILog gameInfoLogger = ZENVORIA.Logging.Logger.GetLogger("GameInfo", LogLevel.Log);

        [NonSerialized]
        [JsonIgnore]
        public static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("GameInstance", LogLevel.Log);

        public Localize.IStringsProvider localizationSource;

        public Localize.FontLocalizationManager fontLocalizationSource;

        public SteamManager steamManager = null;

        private OnGameShutdown systemShutdownHelper;

        public string editorTestDriverPort;

        public bool InternetAvailable { get; private set; }

        public string ExternalIPAddress { get; private set; }

        /// <summary>
        /// Null when no singleton instance exists. Otherwise it is the instance's Game, which is
        /// itself null until the first Reset has run.
        /// </summary>
        public static GameInstance BattleTechGame
        {
            get
            {
                return (LazySingletonBehavior<UnityGameInstance>.Instance == null) ? null : LazySingletonBehavior<UnityGameInstance>.Instance.Game;
            }
        }

        /// <summary>
        /// Set by CalcGameHash once mods have finished initializing, and null until then.
        /// </summary>
        public static string GameDefinitionHash { get; private set; }

        public GameInstance Game { get; private set; }

        public ZENVORIAServiceManager ServicesManager { get; private set; }

        /// <summary>
        /// isFirstRun is true only on the first call, when Game is still null. It is read again after the
        /// branch, so the DataManager.Clear call below passes true as its last argument only when
        /// an existing game is being reset.
        /// </summary>
        public void Reset()
        {
            bool isFirstRun = Game == null;
            if (isFirstRun)
            {
                this.CheckInternetConnectivity();
                Game = new GameInstance();
                // The OnGameShutdown component is expected on the same GameObject. It is assigned
                // only here, so ShutdownGame depends on a first Reset having run.
                this.systemShutdownHelper = base.gameObject.GetComponent<OnGameShutdown>();
                this.systemShutdownHelper.Init(this.Game.MessageCenter);

                Game.MessageCenter.AddSubscriber(MessageCenterMessageType.ServicesConnectivityChanged, new ReceiveMessageCenterMessage(this.OnServicesConnectivityChanged));



                FirstRun.Init(Game.MessageCenter);
                BTInput.Instance.LoadSavedBindings();
                MetadataDatabase.GenerateStreamingAssetsPaths();
                // One-shot flag: when set, the metadata database is rebuilt and the flag is
                // cleared, so the rebuild happens on a single start only.
                if (PlayerPrefs.GetInt("HotReloadOnNextStart", 0) == 1)
                {
                    MetadataDatabase.Instance.Rebuild(true);
                    PlayerPrefs.SetInt("HotReloadOnNextStart", 0);
                }
                this.InitUserSettings();
                Game.SaveManager.GameInstanceSaves.Refresh();
                BattleTechAPI.Analytics.Init(Game.SaveManager, Game.MessageCenter, Game.ProfileManager);
            }
            else
            {
                Game.ClearCombat();
            }
            Game.DataManager.Clear(false, true, true, true, !isFirstRun);
            if (isFirstRun)
            {
                // On first run, the constants, localization and debug HUD are set up in
                // OnModsInitComplete after mods finish initializing. Later resets run the constant
                // and localization steps immediately below.
                ModSupport.ModLoader.Init(new Action(OnModsInitComplete));
            }
            else
            {
                MechStatisticsRules.CreateCombatGameConstants();
                SimGameConstants.GetInstance(BattleTechGame);
                // Localization providers are built only while Localize.Strings is not yet
                // initialized. After that, only the date-format preference is reapplied.
                if (!Localize.Strings.Initialized)
                {

                    localizationSource = new CSVStringsProvider();

                    localizationSource.Initialize(Game.DataManager);
                    fontLocalizationSource = new Localize.FontLocalizationManager();
                    fontLocalizationSource.Initialize();
                    Localize.Strings.Initialize(localizationSource, fontLocalizationSource);
                }
                Localize.Date.SetUserPreference(ActiveOrDefaultSettings.CloudSettings.dateFormatId);
            }
        }

        private void OnModsInitComplete()
        {
            // Application constants and the definition hash come first, then game dependencies,
            // then the same constant and localization steps as a later Reset. The debug HUD is
            // created last, through the UI manager.
            Game.ApplicationConstants.LoadFromDataManager(Game.MessageCenter, Game.DataManager);
            this.CalcGameHash(Game.DataManager);
            Game.LoadDependencies();
            MechStatisticsRules.CreateCombatGameConstants();
            SimGameConstants.GetInstance(BattleTechGame);
            if (!Localize.Strings.Initialized)
            {

                localizationSource = new CSVStringsProvider();

                localizationSource.Initialize(Game.DataManager);
                fontLocalizationSource = new Localize.FontLocalizationManager();
                fontLocalizationSource.Initialize();
                Localize.Strings.Initialize(localizationSource, fontLocalizationSource);
            }
            Localize.Date.SetUserPreference(ActiveOrDefaultSettings.CloudSettings.dateFormatId);
            UIManager instance = LazySingletonBehavior<UIManager>.Instance;
            instance.GetOrCreateDebugModule<DebugHUD>("", true).Init();
        }

        private void OnServicesConnectivityChanged(MessageCenterMessage message)
        {
        }

        protected override void Awake()
        {
            base.Awake();

            // When SingletonInit returns false, none of the startup below runs, so command-line
            // handling, Reset and the Steam check happen only on an instance that passes.
            if (!this.SingletonInit(true))
            {
                return;
            }

            this.HandleCommandLineArgs();
            this.ServicesManager = base.gameObject.AddComponent<ZENVORIAServiceManager>();
            Serializer.PrepareSerializer();
            // DateTime.Now.Millisecond ranges from 0 to 999, so the generator starts from one of
            // at most 1000 seeds.
            UnityEngine.Random.InitState(DateTime.Now.Millisecond);
            this.Reset();
            // A failed Steam initialization does not stop startup. Instead, the coroutine queues a
            // popup whose only button quits the game.
            if (!SteamManager.Initialized)
            {
                base.StartCoroutine(this.DisplayPlatformInitError("Unable to initialize Steam API", "Unable to initialize Steam API. Please try restarting Steam and make sure it's running."));
            }
        }

        private IEnumerator DisplayPlatformInitError(string header, string body)
        {
            // Waits one frame at a time while an ActivateAfterInit component remains on this
            // GameObject, so the popup appears only after that component is gone.
            while (base.GetComponent<ActivateAfterInit>() != null)
            {
                yield return null;
            }
            var color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToBlack;
            GenericPopupBuilder.Create(header, body).AddButton("Confirm", new Action(this.ShutdownGame), true, null).AddFader(new UIColorRef?(color), 0f, true).Render();
            yield break;
        }

        private void Update()
        {
            if (Game != null)
            {
                Game.Update(Time.deltaTime);
            }
            // The stored windowed flag is kept as the opposite of Screen.fullScreen. When the two
            // are equal, for example fullscreen true with windowed true, the flag is flipped to
            // false.
            if (Screen.fullScreen == ActiveOrDefaultSettings.LocalSettings.windowed)
            {
                ActiveOrDefaultSettings.LocalSettings.windowed = !Screen.fullScreen;
            }
        }

        /// <summary>
        /// Shuts down the metadata database first, then the shutdown helper set in the first Reset.
        /// The Steam manager is then destroyed and cleared before the application is asked to quit.
        /// </summary>
        public void ShutdownGame()
        {
            UnityGameInstance.logger.Log("shutting down game");
            BattleTech.Data.MetadataDatabase.Instance.Shutdown();
            systemShutdownHelper.Shutdown();

            UnityGameInstance.logger.Log("shutting down steam");
            UnityEngine.Object.Destroy(steamManager);
            steamManager = null;

            UnityGameInstance.logger.Log("quiting application");
            UnityEngine.Application.Quit();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (Game != null)
            {
                Game.Destroy();
            }
        }

        private void InitUserSettings()
        {
            ActiveOrDefaultSettings.SetSaveManager(Game.SaveManager);
            // The delegate runs once the user settings are available. Both first-run adjustments
            // set force, so the video sync saves even when nothing else changed.
            ActiveOrDefaultSettings.LoadUserSettings(delegate ()
            {
                ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.MountMemoryStore(Game.DataManager);
                UserSettings settings = ActiveOrDefaultSettings.Settings;
                bool force = false;

                if (FirstRun.FirstApplicationRun)
                {
                    // Quality level 2 is applied both to the stored advanced settings and to Unity
                    // right away.
                    settings.LocalSettings.advancedSettings.SetDefaultQuality(2);
                    QualitySettings.SetQualityLevel(2);
                    force = true;
                }
                if (FirstRun.VSyncUpdate)
                {
                    settings.LocalSettings.advancedSettings.VsyncEnabled = 1;
                    force = true;
                }

                // Cursor confinement follows the cloud setting, and OnApplicationFocus reapplies
                // the same rule when the window regains focus.
                Cursor.lockState = ActiveOrDefaultSettings.CloudSettings.lockCursor ? CursorLockMode.Confined : CursorLockMode.None;
                SyncUnityVideoSettings(force);
            });
        }

        private void SyncUnityVideoSettings(bool forceSave)
        {
            UserSettings settings = ActiveOrDefaultSettings.Settings;

            // Despite its name, windowed is true when the fullscreen pref is 1. The stored
            // LocalSettings.windowed is therefore expected to be its negation, and windowedMatches is
            // true when they agree.
            bool windowed = PlayerPrefs.HasKey("Screenmanager Is Fullscreen mode") ? PlayerPrefs.GetInt("Screenmanager Is Fullscreen mode") == 1 : Screen.fullScreen;
            int selectedMonitor = PlayerPrefs.GetInt("UnitySelectMonitor");
            Resolution resFromString = AdvancedGraphicsSettings.GetResolutionFromString(settings.LocalSettings.resolution);
            Resolution screenMaxRes = this.GetCurrentOrMaxSupportedScreenResolution(AdvancedGraphicsSettings.GetSupportedResolutions());
            bool changed = false;

            // The stored resolution string is compared with the current screen size when Unity
            // lists that size as supported, and otherwise with the widest supported size.
            bool resolutionMatches = ((resFromString.width == screenMaxRes.width) && (resFromString.height == screenMaxRes.height));
            bool windowedMatches = settings.LocalSettings.windowed != windowed; ;
            bool monitorMatches = selectedMonitor == AdvancedGraphicsSettings.NameToDisplayNumber(settings.LocalSettings.monitorNumber);
            // Any single mismatch overwrites all three stored values from Unity's current state,
            // rather than applying the stored values to the screen.
            if ((!resolutionMatches || !windowedMatches) || !monitorMatches)
            {
                Resolution res = screenMaxRes;
                // In this case the stored resolution becomes the supported resolution closest to
                // that size.
                if (windowed)
                {
                    res = AdvancedGraphicsSettings.GetClosestSupportedResolution(screenMaxRes);
                }
                settings.LocalSettings.resolution = AdvancedGraphicsSettings.GetResolutionString(res.width, res.height);
                settings.LocalSettings.windowed = !windowed;
                settings.LocalSettings.monitorNumber = AdvancedGraphicsSettings.DisplayNumberToName(selectedMonitor);
                changed = true;
            }

            // Because || short-circuits, SyncToUnityBuiltIn runs only when neither a mismatch nor
            // forceSave has already made the result true.
            changed = changed || forceSave || settings.LocalSettings.advancedSettings.SyncToUnityBuiltIn();
            if (changed)
            {
                ActiveOrDefaultSettings.SaveUserSettings();
            }
        }

        /// <summary>
        /// Scans from the end of the list and returns the current screen size if it appears there.
        /// Otherwise it returns the widest entry, and among equal widths the one with the higher
        /// index wins. Example: supported 1280x720 and 1920x1080 with the screen at 1600x900 gives
        /// 1920x1080. An empty list gives 0x0.
        /// </summary>
        Resolution GetCurrentOrMaxSupportedScreenResolution(List<Resolution> supported)
        {
            Resolution current = new Resolution() { width = Screen.width, height = Screen.height };
            Resolution max = new Resolution() { width = 0, height = 0 };
            for (int i = supported.Count - 1; i >= 0; i--)
            {
                Resolution res = supported[i];
                if (res.width == current.width && res.height == current.height)
                {
                    return current;
                }
                else if (res.width > max.width)
                {
                    max = res;
                }
            }
            return max;
        }


        /// <summary>
        /// Stores the hash from DataManager.GetMPDefHash in GameDefinitionHash and logs it together
        /// with the time the calculation took.
        /// </summary>
        private void CalcGameHash(DataManager dm)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            GameDefinitionHash = DataManager.GetMPDefHash();
            stopwatch.Stop();
            logger.Log(string.Format("Hash [{0}] calc time {1} ", GameDefinitionHash, stopwatch.ElapsedMilliSeconds));
        }

        [ScriptBinding]
        public static void PrintGameHash()
        {
            UnityGameInstance.logger.Log(GameDefinitionHash);
        }

        private void CheckInternetConnectivity()
        {
            // Runs synchronously during the first Reset, so startup waits for the request. The
            // network counts as reachable only when the first two characters returned are exactly
            // OK.
            var html = GetHtmlFromUri(BattleTech.Network.Services.BattleTechClientAPI.Overridden("http://static.example/network_reachable.txt").AbsoluteUri);
            this.OnInternetConnectivityResult(html == "OK");
        }

        public string GetHtmlFromUri(string resource)
        {
            string html = string.Empty;

            var req = (HttpWebRequest)WebRequest.Create(resource);
            // Five-second limits apply both to getting the response and to reading its stream.
            req.Timeout = 5 * 1000;
            req.ReadWriteTimeout = 5 * 1000;
            try
            {
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                {
                    // Status codes from 200 up to but not including 299 count as success. Any
                    // other status leaves the empty string.
                    bool isSuccess = (int)resp.StatusCode >= 200 && (int)resp.StatusCode < 299;
                    if (isSuccess)
                    {
                        using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                        {
                            // Only two characters are read. Unfilled slots stay '\0' and are still
                            // appended, so a body of OK or OKAY yields OK, while a one-character
                            // body yields that character plus '\0'.
                            char[] cs = new char[2];
                            reader.Read(cs, 0, cs.Length);
                            foreach (char ch in cs)
                            {
                                html += ch.ToString();
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                // Any exception, including timeouts and the error statuses that make the request
                // throw, gives an empty string, which the caller treats as offline.
                return "";
            }
            return html;
        }

        private void OnInternetConnectivityResult(bool success)
        {
            this.InternetAvailable = success;
            if (success)
            {
                gameInfoLogger.Log("Detected ONLINE");
                // The external IP is looked up in a coroutine. The message is published whether or
                // not the lookup succeeds, and ExternalIPAddress stays null if it never succeeded.
                // When offline, nothing is published.
                base.StartCoroutine(NetworkUtilities.GetExternalIPAddressRoutine(delegate (bool callbackSuccess, IPAddress ipAddress)
                {
                    if (callbackSuccess)
                    {
                        this.ExternalIPAddress = ipAddress.ToString();
                        gameInfoLogger.Log("External IP Address: " + this.ExternalIPAddress);
                    }
                    else
                    {
                        gameInfoLogger.Log("External IP Address unavailable");
                    }
                    this.Game.MessageCenter.PublishMessage(new InternetDiscoveredMessage(this.ExternalIPAddress));
                }));
            }
            else
            {
                gameInfoLogger.Log("Detected OFFLINE");
            }
        }

        private void HandleCommandLineArgs()
        {
            // Exceptions from reading or parsing the arguments are swallowed, so startup continues
            // without them.
            try
            {
                string[] commandLineArguments = System.Environment.GetCommandLineArgs();
                commandLineArguments = this.PopulateEditorDriverArguments(commandLineArguments);
                commandLineArguments = this.PopulateVideoArguments(commandLineArguments);

                Mono.Options.OptionSet os = new Mono.Options.OptionSet();
                os.Add("connect_lobby", "64-bit steam lobby id to join", new Action<string>(GameStartupSemaphore.ConnectLobby));
                os.Add("join_lobby", "BTLobbyID value to join", new Action<string>(GameStartupSemaphore.ConnectBTLobby));
                // p and password are two names for the same option.
                os.Add("p|password", "Password for lobby to join", new Action<string>(GameStartupSemaphore.LobbyPassword));
                // The trailing = makes video_api take a value, which VideoOptionSet stores in
                // PlayerPrefs.
                os.Add("video_api=", "Preferred Video API", new Action<string>(VideoOptionSet));
                os.Parse(commandLineArguments);
            }
            catch (Exception)
            {

            }
        }

        private string[] PopulateEditorDriverArguments(string[] commandLineArguments)
        {
            return commandLineArguments;
        }

        private string[] PopulateVideoArguments(string[] commandLineArguments)
        {
            return commandLineArguments;
        }

        public void VideoOptionSet(string option)
        {
            PlayerPrefs.SetString("video_api", option);
        }

        public bool TestDriverHooksActive
        {
            get
            {
                return false;
            }
        }

        [ScriptBinding]
        public static void ReportLoadedTextures()
        {
            // Does nothing when no singleton instance exists.
            if (LazySingletonBehavior<UnityGameInstance>.HasInstance)
            {
                LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager.TextureManager.ReportLoadedTextures();
            }
        }

        void OnApplicationFocus(bool hasFocusNow)
        {
            // Only regaining focus reapplies the cursor rule; losing focus leaves the lock state
            // as it was.
            if (hasFocusNow)
            {
                Cursor.lockState = ActiveOrDefaultSettings.CloudSettings.lockCursor ? CursorLockMode.Confined : CursorLockMode.None;
            }
        }
    }
}
