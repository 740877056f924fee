/*
 * Tracks one-time flags in PlayerPrefs, each stored as an integer that reads as a first run while
 * the key is missing or holds 1, and as done once set to 0. Init must be given the message center.
 * It subscribes handlers that clear the application flag on app shutdown and the main-menu flag on
 * entering the main menu. While the VSync flag is still set, it also adds a finite subscriber that
 * clears that flag after the local settings file is saved. The launch-message and GDPR flags are
 * cleared by direct calls instead. Clear resets every flag, and both Clear and Init delete the
 * deprecated keys.
 */
using ZENVORIA.Scripting.Attributes;
using UnityEngine;
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;

namespace BattleTech
{
    [ScriptBinding(Name = "FirstRun")]
    public static class FirstRun
    {
        [ScriptBinding(Name = "Clear")]
        public static void ClearFirstRunVars()
        {
            PlayerPrefs.DeleteKey(kFirstApplicationRun);
            PlayerPrefs.DeleteKey(kFirstMainMenuRun);
            PlayerPrefs.DeleteKey(kFirstGDPRRun);
            PlayerPrefs.DeleteKey(kFirstLaunchMessageRun);
            PlayerPrefs.DeleteKey(kVSyncUpdate);
            foreach(string key in DEPRECATED_KEYS)
            {
                if(PlayerPrefs.HasKey(key))
                {
                    PlayerPrefs.DeleteKey(key);
                }
            }
            UnityEngine.Debug.Log("First Run Clear");
        }        
        
        /// <summary>
        /// These names lack the "-Release1" suffix of the current keys, so deleting them never
        /// touches a live flag.
        /// </summary>
        private static string[] DEPRECATED_KEYS = new string[] { "FirstApplicationRun", "FirstMainMenuRun"};

        #region Application First Run
        /// <summary>
        /// Since a missing key reads as a first run, a key name with a different suffix starts out
        /// as a fresh first run.
        /// </summary>
        private static string kFirstApplicationRun = "FirstApplicationRun-Release1";
        public static bool FirstApplicationRun { get { return GetFirstRunValue(kFirstApplicationRun); } }

        private static void ApplicationFirstRunComplete(MessageCenterMessage message)
        {
            if(message is AppShutdownMessage)
            {
                SetFirstRunComplete(kFirstApplicationRun);
            }
        }
        #endregion
       
        #region Privacy
        
        private static string kFirstLaunchMessageRun = "FirstLaunchMessageRun-Release1";
        public static bool FirstLaunchMessageRun { get { return GetFirstRunValue(kFirstLaunchMessageRun); } }

        /// <summary>
        /// The flag is marked complete whatever runComplete holds.
        /// </summary>
        public static void FirstLaunchMessageRunComplete(bool runComplete)
        {
            SetFirstRunComplete(kFirstLaunchMessageRun);
        }

        private static string kFirstGDPRRun = "FirstGDPRRun-Release1";
        public static bool FirstGDPRRun { get { return GetFirstRunValue(kFirstGDPRRun); } }

        public static void GDPRFirstRunComplete(bool runComplete)
        {
            SetFirstRunComplete(kFirstGDPRRun);
        }
        #endregion
       
        #region MainMenu First Run
        private static string kFirstMainMenuRun = "FirstMainMenuRun-Release1";
        public static bool FirstMainMenuRun { get { return GetFirstRunValue(kFirstMainMenuRun); } }

        private static void MainMenuFirstRunComplete(MessageCenterMessage message)
        {
            if(message is EnterMainMenuMessage)
            {
                SetFirstRunComplete(kFirstMainMenuRun);
            }
        }

        #endregion

        #region VSync Update
        private static string kVSyncUpdate = "VSyncUpdate-Release2";

        public static bool VSyncUpdate { get { return GetFirstRunValue(kVSyncUpdate); } }        

        /// <summary>
        /// Ignores every message except a save of "settings_local.sav". The result is true only
        /// when the flag was cleared.
        /// </summary>
        private static bool VSyncUpdateComplete(MessageCenterMessage message)
        {
            BytesSavedMessage bytesSaved = message as BytesSavedMessage;
            if(bytesSaved == null)
            {
                return false;
            }

            if(bytesSaved.Path != "settings_local.sav")
            {
                return false;
            }
            SetFirstRunComplete(kVSyncUpdate);
            return true;
        }

        #endregion
       
        #region Util
        public static void Init(MessageCenter messageCenter)
        {
            messageCenter.AddSubscriber(MessageCenterMessageType.OnAppShutdown, ApplicationFirstRunComplete);
            messageCenter.AddSubscriber(MessageCenterMessageType.OnEnterMainMenu, MainMenuFirstRunComplete);

            // Subscribed only while the flag still reads 1, so once it has been cleared later
            // starts do not subscribe again.
            if (VSyncUpdate)
            {
                messageCenter.AddFiniteSubscriber(MessageCenterMessageType.SaveManagerBytesSaved, VSyncUpdateComplete);
            }
            foreach (string key in DEPRECATED_KEYS)
            {
                if (PlayerPrefs.HasKey(key))
                {
                    PlayerPrefs.DeleteKey(key);
                }
            }
        }

        private static bool GetFirstRunValue(string key)
        {
            // A default of 1 makes an absent key count as a first run; e.g. after Clear deletes a
            // key, its property reads true again.
            return PlayerPrefs.GetInt(key, 1) == 1;
        }

        private static void SetFirstRunComplete(string key)
        {
            PlayerPrefs.SetInt(key, 0);
        }
        #endregion
    }
}
