// Stand-in for the engine's Shader, Material and MaterialPropertyBlock: properties and keywords set are kept and read back; drawing is a no-op.
using System.Collections.Generic;

namespace UnityEngine
{
    // Named values kept by id, shared by Material, MaterialPropertyBlock and Shader's globals.
    internal sealed class PropertyStore
    {
        internal readonly Dictionary<int, object> values = new Dictionary<int, object>();
        internal readonly HashSet<string> keywords = new HashSet<string>();
        internal void Set(int id, object v) { values[id] = v; }
        internal T Get<T>(int id) => values.TryGetValue(id, out var v) && v is T t ? t : default(T);
        internal bool Has(int id) => values.ContainsKey(id);
        internal void CopyFrom(PropertyStore o)
        {
            foreach (var kv in o.values) values[kv.Key] = kv.Value;
            keywords.UnionWith(o.keywords);
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly PropertyStore globals = new PropertyStore();
        public Shader() { }
        public static int PropertyToID(string name)
        {
            lock (ids) { if (!ids.TryGetValue(name ?? "", out int id)) ids[name ?? ""] = id = ids.Count + 1; return id; }
        }
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // Any non-empty name gets a shader, made on first request and then cached, while Unity
            // returns null for a shader name it cannot find.
            if (!shaders.TryGetValue(name, out var s) || s == null) shaders[name] = s = new Shader { name = name };
            return s;
        }
        public static void EnableKeyword(string keyword) { globals.keywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { globals.keywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) => globals.keywords.Contains(keyword);
        public static void SetGlobalFloat(string name, float v) => globals.Set(PropertyToID(name), v);
        public static void SetGlobalFloat(int id, float v) => globals.Set(id, v);
        public static void SetGlobalInt(string name, int v) => globals.Set(PropertyToID(name), (float)v);
        public static void SetGlobalInt(int id, int v) => globals.Set(id, (float)v);
        public static void SetGlobalVector(string name, Vector4 v) => globals.Set(PropertyToID(name), v);
        public static void SetGlobalVector(int id, Vector4 v) => globals.Set(id, v);
        public static void SetGlobalColor(string name, Color v) => globals.Set(PropertyToID(name), v);
        public static void SetGlobalColor(int id, Color v) => globals.Set(id, v);
        public static void SetGlobalMatrix(string name, Matrix4x4 v) => globals.Set(PropertyToID(name), v);
        public static void SetGlobalMatrix(int id, Matrix4x4 v) => globals.Set(id, v);
        public static void SetGlobalTexture(string name, Texture v) => globals.Set(PropertyToID(name), v);
        public static void SetGlobalTexture(int id, Texture v) => globals.Set(id, v);
        public static void SetGlobalFloatArray(string name, float[] v) => globals.Set(PropertyToID(name), v);
        public static void SetGlobalFloatArray(int id, float[] v) => globals.Set(id, v);
        public static void SetGlobalFloatArray(int id, List<float> v) => globals.Set(id, v.ToArray());
        public static void SetGlobalVectorArray(string name, Vector4[] v) => globals.Set(PropertyToID(name), v);
        public static void SetGlobalVectorArray(int id, Vector4[] v) => globals.Set(id, v);
        public static void SetGlobalVectorArray(int id, List<Vector4> v) => globals.Set(id, v.ToArray());
        public static void SetGlobalBuffer(string name, ComputeBuffer v) => globals.Set(PropertyToID(name), v);
        public static void SetGlobalBuffer(int id, ComputeBuffer v) => globals.Set(id, v);
        public static float GetGlobalFloat(string name) => globals.Get<float>(PropertyToID(name));
        public static float GetGlobalFloat(int id) => globals.Get<float>(id);
        public static int GetGlobalInt(string name) => (int)globals.Get<float>(PropertyToID(name));
        public static int GetGlobalInt(int id) => (int)globals.Get<float>(id);
        public static Vector4 GetGlobalVector(string name) => globals.Get<Vector4>(PropertyToID(name));
        public static Vector4 GetGlobalVector(int id) => globals.Get<Vector4>(id);
        public static Color GetGlobalColor(string name) => globals.Get<Color>(PropertyToID(name));
        public static Color GetGlobalColor(int id) => globals.Get<Color>(id);
        public static Matrix4x4 GetGlobalMatrix(string name) => globals.Get<Matrix4x4>(PropertyToID(name));
        public static Matrix4x4 GetGlobalMatrix(int id) => globals.Get<Matrix4x4>(id);
        public static Texture GetGlobalTexture(string name) => globals.Get<Texture>(PropertyToID(name));
        public static Texture GetGlobalTexture(int id) => globals.Get<Texture>(id);
    }

    public class Material : Object
    {
        internal readonly PropertyStore props = new PropertyStore();
        static readonly int colorId = Shader.PropertyToID("_Color"), mainTexId = Shader.PropertyToID("_MainTex");
        Shader _shader;
        int _renderQueue = -1;
        public Material(Shader shader) { _shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            if (source == null) return;
            _shader = source._shader; name = source.name; _renderQueue = source._renderQueue;
            props.CopyFrom(source.props); enableInstancing = source.enableInstancing;
        }
        public Shader shader { get => _shader; set => _shader = value; }
        /// <summary>
        /// An unset queue (-1) always reads as 2000 in this stub, while Unity reports the render
        /// queue of the material's shader.
        /// </summary>
        public int renderQueue { get => _renderQueue < 0 ? 2000 : _renderQueue; set => _renderQueue = value; }
        public bool enableInstancing { get; set; }
        public Color color { get => GetColor(colorId); set => SetColor(colorId, value); }
        public Texture mainTexture { get => GetTexture(mainTexId); set => SetTexture(mainTexId, value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset(mainTexId); set => SetTextureOffset(mainTexId, value); }
        public Vector2 mainTextureScale { get => GetTextureScale(mainTexId); set => SetTextureScale(mainTexId, value); }
        /// <summary>
        /// True only if a value was set on this material, while Unity asks whether the shader
        /// declares the property, whether or not it was set.
        /// </summary>
        public bool HasProperty(string name) => props.Has(Shader.PropertyToID(name));
        public bool HasProperty(int id) => props.Has(id);
        public void EnableKeyword(string k) { props.keywords.Add(k); }
        public void DisableKeyword(string k) { props.keywords.Remove(k); }
        public bool IsKeywordEnabled(string k) => props.keywords.Contains(k);
        public void CopyPropertiesFromMaterial(Material mat) { if (mat != null) props.CopyFrom(mat.props); }
        /// <summary>
        /// Always true and activates nothing, while Unity sets up the pass for drawing and can
        /// return false when the pass should not render.
        /// </summary>
        public bool SetPass(int pass) => true;
        public void SetFloat(string name, float v) => props.Set(Shader.PropertyToID(name), v);
        public void SetFloat(int id, float v) => props.Set(id, v);
        public float GetFloat(string name) => props.Get<float>(Shader.PropertyToID(name));
        public float GetFloat(int id) => props.Get<float>(id);
        public void SetInt(string name, int v) => props.Set(Shader.PropertyToID(name), (float)v);
        public void SetInt(int id, int v) => props.Set(id, (float)v);
        public int GetInt(string name) => (int)props.Get<float>(Shader.PropertyToID(name));
        public int GetInt(int id) => (int)props.Get<float>(id);
        public void SetColor(string name, Color v) => props.Set(Shader.PropertyToID(name), v);
        public void SetColor(int id, Color v) => props.Set(id, v);
        public Color GetColor(string name) => props.Get<Color>(Shader.PropertyToID(name));
        public Color GetColor(int id) => props.Get<Color>(id);
        public void SetVector(string name, Vector4 v) => props.Set(Shader.PropertyToID(name), v);
        public void SetVector(int id, Vector4 v) => props.Set(id, v);
        public Vector4 GetVector(string name) => props.Get<Vector4>(Shader.PropertyToID(name));
        public Vector4 GetVector(int id) => props.Get<Vector4>(id);
        public void SetMatrix(string name, Matrix4x4 v) => props.Set(Shader.PropertyToID(name), v);
        public void SetMatrix(int id, Matrix4x4 v) => props.Set(id, v);
        public void SetTexture(string name, Texture v) => props.Set(Shader.PropertyToID(name), v);
        public void SetTexture(int id, Texture v) => props.Set(id, v);
        public Texture GetTexture(string name) => props.Get<Texture>(Shader.PropertyToID(name));
        public Texture GetTexture(int id) => props.Get<Texture>(id);
        public void SetFloatArray(string name, float[] v) => props.Set(Shader.PropertyToID(name), v);
        public void SetFloatArray(int id, float[] v) => props.Set(id, v);
        public void SetVectorArray(string name, Vector4[] v) => props.Set(Shader.PropertyToID(name), v);
        public void SetVectorArray(int id, Vector4[] v) => props.Set(id, v);
        public void SetColorArray(string name, Color[] v) => props.Set(Shader.PropertyToID(name), v);
        public void SetColorArray(int id, Color[] v) => props.Set(id, v);
        public void SetBuffer(string name, ComputeBuffer v) => props.Set(Shader.PropertyToID(name), v);
        public void SetBuffer(int id, ComputeBuffer v) => props.Set(id, v);
        public void SetTextureOffset(string name, Vector2 v) => SetTextureOffset(Shader.PropertyToID(name), v);
        public void SetTextureOffset(int id, Vector2 v) => props.Set(-id, new Vector4(GetTextureScale(id).x, GetTextureScale(id).y, v.x, v.y));
        public Vector2 GetTextureOffset(int id) { var st = props.Has(-id) ? props.Get<Vector4>(-id) : new Vector4(1, 1, 0, 0); return new Vector2(st.z, st.w); }
        public void SetTextureScale(string name, Vector2 v) => SetTextureScale(Shader.PropertyToID(name), v);
        public void SetTextureScale(int id, Vector2 v) { var o = GetTextureOffset(id); props.Set(-id, new Vector4(v.x, v.y, o.x, o.y)); }
        public Vector2 GetTextureScale(int id) { var st = props.Has(-id) ? props.Get<Vector4>(-id) : new Vector4(1, 1, 0, 0); return new Vector2(st.x, st.y); }
    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly PropertyStore props = new PropertyStore();
        public bool isEmpty => props.values.Count == 0;
        public void Clear() { props.values.Clear(); }
        internal void CopyFrom(MaterialPropertyBlock o) { props.values.Clear(); if (o != null) props.CopyFrom(o.props); }
        public void SetFloat(string name, float v) => props.Set(Shader.PropertyToID(name), v);
        public void SetFloat(int id, float v) => props.Set(id, v);
        public float GetFloat(string name) => props.Get<float>(Shader.PropertyToID(name));
        public float GetFloat(int id) => props.Get<float>(id);
        public void SetInt(string name, int v) => props.Set(Shader.PropertyToID(name), (float)v);
        public void SetInt(int id, int v) => props.Set(id, (float)v);
        public int GetInt(string name) => (int)props.Get<float>(Shader.PropertyToID(name));
        public int GetInt(int id) => (int)props.Get<float>(id);
        public void SetColor(string name, Color v) => props.Set(Shader.PropertyToID(name), v);
        public void SetColor(int id, Color v) => props.Set(id, v);
        public Color GetColor(string name) => props.Get<Color>(Shader.PropertyToID(name));
        public Color GetColor(int id) => props.Get<Color>(id);
        public void SetVector(string name, Vector4 v) => props.Set(Shader.PropertyToID(name), v);
        public void SetVector(int id, Vector4 v) => props.Set(id, v);
        public Vector4 GetVector(string name) => props.Get<Vector4>(Shader.PropertyToID(name));
        public Vector4 GetVector(int id) => props.Get<Vector4>(id);
        public void SetMatrix(string name, Matrix4x4 v) => props.Set(Shader.PropertyToID(name), v);
        public void SetMatrix(int id, Matrix4x4 v) => props.Set(id, v);
        public void SetTexture(string name, Texture v) => props.Set(Shader.PropertyToID(name), v);
        public void SetTexture(int id, Texture v) => props.Set(id, v);
        public Texture GetTexture(string name) => props.Get<Texture>(Shader.PropertyToID(name));
        public Texture GetTexture(int id) => props.Get<Texture>(id);
        public void SetFloatArray(string name, float[] v) => props.Set(Shader.PropertyToID(name), v);
        public void SetFloatArray(int id, float[] v) => props.Set(id, v);
        public void SetVectorArray(string name, Vector4[] v) => props.Set(Shader.PropertyToID(name), v);
        public void SetVectorArray(int id, Vector4[] v) => props.Set(id, v);
        public void SetBuffer(string name, ComputeBuffer v) => props.Set(Shader.PropertyToID(name), v);
        public void SetBuffer(int id, ComputeBuffer v) => props.Set(id, v);
    }
}
