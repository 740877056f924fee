using System;
using System.Collections.Generic;

namespace BattleTech.Data
{
    public partial class DataManager
    {
        /// <summary>
        /// A def that needs other resources loaded before it can be used. The load weight says how
        /// much to load: at 10 or less only the defs, above it also the prefabs they name.
        /// </summary>
        public interface ILoadDependencies
        {
            DataManager DataManager { get; set; }

            bool DependenciesLoaded(uint loadWeight);

            void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight);
        }

        /// <summary>
        /// Collects the resources that defs ask for while gathering their dependencies, and the
        /// callbacks to run once those are loaded.
        /// </summary>
        public class DependencyLoadRequest
        {
            protected readonly DataManager dataManager;

            private readonly List<KeyValuePair<BattleTechResourceType, string>> requested = new List<KeyValuePair<BattleTechResourceType, string>>();

            private Action loadCompleteCallbacks;

            public DependencyLoadRequest(DataManager dataManager)
            {
                this.dataManager = dataManager;
            }

            /// <summary>Empty ids are skipped.</summary>
            public void RequestResource(BattleTechResourceType type, string id)
            {
                if (!string.IsNullOrEmpty(id))
                {
                    this.requested.Add(new KeyValuePair<BattleTechResourceType, string>(type, id));
                }
            }

            /// <summary>Asks for every owned entry of the type that the manifest lists.</summary>
            public void RequestAllResourcesOfType(BattleTechResourceType type)
            {
                foreach (VersionManifestEntry entry in this.dataManager.ResourceLocator.AllEntriesOfResource(type, true))
                {
                    this.RequestResource(type, entry.Id);
                }
            }

            public void RegisterLoadCompleteCallback(Action callback)
            {
                this.loadCompleteCallbacks += callback;
            }

            /// <summary>How many resources are waiting to be handed to a load.</summary>
            public int DependencyCount()
            {
                return this.requested.Count;
            }

            /// <summary>Hands over the requests gathered so far and forgets them.</summary>
            internal List<KeyValuePair<BattleTechResourceType, string>> TakeRequests()
            {
                List<KeyValuePair<BattleTechResourceType, string>> taken = new List<KeyValuePair<BattleTechResourceType, string>>(this.requested);
                this.requested.Clear();
                return taken;
            }

            /// <summary>Each callback runs once.</summary>
            internal void CallLoadCompleteCallbacks()
            {
                Action callbacks = this.loadCompleteCallbacks;
                this.loadCompleteCallbacks = null;
                if (callbacks != null)
                {
                    callbacks();
                }
            }
        }

        /// <summary>
        /// A dependency request filled outside a load request, then handed to
        /// InjectDependencyLoader to be loaded.
        /// </summary>
        public class InjectedDependencyLoadRequest : DependencyLoadRequest
        {
            public InjectedDependencyLoadRequest(DataManager dataManager) : base(dataManager)
            {
            }
        }
    }
}
