// Stand-in for the engine's Application, PlayerPrefs and platform enums: paths come from environment variables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16
    }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
    }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        internal static void RaiseLog(string msg, string stack, LogType t)
        {
            logMessageReceived?.Invoke(msg, stack, t);
            logMessageReceivedThreaded?.Invoke(msg, stack, t);
        }

        static string Dir(string envName, string fallback)
        {
            var v = Environment.GetEnvironmentVariable(envName);
            return (string.IsNullOrEmpty(v) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fallback) : Path.GetFullPath(v)).TrimEnd('/', '\\');
        }
        /// <summary>UNITY_DATA_PATH, else "Data" beside the program.</summary>
        public static string dataPath => Dir("UNITY_DATA_PATH", "Data");
        /// <summary>UNITY_STREAMING_ASSETS, else "StreamingAssets" beside the program.</summary>
        public static string streamingAssetsPath => Dir("UNITY_STREAMING_ASSETS", "StreamingAssets");
        /// <summary>UNITY_PERSISTENT_DATA, else "PersistentData" beside the program.</summary>
        public static string persistentDataPath => Dir("UNITY_PERSISTENT_DATA", "PersistentData");
        /// <summary>UNITY_TEMP_CACHE, else a folder under the system's temp folder.</summary>
        public static string temporaryCachePath
        {
            get { var v = Environment.GetEnvironmentVariable("UNITY_TEMP_CACHE"); return string.IsNullOrEmpty(v) ? Path.Combine(Path.GetTempPath(), "unity-cache") : v; }
        }
        public static string consoleLogPath => "";

        /// <summary>
        /// The platform is fixed here, whatever machine the program runs on; Unity reports the
        /// platform the player is actually running on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isPlaying => true;
        /// <summary>
        /// isEditor is always false and isBatchMode always true in this stub, while Unity reports
        /// how the player was really started.
        /// </summary>
        public static bool isEditor => false;
        public static bool isMobilePlatform => false;
        public static bool isConsolePlatform => false;
        public static bool isFocused => true;
        public static bool isBatchMode => true;
        public static string version { get; set; } = "1.0";
        /// <summary>
        /// A fixed string, where Unity gives the version of the engine that is running.
        /// </summary>
        public static string unityVersion => "2018.4.0f1";
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "Company";
        public static string identifier => "com.company.game";
        public static string buildGUID => "";
        public static string absoluteURL => "";
        public static bool genuine => true;
        public static bool genuineCheckAvailable => false;
        public static bool runInBackground { get; set; } = true;
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        /// <summary>
        /// Always reports a local network connection, even with no network; Unity checks the
        /// device's real connection state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage
        {
            get
            {
                // The language comes from the first word of the current .NET culture's English
                // name, not from the operating system setting that Unity reads.
                var languageName = CultureInfo.CurrentCulture.EnglishName.Split(' ')[0];
                return Enum.TryParse(languageName, out SystemLanguage language) ? language : SystemLanguage.English;
            }
        }

        /// <summary>Calls OnApplicationQuit on every live script, saves PlayerPrefs and sets EngineLoop.QuitRequested; the host ends the loop.</summary>
        public static void Quit() { quitting?.Invoke(); EngineLoop.Quit(); PlayerPrefs.Save(); }
        /// <summary>
        /// The exit code is ignored here; Unity uses it as the process exit code.
        /// </summary>
        public static void Quit(int exitCode) => Quit();
        /// <summary>
        /// Only logs the URL; Unity opens it in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
        /// <summary>
        /// Always true here, while Unity checks whether the level can be loaded.
        /// </summary>
        public static bool CanStreamedLevelBeLoaded(string levelName) => true;
    }

    /// <summary>Kept in memory and in the file PlayerPrefs.txt under Application.persistentDataPath (a line a key: its type, key and value,
    /// tab-separated, with %, tabs and line ends escaped), which Save replaces whole.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                try
                {
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            var fields = line.Split(new[] { '\t' }, 3);
                            if (fields.Length < 3) continue;
                            var key = Uri.UnescapeDataString(fields[1]); var value = Uri.UnescapeDataString(fields[2]);
                            if (fields[0] == "i") s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                            else if (fields[0] == "f") s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                            else s_Values[key] = value;
                        }
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: can't read " + FilePath + ": " + e.Message); }
                return s_Values;
            }
        }

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static void Save()
        {
            if (s_Values == null) return;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                // Written beside the file and moved over it, so that a failed write leaves the old file whole.
                File.WriteAllLines(FilePath + ".tmp", Values.Select(kv =>
                    (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t" +
                    Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
                if (File.Exists(FilePath)) File.Replace(FilePath + ".tmp", FilePath, null);
                else File.Move(FilePath + ".tmp", FilePath);
            }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs: can't write " + FilePath + ": " + e.Message); }
        }
        /// <summary>Escapes what would break a line's fields (%, tab, line ends) as Uri.UnescapeDataString reads it back, at any length.</summary>
        static string Escape(string s) => s.Replace("%", "%25").Replace("\t", "%09").Replace("\r", "%0D").Replace("\n", "%0A");
        /// <summary>Forgets the values in memory so that the next call reads the file again (for tests).</summary>
        public static void Reload() { s_Values = null; }
    }
}
