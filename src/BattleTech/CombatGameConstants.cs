/*
 * Holds the combat tuning data for the game and the tables built from it. One shared
 * CombatGameConstants comes from GetInstance, which asks the data manager for the constants JSON.
 * OnDataLoaded then fills that instance in place and requests the icon SVGs it names, and
 * OnSVGsLoaded marks it Ready; State exposes that progress. Cluster hit tables are built from a
 * combat's hit-location tables by BuildClusterTables and read back through the Get...ClusterTable
 * lookups. CameraShakeEntry produces per-frame Perlin-noise offsets that fade over a lifetime, and
 * VFXNamesDef gathers effect prefab names that PrewarmVFX precaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using fastJSON;
using UnityEngine;
using ZENVORIA.Util;

namespace BattleTech
{
    #region Components

    /// <summary>
    /// One camera shake. Call Update once per frame to get this frame's offset vector. Once
    /// IsComplete turns true, Update returns Vector3.zero.
    /// </summary>
    public class CameraShakeEntry
    {
        /// <summary>
        /// Current shake amplitude. Update overwrites it every frame, so it falls from the
        /// constructor value toward zero rather than being recomputed from the start value.
        /// </summary>
        private float Intensity;

        private float LifeTime;
        /// <summary>
        /// Seconds remaining, counted down by Time.deltaTime in Update. LifeTime keeps the starting
        /// value so the fade ratio can be formed.
        /// </summary>
        private float CurrentLifeLeft;

        /// <summary>
        /// Sampling coordinates into Unity's 2D Perlin noise, one pair per axis. Each pair starts
        /// at its own random point, so the three axes do not move in step.
        /// </summary>
        private Vector2 XPerlin;
        private Vector2 YPerlin;
        private Vector2 ZPerlin;

        /// <summary>
        /// The test is strictly below zero, so an entry whose remaining life lands exactly on 0
        /// still produces one more shake.
        /// </summary>
        public bool IsComplete { get { return CurrentLifeLeft < 0; } }

        public CameraShakeEntry(float Intensity, float Lifetime)
        {
            this.Intensity = Intensity;
            // Both counters start equal, so the fade ratio CurrentLifeLeft / LifeTime begins at 1.
            LifeTime = CurrentLifeLeft = Lifetime;

            // set initial offsets
            XPerlin = new Vector2(UnityEngine.Random.Range(0, 1000f), UnityEngine.Random.Range(0, 1000f));
            YPerlin = new Vector2(UnityEngine.Random.Range(0, 1000f), UnityEngine.Random.Range(0, 1000f));
            ZPerlin = new Vector2(UnityEngine.Random.Range(0, 1000f), UnityEngine.Random.Range(0, 1000f));
        }

        /// <summary>
        /// Counts down life, scrolls the three noise samples, fades the intensity, then returns the
        /// scaled offset.
        /// </summary>
        public Vector3 Update(float PerlinScrollSpeed)
        {
            // Life is reduced before the check. The frame that crosses zero therefore already
            // returns zero instead of a last shake.
            CurrentLifeLeft -= Time.deltaTime;
            if (IsComplete) { return Vector3.zero; }

            // Both coordinates of every axis advance by the same step, so sampling moves
            // diagonally through the noise. A larger PerlinScrollSpeed gives faster jitter, and
            // zero freezes each axis on one noise value.
            XPerlin.x += Time.deltaTime * PerlinScrollSpeed;
            XPerlin.y += Time.deltaTime * PerlinScrollSpeed;
            YPerlin.x += Time.deltaTime * PerlinScrollSpeed;
            YPerlin.y += Time.deltaTime * PerlinScrollSpeed;
            ZPerlin.x += Time.deltaTime * PerlinScrollSpeed;
            ZPerlin.y += Time.deltaTime * PerlinScrollSpeed;

            // SmoothStep is applied to the already faded Intensity, so the reduction compounds
            // frame by frame. Example: LifeTime 1 with 0.5 s left gives t = 0.5, whose smoothstep
            // weight is 0.5, so an intensity of 2 becomes 1 on that frame. SmoothStep clamps the
            // ratio to 0..1.
            Intensity = Mathf.SmoothStep(0, Intensity, CurrentLifeLeft / LifeTime);

            // Sample both sides of the perlin noise
            float xShake = (Mathf.PerlinNoise(XPerlin.x, XPerlin.y) * 2f) - 1f;
            float yShake = (Mathf.PerlinNoise(YPerlin.x, YPerlin.y) * 2f) - 1f;
            float zShake = (Mathf.PerlinNoise(ZPerlin.x, ZPerlin.y) * 2f) - 1f;

            // All three components share the same faded intensity as their scale.
            return new Vector3(xShake, yShake, zShake) * Intensity;
        }
    }
    #endregion

    /// <summary>
    /// Structure point values tied to a Difficulty: small, medium and large figures, plus a second
    /// set of each. Every setter is private, and no member here assigns them.
    /// </summary>
    public struct ScaledBuildingStructurePoints
    {
        public int Difficulty { get; private set; }

        public int SmallStructurePoints { get; private set; }

        public int MediumStructurePoints { get; private set; }

        public int LargeStructurePoints { get; private set; }

        public int SecondSmallStructurePoints { get; private set; }

        public int SecondMediumStructurePoints { get; private set; }

        public int SecondLargeStructurePoints { get; private set; }
    }

    /// <summary>
    /// Shared combat constants. The nested definitions are filled either from loaded JSON or from
    /// arguments, and the cluster hit tables are derived from a combat state.
    /// </summary>
    public class CombatGameConstants : IJsonTemplated
    {
        /// <summary>
        /// Load progress of the shared instance, advancing from LoadingData to LoadingIcons to
        /// Ready.
        /// </summary>
        public enum SingletonState
        {
            LoadingData,
            LoadingIcons,
            Ready
        }

        /// <summary>
        /// The shared instance. It is created on the first GetInstance call and kept afterwards.
        /// </summary>
        private static CombatGameConstants instance;

        private SingletonState singletonState = SingletonState.LoadingData;
        public SingletonState State { get { return this.singletonState; } }

        /// <summary>
        /// Game whose DataManager serves every load and precache. GetInstance replaces it on each
        /// later call.
        /// </summary>
        private GameInstance game;

        #region CombatSVGAssets
        /// <summary>
        /// Icon ids gathered from the loaded definitions. Null means they must be gathered again,
        /// which OnSVGsLoaded forces after each pass.
        /// </summary>
        private string[] svgAssetIds = null;

        #endregion
        
        #region CombatConstants

        public PhaseConstantsDef Phase { get; private set; }
        public SkillConstantsDef Skills { get; private set; }
        public HeatConstantsDef Heat { get; private set; }
        public VisibilityConstantsDef Visibility { get; private set; }
        public ToHitConstantsDef ToHit { get; private set; }
        public CombatResolutionConstantsDef ResolutionConstants { get; private set; }
        public CombatValueMultipliersDef CombatValueMultipliers { get; private set; }
        public HitTableConstantsDef HitTables { get; private set; }
        public PilotingConstantsDef PilotingConstants { get; private set; }
        public MoraleConstantsDef MoraleConstants { get; private set; }
        /// <summary>
        /// Same definition type as MoraleConstants. GetActiveMoraleDef picks between the two for
        /// each contract.
        /// </summary>
        public MoraleConstantsDef FuryConstants { get; private set; }
        public CombatUIConstantsDef CombatUIConstants { get; private set; }

        public CombatCameraConstantsDef CameraConstants { get; private set; }
        public VFXNamesDef VFXNames { get; private set; }

        public MovementConstants MoveConstants { get; private set; }

        public DynamicAIRoleConstants DynamicAIRoleConstants { get; private set; }
        
        public ScaledBuildingStructurePoints[] ScaledBuildingStructurePointsList { get; private set; }

        public string RavenTutorialDialogID { get; private set; }

        public string CaptureEscortProximityDialogID { get; private set; }

        public string Story2TutorialSlides1ID { get; private set; }

        public string Story2TutorialSlides2ID { get; private set; }

        public string Story2TutorialSlides3ID { get; private set; }

        public string Story2TutorialSlides4ID { get; private set; }

        /// <summary>
        /// Derived tables, kept out of the JSON and rebuilt by BuildClusterTables. Each key pairs a
        /// struck location with an attack direction.
        /// </summary>
        [JsonIgnore]
        public Dictionary<MechLocationDirectionPair, Dictionary<ArmorLocation, int>> MechClusterTables { get; private set; }

        [JsonIgnore]
        public Dictionary<VehicleLocationDirectionPair, Dictionary<VehicleChassisLocations, int>> VehicleClusterTables { get; private set; }

        #endregion

        /// <summary>
        /// Only GetInstance calls this. The constant definitions stay unset until FromJSON fills
        /// them from the loaded data.
        /// </summary>
        private CombatGameConstants(GameInstance game)
        {
            this.game = game;
        }

        /// <summary>
        /// Builds a separate instance from supplied definitions, not the shared one. The game comes
        /// from the combat state, and cluster tables are built at once, so state.HitLocation must
        /// already be usable.
        /// </summary>
        public CombatGameConstants(CombatGameState state, PhaseConstantsDef phaseDef, SkillConstantsDef skillDef, HeatConstantsDef heatDef, VisibilityConstantsDef visDef, ToHitConstantsDef tohitDef, CombatResolutionConstantsDef resolutionDef, CombatValueMultipliersDef valueMultDef, HitTableConstantsDef hittableDef, PilotingConstantsDef pilotingDef, MoraleConstantsDef moraleDef, MoraleConstantsDef furyDef, CombatUIConstantsDef combatUIConstantsDef, CombatCameraConstantsDef cameraConstantsDef, VFXNamesDef vfxNamesDef, MovementConstants moveConstantsDef, DynamicAIRoleConstants dynamicAIRoleConstantsDef)
        {
            this.game = state.BattleTechGame;
            this.Phase = phaseDef;
            this.Skills = skillDef;
            this.Heat = heatDef;
            this.Visibility = visDef;
            this.ToHit = tohitDef;
            this.ResolutionConstants = resolutionDef;
            this.CombatValueMultipliers = valueMultDef;
            this.HitTables = hittableDef;
            this.PilotingConstants = pilotingDef;
            this.MoraleConstants = moraleDef;
            this.FuryConstants = furyDef;
            this.CombatUIConstants = combatUIConstantsDef;
            this.CameraConstants = cameraConstantsDef;
            this.VFXNames = vfxNamesDef;
            this.MoveConstants = moveConstantsDef;
            this.DynamicAIRoleConstants = dynamicAIRoleConstantsDef;

            BuildClusterTables(state);
        }

        /// <summary>
        /// Gives each constant definition a new default object, which GenerateJSONTemplate relies
        /// on to emit a template with every section present.
        /// </summary>
        private CombatGameConstants()
        {
            this.Phase = new PhaseConstantsDef();
            this.Skills = new SkillConstantsDef();
            this.Heat = new HeatConstantsDef();
            this.Visibility = new VisibilityConstantsDef();
            this.ToHit = new ToHitConstantsDef();
            this.ResolutionConstants = new CombatResolutionConstantsDef();
            this.CombatValueMultipliers = new CombatValueMultipliersDef();
            this.HitTables = new HitTableConstantsDef();
            this.PilotingConstants = new PilotingConstantsDef();
            this.MoraleConstants = new MoraleConstantsDef();
            this.FuryConstants = new MoraleConstantsDef();
            this.CombatUIConstants = new CombatUIConstantsDef();
            this.CameraConstants = new CombatCameraConstantsDef();
            this.VFXNames = new VFXNamesDef();
            this.MoveConstants = new MovementConstants();
            this.DynamicAIRoleConstants = new DynamicAIRoleConstants();
        }

        /// <summary>
        /// The first call creates the instance and starts an asynchronous load, so the returned
        /// object may not be Ready yet; check State. Later calls rebind it to the given game and
        /// request the icons again through that game's DataManager.
        /// </summary>
        public static CombatGameConstants GetInstance(GameInstance game)
        {
            if (instance == null)
            {
                instance = new CombatGameConstants(game);
                instance.LoadFromManifest();
            }
            else
            {
                instance.game = game;
                instance.RequestSVGAssets();
            }
            return instance;
        }

        /// <summary>
        /// Queues one string resource of type CombatGameConstants. The raw JSON arrives in
        /// OnDataLoaded, and no whole-request callback is set.
        /// </summary>
        private void LoadFromManifest()
        {
            BattleTech.Data.LoadRequest loadRequest = game.DataManager.CreateLoadRequest(null, false);
            loadRequest.AddLoadRequest<string>(BattleTechResourceType.CombatGameConstants, "CombatGameConstants", OnDataLoaded, false);
            loadRequest.ProcessRequests(10u);
        }

        /// <summary>
        /// Returns FuryConstants when the encounter's supported contract type uses fury, otherwise
        /// MoraleConstants.
        /// </summary>
        public MoraleConstantsDef GetActiveMoraleDef(CombatGameState combat)
        {
            if (combat.EncounterLayerData.SupportedContractTypeValue.UsesFury)
            { return this.FuryConstants; }

            return this.MoraleConstants;
        }

        /// <summary>
        /// Joins Unity's streaming assets folder with the relative path of the constants file.
        /// </summary>
        public static string COMBAT_GAME_CONSTANTS_FILE
        {
            get { return Path.Combine(Application.streamingAssetsPath, "data/constants/CombatGameConstants.json"); }
        }

        public static CombatGameConstants LoadCombatGameConstantsFromJson()
        {
            return null;
        }

        private void OnDataLoaded(string id, string json)
        {
            // State moves to LoadingIcons before parsing. It reaches Ready when the icon
            // request completes, or at once when no icon needs loading.
            singletonState = SingletonState.LoadingIcons;
            // Parsing must finish before the icon request, because RequestSVGAssets reads icon ids
            // from the morale, fury and UI definitions this call fills.
            FromJSON(json);
            RequestSVGAssets();
        }

        /// <summary>
        /// Clearing the id list makes the next RequestSVGAssets read icon ids afresh from the
        /// current definitions. The request argument is not read, so passing null is allowed.
        /// </summary>
        private void OnSVGsLoaded(BattleTech.Data.LoadRequest loadRequest)
        {
            singletonState = SingletonState.Ready;
            svgAssetIds = null;
        }

        /// <summary>
        /// Walks AllNames and asks the DataManager to precache each prefab, passing that entry's
        /// cacheCount.
        /// </summary>
        public void PrewarmVFX()
        {
            for (int i = 0; i < VFXNames.AllNames.Length; i++)
            {
                string prefabName = VFXNames.AllNames[i].name;
                // Names ending in an underscore are not precached. Every name must be non-null
                // here, since EndsWith is called on it.
                if (!prefabName.EndsWith("_"))
                {
                    game.DataManager.PrecachePrefab(prefabName, BattleTechResourceType.Prefab, VFXNames.AllNames[i].cacheCount);
                }
            }
        }

        /// <summary>
        /// Loads any icon SVGs that are not yet cached, batching them into at most one request per
        /// call.
        /// </summary>
        private void RequestSVGAssets()
        {
            if (svgAssetIds == null)
            {
                // Five ids are gathered, one each from the morale and fury inspired effects and
                // three from the poorly maintained descriptions. Null or empty ones are skipped
                // below.
                svgAssetIds = new string[]
                {
                    MoraleConstants.InspiredEffect.Description.Icon,
                    FuryConstants.InspiredEffect.Description.Icon,
                    CombatUIConstants.PoorlyMaintained25Desc.Icon,
                    CombatUIConstants.PoorlyMaintained50Desc.Icon,
                    CombatUIConstants.PoorlyMaintained75Desc.Icon
                };
            }
            BattleTech.Data.LoadRequest svgLoadRequest = null;
            for (int index = 0; index < svgAssetIds.Length; index++)
            {
                string id = svgAssetIds[index];
                // Ids already in the SVG cache are left out, and a load request is created only
                // when the first id that needs loading appears. Example: with two of the five
                // icons uncached, one request carries two blind loads, and OnSVGsLoaded runs when
                // that request finishes.
                if (!string.IsNullOrEmpty(id) && !game.DataManager.SVGCache.Contains(id))
                {
                    if (svgLoadRequest == null)
                    {
                        svgLoadRequest = game.DataManager.CreateLoadRequest(OnSVGsLoaded, false);
                    }
                    svgLoadRequest.AddBlindLoadRequest(BattleTechResourceType.SVGAsset, id, false);
                }
            }
            // When every icon is empty or already cached, no request is made. OnSVGsLoaded then
            // runs directly for this pass.
            if (svgLoadRequest != null)
            {
                svgLoadRequest.ProcessRequests(10u);
            }
            else
            {
                OnSVGsLoaded(null);
            }
        }

        /// <summary>
        /// Rebuilds both tables from scratch, so a second call replaces the old ones instead of
        /// failing on duplicate keys. Each direction's hit table is fetched once and shared by
        /// every location for that direction.
        /// </summary>
        public void BuildClusterTables(CombatGameState combat)
        {
            MechClusterTables = new Dictionary<MechLocationDirectionPair, Dictionary<ArmorLocation, int>>();
            VehicleClusterTables = new Dictionary<VehicleLocationDirectionPair, Dictionary<VehicleChassisLocations, int>>();


            // Steps the enum by increment, covering each value from FromFront through FromBottom
            // inclusive. Each pass adds eleven mech entries, one per listed armor location.
            for (AttackDirection direction = AttackDirection.FromFront; direction <= AttackDirection.FromBottom; direction++)
            {
                Dictionary<ArmorLocation, int> mechTable = combat.HitLocation.GetMechHitTable(direction, false);
                MechClusterTables.Add(new MechLocationDirectionPair(ArmorLocation.Head, direction), combat.HitLocation.GetClusterTable(ArmorLocation.Head, mechTable));
                MechClusterTables.Add(new MechLocationDirectionPair(ArmorLocation.LeftArm, direction), combat.HitLocation.GetClusterTable(ArmorLocation.LeftArm, mechTable));
                MechClusterTables.Add(new MechLocationDirectionPair(ArmorLocation.LeftTorso, direction), combat.HitLocation.GetClusterTable(ArmorLocation.LeftTorso, mechTable));
                MechClusterTables.Add(new MechLocationDirectionPair(ArmorLocation.CenterTorso, direction), combat.HitLocation.GetClusterTable(ArmorLocation.CenterTorso, mechTable));
                MechClusterTables.Add(new MechLocationDirectionPair(ArmorLocation.RightTorso, direction), combat.HitLocation.GetClusterTable(ArmorLocation.RightTorso, mechTable));
                MechClusterTables.Add(new MechLocationDirectionPair(ArmorLocation.RightArm, direction), combat.HitLocation.GetClusterTable(ArmorLocation.RightArm, mechTable));
                MechClusterTables.Add(new MechLocationDirectionPair(ArmorLocation.LeftLeg, direction), combat.HitLocation.GetClusterTable(ArmorLocation.LeftLeg, mechTable));
                MechClusterTables.Add(new MechLocationDirectionPair(ArmorLocation.RightLeg, direction), combat.HitLocation.GetClusterTable(ArmorLocation.RightLeg, mechTable));
                MechClusterTables.Add(new MechLocationDirectionPair(ArmorLocation.LeftTorsoRear, direction), combat.HitLocation.GetClusterTable(ArmorLocation.LeftTorsoRear, mechTable));
                MechClusterTables.Add(new MechLocationDirectionPair(ArmorLocation.CenterTorsoRear, direction), combat.HitLocation.GetClusterTable(ArmorLocation.CenterTorsoRear, mechTable));
                MechClusterTables.Add(new MechLocationDirectionPair(ArmorLocation.RightTorsoRear, direction), combat.HitLocation.GetClusterTable(ArmorLocation.RightTorsoRear, mechTable));

                // Vehicle tables stop before FromBottom, so no vehicle entry exists for that
                // direction. With N directions this gives 11N mech entries and 5(N-1) vehicle
                // ones.
                if (direction < AttackDirection.FromBottom)
                {
                    Dictionary<VehicleChassisLocations, int> vehicleTable = combat.HitLocation.GetVehicleHitTable(direction, false);
                    VehicleClusterTables.Add(new VehicleLocationDirectionPair(VehicleChassisLocations.Front, direction), combat.HitLocation.GetClusterTable(VehicleChassisLocations.Front, vehicleTable));
                    VehicleClusterTables.Add(new VehicleLocationDirectionPair(VehicleChassisLocations.Left, direction), combat.HitLocation.GetClusterTable(VehicleChassisLocations.Left, vehicleTable));
                    VehicleClusterTables.Add(new VehicleLocationDirectionPair(VehicleChassisLocations.Right, direction), combat.HitLocation.GetClusterTable(VehicleChassisLocations.Right, vehicleTable));
                    VehicleClusterTables.Add(new VehicleLocationDirectionPair(VehicleChassisLocations.Rear, direction), combat.HitLocation.GetClusterTable(VehicleChassisLocations.Rear, vehicleTable));
                    VehicleClusterTables.Add(new VehicleLocationDirectionPair(VehicleChassisLocations.Turret, direction), combat.HitLocation.GetClusterTable(VehicleChassisLocations.Turret, vehicleTable));
                }
            }
        }

        /// <summary>
        /// Plain dictionary lookup. It throws KeyNotFoundException for any pair BuildClusterTables
        /// did not add, and BuildClusterTables must have run on this instance first.
        /// </summary>
        public Dictionary<ArmorLocation, int> GetMechClusterTable(ArmorLocation fromLocation, AttackDirection fromDirection)
        {
            return MechClusterTables[new MechLocationDirectionPair(fromLocation, fromDirection)];
        }

        /// <summary>
        /// Same rules as the mech lookup, and FromBottom never has a vehicle entry.
        /// </summary>
        public Dictionary<VehicleChassisLocations, int> GetVehicleClusterTable(VehicleChassisLocations fromLocation, AttackDirection fromDirection)
        {
            return VehicleClusterTables[new VehicleLocationDirectionPair(fromLocation, fromDirection)];
        }

        /// <summary>
        /// Serializes the whole object, with the cluster tables left out by their JsonIgnore marks.
        /// </summary>
        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<CombatGameConstants>(this);
        }

        /// <summary>
        /// Fills this instance in place rather than returning a new one. That is how the shared
        /// instance receives the loaded data in OnDataLoaded.
        /// </summary>
        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<CombatGameConstants>(this, json);
        }

        /// <summary>
        /// Serializes a freshly built default instance, giving a JSON skeleton with every constant
        /// definition present.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<CombatGameConstants>(new CombatGameConstants());
        }
    }

    /// <summary>
    /// Prefab name paired with the count PrewarmVFX passes when precaching it. It converts
    /// implicitly to its name, so it can stand where a string is expected.
    /// </summary>
    public struct VFXNameDef
    {
        public string name;
        public int cacheCount;
        public static implicit operator string(VFXNameDef def) { return def.name; }
        public override string ToString() { return name; }
    }

    /// <summary>
    /// Effect prefab names and urban destruction tuning values, read from the constants data.
    /// </summary>
    public struct VFXNamesDef
    {
        // Utility
        public VFXNameDef pilotEject;

        public VFXNameDef footfallBase;
        public VFXNameDef groundImpactBase;
        public VFXNameDef jumpjetLandBase;

        // mech death
        public VFXNameDef mechDeath_centerTorso_A;
        public VFXNameDef mechDeath_centerTorso_B;
        public VFXNameDef mechDeath_centerTorso_C;

        public VFXNameDef mechDeath_cockpit;
        public VFXNameDef mechDeath_gyro;
        public VFXNameDef mechDeath_engine;

        public VFXNameDef mechDeath_legs;

        public VFXNameDef mechDeath_ammoExplosion_A;
        public VFXNameDef mechDeath_ammoExplosion_B;
        public VFXNameDef mechDeath_ammoExplosion_C;
        public VFXNameDef mechDeath_vitalComponent;

        public VFXNameDef mechDeath_pilotKilled;

        public VFXNameDef vehicleDeath_A;
        public VFXNameDef vehicleDeath_B;

        public VFXNameDef[] persistentDamage;
        /// <summary>
        /// Returns the names as a cached string array, or null when persistentDamage is null. The
        /// cache is rebuilt only when it is missing or its length differs, so replacing entries
        /// without changing the count keeps the earlier strings.
        /// </summary>
        public string[] persistentDamageNames
        {
            get
            {
                if (persistentDamage == null) { return null; }
                if (persistentDamageStringCache == null || persistentDamageStringCache.Length != persistentDamage.Length)
                {
                    persistentDamageStringCache = new string[persistentDamage.Length];
                    for (int i = 0; i < persistentDamage.Length; i++)
                    {
                        persistentDamageStringCache[i] = persistentDamage[i].name;
                    }
                }
                return persistentDamageStringCache;
            }
        }
        private string[] persistentDamageStringCache;

        public VFXNameDef[] persistentCrit;
        /// <summary>
        /// Same caching rule as persistentDamageNames, applied to persistentCrit.
        /// </summary>
        public string[] persistentCritNames
        {
            get
            {
                if (persistentCrit == null) { return null; }
                if (persistentCritStringCache == null || persistentCritStringCache.Length != persistentCrit.Length)
                {
                    persistentCritStringCache = new string[persistentCrit.Length];
                    for (int i = 0; i < persistentCrit.Length; i++)
                    {
                        persistentCritStringCache[i] = persistentCrit[i].name;
                    }
                }
                return persistentCritStringCache;
            }
        }
        private string[] persistentCritStringCache;

        // MechComponent
        public VFXNameDef componentDestruction_A;
        public VFXNameDef componentDestruction_B;
        public VFXNameDef componentDestruction_C;
        public VFXNameDef componentDestruction_D;
        public VFXNameDef componentDestruction_AmmoExplosion;

        // MechDeath
        public VFXNameDef deadMechLoop;
        public VFXNameDef deadMechLoop_A;
        public VFXNameDef deadMechLoop_B;
        public VFXNameDef deadMechLoop_C;
        public VFXNameDef deadMechLoop_D;

        public VFXNameDef heat_midHeat_persistent;
        public VFXNameDef heat_highHeat_persistent;
        public VFXNameDef heat_heatVent_small;
        public VFXNameDef heat_heatVent_large;
        public VFXNameDef heat_heatVent_shutdown;
        public VFXNameDef heat_heatShutdown;
        public VFXNameDef heat_coolantVent;


        // Flames & Explosions
        public VFXNameDef flames_loop_small;
        public VFXNameDef flames_loop_medium;
        public VFXNameDef flames_loop_large;
        public VFXNameDef flames_single_small;
        public VFXNameDef flames_single_large;
        public VFXNameDef flames_trees_small;
        public VFXNameDef flames_trees_large;

        public VFXNameDef flamer_impact;
        public VFXNameDef flamer_persistent;

        public VFXNameDef directionalExplosion_small;
        public VFXNameDef directionalExplosion_medium;
        public VFXNameDef directionalExplosion_large;
        public VFXNameDef directionalExplosion_electrical;
        public VFXNameDef directionalExplosion_energy;

        public VFXNameDef jumpjet_launch;

        public VFXNameDef artillery_incoming;
        public VFXNameDef artillery_explosion;
        public VFXNameDef artillery_projectile_single;
        public VFXNameDef artillery_impact_single;
        public VFXNameDef artillery_projectile_barrage;
        public VFXNameDef artillery_impact_barrage;
        public VFXNameDef artillery_orbital_ppc;

        public VFXNameDef artillery_electric_transformer_explosion;
        public VFXNameDef artillery_coolant_explosion;

        public VFXNameDef active_probe_effect;

        /// <summary>
        /// Plain strings rather than VFXNameDef, so AllNames does not list them and PrewarmVFX
        /// never precaches them.
        /// </summary>
        public string[] urbanRubbleCivilianNames;
        public string[] urbanRubbleCorporateNames;
        public string[] urbanRubbleConstructionNames;
        public string[] urbanRubbleMilitaryNames;
        public string[] urbanRubbleGenericByBuildingSize;

        public float UrbanBuildingPropDestructionShockwaveSpeed;
        public float UrbanBuildingPropDestructionRadiusScale;
        public float UrbanUtilityPropDestructionStartingRadius;
        public float UrbanUtilityPropDestructionTotalRadius;
        public float UrbanBuildingPropDestructionDelay;
        public int UrbanDestructionVFXPrecacheAmount;

        /// <summary>
        /// Built once into a static field, so the first instance to read it fixes the list, and
        /// later reads from any VFXNamesDef return that same array. persistentDamage and
        /// persistentCrit must both be non-null on that first read, because List.AddRange throws on
        /// null.
        /// </summary>
        public VFXNameDef[] AllNames {
            get
            {
                if (allNames == null)
                {
                    List<VFXNameDef> names = new List<VFXNameDef>
                    {
                        pilotEject,

                        footfallBase,
                        groundImpactBase,
                        jumpjetLandBase,

                        mechDeath_centerTorso_A,
                        mechDeath_centerTorso_B,
                        mechDeath_centerTorso_C,
                        mechDeath_cockpit,
                        mechDeath_gyro,
                        mechDeath_engine,
                        mechDeath_legs,
                        mechDeath_ammoExplosion_A,
                        mechDeath_ammoExplosion_B,
                        mechDeath_ammoExplosion_C,
                        mechDeath_vitalComponent,
                        mechDeath_pilotKilled,

                        vehicleDeath_A,
                        vehicleDeath_B,

                        componentDestruction_A,
                        componentDestruction_B,
                        componentDestruction_C,
                        componentDestruction_D,
                        componentDestruction_AmmoExplosion,
                        deadMechLoop,
                        deadMechLoop_A,
                        deadMechLoop_B,
                        deadMechLoop_C,
                        deadMechLoop_D,
                        heat_midHeat_persistent,
                        heat_highHeat_persistent,
                        heat_heatVent_small,
                        heat_heatVent_large,
                        heat_heatVent_shutdown,
                        heat_heatShutdown,
                        flames_loop_small,
                        flames_loop_medium,
                        flames_loop_large,
                        flames_single_small,
                        flames_single_large,
                        flames_trees_small,
                        flames_trees_large,
                        flamer_impact,
                        flamer_persistent,
                        directionalExplosion_small,
                        directionalExplosion_medium,
                        directionalExplosion_large,
                        directionalExplosion_electrical,
                        directionalExplosion_energy,
                        jumpjet_launch,
                        artillery_incoming,
                        artillery_explosion,
                        artillery_projectile_single,
                        artillery_projectile_barrage,
                        artillery_orbital_ppc,
                        active_probe_effect
                    };
                    // Persistent damage and crit entries follow the named fields, each in its
                    // array's order.
                    names.AddRange(persistentDamage);
                    names.AddRange(persistentCrit);
                    allNames = names.ToArray();
                }
                return allNames;
            }
        }
        /// <summary>
        /// Static, unlike the per-instance string caches above, so it is shared across every
        /// VFXNamesDef value.
        /// </summary>
        private static VFXNameDef[] allNames;
    }
}
