/*
 * Is an addendum whose entries are filled at runtime. Add, AddRange and Remove by id and type
 * notify subscribers after the list changes, while the other inherited mutators do not. It also
 * maps each resource type to a loader callback that takes a string and a completion callback.
 * VersionManifest.SaveToCSV leaves these stores out of the file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    public class VersionManifestMemoryStore : VersionManifestAddendum
    {
        private Action<VersionManifestMemoryStore> onContentsChanged;

        private Dictionary<BattleTechResourceType, Action<string, Action<object>>> map = new Dictionary<BattleTechResourceType, Action<string, Action<object>>>();

        public VersionManifestMemoryStore(string name) : base(name) { }

        public void SubscribeToContentsChanged(Action<VersionManifestMemoryStore> callback)
        {
            onContentsChanged += callback;
        }

        public void UnsubscribeToContentChanged(Action<VersionManifestMemoryStore> callback)
        {
            onContentsChanged -= callback;
        }

        public override void Add(VersionManifestEntry entry)
        {
            base.Add(entry);

            if (onContentsChanged != null)
                onContentsChanged(this);
        }

        public override void AddRange(IEnumerable<VersionManifestEntry> collection)
        {
            base.AddRange(collection);

            if (onContentsChanged != null)
                onContentsChanged(this);
        }

        public override void Remove(string id, string type)
        {
            base.Remove(id, type);

            // Subscribers are notified even when no entry matched.
            if (onContentsChanged != null)
                onContentsChanged(this);
        }

        public void SetLoadingMethod(BattleTechResourceType resourceType, Action<string, Action<object>> loadMethod)
        {
            // A later call for the same type replaces the earlier loader.
            map[resourceType] = loadMethod;
        }

        public Action<string, Action<object>> GetLoadMethod(BattleTechResourceType resourceType)
        {
            // Returns null when no loader is registered for the type.
            if (map.ContainsKey(resourceType))
                return map[resourceType];

            return null;
        }
    }
}
