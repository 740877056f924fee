/*
 * Represents one manifest record: id and type identify the asset, and the path locates it. Dates
 * are stored as round-trip text and parsed on access. The version is stored as text and parsed as
 * a long, except for memory entries, which hold the marker "MEM". The fields are private, and
 * entries built empty and filled by the CSV loader need Refresh afterwards to set IsTemplate. An
 * entry counts as asset-bundled when it has a bundle name, as a resources asset when its path lies
 * under Assets/Resources, and otherwise as a file under streaming assets.
 */
using System;
using System.IO;

namespace BattleTech
{
    public class VersionManifestEntry
    {
        private const string RESOURCES_PATH = @"Assets/Resources";
        private const string MEM_ID = "MEM";

        private string id;
        private string type;
        private string path;
        private string version;
        
        private string addedOn; 
        private string updatedOn;
        private string removedOn;
        
        private string assetBundleName;
        private bool assetBundlePersistent;
        private uint assetBundleCRC;

        private bool addendum;

        /// <summary>
        /// The versions are compared as numbers: "10" against "9" gives 1, where string comparison
        /// would give -1. Non-numeric text such as the memory marker makes long.Parse throw
        /// FormatException.
        /// </summary>
        public static int CompareVersions(string v1, string v2)
        {
            long lv1, lv2;

            lv1 = long.Parse(v1);
            lv2 = long.Parse(v2);

            return lv1.CompareTo(lv2);
        }
        
        public string Type
        {
            get
            {
                return type;
            }
        }
        
        public long Version
        {
            get
            {
                return long.Parse(version);
            }
        }

        public DateTime AddedOn
        {
            get
            {
                return VersionManifestUtilities.StringToDateTime(addedOn);
            }
        }

        public DateTime UpdatedOn
        {
            get
            {
                return VersionManifestUtilities.StringToDateTime(updatedOn);
            }
        }
        
        /// <summary>
        /// An entry is removed exactly when removedOn holds text. RemovedOn is null otherwise.
        /// </summary>
        public bool WasRemoved
        {
            get
            {
                return !String.IsNullOrEmpty(removedOn);
            }
        }
        
        public DateTime? RemovedOn
        {
            get
            {
                DateTime? result = null;
                
                if(WasRemoved)
                    result = VersionManifestUtilities.StringToDateTime(removedOn);
                
                return result;
            }
        }
        
        public bool IsTemplate { get; private set; }
        
        public VersionManifestEntry() { }
        public VersionManifestEntry(string id, string path, string type, DateTime addedOn, string version, string assetBundleName = null, bool? persistent = null)
        {
            this.id = id;
            this.path = path;
            this.type = type;
            // Added and updated start with the same timestamp text.
            this.addedOn = this.updatedOn = VersionManifestUtilities.DateTimeToString(addedOn);
            this.version = version;
            this.assetBundleName = assetBundleName;
            this.assetBundlePersistent = persistent == null ? false : persistent.Value;
            this.removedOn = null;

            Refresh();
        }

        /// <summary>
        /// The check ignores case, so "MechTemplate" counts. An empty or null id leaves the
        /// previous value in place.
        /// </summary>
        public void Refresh()
        {
            if (!string.IsNullOrEmpty(id))
                IsTemplate = id.ToLowerInvariant().Contains("template");
        }

        public void Update(string updatedOn, string version)
        {
            this.updatedOn = updatedOn;
            this.version = version;
        }

        public void MarkRemoved(string removedOn, string version)
        {
            this.removedOn = removedOn;
            this.version = version;
        }

        private string CurrentPath
        {
            get
            {
                return path;
            }
        }
        
        public string Id
        {
            get
            {
                return id;
            }
        }
        
        public string Name
        {
            get
            {
                return Path.GetFileNameWithoutExtension(CurrentPath);
            }
        }
        
        public string FileName
        {
            get
            {
                return Path.GetFileName(CurrentPath);
            }
        }

        public bool IsFileAsset
        {
            get
            {
                return !IsAssetBundled && !IsResourcesAsset;
            }
        }

        public string FilePath
        {
            get
            {
                return Path.Combine(UnityEngine.Application.streamingAssetsPath, CurrentPath);
            }
        }

        public string GetRawPath()
        {
            return path;
        }

        // resources
        public bool IsResourcesAsset
        {
            get
            {
                return path.StartsWith(RESOURCES_PATH);
            }
        }

        /// <summary>
        /// Strips "Assets/Resources/" (the +1 covers the slash) and the extension:
        /// "Assets/Resources/ui/icon.png" gives "ui/icon". A path outside that folder, or one
        /// without a dot, leaves LastIndexOf at -1, and Substring then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string ResourcesLoadPath
        {
            get
            {
                string result = path.StartsWith(RESOURCES_PATH) ? path.Substring(RESOURCES_PATH.Length + 1) : "";

                int pointIndex = result.LastIndexOf(".");

                return result.Substring(0, pointIndex);
            }
        }

        public void SetPath(string path)
        {
            this.path = path;
        }

        // asset bundles
        public bool IsAssetBundled
        {
            get
            {
                return !string.IsNullOrEmpty(assetBundleName);
            }
        }
        
        public string AssetBundleName
        {
            get
            {
                return assetBundleName;
            }
        }

        public uint AssetBundleCRC
        {
            get
            {
                return assetBundleCRC;
            }
        }

        public bool IsAssetBundlePersistent
        {
            get
            {
                return IsAssetBundled && assetBundlePersistent;
            }
        }

        public void SetAssetBundleInfo(string assetBundleName, bool persistent)
        {
            // Stored lowercased, so AssetBundleName returns lowercase whatever was passed.
            this.assetBundleName = assetBundleName.ToLowerInvariant();
            this.assetBundlePersistent = persistent;
        }

        public void SetAssetBundleCRC(uint crc)
        {
            this.assetBundleCRC = crc;
        }

        public void SetAssetBundleVersion(long version)
        {
            // Calls for any type other than AssetBundle are ignored.
            if(Type == BattleTechResourceType.AssetBundle.ToString())
                this.version = version.ToString();
        }

        // memory
        public bool IsMemoryAsset
        {
            get { return version == MEM_ID; }
        }

        public static VersionManifestEntry CreateMemoryEntry(string id, string type, DateTime addedOn)
        {
            // For id "foo", the path is "MEM-foo" and the version is "MEM", which is what
            // IsMemoryAsset checks.
            return new VersionManifestEntry(id, string.Format("{0}-{1}", MEM_ID, id), type, addedOn, MEM_ID);
        }

        public bool IsAddendum
        {
            get
            {
                // The entry must have been made by CreateAddendumEntry and its path must end in
                // ".csv", matched case-sensitively.
                return addendum && Path.GetExtension(path) == ".csv";
            }
        }

        public static VersionManifestEntry CreateAddendumEntry(string id, string path, string type, DateTime addedOn, string version, string assetBundleName = null, bool? persistent = null)
        {
            var result = new VersionManifestEntry(id, path, type, addedOn, version, assetBundleName, persistent);

            result.addendum = true;

            return result;
        }
    }
}
