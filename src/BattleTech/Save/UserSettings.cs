/*
 * Holds the user's local and cloud settings objects and moves them to and from two save files
 * through a SaveManager that must be set first. Load starts an asynchronous read for each file
 * that exists and counts outstanding reads; each finished read calls TryCompleteLoad, and the one
 * that brings the count to zero runs the stored callback. A read that cannot be deserialized
 * leaves the current settings in place, while a reported load error falls back to CachedSettings.
 * Save serializes both objects and writes them, and TryDelete removes both files.
 */
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Logging;
using System;

namespace BattleTech.Save
{
    public class UserSettings
    {
        [JsonIgnore]
        private static ILog logger = Logger.GetLogger("UserSettings");

        [JsonIgnore]
        public const string LocalSettingsFileName = "settings_local.sav";
        [JsonIgnore]
        private const string CloudSettingsFileName = "settings_cloud.sav";

        [JsonIgnore]
        public const SerializationTarget UserSettingsSerializationTarget = SerializationTarget.Persistence;

        /// <summary>
        /// Set through SetSaveManager; Load, Save and TryDelete log an error and do nothing while
        /// it is null.
        /// </summary>
        [JsonIgnore]
        internal SaveManager saveManager;

        /// <summary>
        /// Callback held while reads are outstanding; cleared at the start of each Load and after
        /// it runs.
        /// </summary>
        [JsonIgnore]
        private Action loadComplete;

        public LocalUserSettings LocalSettings { get; internal set; }
        public CloudUserSettings CloudSettings { get; internal set; }

        [JsonIgnore]
        public bool HasSaveManager => this.saveManager != null;

        /// <summary>
        /// Outstanding read count; TryCompleteLoad runs the callback when it reaches zero.
        /// </summary>
        int activeLoadRequests = 0;

        /// <summary>
        /// Both settings start as defaults with PostDeserialize run on them, so they are usable
        /// when no file is ever loaded.
        /// </summary>
        public UserSettings()
        {
            this.LocalSettings = new LocalUserSettings();
            this.LocalSettings.PostDeserialize();
            this.CloudSettings = new CloudUserSettings();
            this.CloudSettings.PostDeserialize();
        }

        public void SetSaveManager(SaveManager saveManager)
        {
            this.saveManager = saveManager;
        }

        public void Load(Action loadComplete = null)
        {
            if (this.saveManager == null)
            {
                logger.LogError("Load canceled. User Settings is missing a SaveManager");
                return;
            }
            // Resets state from any earlier Load so an old callback or count does not carry over.
            this.loadComplete = null;
            activeLoadRequests = 0;
            bool localFound = this.saveManager.ExistsLocally(LocalSettingsFileName);
            bool cloudFound = this.saveManager.ExistsInCloud(CloudSettingsFileName);

            // Both files are counted before either read starts, so a read that completes at once
            // cannot bring the count to zero while the other is still to start. Example: both
            // found gives 2; the first completion leaves 1, the second leaves 0 and fires the
            // callback.
            if (localFound)
            {
                activeLoadRequests++;
            }

            if (cloudFound)
            {
                activeLoadRequests++;
            }

            if (localFound)
            {
                // The callback is stored only when a load is started, and the last load to finish
                // runs it; the end of Load runs it directly only when no file was found.
                this.loadComplete = loadComplete;
                this.saveManager.LoadBytes(LocalSettingsFileName, delegate (byte[] bytes)
                {
                    LocalUserSettings loadedSettings = null;
                    try
                    {
                        loadedSettings = Serializer.Deserialize<LocalUserSettings>(bytes, SerializationTarget.Persistence);
                    }
                    catch (Exception e)
                    {
                        logger.LogError(e);
                    }

                    // A failed or null deserialization keeps the current LocalSettings.
                    if (loadedSettings == null)
                    {
                        logger.LogError("Unable to use existing local settings from save managers");
                    }
                    else
                    {
                        logger.LogDebug("Using existing local settings from save manager");
                        this.LocalSettings = loadedSettings;
                    }
                    TryCompleteLoad();
                }, delegate (string error)
                {
                    // On a reported load error the cached copy's local settings are used instead.
                    logger.LogError($"Error loading local user settings, setting to CachedSettings {error}");
                    this.LocalSettings = CachedSettings.Settings.LocalSettings;
                    TryCompleteLoad();
                });
            }
            if (cloudFound)
            {
                this.loadComplete = loadComplete;
                this.saveManager.CloudLoadBytes(CloudSettingsFileName, delegate (byte[] bytes)
                {
                    CloudUserSettings loadedSettings = null;
                    try
                    {
                        loadedSettings = Serializer.Deserialize<CloudUserSettings>(bytes, SerializationTarget.Persistence);
                    }
                    catch (Exception e)
                    {
                        logger.LogError(e);
                    }
                    if (loadedSettings == null)
                    {
                        logger.LogError("Unable to use existing cloud settings from save managers");
                    }
                    else
                    {
                        logger.LogDebug("Using existing cloud settings from save manager");
                        this.CloudSettings = loadedSettings;
                    }
                    TryCompleteLoad();
                }, delegate (string error)
                {
                    logger.LogError($"Error loading cloud user settings, setting to CachedSettings {error}");
                    this.CloudSettings = CachedSettings.Settings.CloudSettings;
                    TryCompleteLoad();
                });
            }
            // With no files the callback runs at once, since no read will call TryCompleteLoad.
            if (!localFound && !cloudFound && loadComplete != null)
            {
                loadComplete();
            }
        }

        /// <summary>
        /// Called once per finished read, success or error.
        /// </summary>
        private void TryCompleteLoad()
        {
            activeLoadRequests--;
            if (activeLoadRequests <= 0)
            {
                // The callback fires only if both settings objects are non-null; afterwards it is
                // cleared so it runs once.
                if (this.loadComplete != null && this.LocalSettings != null && this.CloudSettings != null)
                {
                    this.loadComplete.Invoke();
                    this.loadComplete = null;
                }
            }
        }

        /// <summary>
        /// Writes each non-null settings object to its own file; a null one is skipped with a
        /// warning, and results are only logged.
        /// </summary>
        public void Save()
        {
            if (this.saveManager == null)
            {
                logger.LogError("Save canceled. User Settings is missing a SaveManager");
                return;
            }
            if (this.LocalSettings != null)
            {
                // Serialized for the Persistence target with the HAS_ANY mask.
                byte[] bytes = Serializer.Serialize(this.LocalSettings, UserSettingsSerializationTarget, TargetMaskOperation.HAS_ANY);
                this.saveManager.SaveBytes(bytes, LocalSettingsFileName, delegate
                {
                    logger.Log("User settings saved");
                }, delegate (string error)
                {
                    logger.LogError($"User settings save failed: {error}");
                });
            }
            else
            {
                logger.LogWarning("User Settings had NULL LocalSettings field during save.");
            }

            if (this.CloudSettings != null)
            {
                byte[] bytes = Serializer.Serialize(this.CloudSettings, UserSettingsSerializationTarget, TargetMaskOperation.HAS_ANY);
                this.saveManager.CloudSaveBytes(bytes, CloudSettingsFileName, delegate
                {
                    logger.Log("User settings saved");
                }, delegate (string error)
                {
                    logger.LogError($"User settings save failed: {error}");
                });
            }
            else
            {
                logger.LogWarning("User Settings had NULL CloudSettings field during save.");
            }
        }

        /// <summary>
        /// Both deletes go through saveManager.Delete, and each is attempted regardless of the
        /// other's result.
        /// </summary>
        public bool TryDelete()
        {
            if (this.saveManager == null)
            {
                logger.LogError("Save canceled. User Settings is missing a SaveManager");
                return false;
            }
            bool localres = this.saveManager.Delete(LocalSettingsFileName);
            bool cloudres = this.saveManager.Delete(CloudSettingsFileName);
            logger.Log($"User Settings {(localres ? "deleted" : "could not delete")} local settings {(cloudres ? "deleted" : "could not delete")} cloud settings");
            // True only when both files were deleted.
            return localres & cloudres;
        }
    }
}
