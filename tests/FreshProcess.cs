using System.IO;
using System.Linq;
using System.Reflection;
using BattleTech;
using BattleTech.Save;
using BattleTech.UI;
using Steamworks;
using UnityEngine;
using ZENVORIA;
using ZENVORIA.Threading;

namespace Tests
{
    /// <summary>The once-per-process state that the game's start and quit leave, cleared as a new process starts without it.</summary>
    static class FreshProcess
    {
        /// <summary>The store stand-in owns nothing again (it has no reset), and SteamManager may initialize once more.</summary>
        public static void ClearStore()
        {
            SteamAPI.SimulateRunningClient();
            typeof(SteamManager).GetField("s_EverInialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        /// <summary>A launch leaves the level loader loading the map; a new process starts with it idle.</summary>
        public static void ClearLevelLoader()
        {
            foreach (var f in typeof(LevelLoader).GetFields(BindingFlags.NonPublic | BindingFlags.Static).Where(f => !f.IsInitOnly))
                f.SetValue(null, f.FieldType == typeof(string) ? "" : f.FieldType.IsEnum ? System.Enum.Parse(f.FieldType, "Loaded") : null);
        }

        /// <summary>A quit told the thread pool that the application is ending; it drops the tasks queued after that.</summary>
        public static void ClearQuit()
        {
            typeof(LazySingletonBehavior<ThreadPoolManager>).GetField("appShuttingDown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        /// <summary>The first profile manager made stays the single one (ProfileManager.Instance): a new process has none yet.</summary>
        public static void ClearProfileManager()
        {
            typeof(BattleTech.Save.ProfileManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>The metadata database is read from its file once a process, and kept in memory with what was written to it.</summary>
        public static void ClearMetadataDatabase()
        {
            typeof(BattleTech.Data.MetadataDatabase).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>The online services start once a process, and their answers go to the listeners registered in that process.</summary>
        public static void ClearServices()
        {
            typeof(BattleTech.Network.Services.ZENVORIAServiceManager).GetField("s_EverInitalized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            foreach (var registry in typeof(BattleTech.Network.Services.CallbackDispatcher).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                ((System.Collections.IEnumerable)registry.GetValue(null)).GetType().GetMethod("Clear").Invoke(registry.GetValue(null), null);
        }

        /// <summary>A new user's store holds no cloud files nor user stats: those that earlier starts kept on disk are removed.</summary>
        public static void ClearCloud()
        {
            File.Delete(Path.Combine(Application.persistentDataPath, "userstats"));
            var remote = Path.Combine(Application.persistentDataPath, "remote");
            // The last start's settings may still be being written there by its save thread: the delete is tried again.
            for (int attempt = 0; Directory.Exists(remote); attempt++)
            {
                try { Directory.Delete(remote, true); }
                catch (IOException) when (attempt < 20) { System.Threading.Thread.Sleep(50); }
            }
        }

        /// <summary>
        /// A new process holds none of the user's settings: it reads them from disk (the PlayerPrefs cache as the last quit
        /// wrote it, then the settings files, the screen's mode and the quality level among them), with the default key bindings and no strings until
        /// the start loads them.
        /// </summary>
        public static void ClearSettings()
        {
            typeof(ActiveOrDefaultSettings).GetField("userSettings", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            PlayerPrefs.Reload();
            typeof(Screen).GetField("s_FullScreen", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(QualitySettings).GetField("s_Level", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            BTInput.Instance.LoadDefaultBindings();
            Localize.Strings.Initialize(null, null);
        }

        /// <summary>The named object pools of a process (a screen's rows) are gone with the objects that they pooled.</summary>
        public static void ClearPools() => ZENVORIA.Pooling.GlobalGameObjectPoolManager.globalPools.Clear();

        /// <summary>
        /// The portrait list's elements keep the data manager and the portrait manager of the process's game, and portraits
        /// the colour swatches that its start registered.
        /// </summary>
        public static void ClearPortraits()
        {
            foreach (var field in new[] { "_dataManager", "_portraitManager" })
                typeof(PortraitSelectorElement).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            foreach (var field in new[] { "_skinSwatches", "_eyeSwatches", "_hairSwatches", "_tattooSwatches", "_lipSwatches" })
                typeof(BattleTech.Portraits.PortraitSettings).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>The intro plays once a process: a new one starts with it not yet played.</summary>
        public static void ClearIntro()
        {
            var state = typeof(IntroCinematicLauncher).GetField("state", BindingFlags.NonPublic | BindingFlags.Static);
            state.SetValue(null, System.Enum.ToObject(state.FieldType, 0));
        }
    }
}
