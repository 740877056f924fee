/*
 * Keeps one shared UserSettings instance for game code and script bindings, created lazily from
 * the PlayerPrefs-backed CachedSettings the first time it is read. Save and reset write that
 * instance back to CachedSettings after their work, and a reload does so once Load completes.
 * Writing through the save manager happens only after one has been attached with SetSaveManager.
 */
using System;
using System.IO;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using BattleTech;
using ZENVORIA.Scripting.Attributes;

namespace BattleTech.Save
{
    [ScriptBinding("usersettings")]
    public static class ActiveOrDefaultSettings 
    {
        private static ILog logger = Logger.GetLogger("UserSettings.ActiveOrDefaultSettings");

        [JsonIgnore] 
        private static UserSettings userSettings = null;

        public static UserSettings Settings
        {
            get 
            {
                // CachedSettings.Settings returns either the decoded cached value or a new default
                // that it also caches, so this property never returns null.
                if (userSettings == null)
                {
                    userSettings = CachedSettings.Settings;
                }

                return userSettings; 
            }
        }

        public static LocalUserSettings LocalSettings
        {
            get
            {
                return Settings.LocalSettings ;
            }
        }

        public static CloudUserSettings CloudSettings
        {
            get
            {
                return Settings.CloudSettings;
            }
        }

        public static void SetSaveManager(SaveManager saveManager)
        {
            Settings.SetSaveManager(saveManager);
        }

        [ScriptBinding("loadusersettings")]
        public static void LoadUserSettings(Action loadComplete = null)
        {
            // On first use the cached copy is taken as is and the callback runs at once. Only an
            // instance that is already loaded goes through Load, whose completion refreshes the
            // cache before the caller is told.
            if (userSettings == null)
            {
                userSettings = CachedSettings.Settings;
                if (loadComplete != null)
                {
                    loadComplete();
                }
            }
            else
            {
                userSettings.Load(() =>
                {
                    CachedSettings.Settings = userSettings;

                    if (loadComplete != null)
                    {
                        loadComplete();
                    }
                });
            }
        }

        [ScriptBinding]
        public static void SaveUserSettings()
        {
            if (userSettings != null)
            {
                // Without a save manager, only the PlayerPrefs cache is updated.
                if (userSettings.HasSaveManager)
                {
                    userSettings.Save();
                }

                CachedSettings.Settings = userSettings;
            }
        }

        [ScriptBinding]
        public static void ResetSavedSettings()
        {
            if (userSettings != null)
            {
                userSettings.TryDelete();
                // The save manager is carried over to the new default instance so that the save
                // below can still write through it.
                SaveManager saveManager = userSettings.saveManager;
                userSettings =  new UserSettings();
                userSettings.SetSaveManager(saveManager);

                SaveUserSettings();
                logger.Log("Saved Settings returned to default");
            }
        }

        [ScriptBinding]
        public static void DumpCurrentSettings()
        {
            // Reads the field directly, so it dumps whatever is loaded now without starting the
            // lazy load. The file path is relative to the process working directory.
            string settingsJSON = JSONSerializationUtility.ToJSON<UserSettings>(userSettings);
            logger.Log(settingsJSON);
            File.WriteAllText("CurrentSettings.json", settingsJSON);

        }

        [ScriptBinding]
        public static void ClearCustomUnits()
        {
            // Does nothing when the settings, their cloud part or the custom collection is absent.
            if (userSettings != null && userSettings.CloudSettings != null)
            {
                if (userSettings.CloudSettings.customUnitsAndLances != null)
                {
                    userSettings.CloudSettings.customUnitsAndLances.ClearMechDefs();
                }
            }
        }

        [ScriptBinding]
        public static void ClearCustomLances()
        {
            if (userSettings != null && userSettings.CloudSettings != null)
            {
                if (userSettings.CloudSettings.customUnitsAndLances != null)
                {
                    userSettings.CloudSettings.customUnitsAndLances.ClearLanceDefs();
                }
            }
        }
    }
}
