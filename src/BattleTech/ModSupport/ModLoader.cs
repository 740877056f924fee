using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BattleTech.Data;
using BattleTech.Save;
using BattleTech.UI;
using Newtonsoft.Json;
using UnityEngine;
using ZENVORIA;

namespace BattleTech.ModSupport
{
    /// <summary>
    /// Reads the mods in the Mods folder (one folder each, with a mod.json), activates the enabled
    /// ones in dependency order when mods are enabled (PlayerPrefs "ModsEnabled"), and then calls
    /// back, also when there are no mods.
    /// </summary>
    public static class ModLoader
    {
        public const string MODS_ENABLED_PREF = "ModsEnabled";
        public const string MOD_JSON = "mod.json";
        private const string MOD_ADDENDUM_NAME = "ModLoaderAddendum";

        public static bool AreModsEnabled { get; private set; }

        public static Dictionary<string, ModDef> ModDefs { get; private set; } = new Dictionary<string, ModDef>();

        public static List<ModDef> FailedToLoadModDefs { get; private set; } = new List<ModDef>();

        /// <summary>Names of the activated mods, in the order they were activated.</summary>
        public static List<string> ActiveModDefs { get; private set; } = new List<string>();

        public static List<string> SaveAffectingModDefs { get; private set; } = new List<string>();

        /// <summary>Asset bundle name -> file of a mod that supplies it.</summary>
        public static Dictionary<string, string> ModAssetBundlePaths { get; private set; } = new Dictionary<string, string>();

        /// <summary>The manifest with the mods' entries, which later manifest loads return.</summary>
        public static VersionManifest CachedVersionManifest { get; private set; }

        /// <summary>The metadata database with the mods' defs, when mods add any.</summary>
        public static string ModMDDBPath { get; private set; }

        public static string ModsDirectory
        {
            get { return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Application.dataPath)), "Mods"); }
        }

        /// <summary>The version of the patching library that mods use (loaded, or beside the game), or "none" when there is none.</summary>
        public static string HarmonyVersion
        {
            get
            {
                Assembly harmony = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "0Harmony");
                if (harmony != null)
                {
                    return harmony.GetName().Version.ToString();
                }
                string beside = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "0Harmony.dll");
                return File.Exists(beside) ? AssemblyName.GetAssemblyName(beside).Version.ToString() : "none";
            }
        }

        public static void Init(Action onComplete)
        {
            ModDefs = new Dictionary<string, ModDef>();
            FailedToLoadModDefs = new List<ModDef>();
            ActiveModDefs = new List<string>();
            SaveAffectingModDefs = new List<string>();
            ModAssetBundlePaths = new Dictionary<string, string>();
            CachedVersionManifest = null;
            ModMDDBPath = null;
            AreModsEnabled = PlayerPrefs.GetInt(MODS_ENABLED_PREF, 0) == 1;
            // The mods are read also when mods are off, so that the Mods screen lists them.
            try
            {
                ReadModDefs();
                InitializeModSettings(ActiveOrDefaultSettings.LocalSettings);
                if (AreModsEnabled)
                {
                    ActivateMods();
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("ModLoader: loading mods failed: " + ex);
            }
            if (onComplete != null)
            {
                // The callback sets the game up through the UI manager, which the first scene brings up only once
                // start-up has passed its checks (Main's ActivateAfterInit): it runs on the frame the UI manager is up.
                CoroutineRunner runner = CoroutineRunner.GetNewCoroutineRunner("ModLoader", true);
                runner.StartCoroutine(CompleteOnceUIManagerIsUp(runner, onComplete));
            }
        }

        private static IEnumerator CompleteOnceUIManagerIsUp(CoroutineRunner runner, Action onComplete)
        {
            while (!LazySingletonBehavior<UIManager>.HasInstance)
            {
                yield return null;
            }
            UnityEngine.Object.Destroy(runner.gameObject);
            onComplete();
        }

        private static void ReadModDefs()
        {
            if (!Directory.Exists(ModsDirectory))
            {
                return;
            }
            foreach (string directory in Directory.GetDirectories(ModsDirectory).OrderBy(d => d, StringComparer.Ordinal))
            {
                string path = Path.Combine(directory, MOD_JSON);
                if (!File.Exists(path))
                {
                    continue;
                }
                ModDef modDef = new ModDef();
                try
                {
                    JsonConvert.PopulateObject(File.ReadAllText(path), modDef);
                }
                catch (Exception ex)
                {
                    modDef.FailureReason = ex.Message;
                }
                modDef.Directory = directory;
                if (string.IsNullOrEmpty(modDef.Name))
                {
                    modDef.Name = Path.GetFileName(directory);
                }
                if (modDef.FailureReason != null || ModDefs.ContainsKey(modDef.Name))
                {
                    Fail(modDef, modDef.FailureReason ?? "another mod has the same name");
                    continue;
                }
                ModDefs.Add(modDef.Name, modDef);
            }
        }

        /// <summary>
        /// Takes each mod's enabled state from the player's settings, and adds the mods the
        /// settings don't know yet with their own default.
        /// </summary>
        public static void InitializeModSettings(LocalUserSettings settings)
        {
            if (settings == null)
            {
                return;
            }
            if (settings.loadedMods == null)
            {
                settings.loadedMods = new Dictionary<string, bool>();
            }
            foreach (ModDef modDef in ModDefs.Values)
            {
                bool enabled;
                if (settings.loadedMods.TryGetValue(modDef.Name, out enabled))
                {
                    modDef.Enabled = enabled;
                }
                else
                {
                    settings.loadedMods[modDef.Name] = modDef.Enabled;
                }
            }
        }

        /// <summary>Activates enabled mods once everything they depend on is active.</summary>
        private static void ActivateMods()
        {
            List<ModDef> waiting = ModDefs.Values.Where(m => m.Enabled).ToList();
            bool progress = true;
            while (waiting.Count > 0 && progress)
            {
                progress = false;
                foreach (ModDef modDef in waiting.ToList())
                {
                    if (modDef.DependsOn.All(ActiveModDefs.Contains))
                    {
                        waiting.Remove(modDef);
                        progress = true;
                        Activate(modDef);
                    }
                }
            }
            foreach (ModDef modDef in waiting)
            {
                Fail(modDef, "missing or disabled dependency: " + string.Join(", ", modDef.DependsOn.Where(d => !ActiveModDefs.Contains(d)).ToArray()));
            }
            AddManifestEntries();
        }

        private static void Activate(ModDef modDef)
        {
            try
            {
                foreach (KeyValuePair<string, string> bundle in modDef.AssetBundles)
                {
                    ModAssetBundlePaths[bundle.Key] = Path.Combine(modDef.Directory, bundle.Value);
                }
                if (!string.IsNullOrEmpty(modDef.DLL))
                {
                    Assembly assembly = Assembly.LoadFrom(Path.Combine(modDef.Directory, modDef.DLL));
                    if (!string.IsNullOrEmpty(modDef.DLLEntryPoint))
                    {
                        int dot = modDef.DLLEntryPoint.LastIndexOf('.');
                        Type type = assembly.GetType(modDef.DLLEntryPoint.Substring(0, dot), true);
                        MethodInfo method = type.GetMethod(modDef.DLLEntryPoint.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                        method.Invoke(null, method.GetParameters().Length == 1 ? new object[] { modDef.Directory } : null);
                    }
                }
            }
            catch (Exception ex)
            {
                Fail(modDef, ex.Message);
                return;
            }
            ActiveModDefs.Add(modDef.Name);
            if (modDef.IsSaveAffecting)
            {
                SaveAffectingModDefs.Add(modDef.Name);
            }
        }

        private static void Fail(ModDef modDef, string reason)
        {
            modDef.FailedToLoad = true;
            modDef.FailureReason = reason;
            FailedToLoadModDefs.Add(modDef);
            ModDefs.Remove(modDef.Name);
            Debug.LogError(string.Format("ModLoader: mod {0} failed to load: {1}", modDef.Name, reason));
        }

        /// <summary>
        /// Puts the active mods' resources into the manifest (later mods win), in the loaded
        /// game's locator too, and writes their defs into a copy of the metadata database.
        /// </summary>
        private static void AddManifestEntries()
        {
            VersionManifestAddendum addendum = new VersionManifestAddendum(MOD_ADDENDUM_NAME);
            foreach (string name in ActiveModDefs)
            {
                ModDef modDef = ModDefs[name];
                foreach (ModDef.ManifestEntry entry in modDef.Manifest)
                {
                    string path = Path.Combine(modDef.Directory, entry.Path);
                    string id = string.IsNullOrEmpty(entry.Id) ? Path.GetFileNameWithoutExtension(path) : entry.Id;
                    addendum.AddOrUpdate(id, path, entry.Type, DateTime.Now);
                }
            }
            if (addendum.Count == 0)
            {
                return;
            }
            VersionManifest manifest = VersionManifestUtilities.LoadDefaultManifest();
            manifest.ApplyAddendum(addendum);
            CachedVersionManifest = manifest;
            BattleTechResourceLoader.Refresh();
            GameInstance game = UnityGameInstance.BattleTechGame;
            if (game != null && game.DataManager != null)
            {
                game.DataManager.ResourceLocator.ApplyAddendum(addendum);
            }
            string basePath = Path.Combine(Path.Combine(Application.streamingAssetsPath, "MDD"), "MetadataDatabase.db");
            string modPath = Path.Combine(ModsDirectory, "MetadataDatabase.db");
            if (File.Exists(basePath))
            {
                File.Copy(basePath, modPath, true);
                ModMDDBPath = modPath;
            }
            // Each entry is written by itself, so that one that fails drops no other.
            foreach (VersionManifestEntry entry in addendum)
            {
                try
                {
                    VersionManifestHotReload.InstantiateResourceAndUpdateMDDB(entry.Type.FromString(), entry.FilePath, MetadataDatabase.Instance);
                }
                catch (Exception ex)
                {
                    Debug.LogError("ModLoader: could not write " + entry.Id + " to the metadata database: " + ex.Message);
                }
            }
        }
    }
}
