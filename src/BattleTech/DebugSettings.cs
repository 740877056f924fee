/*
 * Holds debug, logging, network and content options as public fields that JSONSerializationUtility
 * reads from and writes to JSON. Load fills the instance from a file and reports failure through
 * an out string, and Save writes it back and logs any failure. ApplySettingsOnTop layers a second
 * loaded instance over this one, merging collections and overwriting a few scalars. Clear resets
 * the collections, the network strategy flags and a few scalars so the same instance can be loaded
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    public class DebugSettings : IJsonTemplated
    {
        public Dictionary<string, LogLevel> loggerLevels = new Dictionary<string, LogLevel>();
        public List<string> fileLogAppenders = new List<string>();
        public LogLevel debugConsoleFilterLevel;
        public List<string> debugConsoleIncludeFilters = new List<string>();
        public List<string> debugConsoleExcludeFilters = new List<string>();
        public Dictionary<string, string> loggerColors = new Dictionary<string, string>();

        public bool skipSteamSoftDRM;

        public bool playerOneIsAIControlled;
        public bool playerTwoIsAIControlled;
        public bool disableWeaponEffectDrivenAttacks;
        public bool uploadDesyncsToS3;
        public bool pauseOnDesync;

        public bool forceInterleavedInMultiplayer = false;

        public bool profileManagmentDisabled = false;

        public string offlineLANDisplayName = "";

        public bool disablePhysicsOnLoad;
        public bool disableLoggingOnLoad;
        public bool disableAllLogging;
        public bool enableAssetbundleLoadAll;
        /// <summary>
        /// Names further settings files. ApplySettingsOnTop replaces this list wholesale instead of
        /// merging it, so the list from the instance applied last wins.
        /// </summary>
        public List<string> filesToLoadOnTopOfThis = new List<string>();
        public string[] simulatedContentPacks;

        public bool enablePRILALIOGameplayTelemetry;

        /// <summary>
        /// Returns the backing field once it has been set. Otherwise it rebuilds the default from
        /// Application.dataPath plus HotReloadAssetDirectory on each read, and assigning null
        /// brings that default back.
        /// </summary>
        public string hotReloadAssetDirectory
        {
            get
            {
                if (this.hotReloadAssetDirectory_ == null)
                {
                    return Path.Combine(Application.dataPath, "HotReloadAssetDirectory");
                }
                else
                {
                    return this.hotReloadAssetDirectory_;
                }
            }

            set
            {
                this.hotReloadAssetDirectory_ = value;
            }
        }
        public bool disableCinematics;
        public bool disableBuildingFX;

        public string[] ipResolutionUrls = new string[0];

        public string netMode;

        public string comstarOverride;

        public int? pbpTimeout;

        public bool? generateFakeGames;

        public bool aiLogCacheWriteImmediate = false;

        /// <summary>
        /// These four nullable flags start as true, false, false and true. Clear sets all four to
        /// null, so after Clear they hold no value rather than these defaults.
        /// </summary>
        public bool? loopbackStrategy = true;
        public bool? directStrategy = false;
        public bool? onlineDirectStrategy = false;
        public bool? pbbStrategy = true;

        public Dictionary<string, int> minSpec = new Dictionary<string, int>();

        public bool enableNonTrackedTagsVisible;
        public bool testToolsEnabled;

        public bool useExperimentalPinkMechFix = true;

        public bool enforceMinAppearnceDateForUnits;
        public bool enforceRequiredCompanyTagsForUnits = true;
        public bool addDynamicFactionTagForUnits;
        public bool addDynamicNotFactionTagForUnits;
        public bool addDynamicFactionTagForPilots;
        public bool addDynamicNotFactionTagForPilots;

        private string hotReloadAssetDirectory_;

        private static ILog logger = ZENVORIA.Logging.Logger.GetLogger("Debug.DebugSettings");

        /// <summary>
        /// Creates the parent directory if it is missing, then writes the ToJSON output. Any
        /// exception from creating the directory, opening the file or writing is caught and logged,
        /// and false is returned; true means the whole write finished.
        /// </summary>
        public bool Save(string path)
        {
            bool success = false;

            try
            {
                string directory = Path.GetDirectoryName(path);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                using (StreamWriter sw = new StreamWriter(path))
                {
                    string json = this.ToJSON();

                    sw.Write(json);
                    sw.Flush();
                    sw.Close();
                }
                success = true;
            }
            catch (Exception ex)
            {
                logger.LogError(string.Format("Failed to save {0} with exception {1}", path, ex.ToString()));
            }

            return success;
        }

        /// <summary>
        /// Unlike Save, this does not log a failure. The exception text goes back through
        /// errorMessage, which stays null on success, and the method returns false. FromJSON is
        /// given this instance as its target, so the loaded values land on the object the call is
        /// made on.
        /// </summary>
        public bool Load(string path, out string errorMessage)
        {
            bool success = false;
            errorMessage = null;

            try
            {
                using (StreamReader sr = new StreamReader(path))
                {
                    string json = sr.ReadToEnd();

                    this.FromJSON(json);
                    sr.Close();
                }
                success = true;
            }
            catch (Exception ex)
            {
                errorMessage = string.Format("Failed to load {0} with exception {1}", path, ex.ToString());
            }

            return success;
        }

        /// <summary>
        /// Merges newSettings into this instance. Dictionary entries are copied per key with
        /// newSettings winning, and lists gain only the entries they lack. debugConsoleFilterLevel,
        /// aiLogCacheWriteImmediate and useExperimentalPinkMechFix are overwritten outright, and
        /// every other field is left untouched. For example, loggerLevels {A: Debug} merged with
        /// {A: Error, B: Log} becomes {A: Error, B: Log}.
        /// </summary>
        public void ApplySettingsOnTop(DebugSettings newSettings)
        {
            foreach (KeyValuePair<string, LogLevel> loggerLevel in newSettings.loggerLevels)
            {
                this.loggerLevels[loggerLevel.Key] = loggerLevel.Value;
            }

            // The Contains check turns each list into a union that keeps the existing order and
            // appends new entries in newSettings order. If newSettings holds the same entry twice,
            // only the first copy is added.
            for (int i = 0; i < newSettings.fileLogAppenders.Count; i++)
            {
                string fileOuput = newSettings.fileLogAppenders[i];

                if (!this.fileLogAppenders.Contains(fileOuput))
                {
                    this.fileLogAppenders.Add(fileOuput);
                }
            }

            // A single value cannot be merged, so the layer applied last decides the console
            // filter level.
            this.debugConsoleFilterLevel = newSettings.debugConsoleFilterLevel;

            for (int i = 0; i < newSettings.debugConsoleIncludeFilters.Count; i++)
            {
                string filter = newSettings.debugConsoleIncludeFilters[i];

                if (!this.debugConsoleIncludeFilters.Contains(filter))
                {
                    this.debugConsoleIncludeFilters.Add(filter);
                }
            }

            for (int i = 0; i < newSettings.debugConsoleExcludeFilters.Count; i++)
            {
                string filter = newSettings.debugConsoleExcludeFilters[i];

                if (!this.debugConsoleExcludeFilters.Contains(filter))
                {
                    this.debugConsoleExcludeFilters.Add(filter);
                }
            }

            foreach (KeyValuePair<string, string> loggerColor in newSettings.loggerColors)
            {
                this.loggerColors[loggerColor.Key] = loggerColor.Value;
            }

            foreach (KeyValuePair<string, int> minSpecKVP in newSettings.minSpec)
            {
                this.minSpec[minSpecKVP.Key] = minSpecKVP.Value;
            }

            // aiLogCacheWriteImmediate is copied as a value. The files list below is assigned by
            // reference, so afterwards both instances share one List, and a Clear on either one
            // empties it for both.
            this.aiLogCacheWriteImmediate = newSettings.aiLogCacheWriteImmediate;

            // Replace the list of files to load, the last file that has settings works
            this.filesToLoadOnTopOfThis = newSettings.filesToLoadOnTopOfThis;

            this.useExperimentalPinkMechFix = newSettings.useExperimentalPinkMechFix;
        }

        /// <summary>
        /// Resets the collections and a subset of scalars so the instance can be reused. Fields not
        /// named here, such as the boolean switches and hotReloadAssetDirectory, keep their current
        /// values.
        /// </summary>
        public void Clear()
        {
            this.loggerLevels.Clear();

            this.fileLogAppenders.Clear();

            this.debugConsoleFilterLevel = LogLevel.Debug;

            this.debugConsoleIncludeFilters.Clear();

            this.debugConsoleExcludeFilters.Clear();

            this.loggerColors.Clear();

            this.filesToLoadOnTopOfThis.Clear();

            netMode = null;
            // Gets a fresh empty array rather than null, matching the field initializer, so
            // readers can still take Length.
            ipResolutionUrls = new string[0];
            loopbackStrategy = null;
            directStrategy = null;
            onlineDirectStrategy = null;
            pbbStrategy = null;

            this.minSpec.Clear();
            this.aiLogCacheWriteImmediate = false;
            this.useExperimentalPinkMechFix = true;
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        /// <summary>
        /// Serializes a newly constructed instance rather than this one, so the template always
        /// shows the field initializer defaults, whatever has been loaded.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            DebugSettings debugSettings = new DebugSettings();
            return JSONSerializationUtility.ToJSON(debugSettings);
        }
    }
}
