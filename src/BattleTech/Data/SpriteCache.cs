/*
 * Caches sprites by string id on a component; a duplicate id keeps the first sprite and an unknown
 * id returns null.
 */
namespace BattleTech.Data
{
    using System.Collections.Generic;
    using UnityEngine;

    public class SpriteCache : MonoBehaviour
    {
        private readonly Dictionary<string, Sprite> cache = new Dictionary<string, Sprite>();

        public bool Contains(string id)
        {
            return cache.ContainsKey(id);
        }

        public void AddSprite(string id, Sprite sprite)
        {
            if (!cache.ContainsKey(id))
            {
                cache.Add(id, sprite);
            }
        }

        public Sprite GetSprite(string id)
        {
            return !cache.ContainsKey(id) ? null : cache[id];
        }

        public bool RemoveSprite(string id)
        {
            return cache.Remove(id);
        }

        public void Clear()
        {
            // Clears only the references; no sprite is destroyed or unloaded, unlike
            // SVGCache.Clear.
            cache.Clear();
        }
    }
}
