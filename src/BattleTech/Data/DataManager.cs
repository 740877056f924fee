/*
 * Central registry for game data. The constructor registers one typed store per def type together
 * with its parser. Get and Store route by BattleTechResourceType in the same order: def stores,
 * then the raw-text table, then the engine caches handed in by SetUnityDataManagers, then a
 * fallback dictionary. Load requests join through StartRequest, and Update polls them each frame
 * until they report done, so IsLoading stays true while any of them is pending. Clear drops this
 * state by category.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BattleTech.Assetbundles;
using BattleTech.Framework;
using BattleTech.Portraits;
using BattleTech.Save;
using BattleTech.Rendering.MechCustomization;
using SVGImporter;
using UnityEngine;
using ZENVORIA.Data;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using isogame;

namespace BattleTech.Data
{
    /// <summary>
    /// Loads the game's resources by type and id, as the version manifest lists them, and keeps
    /// them. Defs are read from their JSON (or CSV/text) files into typed stores; engine assets go
    /// to the Unity-side caches handed over in SetUnityDataManagers. Loads are queued by
    /// LoadRequests and advanced by Update, once per frame.
    /// </summary>
    public partial class DataManager
    {
        /// <summary>
        /// Shared by all instances; errors from the file and prefab loaders are logged here.
        /// </summary>
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("DataManager", LogLevel.Log);

        /// <summary>
        /// One store per def type: the store, how a loaded text becomes the def, and how the def
        /// is added or removed.
        /// </summary>
        private class StoreEntry
        {
            /// <summary>
            /// The same object the typed property exposes, seen through its string-keyed interface
            /// so that Get and Clear can handle every def type alike.
            /// </summary>
            public IDataItemStore<string> store;
            /// <summary>
            /// Takes the id and the raw text or bytes and returns the def; it may throw on content
            /// it can't read.
            /// </summary>
            public Func<string, object, object> parse;
            /// <summary>
            /// Casts to the store's element type, so a resource of the wrong type throws here.
            /// </summary>
            public Action<string, object> add;
            public Func<string, bool> remove;
        }

        /// <summary>
        /// Keyed by resource type. A type found here is a def type, and Get, Store and Parse all
        /// check this table first.
        /// </summary>
        private readonly Dictionary<BattleTechResourceType, StoreEntry> stores = new Dictionary<BattleTechResourceType, StoreEntry>();

        /// <summary>Resources kept as their raw text (the constants files, CSVs).</summary>
        private readonly Dictionary<BattleTechResourceType, Dictionary<string, string>> texts = new Dictionary<BattleTechResourceType, Dictionary<string, string>>();

        /// <summary>Engine assets with no cache of their own, or whose cache is missing.</summary>
        private readonly Dictionary<BattleTechResourceType, Dictionary<string, UnityEngine.Object>> assets = new Dictionary<BattleTechResourceType, Dictionary<string, UnityEngine.Object>>();

        /// <summary>
        /// Types whose loaded text is kept as it is; Get looks in texts only for these types.
        /// </summary>
        private static readonly HashSet<BattleTechResourceType> textTypes = new HashSet<BattleTechResourceType>
        {
            BattleTechResourceType.ApplicationConstants, BattleTechResourceType.AudioConstants, BattleTechResourceType.CombatGameConstants,
            BattleTechResourceType.MapLogicConstants, BattleTechResourceType.MechStatisticsConstants, BattleTechResourceType.SimGameConstants,
            BattleTechResourceType.CSV, BattleTechResourceType.SimpleText, BattleTechResourceType.LayerData, BattleTechResourceType.ContractTemplate,
            BattleTechResourceType.BehaviorVariableScope, BattleTechResourceType.ModDef
        };

        /// <summary>Resources read as bytes (protobuf-encoded conversations and speakers).</summary>
        private static readonly HashSet<BattleTechResourceType> binaryTypes = new HashSet<BattleTechResourceType>
        {
            BattleTechResourceType.SimGameConversations, BattleTechResourceType.SimGameSpeakers
        };

        /// <summary>
        /// Engine asset types, mapped to the Unity type RequestResource loads them as; ReadFile
        /// refuses any type listed here. Texture2D is not listed but is handled as an asset
        /// separately.
        /// </summary>
        private static readonly Dictionary<BattleTechResourceType, Type> assetTypes = new Dictionary<BattleTechResourceType, Type>
        {
            { BattleTechResourceType.Sprite, typeof(Sprite) },
            { BattleTechResourceType.SVGAsset, typeof(SVGAsset) },
            { BattleTechResourceType.Prefab, typeof(GameObject) },
            { BattleTechResourceType.UIModulePrefabs, typeof(GameObject) },
            { BattleTechResourceType.ComputeShader, typeof(ComputeShader) },
            { BattleTechResourceType.Shader, typeof(Shader) },
            { BattleTechResourceType.ColorSwatch, typeof(ColorSwatch) },
            { BattleTechResourceType.MoodSettings, typeof(BattleTech.Rendering.Mood.MoodSettings) },
            { BattleTechResourceType.TerrainData, typeof(TerrainData) }
        };

        /// <summary>
        /// Requests still in progress: StartRequest adds them without duplicates, and Update
        /// removes each one once it has finished.
        /// </summary>
        private readonly List<LoadRequest> activeRequests = new List<LoadRequest>();

        public DataManager(MessageCenter messageCenter)
        {
            this.MessageCenter = messageCenter;
            // The locator is created before the content pack index, which takes this manager, and
            // is then given the index for its lookups.
            this.ResourceLocator = new BattleTechResourceLocator();
            this.ContentPackIndex = new ContentPackIndex(this);
            this.ResourceLocator.SetContentPackIndex(this.ContentPackIndex);

            // Each AddStore call registers its store in stores under its type; the return value
            // only feeds the typed property. A store with no property, such as
            // BackgroundQuestionDef or ContentPackDef, is still loaded and read through Get.
            this.AbilityDefs = this.AddStore<AbilityDef>(BattleTechResourceType.AbilityDef);
            this.AmmoBoxDefs = this.AddStore<AmmunitionBoxDef>(BattleTechResourceType.AmmunitionBoxDef);
            this.AmmoDefs = this.AddStore<AmmunitionDef>(BattleTechResourceType.AmmunitionDef);
            this.AudioEventDefs = this.AddStore<AudioEventDef>(BattleTechResourceType.AudioEventDef);
            this.BackgroundDefs = this.AddStore<BackgroundDef>(BattleTechResourceType.BackgroundDef);
            this.AddStore<BackgroundQuestionDef>(BattleTechResourceType.BackgroundQuestionDef);
            this.BaseDescriptionDefs = this.AddStore<BaseDescriptionDef>(BattleTechResourceType.BaseDescriptionDef);
            this.BuildingDefs = this.AddStore<BuildingDef>(BattleTechResourceType.BuildingDef);
            this.CastDefs = this.AddStore<CastDef>(BattleTechResourceType.CastDef);
            this.ChassisDefs = this.AddStore<ChassisDef>(BattleTechResourceType.ChassisDef);
            // Color swatches are engine assets rather than parsed defs, so this store is kept out
            // of stores; Store and Get handle ColorSwatch by name.
            this.ColorSwatches = new DictionaryStore<ColorSwatch>(BattleTechResourceType.ColorSwatch.ToString());
            this.AddStore<ContentPackDef>(BattleTechResourceType.ContentPackDef);
            this.ContractOverrides = this.AddStore<ContractOverride>(BattleTechResourceType.ContractOverride);
            this.ConversationDefs = this.AddStore<ConversationContent>(BattleTechResourceType.ConversationContent);
            this.AddStore<DesignMaskDef>(BattleTechResourceType.DesignMaskDef);
            this.DialogBucketDefs = this.AddStore<DialogBucketDef>(BattleTechResourceType.DialogBucketDef);
            this.Factions = this.AddStore<FactionDef>(BattleTechResourceType.FactionDef);
            this.FlashpointDefs = this.AddStore<FlashpointDef>(BattleTechResourceType.FlashpointDef);
            this.GenderedOptionsListDefs = this.AddStore<GenderedOptionsListDef>(BattleTechResourceType.GenderedOptionsListDef);
            this.HardpointDataDefs = this.AddStore<HardpointDataDef>(BattleTechResourceType.HardpointDataDef);
            this.HeatSinkDefs = this.AddStore<HeatSinkDef>(BattleTechResourceType.HeatSinkDef);
            this.Heraldries = this.AddStore<HeraldryDef>(BattleTechResourceType.HeraldryDef);
            // Item collections are CSV rather than JSON. The text is turned back into UTF-8 bytes
            // and read with a comma separator.
            this.ItemCollectionDefs = this.AddStore<ItemCollectionDef>(BattleTechResourceType.ItemCollectionDef, (id, text) =>
            {
                ItemCollectionDef def = new ItemCollectionDef();
                using (CSVReader reader = new CSVReader(new MemoryStream(Encoding.UTF8.GetBytes((string)text)), ','))
                {
                    def.FromCSV(reader);
                }
                return def;
            });
            this.JumpJetDefs = this.AddStore<JumpJetDef>(BattleTechResourceType.JumpJetDef);
            this.LanceDefs = this.AddStore<LanceDef>(BattleTechResourceType.LanceDef);
            this.AddStore<LifepathNodeDef>(BattleTechResourceType.LifepathNodeDef);
            this.MechDefs = this.AddStore<MechDef>(BattleTechResourceType.MechDef);
            this.MovementCapabilitiesDefs = this.AddStore<MovementCapabilitiesDef>(BattleTechResourceType.MovementCapabilitiesDef);
            this.PathingCapabilitiesDefs = this.AddStore<PathingCapabilitiesDef>(BattleTechResourceType.PathingCapabilitiesDef);
            this.PilotDefs = this.AddStore<PilotDef>(BattleTechResourceType.PilotDef);
            this.PortraitSettings = this.AddStore<PortraitSettings>(BattleTechResourceType.PortraitSettings);
            this.AddStore<RegionDef>(BattleTechResourceType.RegionDef);
            this.ShipUpgradeDefs = this.AddStore<ShipModuleUpgrade>(BattleTechResourceType.ShipModuleUpgrade);
            this.AddStore<ShopDef>(BattleTechResourceType.ShopDef);
            // Conversations arrive as bytes, being a binary type, and are decoded instead of
            // parsed as JSON.
            this.SimGameConversations = this.AddStore<Conversation>(BattleTechResourceType.SimGameConversations, (id, bytes) => SimGameConversationManager.LoadConversationFromBytes((byte[])bytes));
            this.SimGameDifficultySettingLists = this.AddStore<SimGameDifficultySettingList>(BattleTechResourceType.SimGameDifficultySettingList);
            this.SimGameEventDefs = this.AddStore<SimGameEventDef>(BattleTechResourceType.SimGameEventDef);
            this.SimGameMilestones = this.AddStore<SimGameMilestoneDef>(BattleTechResourceType.SimGameMilestoneDef);
            this.AddStore<SimGameMilestoneSet>(BattleTechResourceType.SimGameMilestoneSet);
            this.SimGameStatDescDefs = this.AddStore<SimGameStatDescDef>(BattleTechResourceType.SimGameStatDescDef);
            // String lists are read from plain text and, unlike JSON defs, take their ID from the
            // requested id.
            this.SimGameStringLists = this.AddStore<SimGameStringList>(BattleTechResourceType.SimGameStringList, (id, text) =>
            {
                SimGameStringList list = new SimGameStringList();
                list.ID = id;
                list.Load((string)text);
                return list;
            });
            // Speakers also arrive as bytes, and they use a KeyArrayStore so that their keys can
            // be read as an array.
            this.SimGameSpeakers = this.AddStore<ConversationSpeakerList, KeyArrayStore<ConversationSpeakerList>>(BattleTechResourceType.SimGameSpeakers, (id, bytes) => SimGameConversationManager.LoadSpeakerListFromStream(new SerializationStream((byte[])bytes)), new KeyArrayStore<ConversationSpeakerList>(BattleTechResourceType.SimGameSpeakers.ToString()));
            this.AddStore<SimGameSubstitutionListDef>(BattleTechResourceType.SimGameSubstitutionListDef);
            this.SystemDefs = this.AddStore<StarSystemDef>(BattleTechResourceType.StarSystemDef);
            this.TurretChassisDefs = this.AddStore<TurretChassisDef>(BattleTechResourceType.TurretChassisDef);
            this.TurretDefs = this.AddStore<TurretDef>(BattleTechResourceType.TurretDef);
            this.UpgradeDefs = this.AddStore<UpgradeDef>(BattleTechResourceType.UpgradeDef);
            this.VehicleChassisDefs = this.AddStore<VehicleChassisDef>(BattleTechResourceType.VehicleChassisDef);
            this.VehicleDefs = this.AddStore<VehicleDef>(BattleTechResourceType.VehicleDef);
            this.WeaponDefs = this.AddStore<WeaponDef>(BattleTechResourceType.WeaponDef);
        }

        public MessageCenter MessageCenter { get; private set; }

        public BattleTechResourceLocator ResourceLocator { get; private set; }

        public ContentPackIndex ContentPackIndex { get; private set; }

        /// <summary>
        /// Null until SetUnityDataManagers runs; the same holds for the other engine caches below,
        /// and every method that uses them checks for null.
        /// </summary>
        public AssetBundleManager AssetBundleManager { get; private set; }

        public TextureManager TextureManager { get; private set; }

        public SpriteCache SpriteCache { get; private set; }

        public SVGCache SVGCache { get; private set; }

        public ComputeShaderCache ComputeShaderCache { get; private set; }

        public PrefabCache PrefabCache { get; private set; }

        public PortraitManager PortraitManager { get; private set; }

        public SaveManager SaveManager { get; private set; }

        public AssetUnlocks Unlocks { get; private set; }

        public DictionaryStore<AbilityDef> AbilityDefs { get; private set; }
        public DictionaryStore<AmmunitionBoxDef> AmmoBoxDefs { get; private set; }
        public DictionaryStore<AmmunitionDef> AmmoDefs { get; private set; }
        public DictionaryStore<AudioEventDef> AudioEventDefs { get; private set; }
        public DictionaryStore<BackgroundDef> BackgroundDefs { get; private set; }
        public DictionaryStore<BaseDescriptionDef> BaseDescriptionDefs { get; private set; }
        public DictionaryStore<BuildingDef> BuildingDefs { get; private set; }
        public DictionaryStore<CastDef> CastDefs { get; private set; }
        public DictionaryStore<ChassisDef> ChassisDefs { get; private set; }
        public DictionaryStore<ColorSwatch> ColorSwatches { get; private set; }
        public DictionaryStore<ContractOverride> ContractOverrides { get; private set; }
        public DictionaryStore<ConversationContent> ConversationDefs { get; private set; }
        public DictionaryStore<DialogBucketDef> DialogBucketDefs { get; private set; }
        public DictionaryStore<FactionDef> Factions { get; private set; }
        public DictionaryStore<FlashpointDef> FlashpointDefs { get; private set; }
        public DictionaryStore<GenderedOptionsListDef> GenderedOptionsListDefs { get; private set; }
        public DictionaryStore<HardpointDataDef> HardpointDataDefs { get; private set; }
        public DictionaryStore<HeatSinkDef> HeatSinkDefs { get; private set; }
        public DictionaryStore<HeraldryDef> Heraldries { get; private set; }
        public DictionaryStore<ItemCollectionDef> ItemCollectionDefs { get; private set; }
        public DictionaryStore<JumpJetDef> JumpJetDefs { get; private set; }
        public DictionaryStore<LanceDef> LanceDefs { get; private set; }
        public DictionaryStore<MechDef> MechDefs { get; private set; }
        public DictionaryStore<MovementCapabilitiesDef> MovementCapabilitiesDefs { get; private set; }
        public DictionaryStore<PathingCapabilitiesDef> PathingCapabilitiesDefs { get; private set; }
        public DictionaryStore<PilotDef> PilotDefs { get; private set; }
        public DictionaryStore<PortraitSettings> PortraitSettings { get; private set; }
        public DictionaryStore<ShipModuleUpgrade> ShipUpgradeDefs { get; private set; }
        public DictionaryStore<Conversation> SimGameConversations { get; private set; }
        public DictionaryStore<SimGameDifficultySettingList> SimGameDifficultySettingLists { get; private set; }
        public DictionaryStore<SimGameEventDef> SimGameEventDefs { get; private set; }
        public DictionaryStore<SimGameMilestoneDef> SimGameMilestones { get; private set; }
        public DictionaryStore<SimGameStatDescDef> SimGameStatDescDefs { get; private set; }
        public KeyArrayStore<ConversationSpeakerList> SimGameSpeakers { get; private set; }
        public DictionaryStore<SimGameStringList> SimGameStringLists { get; private set; }
        public DictionaryStore<StarSystemDef> SystemDefs { get; private set; }
        public DictionaryStore<TurretChassisDef> TurretChassisDefs { get; private set; }
        public DictionaryStore<TurretDef> TurretDefs { get; private set; }
        public DictionaryStore<UpgradeDef> UpgradeDefs { get; private set; }
        public DictionaryStore<VehicleChassisDef> VehicleChassisDefs { get; private set; }
        public DictionaryStore<VehicleDef> VehicleDefs { get; private set; }
        public DictionaryStore<WeaponDef> WeaponDefs { get; private set; }

        /// <summary>True while any load request is still waiting on resources.</summary>
        public bool IsLoading
        {
            // Counts only requests that went through StartRequest; a request leaves the list in
            // the same Update that completes it.
            get { return this.activeRequests.Count > 0; }
        }

        /// <summary>
        /// The hash of the multiplayer-relevant defs that clients and servers compare on joining.
        /// </summary>
        public static string GetMPDefHash()
        {
            // Returns MPDataHash.mpDataHash as it stands; nothing is hashed in this method.
            return MPDataHash.mpDataHash;
        }

        /// <summary>A store whose Keys come as an array.</summary>
        public class KeyArrayStore<T> : DictionaryStore<T> where T : new()
        {
            public KeyArrayStore(string name) : base(name)
            {
            }

            /// <summary>
            /// Hides the base Keys with new, so it applies only when the store is used through a
            /// KeyArrayStore reference. Each read builds a fresh array copy.
            /// </summary>
            public new string[] Keys
            {
                get { return new List<string>(base.Keys).ToArray(); }
            }
        }

        /// <summary>
        /// Registers a store for a type and replaces any earlier one. When no parser is given, the
        /// default builds a new T and fills it from JSON.
        /// </summary>
        private S AddStore<T, S>(BattleTechResourceType type, Func<string, object, object> parse, S store) where T : new() where S : DictionaryStore<T>
        {
            this.stores[type] = new StoreEntry
            {
                store = store,
                parse = parse ?? ((id, text) =>
                {
                    T def = new T();
                    IJsonTemplated templated = def as IJsonTemplated;
                    // A def type must implement IJsonTemplated to be read from text unless it has
                    // its own parser. Otherwise every load fails with this exception, which
                    // RequestResource turns into a failed callback.
                    if (templated == null)
                    {
                        throw new InvalidOperationException(typeof(T).Name + " can't be read from text");
                    }
                    templated.FromJSON((string)text);
                    return def;
                }),
                add = (id, resource) => store.Add(id, (T)resource),
                remove = id => store.Remove(id)
            };
            return store;
        }

        private DictionaryStore<T> AddStore<T>(BattleTechResourceType type, Func<string, object, object> parse = null) where T : new()
        {
            // The store is named after the resource type.
            return this.AddStore<T, DictionaryStore<T>>(type, parse, new DictionaryStore<T>(type.ToString()));
        }

        /// <summary>
        /// Hands over the engine-side caches found in the loaded scenes (any may be null) and
        /// gives the locator to those that look up files themselves.
        /// </summary>
        public void SetUnityDataManagers(AssetBundleManager assetBundleManager, TextureManager textureManager, SpriteCache spriteCache, SVGCache svgCache, ComputeShaderCache computeShaderCache, PrefabCache prefabCache, PortraitManager portraitManager, SaveManager saveManager, AssetUnlocks unlocks)
        {
            this.AssetBundleManager = assetBundleManager;
            this.TextureManager = textureManager;
            this.SpriteCache = spriteCache;
            this.SVGCache = svgCache;
            this.ComputeShaderCache = computeShaderCache;
            this.PrefabCache = prefabCache;
            this.PortraitManager = portraitManager;
            this.SaveManager = saveManager;
            this.Unlocks = unlocks;
            // The bundle and texture managers do their own file lookups, so they are given the
            // locator; the other caches only hold what Store puts into them.
            if (assetBundleManager != null)
            {
                assetBundleManager.SetResourceLocator(this.ResourceLocator);
            }
            if (textureManager != null)
            {
                textureManager.SetResourceLocator(this.ResourceLocator);
            }
        }

        /// <summary>
        /// Drops loaded data. Defs and raw texts go with clearDefs; textures, prefabs (with their
        /// pooled instances) and sprites/SVGs with their flags; asset bundles are unloaded with
        /// clearAssetBundles.
        /// </summary>
        public void Clear(bool clearDefs = true, bool clearTextures = true, bool clearPrefabs = true, bool clearSprites = true, bool clearAssetBundles = true)
        {
            if (clearDefs)
            {
                // This also empties the stores of def types that have no public property.
                foreach (StoreEntry entry in this.stores.Values)
                {
                    entry.store.Clear();
                }
                // Swatches are cleared along with the defs even though they are assets, since
                // their store sits outside stores.
                this.ColorSwatches.Clear();
                this.texts.Clear();
            }
            if (clearTextures && this.TextureManager != null)
            {
                this.TextureManager.Clear();
            }
            if (clearPrefabs)
            {
                if (this.PrefabCache != null)
                {
                    this.PrefabCache.Clear();
                }
                // Prefabs kept in the fallback dictionary, because no cache was set, are dropped
                // together with the cache.
                this.assets.Remove(BattleTechResourceType.Prefab);
                this.assets.Remove(BattleTechResourceType.UIModulePrefabs);
            }
            if (clearSprites)
            {
                if (this.SpriteCache != null)
                {
                    this.SpriteCache.Clear();
                }
                if (this.SVGCache != null)
                {
                    this.SVGCache.Clear();
                }
                // The same goes for sprites and SVGs kept in the fallback dictionary.
                this.assets.Remove(BattleTechResourceType.Sprite);
                this.assets.Remove(BattleTechResourceType.SVGAsset);
            }
            if (clearAssetBundles && this.AssetBundleManager != null)
            {
                this.AssetBundleManager.UnloadAll(false);
            }
        }

        /// <summary>Advances every active load request by one step.</summary>
        public void Update(float deltaTime)
        {
            // Walks the list backwards so that removing a finished request does not shift requests
            // not yet visited.
            for (int i = this.activeRequests.Count - 1; i >= 0; i--)
            {
                // The bounds check guards against a request's Update shrinking the list while this
                // loop runs.
                if (i < this.activeRequests.Count && this.activeRequests[i].Update())
                {
                    // Removes by reference rather than by index, so the right request goes even if
                    // the list has changed.
                    this.activeRequests.Remove(this.activeRequests[i]);
                }
            }
        }

        /// <summary>A synchronous request loads what it can at once, in ProcessRequests.</summary>
        public LoadRequest CreateLoadRequest(Action<LoadRequest> loadCompleteCallback = null, bool synchronous = false)
        {
            // Creating a request does not start it; nothing is added to activeRequests here.
            return new LoadRequest(this, loadCompleteCallback, synchronous);
        }

        internal void StartRequest(LoadRequest request)
        {
            // The Contains check keeps a request from being added twice, which would make Update
            // step it twice in one frame.
            if (!this.activeRequests.Contains(request))
            {
                this.activeRequests.Add(request);
            }
        }

        /// <summary>
        /// Loads the resources an injected dependency loader gathered, and calls its callbacks
        /// once they (and their own dependencies) are in.
        /// </summary>
        public void InjectDependencyLoader(InjectedDependencyLoadRequest dependencyLoader, uint loadWeight)
        {
            LoadRequest request = this.CreateLoadRequest(null, false);
            // The dependencies are added first, so that ProcessRequests starts with all of them
            // queued.
            request.AddDependencies(dependencyLoader);
            request.ProcessRequests(loadWeight);
        }

        /// <summary>Loads and pools what the constants ask to be ready ahead of use.</summary>
        public void ProcessPrewarmRequests(IEnumerable<PrewarmRequest> prewarmRequests)
        {
            // Null is allowed and does nothing.
            if (prewarmRequests == null)
            {
                return;
            }
            LoadRequest request = this.CreateLoadRequest(null, false);
            foreach (PrewarmRequest prewarm in prewarmRequests)
            {
                // A copy made per iteration, so that each callback captures its own
                // PrewarmRequest.
                PrewarmRequest current = prewarm;
                if (current.PrewarmAllOfType)
                {
                    // For all-of-type entries the callback runs once for each id loaded.
                    request.AddAllOfTypeLoadRequest<object>(current.ResourceType, (id, resource) => this.Prewarm(current.ResourceType, id, current.CacheCount), false);
                }
                else
                {
                    request.AddLoadRequest<object>(current.ResourceType, current.ResourceID, (id, resource) => this.Prewarm(current.ResourceType, id, current.CacheCount), false);
                }
            }
            // All prewarm entries share this one request.
            request.ProcessRequests(1000u);
        }

        private void Prewarm(BattleTechResourceType type, string id, int cacheCount)
        {
            // Only prefab types with a positive count are pooled; other types are just loaded,
            // which leaves them stored for Get.
            if ((type == BattleTechResourceType.Prefab || type == BattleTechResourceType.UIModulePrefabs) && cacheCount > 0)
            {
                this.PrecachePrefab(id, type, cacheCount);
            }
        }

        public bool Exists(BattleTechResourceType type, string id)
        {
            // Means loaded, not merely listed: a manifest entry that hasn't been loaded gives
            // false. ResourceEntryExists checks the manifest instead.
            return this.Get(type, id) != null;
        }

        /// <summary>True when the manifest lists the resource, loaded or not.</summary>
        public bool ResourceEntryExists(BattleTechResourceType type, string id)
        {
            // An empty id gives false without asking the locator.
            return !string.IsNullOrEmpty(id) && this.ResourceLocator.EntryByID(id, type, false) != null;
        }

        /// <summary>The loaded resource, or null when it isn't loaded.</summary>
        public object Get(BattleTechResourceType type, string id)
        {
            // Null or empty ids are never loaded.
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            StoreEntry entry;
            // Def types are answered by their store alone; a def that isn't loaded returns null
            // without looking any further.
            if (this.stores.TryGetValue(type, out entry))
            {
                return entry.store.Exists(id) ? entry.store.GetObject(id) : null;
            }
            Dictionary<string, string> textsOfType;
            // Text types are likewise answered only from texts.
            if (textTypes.Contains(type))
            {
                string text;
                return this.texts.TryGetValue(type, out textsOfType) && textsOfType.TryGetValue(id, out text) ? text : null;
            }
            // The engine caches are asked next. A miss, or a null cache, falls through to the
            // assets dictionary, which is where Store puts assets when their cache is null.
            switch (type)
            {
                case BattleTechResourceType.ColorSwatch:
                    return this.ColorSwatches.Exists(id) ? this.ColorSwatches.Get(id) : null;
                case BattleTechResourceType.Texture2D:
                    if (this.TextureManager != null && this.TextureManager.Contains(id))
                    {
                        return this.TextureManager.GetLoadedTexture(id);
                    }
                    break;
                case BattleTechResourceType.AssetBundle:
                    // Bundles are answered only by the bundle manager, never from the fallback
                    // dictionary.
                    return this.AssetBundleManager != null ? this.AssetBundleManager.GetLoadedAssetBundle(id) : null;
                case BattleTechResourceType.Sprite:
                    if (this.SpriteCache != null && this.SpriteCache.Contains(id))
                    {
                        return this.SpriteCache.GetSprite(id);
                    }
                    break;
                case BattleTechResourceType.SVGAsset:
                    if (this.SVGCache != null && this.SVGCache.Contains(id))
                    {
                        return this.SVGCache.GetAsset(id);
                    }
                    break;
                case BattleTechResourceType.Prefab:
                case BattleTechResourceType.UIModulePrefabs:
                    if (this.PrefabCache != null && this.PrefabCache.IsPrefabInPool(id))
                    {
                        return this.PrefabCache.GetPooledPrefab(id);
                    }
                    break;
                case BattleTechResourceType.ComputeShader:
                    if (this.ComputeShaderCache != null && this.ComputeShaderCache.Contains(id))
                    {
                        return this.ComputeShaderCache.GetAsset(id);
                    }
                    break;
            }
            Dictionary<string, UnityEngine.Object> assetsOfType;
            UnityEngine.Object asset;
            return this.assets.TryGetValue(type, out assetsOfType) && assetsOfType.TryGetValue(id, out asset) ? asset : null;
        }

        public T GetObjectOfType<T>(string id, BattleTechResourceType type) where T : class
        {
            // Null when the resource isn't loaded or is of another type.
            return this.Get(type, id) as T;
        }

        /// <summary>Keeps a loaded resource where Get finds it.</summary>
        private void Store(BattleTechResourceType type, string id, object resource)
        {
            StoreEntry entry;
            if (this.stores.TryGetValue(type, out entry))
            {
                // Removing before adding lets a reload replace the existing def instead of
                // colliding with it.
                entry.remove(id);
                entry.add(id, resource);
                return;
            }
            // Strings of types without a def store go to texts and replace any earlier text for
            // that id.
            if (resource is string)
            {
                Dictionary<string, string> textsOfType;
                if (!this.texts.TryGetValue(type, out textsOfType))
                {
                    textsOfType = new Dictionary<string, string>();
                    this.texts[type] = textsOfType;
                }
                textsOfType[id] = (string)resource;
                return;
            }
            UnityEngine.Object asset = resource as UnityEngine.Object;
            // Anything that is neither a def, nor a string, nor a Unity object is not kept.
            if (asset == null)
            {
                return;
            }
            // Each engine type goes to its cache when that cache exists; a null cache breaks out
            // to the assets dictionary below, mirroring the order in Get.
            switch (type)
            {
                case BattleTechResourceType.ColorSwatch:
                    this.ColorSwatches.Add(id, (ColorSwatch)asset);
                    return;
                case BattleTechResourceType.Texture2D:
                    if (this.TextureManager != null)
                    {
                        this.TextureManager.InsertTexture(id, (Texture2D)asset);
                        return;
                    }
                    break;
                case BattleTechResourceType.Sprite:
                    if (this.SpriteCache != null)
                    {
                        this.SpriteCache.AddSprite(id, (Sprite)asset);
                        return;
                    }
                    break;
                case BattleTechResourceType.SVGAsset:
                    if (this.SVGCache != null)
                    {
                        this.SVGCache.AddSVGAsset(id, (SVGAsset)asset);
                        return;
                    }
                    break;
                case BattleTechResourceType.Prefab:
                case BattleTechResourceType.UIModulePrefabs:
                    if (this.PrefabCache != null)
                    {
                        this.PrefabCache.AddPrefabToPool(id, asset);
                        return;
                    }
                    break;
                case BattleTechResourceType.ComputeShader:
                    if (this.ComputeShaderCache != null)
                    {
                        this.ComputeShaderCache.AddAsset(id, (ComputeShader)asset);
                        return;
                    }
                    break;
            }
            Dictionary<string, UnityEngine.Object> assetsOfType;
            if (!this.assets.TryGetValue(type, out assetsOfType))
            {
                assetsOfType = new Dictionary<string, UnityEngine.Object>();
                this.assets[type] = assetsOfType;
            }
            // A later store of the same id replaces the earlier asset.
            assetsOfType[id] = asset;
        }
    }
}
