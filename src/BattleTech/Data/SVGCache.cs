/*
 * Caches SVG assets by string id on a component, keeping the first asset added for an id and
 * returning null for unknown ids.
 */
namespace BattleTech.Data
{
    using System.Collections.Generic;
    using UnityEngine;

    public class SVGCache : MonoBehaviour
    {
        private readonly Dictionary<string, SVGImporter.SVGAsset> cache = new Dictionary<string, SVGImporter.SVGAsset>();

        public bool Contains(string id)
        {
            return cache.ContainsKey(id);
        }

        public void AddSVGAsset(string id, SVGImporter.SVGAsset asset)
        {
            if (!cache.ContainsKey(id))
            {
                cache.Add(id, asset);
            }
        }

        public bool RemoveSVGAsset(string id)
        {
            return cache.Remove(id);
        }

        public SVGImporter.SVGAsset GetAsset(string id)
        {
            return !cache.ContainsKey(id) ? default(SVGImporter.SVGAsset) : cache[id];
        }

        public void Clear()
        {
            foreach (SVGImporter.SVGAsset asset in cache.Values)
            {
                // Clear unloads each cached asset through Resources.UnloadAsset before dropping
                // the references, whereas RemoveSVGAsset only removes the entry.
                Resources.UnloadAsset(asset);
            }

            cache.Clear();
        }
    }
}
