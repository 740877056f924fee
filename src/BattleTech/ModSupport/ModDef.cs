using System.Collections.Generic;
using Newtonsoft.Json;

namespace BattleTech.ModSupport
{
    /// <summary>
    /// A mod as its mod.json describes it: what it is, what it needs, and what it adds (manifest
    /// entries, asset bundles, an assembly with an entry point).
    /// </summary>
    public class ModDef
    {
        /// <summary>One resource the mod adds or replaces; the path is relative to the mod's folder.</summary>
        public class ManifestEntry
        {
            public string Type;
            public string Id;
            public string Path;
        }

        public string Name;
        public string Version;
        public string Description;
        public string Author;
        public string Website;
        public bool Enabled = true;
        public List<string> DependsOn = new List<string>();

        /// <summary>Whether saves made with the mod need it to load.</summary>
        public bool IsSaveAffecting = true;

        public List<ManifestEntry> Manifest = new List<ManifestEntry>();

        /// <summary>Asset bundle name -> bundle file relative to the mod's folder.</summary>
        public Dictionary<string, string> AssetBundles = new Dictionary<string, string>();

        /// <summary>An assembly in the mod's folder, and "Namespace.Type.Method" to call once it is loaded.</summary>
        public string DLL;
        public string DLLEntryPoint;

        [JsonIgnore]
        public string Directory { get; set; }

        [JsonIgnore]
        public bool FailedToLoad { get; set; }

        [JsonIgnore]
        public string FailureReason { get; set; }
    }
}
