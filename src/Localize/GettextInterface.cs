using System.IO;
using NGettext;
using UnityEngine;

namespace GettextInterface
{
    /// <summary>
    /// Reads gettext .mo catalogs shipped as engine resources and looks strings up in them.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// A missing resource gives an empty catalog, which returns every key unchanged.
        /// </summary>
        public static ICatalog LoadMOFileFromResources(string path)
        {
            TextAsset asset = Resources.Load<TextAsset>(path);
            if (asset == null || asset.bytes == null || asset.bytes.Length == 0)
            {
                return new Catalog();
            }
            using (MemoryStream stream = new MemoryStream(asset.bytes))
            {
                return new Catalog(stream);
            }
        }

        public static string T(ICatalog catalog, string key)
        {
            return catalog != null ? catalog.GetString(key) : key;
        }

        public static string T(ICatalog catalog, string key, params object[] args)
        {
            return catalog != null ? catalog.GetString(key, args) : string.Format(key, args);
        }
    }
}
