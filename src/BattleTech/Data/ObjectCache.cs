/*
 * Caches Unity objects of type T by string id on a component; a duplicate id keeps the first
 * asset, and Clear drops references without destroying anything.
 */
namespace BattleTech.Data
{
    using System.Collections.Generic;
    using UnityEngine;

    public class ObjectCache<T> : MonoBehaviour where T : Object
    {
        private readonly Dictionary<string, T> cache = new Dictionary<string, T>();

        public bool Contains(string id)
        {
            return cache.ContainsKey(id);
        }

        public void AddAsset(string id, T asset)
        {
            if (!cache.ContainsKey(id))
            {
                cache.Add(id, asset);
            }
        }

        public bool RemoveAsset(string id)
        {
            return cache.Remove(id);
        }

        public Object GetAsset(string id)
        {
            // The result is typed as Object, not T, so callers cast it back; an unknown id gives
            // null.
            return !cache.ContainsKey(id) ? default(T) : cache[id];
        }

        public void Clear()
        {
            cache.Clear();
        }
    }
}
