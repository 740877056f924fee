using System.Text;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Logging;
using Steamworks;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech {
    [DisallowMultipleComponent]
    public class SteamManager : MonoBehaviour {
        [JsonIgnore]
        [System.NonSerialized]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("Steam");

        /// <summary>
        /// Resolved through UnityGameInstance, not s_instance. It returns null before that game
        /// instance exists.
        /// </summary>
        private static SteamManager Instance {
            get {
                if (UnityGameInstance.Instance == null) {
                    return null;
                }
                return UnityGameInstance.Instance.steamManager;
            }
        }

        public static bool Initialized {
            get { return Instance != null && Instance.m_bInitialized; }
        }

        private static SteamManager s_instance;
        private static bool s_EverInialized = false;

        private bool m_bInitialized = false;

        private SteamAPIWarningMessageHook_t m_SteamAPIWarningMessageHook;

        private static void SteamAPIDebugTextHook(int nSeverity, StringBuilder pchDebugText) {
            logger.LogWarning(pchDebugText);
        }

        public static ulong GetSteamId() {
            // Before a successful init, steamId holds the default-constructed id.
            if (Instance == null) return 0;
            return Instance.steamId.m_SteamID;
        }

        public CSteamID steamId { get { return _steamId; } set { _steamId = value; } }

        CSteamID _steamId = new CSteamID();

        void Awake() {
            // Only one instance of SteamManager at a time!
            if (s_EverInialized) {
                // This is almost always an error.
                // The most common case of this happening is when Steamworks is initialized during Awake, usually of some manager, and other code is expected to use this before Awake gets called on that object.
                // This is a common source of bugs and frustration, so we throw an exception here to make it clear that the programmer made a mistake.
                throw new System.Exception("Tried to Initialize the SteamAPI twice in one session!");
            }

            // Both version checks only log; startup continues either way.
            if (!Packsize.Test()) {
                logger.LogError("[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.", this);
            }

            if (!DllCheck.Test()) {
                logger.LogError("[Steamworks.NET] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.", this);
            }

            try {
                // If Steam is not running or the game wasn't started through Steam, SteamAPI_RestartAppIfNecessary starts the
                // Steam client and also launches this game again if the User owns it. This can act as a rudimentary form of DRM.
                if (SteamAPI.RestartAppIfNecessary((AppId_t)637090)) {
                    // Returns before Init, so m_bInitialized stays false and Update and OnDestroy
                    // make no API calls.
                    Main.ShuttingDown = true;
                    return;
                }
            } catch (System.DllNotFoundException e) { // We catch this exception here, as it will be the first occurrence of it.
                logger.LogError("[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" + e, this);

                Application.Quit();
                return;
            }

            // We want our SteamManager Instance to persist across scenes.
            DontDestroyOnLoad(gameObject);

            // Initializes the Steamworks API.
            // If this returns false then this indicates one of the following conditions:
            // [*] The Steam client isn't running. A running Steam client is required to provide implementations of the various Steamworks interfaces.
            // [*] The Steam client couldn't determine the App ID of game. If you're running your application from the executable or debugger directly then you must have a [code-inline]steam_appid.txt[/code-inline] in your game directory next to the executable, with your app ID in it and nothing else. Steam will look for this file in the current working directory. If you are running your executable from a different directory you may need to relocate the [code-inline]steam_appid.txt[/code-inline] file.
            // [*] Your application is not running under the same OS user context as the Steam client, such as a different user or administration access level.
            // [*] Ensure that you own a license for the App ID on the currently active Steam account. Your game must show up in your Steam library.
            // [*] Your App ID is not completely set up, i.e. in Release State: Unavailable, or it's missing default packages.
            // Valve's documentation for this is located here:
            // https://partner.steamgames.com/doc/sdk/api#initialization_and_shutdown
            m_bInitialized = SteamAPI.Init();
            // On failure s_instance is not set here. OnEnable may still set it, but Shutdown is
            // skipped because m_bInitialized is false.
            if (!m_bInitialized) {
                logger.LogError("[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.", this);

                return;
            }

            s_instance = this;
            s_EverInialized = true;

            // Only queried after Init succeeds.
            steamId = Steamworks.SteamUser.GetSteamID();

            logger.Log("Steam Overlay Initialized for Steam User ID: " + steamId);
        }

        void QuitOnPopupClosed() {
            Main.ShuttingDown = true;
        }

        // This should only ever get called on first load and after an Assembly reload, You should never Disable the Steamworks Manager yourself.
        void OnEnable() {
            // OnEnable runs after Awake on this object, so s_instance is assigned even when Init
            // failed.
            if (s_instance == null) {
                s_instance = this;
            }

            if (!m_bInitialized)
                return;

            // SteamAPI_Init just attempts to connect to the Steam client and doesn't actually
            // check to see if Steam is running. In the Editor this means it may "succeed" even
            // though the Steam client is not running!

            if (m_SteamAPIWarningMessageHook == null) {
                // Set up our callback to recieve warning messages from Steam.
                // You must launch with "-debug_steamapi" in the launch args to recieve warnings.
                m_SteamAPIWarningMessageHook = new SteamAPIWarningMessageHook_t(SteamAPIDebugTextHook);
                // The delegate is kept in a field so it stays reachable while the native side
                // holds the hook.
                SteamClient.SetWarningMessageHook(m_SteamAPIWarningMessageHook);
            }
        }

        // OnApplicationQuit gets called too early to shutdown the SteamAPI.
        // Because the SteamManager should be persistent and never disabled or destroyed we can shutdown the SteamAPI here.
        // Thus it is not recommended to perform any Steamworks work in other OnDestroy functions as the order of execution can not be garenteed upon Shutdown. Prefer OnDisable().
        void OnDestroy() {
            // Only the registered instance shuts the API down. Any other copy's destruction leaves
            // it running.
            if (s_instance != this) {
                return;
            }

            s_instance = null;

            if (!m_bInitialized) {
                return;
            }

            SteamAPI.Shutdown();
        }

        void Update() {
            // Steam callbacks are dispatched only from here, once per frame while initialized.
            if (!m_bInitialized) {
                return;
            }

            // Run Steam client callbacks
            SteamAPI.RunCallbacks();
        }
    }
}
