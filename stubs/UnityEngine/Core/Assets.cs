// Stand-in for the engine's assets: Resources (files from a folder), TextAsset, LayerMask, AnimationCurve/Keyframe.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text => Encoding.UTF8.GetString(m_Bytes);
        public byte[] bytes => m_Bytes;
        public override string ToString() => text;
    }

    /// <summary>
    /// Assets live as files under the folder named by env UNITY_RESOURCES (default "Resources" beside the program).
    /// A path names a file without its extension; files load as TextAsset. Objects may also be registered by code (Add).
    /// Absent assets give null.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, TextAsset> s_Cache = new Dictionary<string, TextAsset>(StringComparer.OrdinalIgnoreCase);

        public static string Root
        {
            get
            {
                var v = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
                return string.IsNullOrEmpty(v) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources") : v;
            }
        }

        /// <summary>Makes an object loadable under a path (for the host and tests).</summary>
        public static void Add(string path, Object asset) => s_Registered[Norm(path)] = asset;
        static string Norm(string p) => (p ?? "").Replace('\\', '/').Trim('/');

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            path = Norm(path);
            if (s_Registered.TryGetValue(path, out var o) && type.IsInstanceOfType(o) && o) return o;
            // Files always load as TextAsset, so only a type that TextAsset fits gives a file
            // asset; Unity loads textures, prefabs and other asset types from Resources.
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            return LoadFile(path);
        }

        static TextAsset LoadFile(string path)
        {
            if (s_Cache.TryGetValue(path, out var cached)) return cached;
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var name = Path.GetFileName(full);
            var file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta"))
                       ?? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileName(f) == name);
            if (file == null) return null;
            var asset = new TextAsset(File.ReadAllBytes(file)) { name = name };
            return s_Cache[path] = asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type type)
        {
            path = Norm(path);
            var found = s_Registered.Where(kv => (path.Length == 0 || kv.Key.StartsWith(path + "/", StringComparison.OrdinalIgnoreCase) || kv.Key.Equals(path, StringComparison.OrdinalIgnoreCase))
                                              && type.IsInstanceOfType(kv.Value) && kv.Value).Select(kv => kv.Value).ToList();
            var dir = Path.Combine(Root, path);
            if (type.IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal))
                {
                    var rel = f.Substring(Root.Length).Replace('\\', '/').Trim('/');
                    var noExt = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                    var asset = LoadFile(noExt);
                    if (asset != null) found.Add(asset);
                }
            return found.ToArray();
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object => FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfTypeAll(Type type) => Object.AllObjects(type, true).ToArray();
        /// <summary>
        /// The stub clears the text cache and returns an operation that is already complete, where
        /// Unity unloads the assets over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { s_Cache.Clear(); var op = new AsyncOperation(); op.Complete(); return op; }
        /// <summary>
        /// Does nothing in this stub; Unity frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }

    [Serializable]
    public struct LayerMask
    {
        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };

        /// <summary>The layer table: the engine's built-in layers, then the layer names that src asks for (SetLayerName changes it).</summary>
        static readonly string[] s_Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "Terrain", "Obstruction", "Combatant", "VFXPhysics", "VFXPhysicsActive", "NoCollision", "Reflector", "NewTerrain",
            "VFXOnly", "UI_InWorld", "UI_IgnoreMouseEvents", "Space", "Decal", "Starmap", "Road", "Characters",
            null, null, null, null, null, null, null, null
        };
        public static void SetLayerName(int layer, string name) => s_Names[layer] = name;
        public static int NameToLayer(string name) => Array.IndexOf(s_Names, name);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? s_Names[layer] ?? "" : "";
        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>Evaluates cubic Hermite segments between keys with their tangents.</summary>
    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_Keys;
        public AnimationCurve() { m_Keys = new Keyframe[0]; }
        public AnimationCurve(params Keyframe[] keys) { m_Keys = (keys ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
        public Keyframe[] keys { get => (Keyframe[])m_Keys.Clone(); set => m_Keys = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
        public Keyframe this[int index] => m_Keys[index];
        public int length => m_Keys.Length;
        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

        public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
        public int AddKey(Keyframe key)
        {
            if (m_Keys.Any(k => k.time == key.time)) return -1;
            keys = m_Keys.Concat(new[] { key }).ToArray();
            return Array.FindIndex(m_Keys, k => k.time == key.time);
        }
        public void RemoveKey(int index) { var l = m_Keys.ToList(); l.RemoveAt(index); m_Keys = l.ToArray(); }
        public int MoveKey(int index, Keyframe key) { RemoveKey(index); return AddKey(key); }

        public float Evaluate(float t)
        {
            int n = m_Keys.Length;
            if (n == 0) return 0f;
            if (n == 1) return m_Keys[0].value;
            float start = m_Keys[0].time, end = m_Keys[n - 1].time, len = end - start;
            if (len > 0f)
            {
                if (t > end) t = Wrap(t, start, len, postWrapMode);
                else if (t < start) t = Wrap(t, start, len, preWrapMode);
            }
            if (t <= start) return m_Keys[0].value;
            if (t >= end) return m_Keys[n - 1].value;
            int i = 0;
            while (i < n - 2 && t > m_Keys[i + 1].time) i++;
            Keyframe a = m_Keys[i], b = m_Keys[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                 + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
        static float Wrap(float t, float start, float len, WrapMode mode)
        {
            switch (mode)
            {
                case WrapMode.Loop: return start + Mathf.Repeat(t - start, len);
                case WrapMode.PingPong: return start + Mathf.PingPong(t - start, len);
                default: return t;
            }
        }

        public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
        {
            float k = t1 == t0 ? 0 : (v1 - v0) / (t1 - t0);
            return new AnimationCurve(new Keyframe(t0, v0, 0, k), new Keyframe(t1, v1, k, 0));
        }
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) =>
            new AnimationCurve(new Keyframe(t0, v0, 0, 0), new Keyframe(t1, v1, 0, 0));
        public static AnimationCurve Constant(float t0, float t1, float v) =>
            new AnimationCurve(new Keyframe(t0, v, 0, 0), new Keyframe(t1, v, 0, 0));
    }
}
