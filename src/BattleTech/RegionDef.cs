/*
 * Holds the display data for a map region: a description, labels and hex color strings for its
 * future and active states, and flags for label use and a striped active texture. Data enters
 * through the constructor, through Copy, or through FromJSON, which also picks up the running
 * game's DataManager when one exists. Colors are parsed from hex on first request and cached in
 * private fields. Icon loading takes one of two routes: RequestResources starts its own load
 * request for the description icon, while GatherDependencies and DependenciesLoaded add the icon
 * sprite to a shared dependency load and later report whether it has arrived.
 */
using System;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Rendering.MechCustomization;
using BattleTech.Serialization;
using ZENVORIA;
using ZENVORIA.Data;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using fastJSON;
using UnityEngine;
namespace BattleTech
{
    [SerializableContract("RegionDef")]
    public class RegionDef : IJsonTemplated, DataManager.ILoadDependencies, IDisposable
    {
        private const BattleTechResourceType iconResourceType = BattleTechResourceType.Sprite;
        [JsonIgnore]
        protected DataManager dataManager;
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		public BaseDescriptionDef Description { get; private set; }
		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public Boolean UseRegionLabels { get; private set; }
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public String FutureColorHex { get; private set; }
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public String FutureLabel { get; private set; }
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public String ActiveColorHex { get; private set; }
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public String ActiveLabel { get; private set; }
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public Boolean ActiveUsesStripedTexture { get; private set; }
        [JsonIgnore]
        public static readonly String RegionDef_Hidden = "regiondef_Hidden";
        /// <summary>
        /// Fully transparent black, used by both color caches as the "not parsed yet" value.
        /// </summary>
        private static Color transparent = new Color(0f, 0f, 0f, 0f);
        private Color futureColor = transparent;
        private Color activeColor = transparent;
        public RegionDef() {
        }

        /// <summary>
        /// Builds a new BaseDescriptionDef from the given one, so this region does not hold the
        /// caller's instance; UseRegionLabels and ActiveUsesStripedTexture keep their default
        /// false.
        /// </summary>
        public RegionDef(BaseDescriptionDef description, String futureColorHex, String activeColorHex, String futureLabel, String activeLabel) {
            Description = new BaseDescriptionDef(description);
            FutureColorHex = futureColorHex;
            ActiveColorHex = activeColorHex;
            FutureLabel = futureLabel;
            ActiveLabel = activeLabel;
        }
        public void Dispose() {
        }
        public void Refresh() {
            DataManager dataManager = this.dataManager;
        }

        /// <summary>
        /// Produces a new region with its own description object and the same colors, labels, flags
        /// and DataManager. The cached Color values are not carried over, so the copy parses its
        /// hex strings again on first use.
        /// </summary>
        public RegionDef Copy() {
            RegionDef regionDef = new RegionDef();
            // If this region has no description, an error is logged and an empty one is assigned
            // to this source object itself before copying, so both regions carry a description
            // afterwards.
            if (Description == null) {
                Debug.LogError("RegionDef had a null DescriptionDef when trying to call Copy()");
                Description = new BaseDescriptionDef("", "", "", "");
            }
            regionDef.Description = new BaseDescriptionDef(this.Description);
            regionDef.FutureColorHex = FutureColorHex;
            regionDef.ActiveColorHex = ActiveColorHex;
            regionDef.FutureLabel = FutureLabel;
            regionDef.ActiveLabel = ActiveLabel;
            regionDef.UseRegionLabels = UseRegionLabels;
            regionDef.ActiveUsesStripedTexture = ActiveUsesStripedTexture;
            regionDef.dataManager = dataManager;
            regionDef.Refresh();
            return regionDef;
        }
        /// <summary>
        /// Parses FutureColorHex with Unity's HTML color parser and caches the result. Because the
        /// cache test is equality with transparent, a failed parse is retried on every call, and so
        /// is a hex that parses to fully transparent black, such as "#00000000".
        /// </summary>
        public Color GetFutureColor(bool forceUpdate) {
            if (futureColor == transparent) {
                if (ColorUtility.TryParseHtmlString(FutureColorHex, out Color color)) {
                    futureColor = color;
                }
                else {
                    futureColor = transparent;
                }
            }

            return futureColor;
        }

        /// <summary>
        /// Same caching as GetFutureColor, applied to ActiveColorHex and the activeColor field.
        /// </summary>
        public Color GetActiveColor(bool forceUpdate) {
            if (activeColor == transparent) {
                if (ColorUtility.TryParseHtmlString(ActiveColorHex, out Color color)) {
                    activeColor = color;
                }
                else {
                    activeColor = transparent;
                }
            }

            return activeColor;
        }

        public string ToJSON() {
            return JSONSerializationUtility.ToJSON<RegionDef>(this);
        }

        public void FromJSON(string json) {
            JSONSerializationUtility.FromJSON<RegionDef>(this, json);
            // The DataManager is taken from the running game only when the game instance singleton
            // exists and holds a game; deserializing outside a running game leaves it unchanged.
            if (LazySingletonBehavior<UnityGameInstance>.HasInstance && UnityGameInstance.BattleTechGame != null) {
                this.DataManager = UnityGameInstance.BattleTechGame.DataManager;
            }
            this.Refresh();
        }

        public String GenerateJSONTemplate() {
            var regionDef = new RegionDef();
            return JSONSerializationUtility.ToJSON<RegionDef>(regionDef);
        }

        /// <summary>
        /// Sets the DataManager, then builds a load request whose completion refreshes this region
        /// and then calls loadCompleteCallback if one was given. Description must be non-null here.
        /// The icon sprite is added only when Description.Icon is non-empty, and ProcessRequests
        /// runs either way.
        /// </summary>
        internal void RequestResources(DataManager dataManager, Action loadCompleteCallback = null)
        {
            this.DataManager = dataManager;
            LoadRequest loadRequest = dataManager.CreateLoadRequest(delegate(LoadRequest request)
            {
                this.Refresh();
                if (loadCompleteCallback != null) {
                    loadCompleteCallback();
                }
            }, false);
            if (!string.IsNullOrEmpty(Description.Icon))
            {
                loadRequest.AddBlindLoadRequest(BattleTechResourceType.Sprite, Description.Icon, new bool?(false));
            }
            loadRequest.ProcessRequests(10U);
        }

        [JsonIgnore]
        public DataManager DataManager {
            get {
                return this.dataManager;
            }
            set {
                this.dataManager = value;
            }
        }

        public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
        {
            // With a null dataManager nothing is requested and the current DataManager is kept.
            // Otherwise the icon sprite is requested even when Description.Icon is empty, and
            // Refresh is registered for when the load completes.
            if (dataManager != null) {
                DataManager = dataManager;
            }
            else return;

            dependencyLoad.RequestResource(BattleTechResourceType.Sprite, Description.Icon);
            dependencyLoad.RegisterLoadCompleteCallback(new Action(Refresh));
        }

        public bool DependenciesLoaded(uint loadWeight) {
            if (dataManager == null) {
                return false;
            }

            Refresh();
            // Ready only when a description exists and either the icon is empty or its sprite
            // exists in the DataManager. For example, Icon "" with a non-null description returns
            // true without any lookup.
            if (Description == null || !string.IsNullOrEmpty(Description.Icon) && !dataManager.Exists(BattleTechResourceType.Sprite, Description.Icon)) {
                return false;
            }

            return true;
        }
    }
}
