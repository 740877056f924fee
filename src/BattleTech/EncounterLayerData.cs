using BattleTech.Data;
using BattleTech.Designed;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using static ZENVORIA.Util.Serialization;
using Random = UnityEngine.Random;

namespace BattleTech
{
    [SerializableContract("EncounterLayerData")]
    [ExecuteInEditMode]
    public class EncounterLayerData : EncounterObjectGameLogic
    {
        private const float RADIUS_SQUARED = 1.0f;

        [NonSerialized]
        [HideInInspector]
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool isValid;

        [SerializableMember(SerializationTarget.All)]
        public string encounterName;

        [System.NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic");

        [fastJSON.JsonIgnore]
        public static readonly string MapLogicGuid = "230a1b18-5a0e-4aee-9d82-db06543ae6db";

        public static readonly int teamIndexInvalidUnset = -1;

        public static readonly int teamIndexPlayer = 0;

        [HideInInspector]
        public int releasedVersion;

        [TextArea(5, 10)]
        [SerializableMember(SerializationTarget.All)]
        public string encounterDescription;

        [SerializableMember(SerializationTarget.All)]
        public int estimatedBattleValue;

        [SerializableMember(SerializationTarget.All)]
        public IncludeInBuild includeInBuild;

        [SerializableMember(SerializationTarget.All)]
        public EncounterPlayStyle encounterPlayStyle;

        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public string contractDefId = ContractDef_INVALID_UNSET;

        [fastJSON.JsonIgnore]
        public static readonly string ContractDef_INVALID_UNSET = "INVALID_UNSET";

        [SerializableMember(SerializationTarget.All)]
        [SerializeField]
        [HideInInspector]
        private BattleTech.Framework.ContractType supportedContractType;

        [DynamicEnum("ContractType")]
        [SerializableMember(SerializationTarget.All)]
        [SerializeField]
        protected string supportedContractTypeID;

        private ContractTypeValue supportedContractTypeValue;


        /*
         *  Convenience property to fetch the supported ContractType value. It ensures that the behavior of this class won't be hampered
         *  by unlisted values in the Enum.
         *  Scenario: Encounter set to MissionC in the editor. Then the designer switches to the playtest branch where the contractType
         *  Enum was removed. The value showed in the editor won't be in the list but the dynamic value will be MissionC.
         */

        public ContractTypeValue SupportedContractTypeValue
        {
            get
            {
                if (string.IsNullOrEmpty(supportedContractTypeID) || Int32.TryParse(supportedContractTypeID, out _))
                {
                    // Copy old values and use the dynamic ID instead
                    supportedContractTypeID = supportedContractType.ToString();
                }

                if (supportedContractTypeValue == null || supportedContractTypeValue.Name != supportedContractTypeID)
                {
                    supportedContractTypeValue = ContractTypeEnumeration.GetContractTypeByName(supportedContractTypeID);
                }

                return supportedContractTypeValue;
            }
        }

        public string EDITOR_GetOldContractTypeString()
        {
            return supportedContractType.ToString();
        }

        public void EDITOR_SetSupportedContractTypeID(string newID)
        {
            supportedContractTypeID = newID;
        }

        [TooltipAttribute("Use the contract during play test scene.")]
        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public bool useContract;

        [HideInInspector]
        [SerializableMember(SerializationTarget.All)]
        public int contractDefIndex;

        public TurnDirectorBehaviorType turnDirectorBehavior;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool showDetectionRangeForAllUnits;

        public InclineMeshData inclineMeshData;

        [HideInInspector]
        [SerializableMember(SerializationTarget.All)]
        public DialogueAudioEventEnum dialogueSoundBank;

        [HideInInspector]
        public int audioEventDefIndex;

        [HideInInspector]
        [SerializableMember(SerializationTarget.SaveGame)]
        public string audioEventDefId = "NONE";

        [SerializableMember(SerializationTarget.Exported | SerializationTarget.MetaData | SerializationTarget.Networking)]
        [ArraySerializationOptions(ArraySerializationOptions.MatchElements | ArraySerializationOptions.DoNotInstantiate)]
        public EncounterObjectGameLogic[] encounterObjectGameLogicList
        {
            get
            {
                // Defined as a getter instead of member variable so we don't break saves
                return EncounterObjectGameLogic.GetDirectChildArray<EncounterObjectGameLogic>(this, false);
            }

            set { } // Does nothing, but is needed as a setter for the serialization system
        }

        public ContractObjectiveGameLogic[] contractObjectiveGameLogicList
        {
            get
            {
                return GetComponents<ContractObjectiveGameLogic>();
            }

            set { } // Does nothing, but is needed as a setter for the serialization system
        }

        public AutoCompleteGameLogic[] siblingAutoCompleteGameLogicList
        {
            get
            {
                return GetComponents<AutoCompleteGameLogic>();
            }

            set { } // Does nothing, but is needed as a setter for the serialization system
        }

        [HideInInspector]
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<PlotOverrideEntry> plotOverrideEntryList = new List<PlotOverrideEntry>();


        public ObstructionGameLogic[] externalBuildingList
        {
            get => GetExternalBuildings().ToArray();
            set { }
        }

        [SerializeField]
        [HideInInspector]
        private List<TeamDefinition> teamDefinitionList = new List<TeamDefinition>();

        [TextArea(5, 10)]
        public string notes;

        [SerializableMember(SerializationTarget.All)]
        public bool killedOneEnemyUnit;

        [SerializableMember(SerializationTarget.All)]
        public bool completedAnObjective;

        [ReadOnly]
        [SerializableMember(SerializationTarget.All)]
        public int version;

        /// <summary>
        /// There is an object in the encounter layer and a copy used in play. The copy used in play is initialized
        /// off of the object in the encounter layer as it was when the play session started.  This flag tells the copy
        /// that this object has changed since the copy was loaded into play.
        /// </summary>
        [HideInInspector]
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool needsToLoadPrefabData;

        [ReadOnly]
        [SerializableMember(SerializationTarget.All)]
        public int lastVersionApplied;

        [ReadOnly]
        [SerializableMember(SerializationTarget.All)]
        public string path;

        private static List<TeamDefinition> newTeamDefinitionList;

        [SerializableMember(SerializationTarget.All)]
        public FogOfWarState startingFogOfWarVisibility = FogOfWarState.Surveyed;

        [SerializableMember(SerializationTarget.SaveGame)]
        public BattleTech.Framework.SmartTriggerResponseGroup responseGroup = new BattleTech.Framework.SmartTriggerResponseGroup();

        [NonSerialized]
        public MapEncounterLayerDataCell[,] mapEncounterLayerDataCells;

        private LanceSpawnerGameLogic[] lanceSpawnerList;

        private UnitSpawnPointGameLogic[] unitSpawnPointList;

        public PlayerLanceChunkGameLogic GetPlayerLanceChunk()
        {
            return gameObject.GetComponentInChildren<PlayerLanceChunkGameLogic>();
        }

        public static List<TeamDefinition> NewTeamDefinitionList
        {
            get
            {
                if (newTeamDefinitionList == null || newTeamDefinitionList.Count == 0)
                {
                    newTeamDefinitionList = TeamDefinition.CreateNewTeamDefinitionList();
                }

                return newTeamDefinitionList;
            }
        }

        public override TaggedObjectType Type
        {
            get
            {
                return TaggedObjectType.Layer;
            }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        [ArraySerializationOptions(ArraySerializationOptions.MatchElements | ArraySerializationOptions.DoNotInstantiate)]
        EncounterObjectGameLogic[] AllEncounterObjectGameLogics
        {
            get
            {
                List<EncounterObjectGameLogic> encounterObjectGameLogics = new List<EncounterObjectGameLogic>();
                encounterObjectGameLogics.AddRange(GetComponentsInChildren<EncounterObjectGameLogic>(false));
                logger.Log($"Found {encounterObjectGameLogics.Count} EncounterObjectGameLogic on SELF");

                int selfCount = encounterObjectGameLogics.Count;

                ObstructionGameLogic[] externalObstructions = externalBuildingList;
                foreach (ObstructionGameLogic obstruction in externalObstructions)
                {
                    if (!encounterObjectGameLogics.Contains(obstruction))
                        encounterObjectGameLogics.Add(obstruction);
                }

                int externalCount = encounterObjectGameLogics.Count - selfCount;
                logger.Log($"Added {externalCount} external ObstructionGameLogic out of {externalObstructions.Length}");
                return encounterObjectGameLogics.ToArray();
            }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        [ArraySerializationOptions(ArraySerializationOptions.MatchElements | ArraySerializationOptions.DoNotInstantiate)]
        DestructibleObjectGroup[] AllDestructibleObjectGroups
        {
            get
            {
                List<DestructibleObjectGroup> destructibleObjectGroups = new List<DestructibleObjectGroup>();

                foreach (EncounterObjectGameLogic encounterObjectGameLogic in AllEncounterObjectGameLogics)
                {
                    ObstructionGameLogic obstruction = encounterObjectGameLogic as ObstructionGameLogic;
                    if (obstruction != null)
                    {
                        DestructibleObjectGroup destructibleObjectGroup = obstruction.GetComponent<DestructibleObjectGroup>();

                        if (destructibleObjectGroup != null)
                        {
                            destructibleObjectGroup.ArrayIdentifiableGuid = string.Format("{0}.DestructibleObjectGroup", obstruction.encounterObjectGuid);
                            destructibleObjectGroups.Add(destructibleObjectGroup);
                        }
                    }
                }

                return destructibleObjectGroups.ToArray();
            }
            set { } // Does nothing, but is needed as a setter for the serialization system if a save had destructible objects
        }

        public ObstructionGameLogic[] AllObstructions
        {
            get
            {
                List<ObstructionGameLogic> allObstructions = new List<ObstructionGameLogic>();

                foreach (EncounterObjectGameLogic encounterObjectGameLogic in AllEncounterObjectGameLogics)
                {
                    ObstructionGameLogic obstruction = encounterObjectGameLogic as ObstructionGameLogic;
                    if (obstruction != null)
                    {
                        allObstructions.Add(obstruction);
                    }
                }

                return allObstructions.ToArray();
            }
        }

        public bool IsGoodFaithEffort
        {
            get
            {
                return killedOneEnemyUnit && completedAnObjective;
            }
        }

        public int GetSelectedTeamIndex(string teamDefinitionGuid)
        {
            List<KeyValuePair<string, string>> teamGuidsAndNames = GetSelectableTeamGuidsAndNames();
            for (int i = 0; i < teamGuidsAndNames.Count; i++)
            {
                if (teamGuidsAndNames[i].Key == teamDefinitionGuid)
                {
                    return i;
                }
            }

            return 0;
        }

        public void OverridePlots()
        {
            PlotOverride plotOverride = GetComponent<PlotOverride>();
            PlotParent plotParent = FindObjectOfType<PlotParent>();
            if (plotOverride != null)
            {
                plotParent.OverridePlots(plotOverride);
            }
        }

        public List<KeyValuePair<string, string>> GetSelectableTeamGuidsAndNames()
        {
            List<KeyValuePair<string, string>> teamGuidsAndNames = new List<KeyValuePair<string, string>>();
            teamGuidsAndNames.Add(new KeyValuePair<string, string>("", EncounterObjectValidationEntry.INVALID_UNSET));
            teamGuidsAndNames.Add(new KeyValuePair<string, string>("bf40fd39-ccf9-47c4-94a6-061809681140", "Player 1"));
            teamGuidsAndNames.Add(new KeyValuePair<string, string>("757173dd-b4e1-4bb5-9bee-d78e623cc867", "Player 2"));

            for (int i = 0; i < NewTeamDefinitionList.Count; i++)
            {
                teamGuidsAndNames.Add(new KeyValuePair<string, string>(NewTeamDefinitionList[i].TeamDefinitionGuid, NewTeamDefinitionList[i].name));
            }

            return teamGuidsAndNames;
        }

        public List<TeamDefinition> GetSelectableTeamDefinitions()
        {
            List<TeamDefinition> teamDefinitions = new List<TeamDefinition>
            {
                new TeamDefinition
                {
                    name = EncounterObjectValidationEntry.INVALID_UNSET,
                    TeamDefinitionGuid = string.Empty
                },
                new TeamDefinition
                {
                    name = "Player 1",
                    teamController = TeamController.Player1,
                    TeamDefinitionGuid = "bf40fd39-ccf9-47c4-94a6-061809681140",
                    FactionValue = FactionEnumeration.GetPlayer1sMercUnitFactionValue()
                },
                new TeamDefinition
                {
                    name = "Player 2",
                    teamController = TeamController.Player2,
                    TeamDefinitionGuid = "757173dd-b4e1-4bb5-9bee-d78e623cc867",
                    FactionValue = FactionEnumeration.GetPlayer2sMercUnitFactionValue()
                }
            };

            teamDefinitions.AddRange(NewTeamDefinitionList);
            return teamDefinitions;
        }

        public TeamDefinition GetTeamDefinitionByGuid(string teamDefinitionGuid)
        {
            List<TeamDefinition> teamDefinitions = GetSelectableTeamDefinitions();
            for (int i = 0; i < teamDefinitions.Count; i++)
            {
                if (teamDefinitions[i].TeamDefinitionGuid == teamDefinitionGuid)
                {
                    return teamDefinitions[i];
                }
            }

            return null;
        }

        public List<ObstructionGameLogic> GetExternalBuildings()
        {
            List<ObstructionGameLogic> externalBuildings = new List<ObstructionGameLogic>(FindObjectsOfType<ObstructionGameLogic>());
            externalBuildings.RemoveAll(x => !x.IsBuildingHitAddWorthy);
            return externalBuildings;
        }

        public bool IsWithinBounds(Point index)
        {
            return IsWithinBounds(index.X, index.Z);
        }

        public bool IsWithinBounds(int X, int Z)
        {
            return X >= 0 && X < mapEncounterLayerDataCells.GetLength(1) && Z >= 0 && Z < mapEncounterLayerDataCells.GetLength(0);
        }

        public int GetXIndex(float worldX)
        {
            float percent = (worldX + 1024f + MapMetaDataExporter.cellSize * 0.5f) / 2048f;
            return (int)(mapEncounterLayerDataCells.GetLength(0) * percent);
        }

        public List<string> GetRegionGuids(int x, int z)
        {
            return mapEncounterLayerDataCells[z, x].GetRegionGuids();
        }

        public int GetZIndex(float worldZ)
        {
            float percent = (worldZ + 1024f + MapMetaDataExporter.cellSize * 0.5f) / 2048f;
            return (int)(mapEncounterLayerDataCells.GetLength(1) * percent);
        }

        public Point GetIndex(Vector3 worldPos)
        {
            return new Point(GetXIndex(worldPos.x), GetZIndex(worldPos.z));
        }

        public MapEncounterLayerDataCell GetCellAt(Vector3 worldPos)
        {
            int cellX = GetXIndex(worldPos.x);
            int cellZ = GetZIndex(worldPos.z);
            if (IsWithinBounds(cellX, cellZ))
            {
                return mapEncounterLayerDataCells[cellZ, cellX];
            }

            return null;
        }

        public MapEncounterLayerDataCell GetCellAt(Point index)
        {
            return mapEncounterLayerDataCells[index.Z, index.X];
        }

        public MapEncounterLayerDataCell GetCellAt(int cellX, int cellZ)
        {
            return mapEncounterLayerDataCells[cellZ, cellX];
        }

        public List<EncounterObjectValidationEntry> Validate()
        {
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict = new Dictionary<string, EncounterObjectGameLogic>();
            return Validate(encounterObjectDict);
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            MapMetaDataExporter.processingEncounterLayerName = name;
            BuildEncounterObjectDictionary(encounterObjectDict);
            UpdateFromPrefabIfNeeded();
            ReattachReferences();

            EncounterObjectValidationEntry validationEntry = null;
            List<EncounterObjectValidationEntry> validationErrors = base.Validate(encounterObjectDict);

            Terrain[] terrains = Resources.FindObjectsOfTypeAll<Terrain>();
            if (terrains.Length > 1)
            {
                Scene activeScene = SceneManager.GetActiveScene();
                string message = string.Format("Multiple terrains detected in this map[{0}]", activeScene.name);
                validationEntry = EncounterObjectValidationEntry.GenericGameLogicError(this, DisplayName, message);
                validationErrors.Add(validationEntry);

                for (int i = 0; i < terrains.Length; i++)
                {
                    Debug.LogError($"Terrain instance [{i}] - [{terrains[i].name}]", terrains[i]);
                }
            }

            CalculateEncounterBoundary();
            if (encounterBoundaryChunk == null)
            {
                logger.LogWarning($"{name} ({encounterObjectGuid}) - No encounter boundary chunk found.", this);
            }

            ExtraContractData extraContractData = GetComponent<ExtraContractData>();
            if (extraContractData != null && extraContractData.contractDisplayStyle == ContractDisplayStyle.INVALID_UNSET)
            {
                validationEntry = EncounterObjectValidationEntry.CanNotBeInvalidUnset(this, "Extra Contract Data", "Contract Display Style");
                validationErrors.Add(validationEntry);
            }

            if (SupportedContractTypeValue == null || SupportedContractTypeValue.IsInvalidUnsetRow)
            {
                validationEntry = EncounterObjectValidationEntry.CanNotBeInvalidUnset(this, name, "Supported Contract Type");
                validationErrors.Add(validationEntry);
            }

            Biome.BIOMESKIN biomeSkin = Terrain.activeTerrain.GetComponent<TerrainGenerator>().biome.biomeSkin;
            MapMetaData.RefreshIsWaterIce(biomeSkin);
            if (MapMetaData.isWaterIce)
            {
                foreach (ZENVORIAWaterPlane waterPlane in FindObjectsOfType<ZENVORIAWaterPlane>())
                {
                    validationEntry = EncounterObjectValidationEntry.GenericMonoBehaviourError(waterPlane, $"Water planes are not permissible in this biome [{biomeSkin}]");
                    validationErrors.Add(validationEntry);
                }
            }
            else
            {
                foreach (ZENVORIAIcePlane icePlane in FindObjectsOfType<ZENVORIAIcePlane>())
                {
                    validationEntry = EncounterObjectValidationEntry.GenericMonoBehaviourError(icePlane, $"Ice planes are not permissible in this biome [{biomeSkin}]");
                    validationErrors.Add(validationEntry);
                }
            }

            RoadManager roadManager = FindObjectOfType<RoadManager>();
            if (roadManager != null)
            {
                roadManager.UpgradeRoadManager();
            }

            foreach (EncounterObjectGameLogic encounterObjectGameLogic in encounterObjectGameLogicList)
            {
                validationErrors.AddRange(encounterObjectGameLogic.Validate(encounterObjectDict));
            }

            validationErrors.AddRange(responseGroup.Validate(encounterObjectDict, this));
            validationErrors.AddRange(ValidatePlayerLances());

            bool hasPlayer1PrimaryObjective = false;
            bool hasPlayer2PrimaryObjective = false;
            bool hasPlayer2Objective = false;
            ContractObjectiveGameLogic[] contractObjectives = contractObjectiveGameLogicList;
            for (int i = 0; i < contractObjectives.Length; i++)
            {
                if (contractObjectives[i].forPlayer == TeamController.Player2)
                {
                    hasPlayer2Objective = true;
                }

                if (contractObjectives[i].primary)
                {
                    if (contractObjectives[i].forPlayer == TeamController.Player1)
                    {
                        hasPlayer1PrimaryObjective = true;
                    }
                    else if (contractObjectives[i].forPlayer == TeamController.Player2)
                    {
                        hasPlayer2PrimaryObjective = true;
                    }
                }

                validationErrors.AddRange(contractObjectives[i].Validate(encounterObjectDict));
            }

            if (!hasPlayer1PrimaryObjective)
            {
                validationErrors.Add(new EncounterObjectValidationEntry
                {
                    encounterObject = this,
                    validationError = "There needs to be at least one primary Contract Objective for Player 1."
                });
            }

            if (!hasPlayer2PrimaryObjective && encounterPlayStyle == EncounterPlayStyle.MultiPlayerVersus)
            {
                validationErrors.Add(new EncounterObjectValidationEntry
                {
                    encounterObject = this,
                    validationError = "There needs to be at least one primary Contract Objective for Player 2 for MultiPlayerVersus."
                });
            }

            if (hasPlayer2Objective && encounterPlayStyle != EncounterPlayStyle.MultiPlayerVersus)
            {
                validationErrors.Add(new EncounterObjectValidationEntry
                {
                    encounterObject = this,
                    validationError = "There shouldn't be any Contract Objective for Player 2 unless the encounter's play style is MultiPlayerVersus."
                });
            }

            foreach (ObstructionGameLogic obstruction in externalBuildingList)
            {
                validationErrors.AddRange(obstruction.Validate(encounterObjectDict));
            }

            foreach (AutoCompleteGameLogic autoCompleteGameLogic in siblingAutoCompleteGameLogicList)
            {
                validationErrors.AddRange(autoCompleteGameLogic.Validate(encounterObjectDict));
            }

            EncounterObjectGameLogic[] childEncounterObjects = GetComponentsInChildren<EncounterObjectGameLogic>();
            float worldLowerBoundary = Terrain.activeTerrain.transform.position.x + SplatMapInfo.mapBoundaryWidth;
            float worldUpperBoundary = worldLowerBoundary * -1f;
            for (int i = 0; i < childEncounterObjects.Length; i++)
            {
                EncounterObjectGameLogic encounterObject = childEncounterObjects[i];
                Vector3 position = encounterObject.transform.position;
                if (position.x < worldLowerBoundary || position.z < worldLowerBoundary || position.x > worldUpperBoundary || position.z > worldUpperBoundary)
                {
                    validationErrors.Add(new EncounterObjectValidationEntry
                    {
                        encounterObject = encounterObject,
                        validationError = string.Format("This object [{0}] is outside of the map boundaries.", encounterObject.DisplayNameWithGuid)
                    });
                    validationErrors.Add(new EncounterObjectValidationEntry
                    {
                        encounterObject = encounterObject,
                        validationError = string.Format("worldLowerBoundary[{0}] worldUpperBoundary[{1}]", worldLowerBoundary, worldUpperBoundary)
                    });
                    validationErrors.Add(new EncounterObjectValidationEntry
                    {
                        encounterObject = encounterObject,
                        validationError = string.Format(BuildPositionMessage(encounterObject))
                    });
                }
            }

            CompareLancesForDupeAIOrders();
            CompareUnitsForDupeAIOrders();
            CompareSpawnPointsForDupeHexes(validationErrors);

            isValid = validationErrors.Count == 0;
            MakeComponentDirty(this);
            return validationErrors;
        }

        private string BuildPositionMessage(EncounterObjectGameLogic encounterObjectGameLogic)
        {
            if (encounterObjectGameLogic == null)
            {
                return "Can't build position message from null object";
            }

            StringBuilder stringBuilder = new StringBuilder();
            EncounterObjectGameLogic parentGameLogic = null;
            if (encounterObjectGameLogic.transform.parent != null)
            {
                parentGameLogic = encounterObjectGameLogic.transform.parent.GetComponent<EncounterObjectGameLogic>();
            }

            if (parentGameLogic == null)
            {
                parentGameLogic = encounterObjectGameLogic;
            }

            BuildPositionEntry(parentGameLogic, stringBuilder, 0);
            foreach (EncounterObjectGameLogic child in EncounterObjectGameLogic.GetDirectChildArray<EncounterObjectGameLogic>(parentGameLogic, true))
            {
                if (child == encounterObjectGameLogic)
                {
                    stringBuilder.Append("**");
                }

                BuildPositionEntry(child, stringBuilder, 1);
            }

            return stringBuilder.ToString();
        }

        private void BuildPositionEntry(EncounterObjectGameLogic encounterObject, StringBuilder stringBuilder, int indentLevel)
        {
            if (encounterObject == null)
            {
                return;
            }

            stringBuilder.AppendLine(string.Format("{0}[{1}] - pos[{2}]", new string('\t', indentLevel), encounterObject.DisplayNameWithGuid, encounterObject.transform.position));
        }

        private LanceSpawnerGameLogic[] LanceSpawnerList
        {
            get
            {
                if (lanceSpawnerList == null)
                {
                    lanceSpawnerList = GetComponentsInChildren<LanceSpawnerGameLogic>();
                }

                return lanceSpawnerList;
            }
        }

        private UnitSpawnPointGameLogic[] UnitSpawnPointList
        {
            get
            {
                if (unitSpawnPointList == null)
                {
                    unitSpawnPointList = GetComponentsInChildren<UnitSpawnPointGameLogic>();
                }

                return unitSpawnPointList;
            }
        }

        public bool CanCheckObjective()
        {
            if (!EncounterLayerParent.encounterBegan)
            {
                return false;
            }

            for (int i = 0; i < LanceSpawnerList.Length; i++)
            {
                if (LanceSpawnerList[i].isSpawning)
                {
                    return false;
                }
            }

            for (int i = 0; i < UnitSpawnPointList.Length; i++)
            {
                if (UnitSpawnPointList[i].IsSpawning)
                {
                    return false;
                }
            }

            return true;
        }

        public void UpdateEncounterLayerVersionMetaData()
        {
            MetadataDatabase.Instance.UpdateContractTypeVersion(SupportedContractTypeValue.ID, releasedVersion);
            LogMessage(string.Format("Updating version for ContractTypeID[{0}] ContractTypeName[{1}] to version [{2}]", SupportedContractTypeValue.ID, SafeGetContractTypeName(), releasedVersion));
        }

        private string SafeGetContractTypeName()
        {
            if (SupportedContractTypeValue == null)
            {
                return "INVALID_UNSET";
            }

            return SupportedContractTypeValue.Name;
        }

        private void CompareLancesForDupeAIOrders()
        {
            LanceSpawnerGameLogic[] lanceSpawners = GetComponentsInChildren<LanceSpawnerGameLogic>();
            for (int i = 0; i < lanceSpawners.Length; i++)
            {
                LanceSpawnerGameLogic lanceSpawner1 = lanceSpawners[i];
                for (int j = i + 1; j < lanceSpawners.Length; j++)
                {
                    LanceSpawnerGameLogic lanceSpawner2 = lanceSpawners[j];
                    CompareAIComponents(lanceSpawner1, lanceSpawner2);
                }
            }
        }

        private void CompareUnitsForDupeAIOrders()
        {
            UnitSpawnPointGameLogic[] unitSpawnPoints = GetComponentsInChildren<UnitSpawnPointGameLogic>();
            for (int i = 0; i < unitSpawnPoints.Length; i++)
            {
                UnitSpawnPointGameLogic unitSpawnPoint1 = unitSpawnPoints[i];
                for (int j = i + 1; j < unitSpawnPoints.Length; j++)
                {
                    UnitSpawnPointGameLogic unitSpawnPoint2 = unitSpawnPoints[j];
                    CompareAIComponents(unitSpawnPoint1, unitSpawnPoint2);
                }
            }
        }

        private void CompareAIComponents(IAIOrderListContainer aiOrderListContainer1, IAIOrderListContainer aiOrderListContainer2)
        {
            AIOrderList aiOrderList1 = aiOrderListContainer1.GetAIOrderList();
            AIOrderList aiOrderList2 = aiOrderListContainer2.GetAIOrderList();
            for (int i = 0; i < aiOrderList1.Count; i++)
            {
                AIOrder aiOrder1 = aiOrderList1[i];
                for (int j = 0; j < aiOrderList2.Count; j++)
                {
                    AIOrder aiOrder2 = aiOrderList2[j];
                    if (aiOrder1 == aiOrder2)
                    {
                        string message = string.Format("!!!!!Two unit spawners are sharing the same instance of an AIOrder. Spawner1[{0}].AIOrderIndex[{1}] - Spawner1[{2}].AIOrderIndex[{3}]!!!!!\r\nOn the encounterLayerParent, you should click Save Data - V2, then Load Data - V2 to fix this problem.", aiOrderListContainer1.GetName(), i, aiOrderListContainer2.GetName(), j);
                        logger.LogError(message, this);
                        Console.Beep();
                    }
                }
            }
        }

        private void CompareSpawnPointsForDupeHexes(List<EncounterObjectValidationEntry> validationErrors)
        {
        }

        public GameObject GetCameraStartForTeamGuid(string localPlayerTeamGuid)
        {
            GameObject cameraStart = null;
            PlayerLanceSpawnerGameLogic[] playerLanceSpawners = GetComponentsInChildren<PlayerLanceSpawnerGameLogic>();
            for (int i = 0; i < playerLanceSpawners.Length && cameraStart == null; i++)
            {
                PlayerLanceSpawnerGameLogic playerLanceSpawner = playerLanceSpawners[i];
                if (playerLanceSpawner.teamDefinitionGuid == localPlayerTeamGuid)
                {
                    Transform[] transforms = playerLanceSpawner.GetComponentsInChildren<Transform>();
                    for (int j = 0; j < transforms.Length; j++)
                    {
                        if (transforms[j].name == "CameraStart")
                        {
                            cameraStart = transforms[j].gameObject;
                            break;
                        }
                    }
                }
            }

            return cameraStart;
        }

        private List<EncounterObjectValidationEntry> ValidatePlayerLances()
        {
            List<EncounterObjectValidationEntry> validationErrors = new List<EncounterObjectValidationEntry>();
            PlayerLanceSpawnerGameLogic[] playerLanceSpawners = GetComponentsInChildren<PlayerLanceSpawnerGameLogic>();
            int player1LanceCount = 0;
            int player2LanceCount = 0;

            for (int i = 0; i < playerLanceSpawners.Length; i++)
            {
                if (playerLanceSpawners[i].teamDefinitionGuid == "bf40fd39-ccf9-47c4-94a6-061809681140")
                {
                    player1LanceCount++;
                }
                else if (playerLanceSpawners[i].teamDefinitionGuid == "757173dd-b4e1-4bb5-9bee-d78e623cc867")
                {
                    player2LanceCount++;
                }
            }

            string lanceCountError = "You need exactly [{0}] player lance(s) for play style [{1}] but there were [{2}]";
            switch (encounterPlayStyle)
            {
                case EncounterPlayStyle.SinglePlayer:
                    if (player1LanceCount != 1)
                    {
                        validationErrors.Add(new EncounterObjectValidationEntry { encounterObject = this, validationError = string.Format(lanceCountError, 1, encounterPlayStyle, player1LanceCount) });
                    }

                    if (player2LanceCount != 0)
                    {
                        validationErrors.Add(new EncounterObjectValidationEntry { encounterObject = this, validationError = string.Format(lanceCountError, 0, encounterPlayStyle, player2LanceCount) });
                    }
                    break;

                case EncounterPlayStyle.MultiPlayerVersus:
                case EncounterPlayStyle.MultiPlayerCoOp:
                    if (player1LanceCount != 1)
                    {
                        validationErrors.Add(new EncounterObjectValidationEntry { encounterObject = this, validationError = string.Format(lanceCountError, 1, encounterPlayStyle, player1LanceCount) });
                    }

                    if (player2LanceCount != 1)
                    {
                        validationErrors.Add(new EncounterObjectValidationEntry { encounterObject = this, validationError = string.Format(lanceCountError, 1, encounterPlayStyle, player2LanceCount) });
                    }
                    break;
            }

            return validationErrors;
        }

        public void ExportContract(bool prompt)
        {
            ContractAdapter contractAdapter = Utilities.UnityUtils.EnsureJustOneComponent<ContractAdapter>(gameObject);
            contractAdapter.ExportContractFromEditor();

            string fileName = null;
            if (!prompt)
            {
                if (string.IsNullOrEmpty(contractDefId) || contractDefId == ContractDef_INVALID_UNSET)
                {
                    fileName = ContractTypeEnumeration.GetDefaultTemplateFilename(SupportedContractTypeValue) + ".json";
                }
                else
                {
                    fileName = contractDefId + ".json";
                }
            }

            contractAdapter.SaveContract(prompt, fileName);
            MakeComponentDirty(this);
        }

        public void ApplyContractOverride(ContractOverride contractOverride, bool fromEditorApplyButton)
        {
            stopTellingMeAboutMissingContractFields = false;
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary = new Dictionary<string, EncounterObjectGameLogic>();
            BuildEncounterObjectDictionary(encounterObjectDictionary);

            startingFogOfWarVisibility = contractOverride.startingFogOfWarVisibility;
            if (mapEncounterLayerDataCells != null)
            {
                for (int x = 0; x < mapEncounterLayerDataCells.GetLength(1); x++)
                {
                    for (int z = 0; z < mapEncounterLayerDataCells.GetLength(0); z++)
                    {
                        mapEncounterLayerDataCells[x, z].FogOfWarValue = startingFogOfWarVisibility;
                    }
                }
            }

            OverrideDialogue(contractOverride, encounterObjectDictionary);

            for (int i = 0; i < contractOverride.contractObjectiveList.Count; i++)
            {
                ContractObjectiveOverride contractObjectiveOverride = contractOverride.contractObjectiveList[i];
                ContractObjectiveGameLogic contractObjective = SafeGetEncounterObjectByGuid<ContractObjectiveGameLogic>(encounterObjectDictionary, contractObjectiveOverride.GUID, contractObjectiveOverride.title);
                if (contractObjective != null)
                {
                    contractObjective.ApplyContractOverride(contractObjectiveOverride, encounterObjectDictionary);
                }
                else
                {
                    ShowMissingContractElementWarning("Contract Objective", contractObjectiveOverride.title, contractObjectiveOverride.GUID);
                }
            }

            for (int i = 0; i < contractOverride.objectiveList.Count; i++)
            {
                ObjectiveOverride objectiveOverride = contractOverride.objectiveList[i];
                ObjectiveGameLogic objective = SafeGetEncounterObjectByGuid<ObjectiveGameLogic>(encounterObjectDictionary, objectiveOverride.GUID, objectiveOverride.title);
                if (objective != null)
                {
                    objective.ApplyContractOverride(objectiveOverride, encounterObjectDictionary);
                }
                else
                {
                    ShowMissingContractElementWarning("Objective", objectiveOverride.title, objectiveOverride.GUID);
                }
            }

            for (int i = 0; i < contractOverride.artilleryObjectiveList.Count; i++)
            {
                string artilleryObjectiveName = string.Format("ArtilleryObjective[{0}]", i);
                ArtilleryObjectiveOverride artilleryObjectiveOverride = contractOverride.artilleryObjectiveList[i];
                ArtilleryObjective artilleryObjective = SafeGetEncounterObjectByGuid<ArtilleryObjective>(encounterObjectDictionary, artilleryObjectiveOverride.GUID, artilleryObjectiveName);
                if (artilleryObjective != null)
                {
                    artilleryObjective.ApplyContractOverride(artilleryObjectiveOverride, encounterObjectDictionary);
                }
                else
                {
                    ShowMissingContractElementWarning("Artillery Objective", artilleryObjectiveName, artilleryObjectiveOverride.GUID);
                }
            }

            for (int i = 0; i < contractOverride.buildingList.Count; i++)
            {
                BuildingOverride buildingOverride = contractOverride.buildingList[i];
                List<ITaggedItem> buildings = Combat.ItemRegistry.GetObjectsOfTypeWithTagSet(TaggedObjectType.ObstructionGameLogic, buildingOverride.requiredTagsOnBuilding);
                for (int j = 0; j < buildings.Count; j++)
                {
                    (buildings[j] as ObstructionGameLogic).overrideBuildingName = buildingOverride.buildingName;
                }

                if (buildings.Count == 0)
                {
                    ShowMissingContractElementWarning("Building Override", buildingOverride.buildingName, buildingOverride.requiredTagsOnBuilding != null ? buildingOverride.requiredTagsOnBuilding.ToString() : "empty tagset");
                }
            }

            ScaledBuildingStructurePoints[] scaledStructurePointsList = Combat.Constants.ScaledBuildingStructurePointsList;
            if (scaledStructurePointsList != null && scaledStructurePointsList.Length != 0)
            {
                scaledStructurePointsList = scaledStructurePointsList.OrderBy(x => Math.Abs(x.Difficulty - contractOverride.finalDifficulty)).ToArray();
                int matchingDifficulty = scaledStructurePointsList[0].Difficulty;
                scaledStructurePointsList = scaledStructurePointsList.Where(x => x.Difficulty == matchingDifficulty).ToArray();
                Utilities.Shuffle(scaledStructurePointsList, Combat.NetworkRandom);
                ScaledBuildingStructurePoints scaledStructurePoints = scaledStructurePointsList[0];

                List<ObstructionGameLogic> obstructions = Combat.ItemRegistry.GetObjectsOfType<ObstructionGameLogic>(TaggedObjectType.ObstructionGameLogic);
                for (int i = 0; i < obstructions.Count; i++)
                {
                    obstructions[i].ApplyContractOverride(contractOverride, scaledStructurePoints);
                }
            }

            for (int i = 0; i < contractOverride.extractionOverrideList.Count; i++)
            {
                ExtractionOverride extractionOverride = contractOverride.extractionOverrideList[i];
                encounterObjectDictionary.TryGetValue(extractionOverride.GUID, out EncounterObjectGameLogic extractionObject);
                DropshipExtractionChunkGameLogic extractionChunk = extractionObject as DropshipExtractionChunkGameLogic;
                OccupyRegionObjective occupyRegionObjective = extractionObject as OccupyRegionObjective;
                if (extractionChunk != null)
                {
                    extractionChunk.ApplyExtractionOverride(extractionOverride);
                }
                else if (occupyRegionObjective != null)
                {
                    occupyRegionObjective.ApplyExtractionOverride(extractionOverride);
                }
                else
                {
                    ShowMissingContractElementWarning("ExtractionOverride", extractionOverride.name, extractionOverride.GUID);
                }
            }

            for (int i = 0; i < contractOverride.chunkList.Count; i++)
            {
                ChunkOverride chunkOverride = contractOverride.chunkList[i];
                EncounterChunkGameLogic chunk = SafeGetEncounterObjectByGuid<EncounterChunkGameLogic>(encounterObjectDictionary, chunkOverride.GUID, chunkOverride.name);
                if (chunk != null)
                {
                    chunk.ApplyContractOverride(chunkOverride, encounterObjectDictionary);
                }
                else
                {
                    ShowMissingContractElementWarning("Chunk", chunkOverride.name, chunkOverride.GUID);
                }
            }

            AutoCompleteGameLogic autoCompleteGameLogic = GetComponent<AutoCompleteGameLogic>();
            if (autoCompleteGameLogic != null)
            {
                autoCompleteGameLogic.overrideAutoCompleteDialogueId = contractOverride.overrideAutoCompleteDialogueId;
                autoCompleteGameLogic.overwriteMissionCompleteWhenAutoComplete = contractOverride.overwriteMissionCompleteWhenAutoComplete;
            }

            ApplyTeamOverride(contractOverride.player1Team, encounterObjectDictionary, fromEditorApplyButton);
            ApplyTeamOverride(contractOverride.player2Team, encounterObjectDictionary, fromEditorApplyButton);
            ApplyTeamOverride(contractOverride.employerTeam, encounterObjectDictionary, fromEditorApplyButton);
            ApplyTeamOverride(contractOverride.employersAllyTeam, encounterObjectDictionary, fromEditorApplyButton);
            ApplyTeamOverride(contractOverride.targetTeam, encounterObjectDictionary, fromEditorApplyButton);
            ApplyTeamOverride(contractOverride.targetsAllyTeam, encounterObjectDictionary, fromEditorApplyButton);
            ApplyTeamOverride(contractOverride.neutralToAllTeam, encounterObjectDictionary, fromEditorApplyButton);
            ApplyTeamOverride(contractOverride.hostileToAllTeam, encounterObjectDictionary, fromEditorApplyButton);

            if (contractOverride.contract != null && contractOverride.contract.MoraleOverride.HasValue)
            {
                SetPlayer1MoraleOverride(contractOverride.contract.MoraleOverride);
            }
        }

        private void OverrideDialogue(ContractOverride contractOverride, Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            EmptyCustomChunkGameLogic dynamicDialogueChunk = SafeGetEncounterObjectByGuid<EmptyCustomChunkGameLogic>(encounterObjectDictionary, dynamicDialogueChunkGuid, dynamicDialogueChunkGuid, this, true, Combat);

            for (int i = 0; i < contractOverride.dialogueList.Count; i++)
            {
                DialogueOverride dialogueOverride = contractOverride.dialogueList[i];
                DialogueGameLogic dialogue = SafeGetEncounterObjectByGuid<DialogueGameLogic>(encounterObjectDictionary, dialogueOverride.GUID, dialogueOverride.name, dynamicDialogueChunk, true, Combat);
                if (dialogue != null)
                {
                    dialogue.ApplyContractOverride(dialogueOverride, encounterObjectDictionary);
                }
                else
                {
                    ShowMissingContractElementWarning("Dialogue", dialogueOverride.name, dialogueOverride.GUID);
                }
            }

            foreach (AutoCompleteGameLogic autoCompleteGameLogic in GetComponentsInChildren<AutoCompleteGameLogic>())
            {
                autoCompleteGameLogic.OverrideConversation();
            }
        }

        public void ApplyTeamOverride(TeamOverride teamOverride, Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary, bool fromEditorApplyButton)
        {
            for (int i = 0; i < teamOverride.lanceOverrideList.Count; i++)
            {
                LanceOverride lanceOverride = teamOverride.lanceOverrideList[i];
                LanceSpawnerGameLogic lanceSpawner = SafeGetEncounterObjectByGuid<LanceSpawnerGameLogic>(encounterObjectDictionary, lanceOverride.GUID, lanceOverride.name);
                if (lanceSpawner != null)
                {
                    lanceSpawner.ApplyContractOverride(lanceOverride, encounterObjectDictionary, fromEditorApplyButton);
                }
                else
                {
                    ShowMissingContractElementWarning("Lance", lanceOverride.name, lanceOverride.GUID);
                }
            }
        }

        public void OverrideTeamFactions(ContractOverride contractOverride, TurnDirector turnDirector)
        {
            OverrideTeamFaction(turnDirector, contractOverride.player1Team);
            OverrideTeamFaction(turnDirector, contractOverride.player2Team);
            OverrideTeamFaction(turnDirector, contractOverride.employerTeam);
            OverrideTeamFaction(turnDirector, contractOverride.employersAllyTeam);
            OverrideTeamFaction(turnDirector, contractOverride.targetTeam);
            OverrideTeamFaction(turnDirector, contractOverride.targetsAllyTeam);
            OverrideTeamFaction(turnDirector, contractOverride.neutralToAllTeam);
            OverrideTeamFaction(turnDirector, contractOverride.hostileToAllTeam);
        }

        private void OverrideTeamFaction(TurnDirector turnDirector, TeamOverride teamOverride)
        {
            Team team = turnDirector.GetTurnActorByUniqueId(teamOverride.teamGuid) as Team;
            if (team == null)
            {
                ShowMissingContractElementWarning("Team", teamOverride.teamName, teamOverride.teamGuid);
                return;
            }

            FactionValue factionValue = FactionEnumeration.GetFactionByName(teamOverride.faction);
            team.FactionValue = factionValue;
        }

        public static void ShowMissingContractElementWarning(string typeName, string fieldName, string guid)
        {
            string message = string.Format("{0} contract element not found for field [{1}] [{2}]", typeName, fieldName, guid);
        }

        public static EncounterObjectType SafeGetEncounterObjectByGuid<EncounterObjectType>(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary, string guid, string objectName, EncounterObjectGameLogic parentGameLogic = null, bool createIfMissing = false, CombatGameState combat = null) where EncounterObjectType : EncounterObjectGameLogic
        {
            EncounterObjectType encounterObject = default(EncounterObjectType);

            if (!string.IsNullOrEmpty(guid) && encounterObjectDictionary.ContainsKey(guid))
            {
                EncounterObjectGameLogic foundObject = encounterObjectDictionary[guid];
                encounterObject = foundObject as EncounterObjectType;
                if (encounterObject == null)
                {
                    logger.LogError(string.Format("Looking for [{0}] with id [{1}] - found [{2}] but it was the wrong type [{3}]", objectName, guid, foundObject != null ? foundObject.Name : null, foundObject != null ? foundObject.GetType() : null), foundObject);
                }
            }
            else if (createIfMissing)
            {
                encounterObject = CreateNewEncounterObject<EncounterObjectType>(parentGameLogic, objectName, guid, encounterObjectDictionary, combat);
            }
            else
            {
                logger.LogError(string.Format("PROBLEM - Can't find [{0}] with id [{1}] in the encounter layer. Using whatever was configured in the encounterlayer since we can't override it. Expect mechs not to spawn, or very wrong mechs. Who knows, you might get lucky though.", objectName, guid));
            }

            return encounterObject;
        }

        private static EncounterObjectType CreateNewEncounterObject<EncounterObjectType>(EncounterObjectGameLogic parentGameLogic, string name, string guid, Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary, CombatGameState combat) where EncounterObjectType : EncounterObjectGameLogic
        {
            GameObject newGameObject = new GameObject(name);
            newGameObject.AddComponent<EncounterObjectType>();
            EncounterObjectType encounterObject = newGameObject.GetComponent<EncounterObjectType>();
            encounterObject.encounterObjectGuid = guid;
            encounterObject.transform.SetParent(parentGameLogic.transform);
            encounterObjectDictionary[guid] = encounterObject;
            encounterObject.AlwaysInit(combat);
            encounterObject.BuildItemRegistry(combat);
            return encounterObject;
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        private List<string> allEncounterObjectGameLogicGuids = new List<string>();
        [SerializableMember(SerializationTarget.SaveGame)]
        private List<float> collapsedFlimsyX = new List<float>();
        [SerializableMember(SerializationTarget.SaveGame)]
        private List<float> collapsedFlimsyZ = new List<float>();

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool alertAllLancesOnSpawn;


        [NonSerialized]
        public EncounterBoundaryChunkGameLogic encounterBoundaryChunk;
        private Texture2D encounterBoundaryTexture;
        private const int boundaryScale = 4;
        
        [fastJSON.JsonIgnore]
        public static bool stopTellingMeAboutMissingContractFields = false;

        private Vector3 oldCamPosition;

        // the encountered object tag label's actual position
        private Vector3 labelPos;

        private Quaternion oldCamRotation;

        private class LabelDraw
        {
            public EncounterObjectGameLogic encounterObject;
            private Vector3 labelPos;
            private Vector3 previousEncounterObjectPos;
            public Vector3 GetLabelPos(Camera cam, bool forceUpdate)
            {
                if (forceUpdate || previousEncounterObjectPos != encounterObject.transform.position)
                {
                    previousEncounterObjectPos = encounterObject.transform.position;
                    labelPos = cam.WorldToScreenPoint(encounterObject.GetLabelPosition());
                }
                return labelPos;
            }
        }
        public bool updateLabelDrawList = true;
        private List<LabelDraw> labelDrawList = new List<LabelDraw>();
        private readonly string dynamicDialogueChunkGuid = "DynamicDialogue";

        private bool updateCameraPosition = false;

        public EncounterLayerData()
        {

        }

        public void SavePositionalData(bool prompt)
        {
            EncounterPositionalData encounterPositionalData = new EncounterPositionalData();
            encounterPositionalData.PopulateListFromEncounterLayer(this);
            string path = null;

            Scene currentScene = SceneManager.GetActiveScene();
            string folderPath = Utilities.PathUtils.GetFolderOnly(currentScene.path);
            string fileName = MapMetaDataExporter.GetEncounterLayerDataName(this.name).Replace("_LayerData", "_PositionalData.json");

            if (!prompt)
            {
                path = Utilities.PathUtils.EnsureAppendingForwardSlash(folderPath) + fileName;
            }

            if (!string.IsNullOrEmpty(path))
            {
                string json = encounterPositionalData.ToJSON();
                System.IO.File.WriteAllText(path, json);

#if UNITY_EDITOR
                UnityEditor.AssetDatabase.Refresh();
#endif
            }
        }

        public void LoadPositionalData()
        {
            string path = null;

#if UNITY_EDITOR
            Scene currentScene = UnityEditor.SceneManagement.EditorSceneManager.GetActiveScene();
            string folderPath = Utilities.PathUtils.GetFolderOnly(currentScene.path);
            string fileName = MapMetaDataExporter.GetEncounterLayerDataName(this.name).Replace("_LayerData", "_PositionalData.json");

            path = Utilities.PathUtils.EnsureAppendingForwardSlash(folderPath) + fileName;

            if (!System.IO.File.Exists(path))
            {
                string[] pathSplit = path.Split('/');
                pathSplit = (from i in pathSplit
                             where i.ToLower() != "common"
                             select i).ToArray();

                string potentialFilePath = Utilities.PathUtils.PathFromArray(pathSplit);
                if (System.IO.File.Exists(potentialFilePath))
                {
                    logger.LogError($"Unable to find file [{fileName}] using path[{path}] (common not included) in custom assets\nUsing path[{potentialFilePath}]");
                    path = potentialFilePath;
                }
                else
                {
                    path = null;
                }
            }
#else // NOT UNITY_EDITOR
            SceneManager.GetActiveScene();
#endif

            if (!string.IsNullOrEmpty(path))
            {
                string json = System.IO.File.ReadAllText(path);
                EncounterPositionalData encounterPositionalData = new EncounterPositionalData();
                encounterPositionalData.FromJSON(json);
                encounterPositionalData.ApplyPositionDataToEncounterLayer(this);
            }
        }

        /// <summary>
        /// For use when loading from a save to initialize the item registry for all objects serialized in the EncounterLayerData save
        /// structure
        /// </summary>
        public void FromSaveBuildItemRegistry()
        {
            OperateOnAllEncounterObjectGameLogic(logic =>
            {
                if (!logic.BuiltItemRegistry)
                    return;
                Combat.ItemRegistry.AddItem(logic);
            });
        }

        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);

            if (!combat.IsLoadingFromSave)
            {
                Combat.SetEncounterLayerData(this);

                // World team
                Color teamColor = UnitSpawnPointGameLogic.GetPlayerHostilityColor("421027ec-8480-4cc6-bf01-369f84a22012");
                Team worldTeam = null;
                if (Combat.IsLoadingFromSave)
                    worldTeam = Combat.GetLoadedTeamByGUID("421027ec-8480-4cc6-bf01-369f84a22012");
                if (!Combat.IsLoadingFromSave || worldTeam == null)
                    worldTeam = new Team("World", teamColor, "421027ec-8480-4cc6-bf01-369f84a22012", TeamController.Computer, true, Combat);
                Combat.TurnDirector.AddTurnActor(worldTeam);
                Combat.ItemRegistry.AddItem(worldTeam);

                // Player 1 team
                Team player1 = null;
                if (Combat.IsLoadingFromSave)
                    player1 = Combat.GetLoadedTeamByGUID("bf40fd39-ccf9-47c4-94a6-061809681140");
                if (!Combat.IsLoadingFromSave || player1 == null)
                    player1 = CreatePlayerOneTeam();
                Combat.TurnDirector.AddTurnActor(player1);
                Combat.ItemRegistry.AddItem(player1);

                // Player 1 support team
                teamColor = UnitSpawnPointGameLogic.GetPlayerHostilityColor("9ed02e70-beff-4131-952e-49d366e2f7cc");
                AITeam player1SupportTeam = null;
                if (Combat.IsLoadingFromSave)
                    player1SupportTeam = Combat.GetLoadedTeamByGUID("9ed02e70-beff-4131-952e-49d366e2f7cc") as AITeam;
                if (!Combat.IsLoadingFromSave || player1SupportTeam == null)
                    player1SupportTeam = new AITeam("Player 1 Support", teamColor, "9ed02e70-beff-4131-952e-49d366e2f7cc", true, Combat);
                Combat.TurnDirector.AddTurnActor(player1SupportTeam);
                Combat.ItemRegistry.AddItem(player1SupportTeam);
                player1.SetSupportTeam(player1SupportTeam);

                // Player 2 team
                Team player2 = null;
                if (Combat.IsLoadingFromSave)
                    player2 = Combat.GetLoadedTeamByGUID("757173dd-b4e1-4bb5-9bee-d78e623cc867");
                if (!Combat.IsLoadingFromSave || player2 == null)
                    player2 = CreatePlayerTwoTeam();
                Combat.TurnDirector.AddTurnActor(player2);
                Combat.ItemRegistry.AddItem(player2);

                // Player 2 support team
                teamColor = UnitSpawnPointGameLogic.GetPlayerHostilityColor("ec3652ee-2f77-4a96-a9ee-55309fbf3d8d");
                AITeam player2SupportTeam = null;
                if (Combat.IsLoadingFromSave)
                    player2SupportTeam = Combat.GetLoadedTeamByGUID("ec3652ee-2f77-4a96-a9ee-55309fbf3d8d") as AITeam;
                if (!Combat.IsLoadingFromSave || player2SupportTeam == null)
                    player2SupportTeam = new AITeam("Player 2 Support", teamColor, "ec3652ee-2f77-4a96-a9ee-55309fbf3d8d", true, Combat);
                Combat.TurnDirector.AddTurnActor(player2SupportTeam);
                Combat.ItemRegistry.AddItem(player2SupportTeam);
                player2.SetSupportTeam(player2SupportTeam);

                // TeamDefinitions
                foreach (TeamDefinition teamDefinition in NewTeamDefinitionList)
                {
                    Team newTeam = null;
                    teamColor = UnitSpawnPointGameLogic.GetPlayerHostilityColor(teamDefinition.GUID);

                    if (teamDefinition.playerControlsTeam)
                    {
                        newTeam = new Team(teamDefinition.name, teamColor, teamDefinition.TeamDefinitionGuid, teamDefinition.teamController, teamDefinition.shareVisionWithAlliance, Combat);
                    }
                    else
                    {
                        newTeam = new AITeam(teamDefinition.name, teamColor, teamDefinition.TeamDefinitionGuid, teamDefinition.shareVisionWithAlliance, Combat);
                    }
                    
                    newTeam.FactionValue = teamDefinition.FactionValue;                    
                    Combat.TurnDirector.AddTurnActor(newTeam);
                    Combat.ItemRegistry.AddItem(newTeam);
                }
            }

            foreach (EncounterObjectGameLogic temp in encounterObjectGameLogicList)
            {
                temp.BuildItemRegistry(Combat);
            }

            foreach (ContractObjectiveGameLogic temp in contractObjectiveGameLogicList)
            {
                temp.BuildItemRegistry(Combat);
            }

            foreach (AutoCompleteGameLogic temp in siblingAutoCompleteGameLogicList)
            {
                temp.BuildItemRegistry(Combat);
            }

            foreach (ObstructionGameLogic obstruction in externalBuildingList)
            {
                obstruction.BuildItemRegistry(Combat);
            }
        }

        private Team CreatePlayerOneTeam()
        {
            Color teamColor = UnitSpawnPointGameLogic.GetPlayerHostilityColor("bf40fd39-ccf9-47c4-94a6-061809681140");
            var checkIfMultiplayer = CheckIfMultiplayer();
            Team team;
            if (!DebugBridge.TestToolsEnabled)
            {
                team = new Team("Player 1", teamColor, "bf40fd39-ccf9-47c4-94a6-061809681140", TeamController.Player1, true, Combat, player1OverrideMoraleValue);
            }
            else
            {
                if (DebugBridge.PlayerOneIsAIControlled)
                {
                    team = new AITeam("Player 1", teamColor, "bf40fd39-ccf9-47c4-94a6-061809681140", true, Combat, true, checkIfMultiplayer);
                }
                else
                {
                    team = new Team("Player 1", teamColor, "bf40fd39-ccf9-47c4-94a6-061809681140", TeamController.Player1, true, Combat, player1OverrideMoraleValue);
                }
            }

            team.FactionValue = FactionEnumeration.GetPlayer1sMercUnitFactionValue();
            return team;
        }

        private Team CreatePlayerTwoTeam()
        {
            bool checkIfMultiplayer = CheckIfMultiplayer();
            Color teamColor = UnitSpawnPointGameLogic.GetPlayerHostilityColor("757173dd-b4e1-4bb5-9bee-d78e623cc867");

            Team team;
            if (!DebugBridge.TestToolsEnabled)
            {
                if (!checkIfMultiplayer)
                {
                    team = new AITeam("Player 2", teamColor, "757173dd-b4e1-4bb5-9bee-d78e623cc867", true, Combat);
                }
                else
                {
                    team = new Team("Player 2", teamColor, "757173dd-b4e1-4bb5-9bee-d78e623cc867", TeamController.Player2, true, Combat);
                }
            }
            else
            {
                if (checkIfMultiplayer && !DebugBridge.PlayerTwoIsAIControlled)
                {
                    team = new Team("Player 2", teamColor, "757173dd-b4e1-4bb5-9bee-d78e623cc867", TeamController.Player2, true, Combat);
                }
                else
                {
                    team = new AITeam("Player 2", teamColor, "757173dd-b4e1-4bb5-9bee-d78e623cc867", true, Combat, checkIfMultiplayer, checkIfMultiplayer);
                }
            }

            team.FactionValue = FactionEnumeration.GetPlayer2sMercUnitFactionValue();
            return team;
        }

        public static bool CheckIfMultiplayer()
        {
            bool multiplayer = false;

            if (UnityGameInstance.BattleTechGame != null
                && UnityGameInstance.BattleTechGame.NetworkGameInstance != null)
            {
                multiplayer = UnityGameInstance.BattleTechGame.NetworkGameInstance.IsNetworkGameActive();
            }

            return multiplayer;
        }

        public EncounterBoundaryChunkGameLogic CalculateEncounterBoundary()
        {
            encounterBoundaryChunk = GetComponentInChildren<EncounterBoundaryChunkGameLogic>();
            if (encounterBoundaryChunk != null)
            {
                encounterBoundaryChunk.RebuildEncounterBoundaryRectList();
            }

            return encounterBoundaryChunk;
        }

        public bool IsInEncounterBounds(Vector3 worldPosition)
        {
            if (encounterBoundaryChunk == null)
            {
                return true;
            }

            return encounterBoundaryChunk.IsInEncounterBounds(worldPosition);
        }

        public Texture2D GetEncounterBoundaryTexture()
        {
            if (encounterBoundaryTexture == null)
            {
                int boundaryCutOffMin = SplatMapInfo.mapBoundaryWidth;
                int boundaryCutOffMax = 2048 - SplatMapInfo.mapBoundaryWidth;

                CalculateEncounterBoundary();

                if (encounterBoundaryChunk != null && encounterBoundaryChunk.encounterBoundaryRectList.Count > 0)
                {
                    encounterBoundaryTexture = new Texture2D(2048 / boundaryScale, 2048 / boundaryScale, TextureFormat.ARGB32, false);
                    Color[] pixels = encounterBoundaryTexture.GetPixels();
                    for (int i = 0; i < pixels.Length; i++)
                    {
                        pixels[i] = Color.black;
                    }

                    encounterBoundaryTexture.SetPixels(pixels);

                    for (int i = 0; i < encounterBoundaryChunk.encounterBoundaryRectList.Count; i++)
                    {
                        Rect rect = encounterBoundaryChunk.encounterBoundaryRectList[i].rect;

                        int x = (int)rect.x;
                        int y = (int)rect.y;
                        for (int yr = 0; yr < rect.height; yr++)
                        {
                            for (int xr = 0; xr < rect.width; xr++)
                            {
                                int pixelX = xr + (1024 + x);
                                int pixelY = yr + (1024 + y);

                                if (boundaryCutOffMin < pixelX && pixelX < boundaryCutOffMax &&
                                    boundaryCutOffMin < pixelY && pixelY < boundaryCutOffMax)
                                {
                                    encounterBoundaryTexture.SetPixel(pixelX / boundaryScale, pixelY / boundaryScale, Color.white);
                                }
                            }
                        }
                    }

                    encounterBoundaryTexture.Apply();

                    // This works to make the image positive for 2D image effect rendering with the UI ray casting.
                    // It reverses the black and white areas.
                    Material sdfMaterial = new Material(Shader.Find("Hidden/BT-ConvertToSDF"));
                    RenderTexture tmp = RenderTexture.GetTemporary(encounterBoundaryTexture.width, encounterBoundaryTexture.height, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);
                    Graphics.Blit(encounterBoundaryTexture, tmp, sdfMaterial, 0);
                    RenderTexture.active = tmp;
                    encounterBoundaryTexture.ReadPixels(new Rect(0, 0, encounterBoundaryTexture.width, encounterBoundaryTexture.height), 0, 0);
                    encounterBoundaryTexture.Apply();
                    RenderTexture.active = null;
                }
            }
            return encounterBoundaryTexture;
        }

        public override void ContractInitialize()
        {
            base.ContractInitialize();
            LoadSoundBank();

            CalculateBuildingCells();

            List<ITaggedItem> taggedItems = Combat.ItemRegistry.GetObjectsOfType(TaggedObjectType.BuildingTeamAssignment);
            foreach (ITaggedItem taggedItem in taggedItems)
            {
                BuildingTeamAssignmentGameLogic logic = taggedItem as BuildingTeamAssignmentGameLogic;
                if (logic != null)
                {
                    logic.AssignBuildingsToTeam();
                }
            }

            foreach (EncounterObjectGameLogic temp in encounterObjectGameLogicList)
            {
                temp.ContractInitialize();
            }

            foreach (ContractObjectiveGameLogic temp in contractObjectiveGameLogicList)
            {
                temp.ContractInitialize();
            }

            foreach (AutoCompleteGameLogic temp in siblingAutoCompleteGameLogicList)
            {
                temp.ContractInitialize();
            }

            if (!Combat.IsLoadingFromSave)
            {
                responseGroup.ContractInitialize(this);
                responseGroup.ListenToMessages(Combat.MessageCenter);
            }

            foreach (ObstructionGameLogic obstruction in externalBuildingList)
            {
                obstruction.ContractInitialize();
            }

            if (alertAllLancesOnSpawn)
            {
                foreach (ITaggedItem lanceItem in Combat.ItemRegistry.GetObjectsOfType(TaggedObjectType.LanceSpawner))
                {
                    LanceSpawnerGameLogic logic = lanceItem as LanceSpawnerGameLogic;
                    if (logic != null)
                    {
                        logic.alertLanceOnSpawn = true;
                    }
                }
            }

            Combat.TurnDirector.SetTurnDirectorBehavior(turnDirectorBehavior);
        }

        public void SetPlayer1MoraleOverride(int? val)
        {
            player1OverrideMoraleValue = val;
            if (Combat.LocalPlayerTeam != null)
            {
                Combat.LocalPlayerTeam.ReinitializeMorale(val);
            }
        }

        [NonSerialized]
        [HideInInspector]
        private int? player1OverrideMoraleValue;

        public override void GetSelectedUnitData(MetadataDatabase mdd, StringBuilder stringBuilder, int indentLevel)
        {
            base.GetSelectedUnitData(mdd, stringBuilder, indentLevel);

            var moodController = FindObjectOfType<BattleTech.Rendering.Mood.MoodController>();
            if (moodController != null)
            {
                ContractOverride.AppendLabeledLine(stringBuilder, "Mood", moodController.CurrentMood.uniqueFriendlyName, indentLevel);
            }
            else
            {
                ContractOverride.AppendLabeledLine(stringBuilder, "Mood", "NO MOOD CONTROLLER FOUND", indentLevel);
            }
        }

        public void InitBuildingFromSave(Building building)
        {
            foreach (EncounterObjectGameLogic encounterObjectGameLogic in AllEncounterObjectGameLogics)
            {
                ObstructionGameLogic obstruction = encounterObjectGameLogic as ObstructionGameLogic;
                if (obstruction == null || obstruction.BuildingRepGuid != building.GUID)
                    continue;
                obstruction.InitBuildingFromSave(building);
                break;
            }
        }

        public void SpawnDropshipsFromSave(CombatGameState combat)
        {
            var dropshipSpawns = combat.DropshipSpawns;
            foreach (var dropshipSpawn in dropshipSpawns)
            {
                dropshipSpawn.FromSaveSpawn(combat, AllEncounterObjectGameLogics);
            }
        }

        public override void WillLoadFromSave()
        {
            base.WillLoadFromSave();
            responseGroup.WillLoadFromSave();
            OperateOnAllEncounterObjectGameLogic(x => x.WillLoadFromSave(), false);
        }


        public override void BeforeSave()
        {
            base.BeforeSave();
            allEncounterObjectGameLogicGuids.Clear();
            responseGroup.BeforeSave();


            OperateOnAllEncounterObjectGameLogic(x =>
            {
                x.BeforeSave();
                allEncounterObjectGameLogicGuids.Add(x.encounterObjectGuid);
            }, false);

            var independentFlimsies = GetIndependentFlimsies();
            if (independentFlimsies == null)
            {
                return;
            }
            for (int i = 0; i < independentFlimsies.Length; i++)
            {
                DestructibleObject destructibleObject = independentFlimsies[i];
                if (destructibleObject == null)
                {
                    continue;
                }
                if (destructibleObject.isCollapsed || destructibleObject.simpleFlimsyCollapse)
                {
                    RecordFlimsyLocation(destructibleObject.startingPosition);
                }
            }
        }

        private void BeforeLoad(ContractOverride contractOverride)
        {
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary = new Dictionary<string, EncounterObjectGameLogic>();
            BuildEncounterObjectDictionary(encounterObjectDictionary);

            if (contractOverride == null)
            {
                return;
            }

            OverrideDialogue(contractOverride, encounterObjectDictionary);
        }

        public override void AfterLoad()
        {
            base.AfterLoad();
            OperateOnAllEncounterObjectGameLogic(x => x.AfterLoad(), false);
        }

        public override void EncounterResume(BattleTech.Data.LoadRequest loadRequest)
        {
            base.EncounterResume(loadRequest);
            responseGroup.AlwaysInit(Combat);
            responseGroup.EncounterResume(loadRequest);
            

            foreach (var dropshipSpawn in Combat.DropshipSpawns)
            {
                dropshipSpawn.FromSaveApplyHeraldry();
            }

            var checkCount = 0;
            OperateOnAllEncounterObjectGameLogic(x =>
            {
                checkCount++;
                x.EncounterResume(loadRequest);
                if (!allEncounterObjectGameLogicGuids.Contains(x.encounterObjectGuid))
                {
                    Debug.LogError($"EncounterObiectGUID {x.encounterObjectGuid} missing from allEncounterObjectGameLogicGuids");
                }
            }, false);

            if (checkCount < allEncounterObjectGameLogicGuids.Count)
            {
                Debug.LogError($"allEncounterObjectGameLogicGuids has {allEncounterObjectGameLogicGuids.Count - checkCount} extra guids!");
                var encounterObjectGameLogics = AllEncounterObjectGameLogics;
                foreach (var guid in allEncounterObjectGameLogicGuids)
                {
                    var foundMatch = false;
                    foreach (var encObj in encounterObjectGameLogics)
                    {
                        if (encObj.encounterObjectGuid == guid)
                        {
                            foundMatch = true;
                            break;
                        }
                    }

                    if (!foundMatch)
                    {
                        Debug.LogError($"Missing GUID {guid}");
                    }
                }
            }

            allEncounterObjectGameLogicGuids.Clear();
            
            foreach (DestructibleObjectGroup destructibleObjectGroup in AllDestructibleObjectGroups)
            {
                if (destructibleObjectGroup == null)
                    continue;
                destructibleObjectGroup.EncounterResume();
            }

            var independentFlimsies = GetIndependentFlimsies();
            if (independentFlimsies == null)
            {
                return;
            }
            for (int i = 0; i < independentFlimsies.Length; i++)
            {
                DestructibleObject destructibleObject = independentFlimsies[i];
                if (destructibleObject == null)
                {
                    continue;
                }
                Vector3 pos = destructibleObject.startingPosition;
                if (IsRecordedFlimsyLocation(pos))
                {
                    if (destructibleObject.destructType == DestructibleObject.DestructType.flimsyStruct)
                    {
                        destructibleObject.SetStartingHealth(0);
                    }
                    else
                    {
                        destructibleObject.gameObject.SetActive(false);
                    }
                }
            }
        }

        private DestructibleObject[] GetIndependentFlimsies()
        {
            if (Terrain.activeTerrain == null)
            {
                return null;
            }

            DestructionConstants destructionConstants = Terrain.activeTerrain.GetComponent<DestructionConstants>();
            if (destructionConstants == null)
            {
                return null;
            }

            return destructionConstants.bakedIndependentFlimsies;
        }

        /// <summary>
        /// Checks to see if this flimsy we're requesting corresponds to a flimsy we
        /// recorded at collapse (pre-save).
        /// </summary>
        private bool IsRecordedFlimsyLocation(Vector3 pos)
        {
            float posx = pos.x;
            float posz = pos.z;
            for (int i = 0; i < collapsedFlimsyX.Count; i++)
            {
                float collx = collapsedFlimsyX[i];
                float collz = collapsedFlimsyZ[i];


                float dx = posx - collx;
                float dy = posz - collz;

                if (dx * dx + dy * dy <= RADIUS_SQUARED)
                {
                    return true;
                }
            }
            return false;
        }

        private void RecordFlimsyLocation(Vector3 pos)
        {
            float posx = pos.x;
            float posz = pos.z;

            // let's verify that it's not in the list
            for (int i = 0; i < collapsedFlimsyX.Count; i++)
            {
                float collx = collapsedFlimsyX[i];
                float collz = collapsedFlimsyZ[i];

                float dx = posx - collx;
                float dy = posz - collz;

                if (dx * dx + dy * dy <= RADIUS_SQUARED)
                {
                    // Just in case?  Avoid dupes.
                    return;
                }
            }
            collapsedFlimsyX.Add(posx);
            collapsedFlimsyZ.Add(posz);
        }


        /// <summary>
        /// Should the error cheacking console log the failure to find the data?
        /// </summary>
        public override bool ShouldLogUnitData()
        {
            return true;
        }
        
        private void LoadSoundBank()
        {
            if (!string.IsNullOrEmpty(audioEventDefId) && audioEventDefId != "NONE")
            {
                AudioEventManager.LoadAudioEventDef(audioEventDefId);
            }
            else
            {
                logger.LogWarning("null audioEventDefId - DialogueAudioEvents won't happen for this level.");
            }
        }

        void CalculateBuildingCells()
        {
            List<string> missingGuids = new List<string>();
            ObstructionGameLogic[] obstructionGameLogics = FindObjectsOfType<ObstructionGameLogic>();

            Dictionary<string, ObstructionGameLogic> guidToObstruction = new Dictionary<string, ObstructionGameLogic>();

            for (int i = 0; i < obstructionGameLogics.Length; i++)
            {
                ObstructionGameLogic obstructionGameLogic = obstructionGameLogics[i];
                obstructionGameLogic.InitForCalculateBuildingCells();
                guidToObstruction[obstructionGameLogic.encounterObjectGuid] = obstructionGameLogic;
            }

            for (int x = 0; x < mapEncounterLayerDataCells.GetLength(1); x++)
            {
                for (int z = 0; z < mapEncounterLayerDataCells.GetLength(0); z++)
                {
                    mapEncounterLayerDataCells[x, z].ConnectReferences(Combat.MapMetaData.mapTerrainDataCells[x, z], Combat.ItemRegistry);

                    if (mapEncounterLayerDataCells[x, z].HasBuilding)
                    {
                        List<BuildingRaycastHit> buildingList = mapEncounterLayerDataCells[x, z].buildingList;
                        for (var i = 0; i < buildingList.Count; i++)
                        {
                            BuildingRaycastHit building = buildingList[i];
                            if (guidToObstruction.ContainsKey(building.buildingGuid))
                            {
                                guidToObstruction[building.buildingGuid].AddMapEncounterLayerDataCell(mapEncounterLayerDataCells[x, z], x, z);
                            }
                            else if(!missingGuids.Contains(buildingList[i].buildingGuid))
                            {
                                logger.LogError($"Stale MapData detected. If you're playing from Main in the editor, this isn't a real problem. Reexport the map and this message should go away. Building found in the encounter layer's cells [{buildingList[i].buildingGuid}] was not found in the encounter layer hierarchy.");
                                missingGuids.Add(buildingList[i].buildingGuid);
                            }
                        }
                    }

                    mapEncounterLayerDataCells[x, z].relatedTerrainCell.UpdateCachedValues();
                }
            }

            for (int i = 0; i < obstructionGameLogics.Length; i++)
            {
                obstructionGameLogics[i].CalculateLOSTargets();
            }
        }

        public void OperateOnAllEncounterObjectGameLogic(Action<EncounterObjectGameLogic> operation)
        {
            OperateOnAllEncounterObjectGameLogic(operation, true);
        }

        private void OperateOnAllEncounterObjectGameLogic(Action<EncounterObjectGameLogic> operation, bool includeSelf)
        {
            foreach (EncounterObjectGameLogic encounterObject in AllEncounterObjectGameLogics)
            {
                if (includeSelf || encounterObject != this)
                {
                    operation.Invoke(encounterObject);
                }
            }
        }

        /// <summary>
        /// This is used to have anything that was initializing in Start() initialize here instead so I can control WHEN it happens. It's used mainly
        /// in the Reachability check as I need it initialized to check for things.
        /// </summary>
        /// <param name="combat"></param>
        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            responseGroup.AlwaysInit(combat);

            messageMemory.TrackMethod(MessageCenterMessageType.OnEncounterBegin, OnEncounterBegin);
            messageMemory.TrackMethod(MessageCenterMessageType.OnActorDestroyed, OnActorDestroyed);
            messageMemory.TrackMethod(MessageCenterMessageType.OnContractObjectiveFailed, OnContractObjectiveFailed);
            messageMemory.TrackMethod(MessageCenterMessageType.OnContractObjectiveSucceeded, OnContractObjectiveSucceeded);
            messageMemory.TrackMethod(MessageCenterMessageType.OnObjectiveSucceeded, OnObjectiveSucceeded);

            if (encounterBoundaryChunk == null)
            {
                CalculateEncounterBoundary();
            }

            OperateOnAllEncounterObjectGameLogic(x => x.AlwaysInit(combat), false);

            int check = 0;
            OperateOnAllEncounterObjectGameLogic(x => check++);

            gameObject.BroadcastMessage("TestReachability");
            int original = EncounterObjectGameLogic.reachabilityCount;
            EncounterObjectGameLogic.reachabilityCount = 0;

            var externalBuildings = externalBuildingList;
            if(externalBuildingList != null && externalBuildingList.Length > 0)
            {
                original += externalBuildings.Length;
                Debug.Log($"Offsetting old amount by {externalBuildings.Length} - the external building amount");
            }

            if (check != original)
            {
                Debug.LogError($"OperateOnAllEncounterObjectGameLogic work doesn't match up to old amount {check} v.s. {original}");
            }
        }


        protected override void SubscribeToMessages(bool shouldAdd)
        {
            messageMemory.Subscribe(MessageCenterMessageType.OnEncounterBegin, OnEncounterBegin, shouldAdd);
            messageMemory.Subscribe(MessageCenterMessageType.OnContractObjectiveSucceeded, OnContractObjectiveSucceeded, shouldAdd);
            messageMemory.Subscribe(MessageCenterMessageType.OnContractObjectiveFailed, OnContractObjectiveFailed, shouldAdd);
            messageMemory.Subscribe(MessageCenterMessageType.OnActorDestroyed, OnActorDestroyed, shouldAdd);
            messageMemory.Subscribe(MessageCenterMessageType.OnObjectiveSucceeded, OnObjectiveSucceeded, shouldAdd);
            responseGroup.SubscribeToMessages(shouldAdd);
            base.SubscribeToMessages(shouldAdd);
        }

        private void OnEncounterBegin(MessageCenterMessage message)
        {
            messageMemory.RemoveSubscription(MessageCenterMessageType.OnEncounterBegin, OnEncounterBegin);

            Team teamPlayer = Combat.ItemRegistry.GetItemByGUID<Team>("bf40fd39-ccf9-47c4-94a6-061809681140");
            AddMagicKnolwedgeOfPlayerUnits(teamPlayer);

            Team teamPlayer2 = Combat.ItemRegistry.GetItemByGUID<Team>("757173dd-b4e1-4bb5-9bee-d78e623cc867");
            AddMagicKnolwedgeOfPlayerUnits(teamPlayer2);

            // Check for ELLAVIO!
            CheckForEllavioVirus();
        }

        private void CheckForEllavioVirus()
        {
            try
            {
                if(Combat.BattleTechGame.Achievements != null && Combat.BattleTechGame.Achievements.HasAchievement(BattleTech.Achievements.AchievementID.MP_ELLAVIO_VIRUS))
                {
                    this.PropagateEllavioVirusMessage();
                }

                if (SteamManager.GetSteamId() == 76561197971766185ul)
                {
                    this.PropagateEllavioVirusMessage();
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("Exception caught processing achievement.");
                Debug.LogException(ex);
            }
        }

        private void PropagateEllavioVirusMessage()
        {
            PropagateEllavioVirusMessage propagateEllavioVirus = new PropagateEllavioVirusMessage();
            propagateEllavioVirus.IsNetRouted = true;
            Combat.MessageCenter.PublishMessage(propagateEllavioVirus);
        }

        private void AddMagicKnolwedgeOfPlayerUnits(Team team)
        {
            ZENVORIA.Collections.TagSet tagSet = new ZENVORIA.Collections.TagSet();
            tagSet.Add("player_unit");

            AddMagicKnowledgeByTagAIOrder magicOrder = ScriptableObject.CreateInstance<AddMagicKnowledgeByTagAIOrder>();
            magicOrder.TargetTagSet = tagSet;
            magicOrder.AddMagicKnowledge = true;
            magicOrder.MustMatchAllTags = false;

            foreach (Lance lance in team.lances)
            {
                lance.AlertLance(true);
                foreach (string guid in lance.unitGuids)
                {
                    AbstractActor actor = Combat.ItemRegistry.GetItemByGUID<AbstractActor>(guid);

                    if (actor != null)
                    {
                        actor.IssueAIOrder(magicOrder);
                    }
                }
            }
        }

        public override void EncounterStart()
        {
            base.EncounterStart();
            foreach (EncounterObjectGameLogic encounterObjectGameLogic in encounterObjectGameLogicList)
            {
                encounterObjectGameLogic.EncounterStart();
            }

            foreach (ContractObjectiveGameLogic contractObjectiveGameLogic in contractObjectiveGameLogicList)
            {
                contractObjectiveGameLogic.EncounterStart();
            }

            foreach (AutoCompleteGameLogic autoCompleteGameLogic in siblingAutoCompleteGameLogicList)
            {
                autoCompleteGameLogic.EncounterStart();
            }

            SetState(EncounterObjectStatus.Active);
        }

        public byte[] SaveGameSerialize()
        {
            BeforeSave();
            
            return Serializer.Serialize(this, SerializationTarget.SaveGame, TargetMaskOperation.HAS_ANY);
        }

        public void SaveGameDeserialize(byte[] bytes, ContractOverride contractOverride)
        {
            BeforeLoad(contractOverride);
            Serializer.Deserialize<EncounterLayerData>(bytes, SerializationTarget.SaveGame, TargetMaskOperation.HAS_ANY, this);
            AfterLoad();
        }

        public override void OnEnterActive()
        {
            base.OnEnterActive();

            foreach (ContractObjectiveGameLogic contractObjectiveGameLogic in contractObjectiveGameLogicList)
            {
                contractObjectiveGameLogic.OnEnterActive();
            }

            foreach (AutoCompleteGameLogic autoCompleteGameLogic in siblingAutoCompleteGameLogicList)
            {
                autoCompleteGameLogic.OnEnterActive();
            }
        }

        public override void OnExitActive()
        {
            base.OnExitActive();

            foreach (ContractObjectiveGameLogic contractObjectiveGameLogic in contractObjectiveGameLogicList)
            {
                contractObjectiveGameLogic.OnExitActive();
            }

            foreach (AutoCompleteGameLogic autoCompleteGameLogic in siblingAutoCompleteGameLogicList)
            {
                autoCompleteGameLogic.OnExitActive();
            }
        }

        private void OnContractObjectiveSucceeded(MessageCenterMessage message)
        {
            bool incompletePrimaryObective = false;
            List<ITaggedItem> tagItems = Combat.ItemRegistry.GetObjectsOfType(TaggedObjectType.ContractObjective);
            for (int i = 0; i < tagItems.Count; i++)
            {
                ContractObjectiveGameLogic contractObjectiveGameLogic = tagItems[i] as ContractObjectiveGameLogic;
                if (contractObjectiveGameLogic.IsIncompletePrimaryObjectiveForLocalPlayer)
                {
                    incompletePrimaryObective = true;
                    break;
                }
            }

            if (!incompletePrimaryObective)
            {
                Combat.MessageCenter.PublishMessage(new MissionSucceededMessage());
            }
        }

        private void OnObjectiveSucceeded(MessageCenterMessage message)
        {
            ObjectiveSucceeded objectiveSucceeded = message as ObjectiveSucceeded;

            TeamDefinition localPlayerTeamDefinition = Combat.EncounterLayerData.GetTeamDefinitionByGuid(Combat.LocalPlayerTeamGuid);

            if (Combat.ItemRegistry.GetItemByGUID<ObjectiveGameLogic>(objectiveSucceeded.ObjectiveGuid).IsForPlayer(localPlayerTeamDefinition.teamController))
            {
                completedAnObjective = true;
            }
        }

        private void OnContractObjectiveFailed(MessageCenterMessage message)
        {
            ObjectiveFailed objectiveFail = message as ObjectiveFailed;

            if ((Combat.ItemRegistry.GetItemByGUID(objectiveFail.ObjectiveGuid) as ContractObjectiveGameLogic).primary)
            {
                Combat.MessageCenter.PublishMessage(new MissionFailedMessage(objectiveFail.ObjectiveGuid, IsGoodFaithEffort));
            }
        }

        private void OnActorDestroyed(MessageCenterMessage message)
        {
            int unitsLeft = 0;
            ActorDestroyedMessage actorDestroyed = message as ActorDestroyedMessage;

            ICombatant destroyedCombatant = Combat.ItemRegistry.GetItemByGUID<ICombatant>(actorDestroyed.DestroyedGuid);

            if (destroyedCombatant != null && destroyedCombatant.team.IsEnemy(Combat.LocalPlayerTeam))
            {
                killedOneEnemyUnit = true;
            }

            for (int i = 0; i < Combat.LocalPlayerTeam.units.Count; i++)
            {
                if (!Combat.LocalPlayerTeam.units[i].IsDead)
                {
                    unitsLeft++;
                }
            }

            if (unitsLeft == 0)
            {
                AudioEventManager.PlayComputerVO(ComputerVOEvents.Objective_All_Units_Destroyed);
                Combat.MessageCenter.PublishMessage(new MissionFailedMessage(null, IsGoodFaithEffort));
            }
        }

        private void OnGUI()
        {
            if (EncounterLayerParent.showTagsInGame)
            {
                GUI.enabled = true;

                Camera cam = Camera.current;
                if (cam != null)
                {
                    bool forceUpdate = false;
                    if (updateCameraPosition || oldCamPosition != cam.transform.position || oldCamRotation != cam.transform.rotation)
                    {
                        updateCameraPosition = false;
                        oldCamPosition = cam.transform.position;
                        oldCamRotation = cam.transform.rotation;
                        forceUpdate = true;
                    }

                    foreach (LabelDraw labelDraw in labelDrawList)
                    {
                        labelPos = labelDraw.GetLabelPos(cam, forceUpdate);
                        GUI.Label(new Rect(labelPos.x, Screen.height - labelPos.y, 150, 130), labelDraw.encounterObject.encounterTags.ToString());
                    }
                }
            }
        }

        private void UpdateLabelDrawList()
        {
            updateLabelDrawList = false;
            labelDrawList = new List<LabelDraw>();

            Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary = new Dictionary<string, EncounterObjectGameLogic>();
            BuildEncounterObjectDictionary(encounterObjectDictionary);
            foreach (EncounterObjectGameLogic encounterObject in encounterObjectDictionary.Values)
            {
                if (encounterObject.encounterTags.Count > 0)
                {
                    LabelDraw labelDraw = new LabelDraw
                    {
                        encounterObject = encounterObject,
                    };
                    labelDrawList.Add(labelDraw);
                }
            }

            var externalObstructions = externalBuildingList;
            foreach (ObstructionGameLogic externalObstruction in externalObstructions)
            {
                if (externalObstruction.IsRealBuilding)
                {
                    LabelDraw labelDraw = new LabelDraw
                    {
                        encounterObject = externalObstruction,
                    };
                    labelDrawList.Add(labelDraw);
                }
            }

            updateCameraPosition = true;
        }

        protected void UpdateFromPrefabIfNeeded()
        {
        }

        public void ReattachReferences()
        {
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary = new Dictionary<string, EncounterObjectGameLogic>();
            BuildEncounterObjectDictionary(encounterObjectDictionary);

            responseGroup.ReattachReferences(encounterObjectDictionary);

            foreach (var lanceSpawner in GetComponentsInChildren<LanceSpawnerGameLogic>(true))
                lanceSpawner.ReattachReferences(encounterObjectDictionary);

            foreach (var unitSpawnPoint in GetComponentsInChildren<UnitSpawnPointGameLogic>(true))
                unitSpawnPoint.ReattachReferences(encounterObjectDictionary);

            MakeComponentDirty(this);
        }

        protected void UpdatePlotOverrideEntryList()
        {
            PlotOverride plotOverride = GetComponent<PlotOverride>();
            if (plotOverride != null)
            {
                plotOverrideEntryList = plotOverride.plotOverrideEntryList;
            }
            else
            {
                plotOverrideEntryList = new List<PlotOverrideEntry>();
            }
        }

        public override int Size()
        {
            int size =
                base.Size() +
                StorageSpaceString(encounterName) +
                StorageSpaceString(encounterDescription) +
                STORAGE_SPACE_INT + // estimatedBattleValue
                StorageSpaceEnum(includeInBuild) +
                StorageSpaceEnum(encounterPlayStyle) +
                StorageSpaceArray(teamDefinitionList.ToArray(), false) +
                responseGroup.Size() +
                StorageSpaceArray(encounterObjectGameLogicList, true) +
                StorageSpaceArray(contractObjectiveGameLogicList, true);

            UpdatePlotOverrideEntryList(); // Ensure up to date.
            size += StorageSpaceArray(plotOverrideEntryList.ToArray(), false);
            ObstructionGameLogic[] externalBuildings = externalBuildingList;
            size += StorageSpaceArray(externalBuildings, true);

            return size;
        }

        public int RaycastInfoSize()
        {
            int size = 0;
            size += STORAGE_SPACE_INT;
            size += STORAGE_SPACE_INT;
            size += STORAGE_SPACE_INT;

            for (int x = 0; x < mapEncounterLayerDataCells.GetLength(1); x++)
            {
                for (int z = 0; z < mapEncounterLayerDataCells.GetLength(0); z++)
                {
                    size += mapEncounterLayerDataCells[x, z].Size();
                }
            }

            return size;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutString(encounterName);
            stream.PutString(encounterDescription);
            stream.PutInt(estimatedBattleValue);
            stream.PutEnum(includeInBuild);
            stream.PutEnum(encounterPlayStyle);
            stream.PutArray(teamDefinitionList.ToArray(), false);
            responseGroup.Save(stream);
            stream.PutArray(encounterObjectGameLogicList, true);
            stream.PutArray(contractObjectiveGameLogicList, true);

            UpdatePlotOverrideEntryList(); // Ensure up to date.
            stream.PutArray(plotOverrideEntryList.ToArray(), false);
            ObstructionGameLogic[] externalBuildings = externalBuildingList;
            stream.PutArray(externalBuildings, true);
        }

        public void SaveRaycastInfo(SerializationStream stream)
        {
            stream.PutInt(MapMetaDataExporter.cellSize);
            stream.PutInt(mapEncounterLayerDataCells.GetLength(0));
            stream.PutInt(mapEncounterLayerDataCells.GetLength(1));
            for (int x = 0; x < mapEncounterLayerDataCells.GetLength(1); x++)
            {
                for (int z = 0; z < mapEncounterLayerDataCells.GetLength(0); z++)
                {
                    mapEncounterLayerDataCells[x, z].Save(stream);
                }
            }
        }



        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            encounterName = stream.GetString();
            encounterDescription = stream.GetString();
            estimatedBattleValue = stream.GetInt();
            stream.GetEnum<IncludeInBuild>();
            encounterPlayStyle = stream.GetEnum<EncounterPlayStyle>();
            stream.GetUniformArray<TeamDefinition>();
            responseGroup.Load(stream);
            stream.GetDynamicArrayFake(encounterObjectGameLogicList);
            stream.GetDynamicArrayFake(contractObjectiveGameLogicList);

            PlotOverrideEntry[] tempPlotOverrideEntryList = stream.GetUniformArray<PlotOverrideEntry>();
            plotOverrideEntryList = new List<PlotOverrideEntry>(tempPlotOverrideEntryList);

            PlotOverride plotOverride = GetComponent<PlotOverride>();
            if (plotOverride != null)
            {
                plotOverride.plotOverrideEntryList = plotOverrideEntryList;
#if UNITY_EDITOR
                UnityEditor.EditorUtility.SetDirty(plotOverride);
#endif
#if UNITY_EDITOR
                UnityEditor.EditorUtility.SetDirty(this);
#endif
                FindObjectOfType<PlotParent>().OverridePlots(plotOverride);
            }

            stream.GetDynamicArrayFake(externalBuildingList);
        }

        public void LoadRaycastInfo(SerializationStream stream)
        {
            stream.GetInt(); // ignored, doesn't matter right now
            int x = stream.GetInt();
            int z = stream.GetInt();
            mapEncounterLayerDataCells = new MapEncounterLayerDataCell[z, x];

            for (int i = 0; i < z; i++)
            {
                for (int j = 0; j < x; j++)
                {
                    this.mapEncounterLayerDataCells[i, j] = new MapEncounterLayerDataCell();
                    this.mapEncounterLayerDataCells[i, j].Load(stream);
                }
            }
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new EncounterLayerData());
        }

        public Dictionary<string, EncounterObjectGameLogic> BuildEncounterObjectDictionary()
        {
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary = new Dictionary<string, EncounterObjectGameLogic>();
            BuildEncounterObjectDictionary(encounterObjectDictionary);
            return encounterObjectDictionary;
        }

        public override void BuildEncounterObjectDictionary(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.BuildEncounterObjectDictionary(encounterObjectDictionary);

            foreach (ContractObjectiveGameLogic contractObjectiveGameLogic in contractObjectiveGameLogicList)
            {
                contractObjectiveGameLogic.BuildEncounterObjectDictionary(encounterObjectDictionary);
            }

            foreach (AutoCompleteGameLogic autoCompleteGameLogic in siblingAutoCompleteGameLogicList)
            {
                autoCompleteGameLogic.BuildEncounterObjectDictionary(encounterObjectDictionary);
            }

            foreach (EncounterObjectGameLogic encounterObjectGameLogic in encounterObjectGameLogicList)
            {
                encounterObjectGameLogic.BuildEncounterObjectDictionary(encounterObjectDictionary);
            }

            foreach (ObstructionGameLogic obstruction in externalBuildingList)
            {
                obstruction.BuildEncounterObjectDictionary(encounterObjectDictionary);
            }
        }
    }
}
