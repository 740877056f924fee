/*
 * Links an obstruction placed on an encounter map to the combat Building that stands for it, and
 * keeps the map's cell data in step with that building's life. While the map is being built, cells
 * are added one at a time, and the footprint bounds they give become line-of-sight target points.
 * At contract start the building def is resolved, and a Building is created, given health, added
 * to a team and subscribed to actor-destroyed messages. When a save is loaded, the Building
 * instead comes from the save through InitBuildingFromSave. When it is destroyed, its cells get
 * the destroyed terrain mask and an optional explosion damages nearby combatants and repaints
 * terrain. Editor validation reports def ids and setups that cannot work.
 */
using ZENVORIA.Logging;
using BattleTech.Serialization;
using ZENVORIA.Util;
using BattleTech.Framework;
using BattleTech.Rendering;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using fastJSON;


namespace BattleTech
{
    /// <summary>
    /// Holds two kinds of data: cell and line-of-sight data worked out when the map is built, and a
    /// runtime link to the Building that shares its GUID plus the ".Building" suffix.
    /// </summary>
    [SerializableContract("ObstructionGameLogic")]
    public class ObstructionGameLogic : EncounterObjectGameLogic
    {

        /// <summary>
        /// The def id constants are compared with buildingDefId using ==, which is case-sensitive,
        /// so the mix of "buildingDef_" and "buildingdef_" in their values matters. Only the
        /// design-mask prefix is also matched ignoring case.
        /// </summary>
        [JsonIgnore]
        public static readonly string buildingDef_None = "buildingDef_None";
        [JsonIgnore]
        public static readonly string buildingDef_INVALID = "buildingDef_INVALID";
        [JsonIgnore]
        public static readonly string buildingDef_Template = "BuildingTemplate";
        [JsonIgnore]
        public static readonly string buildingDef_SolidObstruction = "buildingdef_SolidObstruction";
        [JsonIgnore]
        public static readonly string buildingDef_SolidFoundation = "buildingdef_SolidFoundation";

        [JsonIgnore]
        public static readonly string buildingDef_SolidGroundPlate = "buildingdef_SolidGroundPlate"; //Specifically used to create a collider the same size as the ground plate

        /// <summary>
        /// This value is matched as a prefix in IsRealBuildingDef and CanPaintWaterOverBuildingDef,
        /// so the _Custom id below falls under it too.
        /// </summary>
        [JsonIgnore]
        public static readonly string buildingDef_SolidDesignMask = "buildingdef_SolidDesignMask"; //Indicates this building is a custom shape stolen from the design mask with no landmark

        [JsonIgnore]
        public static readonly string buildingDef_SolidDesignMask_Custom = "buildingdef_SolidDesignMask_Custom"; //buildingdef_SolidDesignMask_Custom is for a custom design mask shape with a landmark 

        [JsonIgnore]
        public static readonly string buildingdef_SolidIce = "buildingdef_SolidIce";

        [JsonIgnore]
        public static readonly string buildingdef_Road = "buildingdef_Road";

        [JsonIgnore]
        public static readonly string buildingDef_Leopard = "buildingdef_Leopard";

        [JsonIgnore]
        public static readonly string buildingDef_Union = "buildingdef_Union";

        /// <summary>
        /// occupiedCells and buildingDataList grow in parallel in AddMapEncounterLayerDataCell, one
        /// entry each per cell, and InitForCalculateBuildingCells empties both.
        /// </summary>
        [UnityEngine.HideInInspector]
        public List<MapEncounterLayerDataCell> occupiedCells = new List<MapEncounterLayerDataCell>();
        [UnityEngine.HideInInspector]
        public List<BuildingRaycastHit> buildingDataList = new List<BuildingRaycastHit>();
        /// <summary>
        /// Running min and max footprint bounds filled in by AddMapEncounterLayerDataCell and read
        /// by CalculateLOSTargets.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public LOSTargetCalcs losTargetCalcs = new LOSTargetCalcs();

        /// <summary>
        /// Appended to encounterObjectGuid to form the Building's GUID: "abc" becomes
        /// "abc.Building". GetObstructionGuid strips it off again.
        /// </summary>
        [JsonIgnore]
        public static readonly string buildingGuidSuffix = ".Building";

        /// <summary>
        /// ContractInitialize adds the Building to the team with this unique id.
        /// SetTeamIfRealBuilding can replace it, but only for real building defs.
        /// </summary>
        protected string teamDefinitionGuid = "421027ec-8480-4cc6-bf01-369f84a22012";

        [SerializableMember(SerializationTarget.All)]
        public bool isBridge;

        [SerializableMember(SerializationTarget.All)]
        public bool isObjectiveTarget;

        /// <summary>
        /// When an actor-destroyed message's affectedObjectGuid equals this value, with or without
        /// the ".Building" suffix, OnActorDestroyed destroys this building as well.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public string placedOnBuildingGuid;

        [SerializableMember(SerializationTarget.All)]
        public string overrideBuildingName;

        /// <summary>
        /// A positive value replaces the def's StructurePoints when health is set up in
        /// ContractInitialize. ApplyContractOverride fills it in from the size tags.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public int overrideStructurePoints;

        [UnityEngine.HideInInspector]
        public int buildingDefIndex;

        [UnityEngine.HideInInspector]
        public string buildingDefId;

        /// <summary>
        /// Written only for save games. BuildingDestroyedUpdateCells sets it, and EncounterResume
        /// reads it to reapply the destroyed-cell changes and the explosion.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private bool buildingDestroyed;


        /// <summary>
        /// Passed unchanged to ActorFactory.CreateBuilding. Validate reports null slots.
        /// </summary>
        public UnitSpawnPointGameLogic[] linkedSpawners = new UnitSpawnPointGameLogic[0];

        /// <summary>
        /// CalculateLOSTargets fills this with five points, or leaves it empty. GetVectorArray
        /// copies them into the array given to the Building at creation.
        /// </summary>
        [ReadOnly]
        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.None)]
        [UnityEngine.Tooltip("The points on the model that are used for targeting. These get setup during ContractInitialization.")]
        public List<Vector3Holder> losTargetPositionHolderList = new List<Vector3Holder>();

        /// <summary>
        /// Explosion settings are read only by ExplodeBuildingIfNeeded and
        /// SpawnExplodeEffectOnCells, and take effect only when explode is set.
        /// </summary>
        public ExplodeBuildingSettings explodeBuildingSettings = new ExplodeBuildingSettings();


        /// <summary>
        /// Added to the terrain cell of each occupied cell when the building is destroyed.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public TerrainMaskFlags terrainMaskLeftWhenDestroyed = TerrainMaskFlags.DestroyedBuilding;

        /// <summary>
        /// Cached by GetBuilding after the first lookup that finds something.
        /// </summary>
        private Building building;

        /// <summary>
        /// Stays null until ContractInitialize resolves it, and stays null for buildingDef_None
        /// ids.
        /// </summary>
        private BuildingDef buildingDef;

        public override TaggedObjectType Type
        {
            get { return TaggedObjectType.ObstructionGameLogic; }
        }

        /// <summary>
        /// Gets the TerrainMaskFlags of this obstruction's building def.
        /// </summary>
        public TerrainMaskFlags TerrainMask
        {
            get
            {
                // Until ContractInitialize has run, and always for buildingDef_None, there is no
                // def, so no mask is reported.
                if (this.buildingDef == null)
                {
                    return TerrainMaskFlags.None;
                }

                return this.buildingDef.TerrainMask;
            }
        }


        /// <summary>
        /// Also false when no Building is registered under BuildingRepGuid, for example before
        /// contract initialization.
        /// </summary>
        public bool IsBuildingAlive()
        {
            Building building = GetBuilding();
            return building != null && !building.IsDead;
        }

        public string BuildingRepGuid
        {
            get { return GetBuildingRepGuid(this.encounterObjectGuid); }
        }

        /// <summary>
        /// Looks up the Building lazily in the combat item registry. A null result is not cached,
        /// so later calls keep retrying until the Building exists.
        /// </summary>
        public Building GetBuilding()
        {
            if (this.building == null)
            {
                building = this.Combat.ItemRegistry.GetItemByGUID<Building>(this.BuildingRepGuid);
            }

            return this.building;
        }

        /// <summary>
        /// Pairs with GetObstructionGuid: "abc" becomes "abc.Building", and stripping the suffix
        /// gives "abc" back.
        /// </summary>
        public static string GetBuildingRepGuid(string obstructionGuid)
        {
            return string.Format("{0}{1}", obstructionGuid, ObstructionGameLogic.buildingGuidSuffix);
        }

        /// <summary>
        /// Returns null for a null building or when no obstruction is registered under the stripped
        /// GUID.
        /// </summary>
        public static ObstructionGameLogic GetObstructionFromBuilding(Building building, ItemRegistry itemRegistry)
        {
            ObstructionGameLogic obstruction = null;
            if (building != null)
            {
                string guid = GetObstructionGuid(building.GUID);
                obstruction = itemRegistry.GetItemByGUID<ObstructionGameLogic>(guid);
            }

            return obstruction;
        }

        /// <summary>
        /// Replace strips every occurrence of ".Building", not just one at the end. A GUID without
        /// the suffix comes back unchanged.
        /// </summary>
        public static string GetObstructionGuid(string buildingGuid)
        {
            return buildingGuid.Replace(ObstructionGameLogic.buildingGuidSuffix, string.Empty);
        }

        public string LogDisplayName
        {
            get { return string.Format("{0} ({1})", DisplayName, this.GUID); }
        }

        /// <summary>
        /// True when no cell data has been recorded. Otherwise only the enabled flag of the first
        /// recorded cell decides the result.
        /// </summary>
        public bool IsBuildingEnabled
        {
            get
            {
                return buildingDataList == null || buildingDataList.Count <= 0 || buildingDataList[0].enabled;
            }
        }

        public bool IsRealBuilding
        {
            get { return IsRealBuildingDef(this.buildingDefId); }
        }

        /// <summary>
        /// A real building is any id outside the placeholder and solid-geometry set: None, INVALID,
        /// template, solid obstruction, foundation, ice, road, ground plate and any design-mask id.
        /// The id must not be null, because StartsWith is called on it once the equality checks
        /// pass.
        /// </summary>
        public static bool IsRealBuildingDef(string buildingDefId)
        {
            return buildingDefId != buildingDef_None && buildingDefId != buildingDef_INVALID && buildingDefId != buildingDef_Template &&
                   buildingDefId != buildingDef_SolidObstruction && buildingDefId != buildingDef_SolidFoundation &&
                   buildingDefId != buildingdef_SolidIce && buildingDefId != buildingdef_Road && buildingDefId != buildingDef_SolidGroundPlate &&
                   !buildingDefId.StartsWith(buildingDef_SolidDesignMask, System.StringComparison.OrdinalIgnoreCase);
        }

        public bool CanPaintWaterOver
        {
            get { return CanPaintWaterOverBuildingDef(this.buildingDefId); }
        }

        /// <summary>
        /// Covers nearly the same set as the non-real ids, but ice is left out. So
        /// "buildingdef_SolidIce" is neither a real building nor paintable with water, while
        /// "buildingdef_Road" is paintable.
        /// </summary>
        public static bool CanPaintWaterOverBuildingDef(string buildingDefId)
        {
            return buildingDefId == buildingDef_None || buildingDefId == buildingDef_INVALID || buildingDefId == buildingDef_Template ||
                   buildingDefId == buildingDef_SolidObstruction || buildingDefId == buildingDef_SolidFoundation ||
                   buildingDefId == buildingdef_Road || buildingDefId == buildingDef_SolidGroundPlate ||
                   buildingDefId.StartsWith(buildingDef_SolidDesignMask, System.StringComparison.OrdinalIgnoreCase);
        }

        public bool IsBuildingHitAddWorthy
        {
            get { return IsBuildingHitAddWorthyDef(this.buildingDefId); }
        }

        /// <summary>
        /// A narrower exclusion than IsRealBuildingDef. Ice, road, ground plate and design-mask ids
        /// all count as worthy here.
        /// </summary>
        public static bool IsBuildingHitAddWorthyDef(string buildingDefId)
        {
            return buildingDefId != buildingDef_None && buildingDefId != buildingDef_INVALID && buildingDefId != buildingDef_Template &&
                   buildingDefId != buildingDef_SolidObstruction && buildingDefId != buildingDef_SolidFoundation;
        }

        /// <summary>
        /// Decided only by the runtime type. Dropships skip the cell updates on destruction.
        /// </summary>
        public bool IsDropship()
        {
            return this as DropshipGameLogic != null;
        }

        /// <summary>
        /// Suffix test on the GUID. The suffix field is declared below; it is static, so it is set
        /// before any call can reach this method.
        /// </summary>
        public static bool IsIceGuid(string buildingGuid)
        {
            return buildingGuid.EndsWith(buildingGuidIceSuffix);
        }

        [JsonIgnore]
        public static readonly string buildingGuidIceSuffix = ".Ice";

        //Hack: this needs to exist. The designers will never know if they made the map correctly so we just set it for them
        public void SetTeamIfRealBuilding(string teamDefinitionGuid)
        {
            if (this.IsRealBuilding)
            {
                this.teamDefinitionGuid = teamDefinitionGuid;
            }
        }

        public void UpdatePathingNearMe()
        {
            // Sends this obstruction's encounter GUID through the load-aware queue, so listeners
            // can refresh whatever depends on its cells.
            EncounterLayerParent.EnqueueLoadAwareMessage(new ObstructionCellsUpdatedMesage(this.encounterObjectGuid));
        }

        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);
        }

        /// <summary>
        /// The load-from-save counterpart of the creation path in ContractInitialize, which returns
        /// early when loading a save. The saved Building is bound to this object's destructible
        /// group and representation.
        /// </summary>
        public void InitBuildingFromSave(Building building)
        {
            DestructibleObjectGroup destructibleObjectGroup = base.GetComponent<DestructibleObjectGroup>();
            BuildingRepresentation buildingRepresentation = base.GetComponent<BuildingRepresentation>();
            building.InitFromSave(this, destructibleObjectGroup, buildingRepresentation);
            if (buildingRepresentation != null)
            {
                buildingRepresentation.Init(building, null, false, true, this.LogDisplayName);
            }
            else
            {
                UnityEngine.Debug.LogError(string.Format("Building {0} expected a building representation!", building.GUID));
            }
        }

        /// <summary>
        /// The health check only logs a mismatch. Whenever the flag was saved as set, the
        /// destroyed-cell masks and the explosion are applied again for the resumed encounter.
        /// </summary>
        public override void EncounterResume(BattleTech.Data.LoadRequest loadRequest)
        {
            base.EncounterResume(loadRequest);
            DestructibleObjectGroup destructibleObjectGroup = base.GetComponent<DestructibleObjectGroup>();
            if (this.buildingDestroyed && destructibleObjectGroup != null && destructibleObjectGroup.health > 0f)
            {
                UnityEngine.Debug.LogError(string.Format("ObstructionGameLogic {0} marked building as destroyed but building {1} still has health", this.GUID, destructibleObjectGroup.ArrayIdentifiableGuid));
            }

            if (this.buildingDestroyed)
            {
                BuildingDestroyedUpdateCells();
                ExplodeBuildingIfNeeded();
            }
        }

        /// <summary>
        /// Keeps ContractInitialize from running twice, which would create and register a second
        /// Building.
        /// </summary>
        private bool initialized = false;

        public override void ContractInitialize()
        {
            if (this.initialized)
            {
                return;
            }

            this.initialized = true;
            base.ContractInitialize();
            var destructibleObjectGroup = base.GetComponent<DestructibleObjectGroup>();
            if (this.buildingDefId != buildingDef_None)
            {
                // Desolation urban groups map the def id through their override before the lookup;
                // other groups use buildingDefId directly.
                if (destructibleObjectGroup != null && destructibleObjectGroup.urbanBuildingGroup != null && destructibleObjectGroup.urbanBuildingGroup.IsDesolation)
                {
                    this.buildingDef = this.Combat.DataManager.BuildingDefs.Get(destructibleObjectGroup.urbanBuildingGroup.GetDesolationBuildingDefOverride(buildingDefId));
                }
                else
                {
                    this.buildingDef = this.Combat.DataManager.BuildingDefs.Get(this.buildingDefId);
                }
            }

            // When loading a save, only the def is resolved here. The Building itself arrives
            // later through InitBuildingFromSave.
            if (this.Combat.IsLoadingFromSave)
            {
                return;
            }

            var buildingRepresentation = base.GetComponent<BuildingRepresentation>();
            if (buildingRepresentation != null)
            {
                // The Building's GUID is BuildingRepGuid, so GetBuilding, OnActorDestroyed and
                // GetObstructionFromBuilding can all find it from the obstruction's GUID.
                Building building = ActorFactory.CreateBuilding(this.buildingDef, this.encounterTags, this.isObjectiveTarget, this.Combat, BuildingRepGuid, buildingRepresentation,
                    this.linkedSpawners, GetVectorArray(losTargetPositionHolderList), this.overrideBuildingName, this.overrideStructurePoints);
                building.DestructibleObjectGroup = destructibleObjectGroup;
                if (building.DestructibleObjectGroup != null)
                {
                    // With overrideStructurePoints at 0 the def's StructurePoints are used; with
                    // 500 the group starts at 500. This line needs a resolved buildingDef whenever
                    // the override is 0.
                    building.DestructibleObjectGroup.InitHealth(overrideStructurePoints > 0 ? overrideStructurePoints : buildingDef.StructurePoints);
                    building.UrbanDestructible = building.DestructibleObjectGroup.urbanBuildingGroup;
                    if (building.UrbanDestructible != null)
                    {
                        building.UrbanDestructible.ContractInitialize(this.Combat, building, this);
                    }
                }

                building.EncounterTags.AddRange(this.encounterTags);
                // Only the Y Euler angle is passed, so the Building gets this object's position
                // and its heading about the vertical axis.
                building.Init(base.transform.position, base.transform.rotation.eulerAngles.y);
                buildingRepresentation.Init(building, null, false, true, this.LogDisplayName);
                // The cast gives null if the unique id names a turn actor that is not a Team, and
                // the next call relies on the team existing.
                Team team = this.Combat.TurnDirector.GetTurnActorByUniqueId(teamDefinitionGuid) as Team;
                team.AddCombatant(building);

                // Only obstructions that create a Building subscribe here. AlwaysInit only tracks
                // the handler, which the message memory needs for resubscription.
                messageMemory.AddSubscription(MessageCenterMessageType.OnActorDestroyed, OnActorDestroyed);

                //This is a building with designer set objectives.
                if (this.isObjectiveTarget)
                {
                    EncounterLayerParent.EnqueueLoadAwareMessage(new BuildingSpawnedMessage(this.encounterObjectGuid, building.GUID));
                }
            }
        }

        /// <summary>
        /// Copies the holders' vectors into a plain array in list order. An empty list gives an
        /// empty array.
        /// </summary>
        private UnityEngine.Vector3[] GetVectorArray(List<Vector3Holder> losTargetPositionHolderList)
        {
            UnityEngine.Vector3[] array = new UnityEngine.Vector3[losTargetPositionHolderList.Count];
            for (int i = 0; i < losTargetPositionHolderList.Count; i++)
            {
                array[i] = losTargetPositionHolderList[i].vector;
            }

            return array;
        }

        /// <summary>
        /// Handles two cases. Either this obstruction or its Building was destroyed, or the
        /// building it sits on was destroyed, which brings this one down too.
        /// </summary>
        private void OnActorDestroyed(MessageCenterMessage message)
        {
            var castedMessage = message as ActorDestroyedMessage;
            //If I got destroyed
            if (castedMessage.DestroyedGuid == this.encounterObjectGuid ||
                castedMessage.DestroyedGuid == this.BuildingRepGuid)
            {
                // For dropships the cells are not touched, and the destroyed flag is not set on
                // this path.
                if (!this.IsDropship())
                {
                    this.BuildingDestroyedUpdateCells();
                }
                this.ExplodeBuildingIfNeeded();
            }
            else if(castedMessage.affectedObjectGuid == placedOnBuildingGuid || (castedMessage.affectedObjectGuid.Replace(".Building","") == placedOnBuildingGuid))
            {
                var building = this.Combat.ItemRegistry.GetItemByGUID(BuildingRepGuid) as Building;
                // A disabled building, per IsBuildingEnabled, is left standing. Only the explosion
                // check runs for it.
                if (!IsBuildingEnabled)
                {
                    LogMessage("This building was 'off' when the building it was on got destroyed so we aren't going to destroy ourselves. We're probably an off-screen dropship that was landed on a building.");
                }
                else if(building.DestructibleObjectGroup != null)
                {
                    // Deals twice the starting structure, more than the building's full health,
                    // before the death is flagged and handled with the destroyer's GUID.
                    building.DestructibleObjectGroup.TakeDamage(
                        transform.position, Vector3.one, 
                        Combat.Constants.ResolutionConstants.BuildingDestructionForceMultiplier,
                        building.StartingStructure*2);
                    building.FlagForDeath("Building I was on got blowed up", DeathMethod.Unknown, DamageType.Unknown, 1, -1, castedMessage.DestroyedByGUID, false);
                    building.HandleDeath(castedMessage.DestroyedByGUID);
                }
                this.ExplodeBuildingIfNeeded();
            }
        }

        /// <summary>
        /// Runs only for enabled buildings with explode set. Damage is queued only when not loading
        /// a save, but the scorch and terrain repainting always run, so a resumed encounter shows
        /// the same aftermath.
        /// </summary>
        private void ExplodeBuildingIfNeeded()
        {
            if (this.IsBuildingEnabled && this.explodeBuildingSettings.explode)
            {
                if (!Combat.IsLoadingFromSave)
                {
                    // Finds colliders in the blast radius and maps each to its parent
                    // representation's combatant. The Contains check keeps a combatant with
                    // several colliders from being hit more than once.
                    Collider[] colliders = Physics.OverlapSphere(transform.position, explodeBuildingSettings.radius);
                    List<ICombatant> combatants = new List<ICombatant>();
                    for (int i = 0; i < colliders.Length; i++)
                    {
                        var gameRepresentation = colliders[i].GetComponentInParent<GameRepresentation>();
                        if (gameRepresentation != null && !combatants.Contains(gameRepresentation.parentCombatant))
                        {
                            combatants.Add(gameRepresentation.parentCombatant);
                        }
                    }

                    // The artillery sequence gets a single position, the building's own, along
                    // with the gathered combatants and the configured damage values.
                    List<Vector3> hexes = new List<Vector3>() { transform.position };
                    ArtilleryObjectiveSequence objectiveResolverSequence = new ArtilleryObjectiveSequence(Combat, hexes, explodeBuildingSettings.artilleryVFXType, combatants, explodeBuildingSettings.damage, explodeBuildingSettings.heatDamage, explodeBuildingSettings.stabilityDamage);
                    Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(objectiveResolverSequence));
                }

                // The scorch is a random cube size from 25 to 30, with a random direction in the
                // XZ plane that is normalized before use.
                float scorchSize = UnityEngine.Random.Range(25.0f, 30.0f);
                Vector3 normal = new Vector3(UnityEngine.Random.Range(0.0f, 1f), 0, UnityEngine.Random.Range(0.0f, 1f));
                Vector3 position = transform.position;
                FootstepManager.Instance.AddScorch(position, normal.normalized, new Vector3(scorchSize, scorchSize, scorchSize), true);

                // The mask is painted over the whole radius right away. The coroutine then
                // repaints it cell by cell and spawns the effects.
                FindObjectOfType<MapMetaDataExporter>().mapMetaData.PaintTerrainMask(transform.position, explodeBuildingSettings.radius, explodeBuildingSettings.paintTerrainMask, explodeBuildingSettings.removeTerrainMask);
                StartCoroutine(SpawnExplodeEffectOnCells(transform.position, explodeBuildingSettings.radius, explodeBuildingSettings.paintTerrainVFXName, explodeBuildingSettings.paintTerrainMask, explodeBuildingSettings.removeTerrainMask));
            }
        }

        /// <summary>
        /// Does nothing when no VFX name is set. Otherwise it handles one grid point per frame.
        /// </summary>
        public IEnumerator SpawnExplodeEffectOnCells(Vector3 rootPosition, int radius, string VFXName, TerrainMaskFlags paintTerrainMask, PaintOverTerrainMaskFlags removeTerrainMask)
        {
            if (string.IsNullOrEmpty(VFXName))
            {
                yield break;
            }

            var effectHexes = this.Combat.HexGrid.GetGridPointsWithinCartesianDistance(rootPosition, radius);
            var mapMetadataExporter = FindObjectOfType<MapMetaDataExporter>();
            var mmd = mapMetadataExporter.mapMetaData;
            for (int i = 0; i < effectHexes.Count; i++)
            {
                var hexPosition = effectHexes[i];
                var cell = mmd.GetCellAt(hexPosition);
                if (cell != null)
                {
                    // The effect snaps to the cell's ground height. Points with no cell keep their
                    // height but still get an effect.
                    hexPosition.y = cell.GetGroundHeight(Combat.ItemRegistry);
                    // Clears the remove flags first, then sets the paint flags. A cell holding
                    // A|B, with B removed and C painted, ends up as A|C.
                    TerrainMaskFlags inverseRemoveMask = (TerrainMaskFlags)removeTerrainMask;
                    inverseRemoveMask = ~inverseRemoveMask;
                    cell.terrainMask &= inverseRemoveMask;
                    cell.terrainMask |= paintTerrainMask;
                }
                // Each effect gets a random rotation about the vertical axis.
                var quaternion = Quaternion.Euler(0.0f, UnityEngine.Random.Range(0.0f, 360f), 0.0f);
                if (Combat.DataManager.PooledInstantiate(VFXName, BattleTechResourceType.Prefab, hexPosition, quaternion) == null)
                {
                    Debug.LogError("wtf? " + VFXName);
                }
                // Yielding after each point spreads the pooled spawns over several frames instead
                // of spawning them all in one.
                yield return null;
            }

        }

        /// <summary>
        /// Sets the destroyed flag first so that dropships still record it, then for every other
        /// obstruction marks each occupied cell as destroyed ground.
        /// </summary>
        private void BuildingDestroyedUpdateCells()
        {
            this.buildingDestroyed = true;

            if (this.IsDropship())
            {
                return;
            }

            for (int i = 0; i < occupiedCells.Count; i++)
            {
                var occupiedCell = occupiedCells[i];
                occupiedCell.relatedTerrainCell.AddTerrainMask(terrainMaskLeftWhenDestroyed);
                var buildingList = occupiedCell.buildingList;
                // Removes this obstruction's entry, matched by encounter GUID, from the cell's
                // building list, then recomputes the related terrain cell without it.
                var index = buildingList.FindIndex(x => { return x.buildingGuid == this.encounterObjectGuid; });
                buildingList.RemoveAt(index);
                occupiedCell.UpdateRelatedTerrainCell();
            }
        }

        /// <summary>
        /// Recomputes every occupied cell's terrain cell without changing its building lists.
        /// </summary>
        public void UpdateRelatedTerrainCells()
        {
            for (int i = 0; i < occupiedCells.Count; i++)
            {
                var occupiedCell = occupiedCells[i];
                occupiedCell.UpdateRelatedTerrainCell();
            }
        }

        /// <summary>
        /// Adds errors to the base entries. An objective target that no objective's tagset matches
        /// only gets a logged warning, not an entry.
        /// </summary>
        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            var entryList = base.Validate(encounterObjectDict);
            EncounterObjectValidationEntry entry;
            if (isObjectiveTarget)
            {
                bool hasObjectiveTargetingMe = false;
                foreach (EncounterObjectGameLogic encounterObjectGameLogic in encounterObjectDict.Values)
                {
                    if (encounterObjectGameLogic.Type == TaggedObjectType.Objective)
                    {
                        BattleTech.Framework.ObjectiveGameLogic objectiveGameLogic = encounterObjectGameLogic as BattleTech.Framework.ObjectiveGameLogic;
                        if (objectiveGameLogic != null && objectiveGameLogic.DoesObjectiveTargetThisTagset(this.encounterTags))
                        {
                            hasObjectiveTargetingMe = true;
                            break;
                        }
                    }
                }

                if (!hasObjectiveTargetingMe)
                {
                    this.LogWarning("This building is marked an objective target but no objective targets it.");
                }
            }

            if (this.linkedSpawners != null)
            {
                for (int i = 0; i < this.linkedSpawners.Length; i++)
                {
                    if (this.linkedSpawners[i] == null)
                    {
                        entry = EncounterObjectValidationEntry.CanNotBeSpecificValue(this, base.name, "LinkeSpawner " + i, "null");
                    }
                }
            }

            // An INVALID or template id is changed to the ice def when an ice plane component is
            // present, and the component is marked dirty so the change is kept. Otherwise it is an
            // error.
            if (buildingDefId == buildingDef_INVALID || buildingDefId == buildingDef_Template)
            {
                if (GetComponent<ZENVORIAIcePlane>() != null)
                {
                    Debug.Log("Auto correcting ZENVORIA ice plane buildingDefId to [" + buildingdef_SolidIce + "]", this);
                    buildingDefId = buildingdef_SolidIce;
                    MakeComponentDirty(this);
                }
                else
                {
                    entry = new EncounterObjectValidationEntry();
                    entry.encounterObject = this;
                    entry.validationError = string.Format("Building [{0}] has an INVALID building def. If this is a new building, a designer will have to create a new building defintion file in Assets/StreamingAssetsSource/data/buildings and then edit the prefab to point to that new file.", base.name);
                    entryList.Add(entry);
                }

            }
            else if (buildingDefId == buildingDef_None || string.IsNullOrEmpty(buildingDefId))
            {
                entry = new EncounterObjectValidationEntry();
                entry.encounterObject = this;
                entry.validationError = string.Format("Building [{0}] was set to buildingDef_None. For rocks, use buildingDef_SolidObstruction. For foundations use buildingdef_SolidFoundation. For specific buildings, use their building def.", base.name);
                entryList.Add(entry);
            }
            else if (buildingDefId == buildingDef_SolidObstruction || buildingDefId == buildingDef_SolidFoundation || buildingDefId.StartsWith(buildingDef_SolidDesignMask) ||
                     buildingDefId == buildingdef_SolidIce || buildingDefId == buildingdef_Road || buildingDefId == buildingDef_SolidGroundPlate)
            {
                if (this.isObjectiveTarget)
                {
                    entry = new EncounterObjectValidationEntry();
                    entry.encounterObject = this;
                    entry.validationError = string.Format("Building [{0}] can't be set to a non-targetable Building Def Id: [{1}] and marked as an objective target.", base.name, this.buildingDefId);
                    entryList.Add(entry);
                }
            }
            else if (GetComponent<BuildingRepresentation>() == null)
            {
                entry = new EncounterObjectValidationEntry();
                entry.encounterObject = this;
                entry.validationError = string.Format("Building [{0}] is missing a BuildingRepresentation component. Add one.", base.name);
                entryList.Add(entry);
            }


            // GetComponentsInChildren also returns this component, so more than one means another
            // is nested. The GUID test skips self, and one error is enough.
            var obstructions = GetComponentsInChildren<ObstructionGameLogic>();
            if (obstructions.Length > 1)
            {
                for (int i = 0; i < obstructions.Length; i++)
                {
                    if (obstructions[i].encounterObjectGuid != this.encounterObjectGuid)
                    {
                        entry = new EncounterObjectValidationEntry();
                        entry.encounterObject = this;
                        entry.validationError = string.Format("Building [{0}] has nested ObstructionGameLogic components. Remove all but the topmost ObstructionGameLogic.", base.name);
                        entryList.Add(entry);
                        break;
                    }
                }
            }
            return entryList;
        }

        /// <summary>
        /// The first size tag found decides, checked in the order small, medium, large. With no tag
        /// the override is left as it was. It must run before ContractInitialize for the health to
        /// use it.
        /// </summary>
        public void ApplyContractOverride(ContractOverride contractOverride, ScaledBuildingStructurePoints selectedScaledBuildingStructurePoints)
        {
            if (encounterTags.Contains("scaled_small"))
            {
                if (contractOverride.ContractTypeValue.UsesSecondScaledStructureValues)
                {
                    overrideStructurePoints = selectedScaledBuildingStructurePoints.SecondSmallStructurePoints;
                    return;
                }

                this.overrideStructurePoints = selectedScaledBuildingStructurePoints.SmallStructurePoints;
            }
            else if (encounterTags.Contains("scaled_medium"))
            {
                if (contractOverride.ContractTypeValue.UsesSecondScaledStructureValues)
                {
                    overrideStructurePoints = selectedScaledBuildingStructurePoints.SecondMediumStructurePoints;
                    return;
                }

                this.overrideStructurePoints = selectedScaledBuildingStructurePoints.MediumStructurePoints;
            }
            else if (encounterTags.Contains("scaled_large"))
            {
                if (contractOverride.ContractTypeValue.UsesSecondScaledStructureValues)
                {
                    overrideStructurePoints = selectedScaledBuildingStructurePoints.SecondLargeStructurePoints;
                    return;
                }

                this.overrideStructurePoints = selectedScaledBuildingStructurePoints.LargeStructurePoints;
            }
        }

        public override void OnStarting()
        {
            base.OnStarting();
        }

        /// <summary>
        /// Tracks the destroyed handler on every init path, including loads from save, where
        /// ContractInitialize returns before subscribing.
        /// </summary>
        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            messageMemory.TrackMethod(MessageCenterMessageType.OnActorDestroyed, OnActorDestroyed);
        }


        public override void OnEnterActive()
        {
            base.OnEnterActive();
        }

        public override void BuildEncounterObjectDictionary(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.BuildEncounterObjectDictionary(encounterObjectDictionary);
        }

        /// <summary>
        /// Records the cell and its hit for this building and links the hit back to this
        /// obstruction. When LOS targets are wanted, it widens the bounds; the cell's grid index
        /// becomes a coordinate as index*4-1024, so x=300 gives 176 and x=0 gives -1024.
        /// </summary>
        public void AddMapEncounterLayerDataCell(MapEncounterLayerDataCell mapEncounterLayerDataCell, int z, int x)
        {
            occupiedCells.Add(mapEncounterLayerDataCell);
            var raycastHit = mapEncounterLayerDataCell.GetSpecificBuilding(encounterObjectGuid);
            raycastHit.obstructionGameLogic = this;
            buildingDataList.Add(raycastHit);
            if (this.calculateLOSTargets)
            {
                z = (z * 4) - (1024);
                x = (x * 4) - (1024);
                if (x < losTargetCalcs.minX)
                {
                    losTargetCalcs.minX = x;
                }

                if (x > losTargetCalcs.maxX)
                {
                    losTargetCalcs.maxX = x;
                }

                // Height is tracked only as a maximum, taken from each cell's recorded building
                // height.
                if (raycastHit.buildingHeight > losTargetCalcs.maxY)
                {
                    losTargetCalcs.maxY = raycastHit.buildingHeight;
                }

                if (z < losTargetCalcs.minZ)
                {
                    losTargetCalcs.minZ = z;
                }

                if (z > losTargetCalcs.maxZ)
                {
                    losTargetCalcs.maxZ = z;
                }
            }
        }

        /// <summary>
        /// Off until InitForCalculateBuildingCells turns it on for ids other than solid obstruction
        /// and solid foundation.
        /// </summary>
        private bool calculateLOSTargets = false;

        /// <summary>
        /// Must be called before AddMapEncounterLayerDataCell is called for each cell, and
        /// CalculateLOSTargets runs last. It throws away any earlier cells and bounds.
        /// </summary>
        public void InitForCalculateBuildingCells()
        {
            losTargetCalcs = new LOSTargetCalcs();
            buildingDataList = new List<BuildingRaycastHit>();
            occupiedCells = new List<MapEncounterLayerDataCell>();
            this.calculateLOSTargets = !(this.buildingDefId == ObstructionGameLogic.buildingDef_SolidObstruction || this.buildingDefId == ObstructionGameLogic.buildingDef_SolidFoundation);
        }

        /// <summary>
        /// Builds the four top corners of the footprint at maxY, plus their average. With x from -8
        /// to 8, z from 0 to 4 and maxY 10, the fifth point is (0, 10, 2). Solid obstructions and
        /// foundations get an empty list.
        /// </summary>
        public void CalculateLOSTargets()
        {
            if (this.calculateLOSTargets)
            {
                this.losTargetPositionHolderList = new List<Vector3Holder>();
                this.losTargetPositionHolderList.Add(new Vector3Holder { vector = new Vector3() { x = this.losTargetCalcs.minX, y = this.losTargetCalcs.maxY, z = this.losTargetCalcs.minZ } });
                this.losTargetPositionHolderList.Add(new Vector3Holder { vector = new Vector3() { x = this.losTargetCalcs.minX, y = this.losTargetCalcs.maxY, z = this.losTargetCalcs.maxZ } });
                this.losTargetPositionHolderList.Add(new Vector3Holder { vector = new Vector3() { x = this.losTargetCalcs.maxX, y = this.losTargetCalcs.maxY, z = this.losTargetCalcs.minZ } });
                this.losTargetPositionHolderList.Add(new Vector3Holder { vector = new Vector3() { x = this.losTargetCalcs.maxX, y = this.losTargetCalcs.maxY, z = this.losTargetCalcs.maxZ } });
                this.losTargetPositionHolderList.Add(new Vector3Holder { vector = (this.losTargetPositionHolderList[0].vector + this.losTargetPositionHolderList[1].vector + this.losTargetPositionHolderList[2].vector + this.losTargetPositionHolderList[3].vector) / 4 });
            }
            else
            {
                this.losTargetPositionHolderList = new List<Vector3Holder>();
            }
        }

        /// <summary>
        /// The dictionary is not used; the component is only marked dirty.
        /// </summary>
        public void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            MakeComponentDirty(this);
        }

        /// <summary>
        /// If either GUID is null or empty, the two must be exactly equal. Otherwise the suffix is
        /// stripped from both, so "abc.Building" matches "abc".
        /// </summary>
        public static bool GuidsMatchObjectOrRep(string buildingGuid, string targetGuid)
        {
            if (string.IsNullOrEmpty(buildingGuid) || string.IsNullOrEmpty(targetGuid))
            {
                return buildingGuid == targetGuid;
            }

            return buildingGuid.Replace(ObstructionGameLogic.buildingGuidSuffix, string.Empty) ==
                   targetGuid.Replace(ObstructionGameLogic.buildingGuidSuffix, string.Empty);
        }

        #region Serialization

        /// <summary>
        /// Must count exactly what Save writes after the base data: one string and two bools.
        /// </summary>
        public override int Size()
        {

            return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.placedOnBuildingGuid) + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutString(this.placedOnBuildingGuid);
            stream.PutBool(this.isBridge);
            stream.PutBool(this.isObjectiveTarget);
        }

        /// <summary>
        /// Reads the fields in the same order Save wrote them; any change to one must be made to
        /// the other.
        /// </summary>
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.placedOnBuildingGuid = stream.GetString();
            this.isBridge = stream.GetBool();
            this.isObjectiveTarget = stream.GetBool();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ObstructionGameLogic>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ObstructionGameLogic>(this, json);
        }

        /// <summary>
        /// Serializes a new instance with default field values to show the JSON shape.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            ObstructionGameLogic p = new ObstructionGameLogic();
            return JSONSerializationUtility.ToJSON<ObstructionGameLogic>(p);
        }
        #endregion
    }
}
