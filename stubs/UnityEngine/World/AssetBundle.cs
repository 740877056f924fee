// Stand-in for the engine's AssetBundle and its requests: a bundle opens when its file exists (null when absent); no engine asset can be read from it, so it holds no assets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        string key;

        static AssetBundle Open(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            string full = Path.GetFullPath(path);
            if (loaded.TryGetValue(full, out var b) && b != null) return null; // the engine refuses to load one bundle twice
            b = new AssetBundle { name = Path.GetFileName(path), key = full };
            loaded[full] = b;
            return b;
        }
        /// <summary>
        /// Any non-empty bytes make a bundle, and it is not registered, so the same data can be
        /// loaded twice; Unity parses the data and returns null for bytes that are not a bundle.
        /// </summary>
        internal static AssetBundle FromBytes(string name, byte[] data) => data == null || data.Length == 0 ? null : new AssetBundle { name = name ?? "" };

        public static AssetBundle LoadFromFile(string path) => Open(path);
        /// <summary>
        /// The crc, and in the next overload the offset, are ignored, whereas Unity checks the crc
        /// and starts reading the file at the offset.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc) => Open(path);
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset) => Open(path);
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest(Open(path));
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc) => LoadFromFileAsync(path);
        public static AssetBundle LoadFromMemory(byte[] binary) => FromBytes("", binary);
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) => new AssetBundleCreateRequest(FromBytes("", binary));

        public bool Contains(string name) => assets.ContainsKey(name ?? "");
        public string[] GetAllAssetNames() { var a = new string[assets.Count]; assets.Keys.CopyTo(a, 0); return a; }
        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name, Type type) => assets.TryGetValue(name ?? "", out var o) && type.IsInstanceOfType(o) ? o : null;
        public AssetBundleRequest LoadAssetAsync(string name) => new AssetBundleRequest(new[] { LoadAsset(name) });
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => new AssetBundleRequest(new Object[] { LoadAsset<T>(name) });
        public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest(new[] { LoadAsset(name, type) });
        public Object[] LoadAllAssets() => new List<Object>(assets.Values).ToArray();
        public T[] LoadAllAssets<T>() where T : Object { var r = new List<T>(); foreach (var o in assets.Values) if (o is T t) r.Add(t); return r.ToArray(); }
        public AssetBundleRequest LoadAllAssetsAsync() => new AssetBundleRequest(LoadAllAssets());
        public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object => new AssetBundleRequest(LoadAllAssets<T>());
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (key != null) loaded.Remove(key);
            if (unloadAllLoadedObjects) assets.Clear();
            DestroyImmediate(this);
        }
    }

    // Loading is immediate: the request is already done when it is handed out.
    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; }
        internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; Complete(); }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        readonly Object[] all;
        internal AssetBundleRequest(Object[] assets) { all = Array.FindAll(assets ?? new Object[0], o => o != null); Complete(); }
        public Object asset => all.Length > 0 ? all[0] : null;
        public Object[] allAssets => (Object[])all.Clone();
    }

    public class AssetBundleManifest : Object
    {
        public string[] GetAllDependencies(string assetBundleName) => new string[0];
    }
}
