using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Data
{
    /// <summary>
    /// A batch of resources to load together. Entries are added, then ProcessRequests hands the
    /// batch to the DataManager, whose Update loads the entries, then whatever the loaded defs
    /// name as dependencies, and finally calls the entry callbacks (in the order added) and the
    /// completion callback. A synchronous request does as much as it can at once in
    /// ProcessRequests; only what has to wait (e.g. asset bundles) is left to Update.
    /// </summary>
    public class LoadRequest
    {
        private class Entry
        {
            public BattleTechResourceType type;
            public string id;
            public bool allowRequestOverrides;
            public Action<string, object> callback;
            public bool started;
            public bool done;
            public object resource;
        }

            /// <summary>Rounds of dependency gathering after which a request finishes anyway.</summary>
        private const int MAX_DEPENDENCY_ROUNDS = 64;

        private readonly DataManager dataManager;
        private readonly Action<LoadRequest> loadCompleteCallback;
        private readonly bool synchronous;
        private readonly List<Entry> entries = new List<Entry>();
        private readonly DataManager.DependencyLoadRequest dependencies;
        private readonly List<DataManager.DependencyLoadRequest> injected = new List<DataManager.DependencyLoadRequest>();
        private readonly List<VersionManifestEntry> failedRequests = new List<VersionManifestEntry>();
        private uint loadWeight;
        private int pending;
        private int dependencyRounds;
        private bool processing;
        private bool complete;

        /// <summary>
        /// The resources that failed so far (their manifest entry, or a bare one for ids the
        /// manifest lacks); complete once the completion callback runs.
        /// </summary>
        public List<VersionManifestEntry> FailedRequests
        {
            get { return this.failedRequests; }
        }

        internal LoadRequest(DataManager dataManager, Action<LoadRequest> loadCompleteCallback, bool synchronous)
        {
            this.dataManager = dataManager;
            this.loadCompleteCallback = loadCompleteCallback;
            this.synchronous = synchronous;
            this.dependencies = new DataManager.DependencyLoadRequest(dataManager);
        }

        private bool Contains(BattleTechResourceType type, string id)
        {
            return this.entries.Exists(e => e.type == type && e.id == id);
        }

        private void Add(BattleTechResourceType type, string id, Action<string, object> callback, bool? allowRequestOverrides, bool allowStacking)
        {
            if (string.IsNullOrEmpty(id))
            {
                Debug.LogWarning(string.Format("LoadRequest: empty id requested for {0}", type));
                return;
            }
            if (callback == null && !allowStacking && this.Contains(type, id))
            {
                return;
            }
            this.entries.Add(new Entry
            {
                type = type,
                id = id,
                callback = callback,
                allowRequestOverrides = allowRequestOverrides ?? false
            });
        }

        private static Action<string, object> Typed<T>(Action<string, T> callback)
        {
            if (callback == null)
            {
                return null;
            }
            return (id, resource) =>
            {
                if (resource is T)
                {
                    callback(id, (T)resource);
                }
                else
                {
                    Debug.LogError(string.Format("LoadRequest: {0} is a {1}, not a {2}", id, resource.GetType().Name, typeof(T).Name));
                }
            };
        }

        /// <summary>With allowRequestOverrides the resource is read again even when it is loaded.</summary>
        public void AddLoadRequest<T>(BattleTechResourceType type, string id, Action<string, T> callback, bool? allowRequestOverrides = null)
        {
            this.Add(type, id, Typed(callback), allowRequestOverrides, false);
        }

        public void AddBlindLoadRequest(BattleTechResourceType type, string id, bool? allowRequestOverrides = null)
        {
            this.Add(type, id, null, allowRequestOverrides, false);
        }

        /// <summary>Adds the entry even when the same resource is already in this request.</summary>
        public void AddBlindLoadRequestAllowStacking(BattleTechResourceType type, string id, bool? allowRequestOverrides = null)
        {
            this.Add(type, id, null, allowRequestOverrides, true);
        }

        /// <summary>One entry for every manifest entry of the type (only the owned ones when filtering).</summary>
        public void AddAllOfTypeLoadRequest<T>(BattleTechResourceType type, Action<string, T> callback, bool? filterByOwnership = null)
        {
            foreach (VersionManifestEntry entry in this.dataManager.ResourceLocator.AllEntriesOfResource(type, filterByOwnership ?? false))
            {
                this.Add(type, entry.Id, Typed(callback), false, false);
            }
        }

        public void AddAllOfTypeBlindLoadRequest(BattleTechResourceType type, bool? filterByOwnership = null)
        {
            this.AddAllOfTypeLoadRequest<object>(type, null, filterByOwnership);
        }

        /// <summary>Takes over an injected loader: its resources load here and its callbacks run on completion.</summary>
        internal void AddDependencies(DataManager.DependencyLoadRequest dependencyLoader)
        {
            this.injected.Add(dependencyLoader);
            this.AddRequested(dependencyLoader);
        }

        private bool AddRequested(DataManager.DependencyLoadRequest dependencyLoader)
        {
            bool added = false;
            foreach (KeyValuePair<BattleTechResourceType, string> request in dependencyLoader.TakeRequests())
            {
                if (!this.Contains(request.Key, request.Value))
                {
                    this.Add(request.Key, request.Value, null, false, false);
                    added = true;
                }
            }
            return added;
        }

        /// <summary>
        /// Starts the load. The weight (10 for defs only, 1000 for defs with their prefabs) is
        /// handed to the defs' dependency checks.
        /// </summary>
        public void ProcessRequests(uint max_process_time = 10u)
        {
            this.loadWeight = max_process_time;
            if (this.complete)
            {
                return;
            }
            this.processing = true;
            if (!this.synchronous || !this.Update())
            {
                this.dataManager.StartRequest(this);
            }
        }

        /// <summary>One step of loading; true once the request is complete.</summary>
        internal bool Update()
        {
            if (this.complete)
            {
                return true;
            }
            if (!this.processing)
            {
                return false;
            }
            while (true)
            {
                this.StartEntries();
                if (this.pending > 0)
                {
                    return false;
                }
                if (!this.GatherDependencies())
                {
                    break;
                }
            }
            this.Finish();
            return true;
        }

        private void StartEntries()
        {
            for (int i = 0; i < this.entries.Count; i++)
            {
                Entry entry = this.entries[i];
                if (entry.started)
                {
                    continue;
                }
                entry.started = true;
                this.pending++;
                this.dataManager.RequestResource(entry.type, entry.id, entry.allowRequestOverrides, resource =>
                {
                    entry.resource = resource;
                    this.Done(entry);
                }, error =>
                {
                    Debug.LogError("LoadRequest: " + error);
                    this.failedRequests.Add(this.dataManager.ResourceLocator.EntryByID(entry.id, entry.type, false)
                        ?? new VersionManifestEntry(entry.id, string.Empty, entry.type.ToString(), DateTime.Now, "0"));
                    this.Done(entry);
                });
            }
        }

        private void Done(Entry entry)
        {
            if (!entry.done)
            {
                entry.done = true;
                this.pending--;
            }
        }

        /// <summary>Asks loaded defs for what they still need; true when that added anything.</summary>
        private bool GatherDependencies()
        {
            if (++this.dependencyRounds > MAX_DEPENDENCY_ROUNDS)
            {
                Debug.LogError("LoadRequest: dependencies still missing after " + MAX_DEPENDENCY_ROUNDS + " rounds");
                return false;
            }
            for (int i = 0; i < this.entries.Count; i++)
            {
                DataManager.ILoadDependencies loadDependencies = this.entries[i].resource as DataManager.ILoadDependencies;
                if (loadDependencies == null)
                {
                    continue;
                }
                loadDependencies.DataManager = this.dataManager;
                if (!loadDependencies.DependenciesLoaded(this.loadWeight))
                {
                    loadDependencies.GatherDependencies(this.dataManager, this.dependencies, this.loadWeight);
                }
            }
            bool added = this.AddRequested(this.dependencies);
            for (int i = 0; i < this.injected.Count; i++)
            {
                added |= this.AddRequested(this.injected[i]);
            }
            return added;
        }

        private void Finish()
        {
            this.complete = true;
            this.processing = false;
            Call(this.dependencies.CallLoadCompleteCallbacks);
            for (int i = 0; i < this.injected.Count; i++)
            {
                Call(this.injected[i].CallLoadCompleteCallbacks);
            }
            for (int i = 0; i < this.entries.Count; i++)
            {
                Entry entry = this.entries[i];
                if (entry.callback != null && entry.resource != null)
                {
                    Call(() => entry.callback(entry.id, entry.resource));
                }
            }
            if (this.loadCompleteCallback != null)
            {
                Call(() => this.loadCompleteCallback(this));
            }
        }

        /// <summary>A failing callback is logged so that the others still run.</summary>
        private static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }
    }
}
