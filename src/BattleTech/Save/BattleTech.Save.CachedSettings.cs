using System;
using System.Linq;
using System.Text;

using BattleTech;
using BattleTech.Serialization;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using UnityEngine;

namespace BattleTech.Save
{
    /// <summary>
    /// A helper to do the get/set in PlayerPrefs for caching settings.
    /// </summary>
    [ScriptBinding("usersettings")]
    public static class CachedSettings
    {
        private static ILog logger = ZENVORIA.Logging.Logger.GetLogger("UserSettings.CachedSettings");
        /// <summary>
        /// PlayerPrefs key that holds both settings parts in one string.
        /// </summary>
        const string kLocalSettings = "CachedSettings";

        /// <summary>
        /// Loads the cached settings from the local PlayerPrefs file and returns them.  Handles making sure the data can be loaded before trying.
        /// </summary>
        public static UserSettings Settings
        {
            get
            {
                // Any failure below deletes the key and drops through to defaults. This getter
                // never returns null and always gives a new instance.
                if (PlayerPrefs.HasKey(kLocalSettings) == true)
                {
                    string settingsString = PlayerPrefs.GetString(kLocalSettings, string.Empty);

                    if (string.IsNullOrEmpty(settingsString) == false)
                    {
                        try
                        {
                            // Expected layout is "cloud<LOCAL>local", with each part in Base64.
                            // Base64 never contains '<', so the separator cannot appear inside a
                            // part. If a part is missing, split[1] throws and control reaches the
                            // catch.
                            string[] split = settingsString.Split(new string[] { "<LOCAL>" }, StringSplitOptions.RemoveEmptyEntries);

                            return new UserSettings()
                            {
                                CloudSettings = Serializer.Deserialize<CloudUserSettings>(Convert.FromBase64String(split[0]), SerializationTarget.Persistence),
                                LocalSettings = Serializer.Deserialize<LocalUserSettings>(Convert.FromBase64String(split[1]), SerializationTarget.Persistence)
                            };
                        }
                        catch
                        {
                            //something is wrong so we need to remove the setting so we don't die later
                            PlayerPrefs.DeleteKey(kLocalSettings);
                        }
                    }
                }

                // Defaults are written back at once, so the next read finds a valid entry.
                UserSettings settings = new UserSettings();

                SaveSettingsToPlayerPrefs(settings);
                
                return settings;
            }
            set
            {
                SaveSettingsToPlayerPrefs(value);
            }
        }

        /// <summary>
        /// Packs the UserSettings class into a format that can be serialized and saves the settings to PlayerPrefs.
        /// </summary>
        /// <param name="settings"></param>
        private static void SaveSettingsToPlayerPrefs(UserSettings settings)
        {
            try
            {
                //Serialize each save type separately so both can be stored in the same string and split apart when read back
                string localSettings = Convert.ToBase64String(Serializer.Serialize(settings.LocalSettings, SerializationTarget.Persistence));
                // Cloud goes first and local second. The getter reads split[0] as cloud and
                // split[1] as local, so the two orders must match.
                string cloudSettings = Convert.ToBase64String(Serializer.Serialize(settings.CloudSettings, SerializationTarget.Persistence));

                string settingsString = string.Format("{0}<LOCAL>{1}", cloudSettings, localSettings);

                PlayerPrefs.SetString(kLocalSettings, settingsString);
            }
            catch (Exception e)
            {
                // Errors are only logged; the caller is not told the write failed.
                logger.LogError("Could not set LocalSettings to PlayerPrefs " + e.Message);
            }
        }

        [ScriptBinding]
        public static void ClearCachedSettings()
        {
            PlayerPrefs.DeleteKey(kLocalSettings);
        }
    }
}
