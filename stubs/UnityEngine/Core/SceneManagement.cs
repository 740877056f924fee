// Stand-in for the engine's UnityEngine.SceneManagement: scenes are names only (no scene files); loads finish on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }
        public int handle => m_Handle;
        public string name => SceneManager.Info(this)?.Name;
        /// <summary>
        /// Gives the bare scene name here, unlike Unity, where path is the scene asset's project
        /// path ending in .unity.
        /// </summary>
        public string path => SceneManager.Info(this)?.Name;
        public int buildIndex => SceneManager.Info(this)?.BuildIndex ?? -1;
        public bool isLoaded => SceneManager.Info(this)?.Loaded ?? false;
        public bool IsValid() => SceneManager.Info(this) != null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects()
        {
            int h = m_Handle;
            return GameObject.s_All.Where(g => !g.m_Destroyed && g.transform.parent == null && g.m_Scene.m_Handle == h).ToArray();
        }
        public void GetRootGameObjects(List<GameObject> roots) { roots.Clear(); roots.AddRange(GetRootGameObjects()); }
        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public bool Equals(Scene o) => m_Handle == o.m_Handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        internal sealed class SceneInfo { public string Name; public int BuildIndex = -1; public bool Loaded; }
        static readonly Dictionary<int, SceneInfo> s_Scenes = new Dictionary<int, SceneInfo>();
        static readonly List<int> s_LoadOrder = new List<int>();
        static int s_NextHandle = 1, s_Active;

        /// <summary>Build index of each scene name, for LoadScene(int); the host may fill it.</summary>
        public static readonly List<string> BuildScenes = new List<string>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        static SceneManager() { ResetScenes(); }

        internal static SceneInfo Info(Scene s) => s_Scenes.TryGetValue(s.m_Handle, out var i) ? i : null;
        internal static Scene DontDestroyOnLoadScene { get; private set; }

        internal static void ResetScenes()
        {
            s_Scenes.Clear(); s_LoadOrder.Clear();
            DontDestroyOnLoadScene = Add("DontDestroyOnLoad", false);
            s_Active = Add("Main", true).m_Handle;
        }
        static Scene Add(string name, bool listed)
        {
            int h = s_NextHandle++;
            s_Scenes[h] = new SceneInfo { Name = name, Loaded = true, BuildIndex = BuildScenes.IndexOf(name) };
            if (listed) s_LoadOrder.Add(h);
            return new Scene(h);
        }

        public static int sceneCount => s_LoadOrder.Count;
        public static int sceneCountInBuildSettings => BuildScenes.Count;
        public static Scene GetActiveScene() => new Scene(s_Active);
        public static bool SetActiveScene(Scene s)
        {
            if (!s.isLoaded) return false;
            var old = GetActiveScene();
            s_Active = s.m_Handle;
            activeSceneChanged?.Invoke(old, s);
            return true;
        }
        public static Scene GetSceneAt(int index) => new Scene(s_LoadOrder[index]);
        public static Scene GetSceneByName(string name) =>
            new Scene(s_LoadOrder.FirstOrDefault(h => s_Scenes[h].Name == name || System.IO.Path.GetFileNameWithoutExtension(name) == s_Scenes[h].Name));
        public static Scene GetSceneByBuildIndex(int index) => new Scene(s_LoadOrder.FirstOrDefault(h => s_Scenes[h].BuildIndex == index));
        public static void MoveGameObjectToScene(GameObject go, Scene scene) { if (go != null && scene.IsValid()) go.transform.root.gameObject.MoveToScene(scene); }

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, mode);
        public static void LoadScene(int buildIndex) => LoadSceneAsync(buildIndex, LoadSceneMode.Single);
        public static void LoadScene(int buildIndex, LoadSceneMode mode) => LoadSceneAsync(buildIndex, mode);
        /// <summary>
        /// An index outside BuildScenes still loads here, as a scene named "Scene" plus the index
        /// (index 5 gives Scene5), while Unity logs an error and loads nothing.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int buildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
            LoadSceneAsync(buildIndex >= 0 && buildIndex < BuildScenes.Count ? BuildScenes[buildIndex] : "Scene" + buildIndex, mode);

        /// <summary>Records the scene as loaded on the next frame (a Single load destroys objects of the other scenes
        /// except DontDestroyOnLoad ones), then raises sceneLoaded.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // Any name loads here, as a new scene on every call, while Unity logs an error and
            // refuses a scene that is missing from the build settings.
            var op = new AsyncOperation();
            EngineLoop.s_FrameStartActions.Add(() =>
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var h in s_LoadOrder.ToArray())
                    {
                        var old = new Scene(h);
                        foreach (var g in old.GetRootGameObjects()) Object.DestroyNow(g);
                        s_Scenes[h].Loaded = false;
                        s_LoadOrder.Remove(h);
                        sceneUnloaded?.Invoke(old);
                    }
                }
                var s = Add(System.IO.Path.GetFileNameWithoutExtension(sceneName), true);
                if (mode == LoadSceneMode.Single) { SetActiveScene(s); Time.MarkLevelLoaded(); }
                op.Complete();
                sceneLoaded?.Invoke(s, mode);
            });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(int buildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(buildIndex));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            // Unity refuses to unload the last loaded scene; this stub unloads it, and because
            // s_LoadOrder is then empty, s_Active is left on the unloaded handle.
            if (!scene.IsValid() || !scene.isLoaded) return null;
            var op = new AsyncOperation();
            EngineLoop.s_FrameStartActions.Add(() =>
            {
                foreach (var g in scene.GetRootGameObjects()) Object.DestroyNow(g);
                s_Scenes[scene.m_Handle].Loaded = false;
                s_LoadOrder.Remove(scene.m_Handle);
                if (s_Active == scene.m_Handle && s_LoadOrder.Count > 0) s_Active = s_LoadOrder[0];
                op.Complete();
                sceneUnloaded?.Invoke(scene);
            });
            return op;
        }
    }
}
