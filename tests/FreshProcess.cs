using System.Linq;
using System.Reflection;
using BattleTech;
using BattleTech.UI;
using Steamworks;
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

        /// <summary>The online services start once a process.</summary>
        public static void ClearServices()
        {
            typeof(BattleTech.Network.Services.ZENVORIAServiceManager).GetField("s_EverInitalized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        /// <summary>The intro plays once a process: a new one starts with it not yet played.</summary>
        public static void ClearIntro()
        {
            var state = typeof(IntroCinematicLauncher).GetField("state", BindingFlags.NonPublic | BindingFlags.Static);
            state.SetValue(null, System.Enum.ToObject(state.FieldType, 0));
        }
    }
}
