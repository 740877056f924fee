/*
 * Holds the settings for one contract (descriptions, difficulty, objectives, dialogue, extraction
 * and eight team overrides) and turns them into a playable setup. A contract is prepared by
 * SetupContract or a SetupTestContract overload. Each one fixes finalDifficulty, fills team
 * factions that are still unset, and then calls RunMadLibs. RunMadLibs stores the data manager
 * that RepresentativeCastDef and GenerateTeam read later, so it has to run before those. Loading
 * can be partial: FromJSON keeps the raw JSON in cachedJson and passes a member filter, and
 * FullRehydrate or Copy reads the rest when needed. Most team-wide work calls the same
 * TeamOverride method on each of the eight team fields in turn.
 */
using BattleTech.Serialization;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace BattleTech.Framework
{
    [Serializable]
    [SerializableContract("ContractOverride")]
    public class ContractOverride : ZENVORIA.Util.IJsonTemplated
    {
        [NonSerialized, fastJSON.JsonIgnore]
        private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic.ContractOverride");
        [SerializableMember(SerializationTarget.SaveGame)]
        public string contractName = "";
        [HideInInspector, SerializableMember(SerializationTarget.SaveGame)]
        public ContractDisplayStyle contractDisplayStyle = ContractDisplayStyle.BaseCampaignNormal;
        /// <summary>
        /// Base difficulty from data. SetupContract falls back to it when the contract's own
        /// difficulty is not above zero, and both test setups add their adjustment to it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame), HideInInspector]
        public int difficulty;
        /// <summary>
        /// Added to finalDifficulty only for display, in GetUIDifficulty, before the result is
        /// clamped to 1..10.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame), HideInInspector]
        public int difficultyUIModifier;
        [HideInInspector]
        public int weight = 1;
        [HideInInspector]
        public ContractScope scope = ContractScope.STANDARD;
        [HideInInspector]
        public string representativeCastDefIDOverride;
        [HideInInspector]
        public string missionSuccessStatementOverride;
        [HideInInspector]
        public string badFaithStatementOverride;
        [HideInInspector]
        public string goodFaithStatementOverride;
        /// <summary>
        /// The difficulty actually used. SetupContract and both SetupTestContract overloads write
        /// it, and GenerateTeam passes it to every team when units are generated.
        /// </summary>
        [Tooltip("This field is for sim game use. Designers don't need to worry about this."), HideInInspector]
        public int finalDifficulty;
        [HideInInspector]
        public int salvagePotential = -1;
        [HideInInspector, SerializableMember(SerializationTarget.SaveGame)]
        public string shortDescription;
        private Localize.Text localizableShortDescription;
        [HideInInspector, SerializableMember(SerializationTarget.SaveGame)]
        public string longDescription;
        private Localize.Text localizableLongDescription;
        /// <summary>
        /// One of the five members that the partial read in FromJSON accepts, so it is filled even
        /// before a full rehydrate.
        /// </summary>
        [HideInInspector]
        public List<RequirementDef> requirementList = new List<RequirementDef>();
        [HideInInspector, SerializableMember(SerializationTarget.SaveGame)]
        public List<SimGameEventResult> OnContractSuccessResults = new List<SimGameEventResult>();
        [HideInInspector, SerializableMember(SerializationTarget.SaveGame)]
        public List<SimGameEventResult> OnContractFailureResults = new List<SimGameEventResult>();
        /// <summary>
        /// Enum form of the contract type. When contractTypeID is empty, the ID is rebuilt from
        /// this enum's name. The ContractTypeValue getter also rebuilds it when the ID is numeric.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame), fastJSON.JsonSerialized, ReadOnly]
        protected ContractType contractType;

        [SerializableMember(SerializationTarget.SaveGame), fastJSON.JsonSerialized]
        protected string contractTypeID = ContractTypeEnumeration.INVALID_DEFAULT_STRING_ID;

        /// <summary>
        /// Cached lookup result for contractTypeID. The ContractTypeValue getter reloads it
        /// whenever its Name no longer equals the ID.
        /// </summary>
        private ContractTypeValue contractTypeValue;

        [ReadOnly]
        public EncounterPlayStyle encounterPlayStyle;
        /// <summary>
        /// ToJSON trims the spawn points of player 1's first lance down to this count before
        /// serializing.
        /// </summary>
        [HideInInspector]
        public int maxNumberOfPlayerUnits = 4;
        [HideInInspector]
        public float lanceMinTonnage = -1f;
        [HideInInspector]
        public float lanceMaxTonnage = -1f;
        /// <summary>
        /// Copy writes these into the copy's own four-element arrays with CopyTo, so this array and
        /// mechMaxTonnages must hold no more than four entries for Copy to succeed.
        /// </summary>
        [HideInInspector]
        public float[] mechMinTonnages = new float[]
        {
            -1f,
            -1f,
            -1f,
            -1f
        };
        [HideInInspector]
        public float[] mechMaxTonnages = new float[]
        {
            -1f,
            -1f,
            -1f,
            -1f
        };
        [HideInInspector]
        public string mapMood;
        [HideInInspector]
        public FogOfWarState startingFogOfWarVisibility = FogOfWarState.Surveyed;
        [ReadOnly, fastJSON.JsonIgnore]
        public EncounterLayerDataRef encounterLayerData;
        [ReadOnly]
        public List<ContractObjectiveOverride> contractObjectiveList = new List<ContractObjectiveOverride>();
        public List<ObjectiveOverride> objectiveList = new List<ObjectiveOverride>();
        public List<ArtilleryObjectiveOverride> artilleryObjectiveList = new List<ArtilleryObjectiveOverride>();
        public List<BuildingOverride> buildingList = new List<BuildingOverride>();
        public List<ChunkOverride> chunkList = new List<ChunkOverride>();
        public List<CameraFocusPoint> cameraFocusHelperList = new List<CameraFocusPoint>();
        [ReadOnly]
        public List<DialogueOverride> dialogueList = new List<DialogueOverride>();
        public List<ExtractionOverride> extractionOverrideList = new List<ExtractionOverride>();
        [ReadOnly]
        public string overrideAutoCompleteDialogueId;
        public bool overwriteMissionCompleteWhenAutoComplete = true;

        [HideInInspector, SerializableMember(SerializationTarget.SaveGame)]
        public bool disableNegotations;
        [HideInInspector]
        public bool disableLanceConfiguration;
        [HideInInspector]
        public bool disableCancelButton;
        [HideInInspector, SerializableMember(SerializationTarget.SaveGame)]
        public bool disableAfterAction;
        [HideInInspector]
        public int contractRewardOverride = -1;
        [HideInInspector, SerializableMember(SerializationTarget.SaveGame)]
        public bool travelOnly;
        [HideInInspector, SerializableMember(SerializationTarget.SaveGame)]
        public bool useTravelCostPenalty;
        [HideInInspector]
        public bool usesExpiration;
        [HideInInspector]
        public int expirationTimeOverride = -1;

        [HideInInspector]
        public float negotiatedSalary = 1f;
        [HideInInspector]
        public float negotiatedSalvage;

        [HideInInspector]
        public bool excludedFromProceduralGeneration;

        [NonSerialized, fastJSON.JsonIgnore]
        public string folder;
        [fastJSON.JsonIgnore]
        public string filename;

        [fastJSON.JsonIgnore, HideInInspector, SerializableMember(SerializationTarget.SaveGame)]
        public int travelSeed;

        /// <summary>
        /// Set by SetupContract and the test setups. RunMadLibs dereferences it, so it must be set
        /// before RunMadLibs is called directly.
        /// </summary>
        public Contract contract;

        /// <summary>
        /// Assigned only by RunMadLibs. RepresentativeCastDef and GenerateTeam read it.
        /// </summary>
        private BattleTech.Data.DataManager dataManager;

        /// <summary>
        /// Each team starts with a fixed GUID string and a display name. AssignFactionToTeam uses
        /// the GUID as the key into the faction map, so the map's keys must match these strings
        /// exactly.
        /// </summary>
        public TeamOverride player1Team = new TeamOverride("bf40fd39-ccf9-47c4-94a6-061809681140", "Player 1");
        public TeamOverride player2Team = new TeamOverride("757173dd-b4e1-4bb5-9bee-d78e623cc867", "Player 2");
        public TeamOverride employerTeam = new TeamOverride("ecc8d4f2-74b4-465d-adf6-84445e5dfc230", "Employer");
        public TeamOverride targetTeam = new TeamOverride("be77cadd-e245-4240-a93e-b99cc98902a5", "Target");
        public TeamOverride targetsAllyTeam = new TeamOverride("31151ed6-cfc2-467e-98c4-9ae5bea784cf", "Targets Ally");
        public TeamOverride neutralToAllTeam = new TeamOverride("61612bb3-abf9-4586-952a-0559fa9dcd75", "Neutral to All");
        public TeamOverride hostileToAllTeam = new TeamOverride("3c9f3a20-ab03-4bcb-8ab6-b1ef0442bbf0", "Hostile to All");
        public TeamOverride employersAllyTeam = new TeamOverride("70af7e7f-39a8-4e81-87c2-bd01dcb01b5e", "Employers Ally");

        /// <summary>
        /// Raw JSON kept by FromJSON so the members skipped by the partial read can be read later.
        /// rehydrated becomes true once a full read has happened, which stops FullRehydrate from
        /// reading it again.
        /// </summary>
        [fastJSON.JsonIgnore]
        private string cachedJson;
        [fastJSON.JsonIgnore]
        private bool rehydrated;

        /// <summary>
        /// Used by Copy and GenerateJSONTemplate. encounterLayerData starts as an empty reference
        /// rather than null.
        /// </summary>
        public ContractOverride()
        {
            encounterLayerData = new EncounterLayerDataRef();
        }

        /// <summary>
        /// Seeds both contractTypeID and the cached contractTypeValue from the layer. The
        /// ContractTypeValue getter then finds them already matching and does no lookup.
        /// </summary>
        public ContractOverride(EncounterLayerData encounterLayerData)
        {
            this.encounterLayerData = new EncounterLayerDataRef(encounterLayerData);
            contractTypeID = encounterLayerData.SupportedContractTypeValue.Name;
            contractTypeValue = encounterLayerData.SupportedContractTypeValue;
            encounterPlayStyle = encounterLayerData.encounterPlayStyle;
        }

        /// <summary>
        /// Returns the cast definition named by representativeCastDefIDOverride only when the ID is
        /// non-empty and the data manager holds it, otherwise null. It reads the data manager
        /// stored by RunMadLibs, so a set override needs RunMadLibs to have run first.
        /// </summary>
        public CastDef RepresentativeCastDef
        {
            get
            {
                if (!string.IsNullOrEmpty(this.representativeCastDefIDOverride) && this.dataManager.CastDefs.Exists(this.representativeCastDefIDOverride))
                {
                    return this.dataManager.CastDefs.Get(this.representativeCastDefIDOverride);
                }
                return null;
            }
        }

        /// <summary>
        /// Returns string.Empty when no localized text object is held, otherwise the localized text
        /// as a string. The raw shortDescription field is separate and is not read here.
        /// LongDescription below follows the same rule.
        /// </summary>
        public string ShortDescription
        {
            get
            {
                if (this.localizableShortDescription == null)
                {
                    return string.Empty;
                }
                return this.localizableShortDescription.ToString(true);
            }
        }

        public string LongDescription
        {
            get
            {
                if (this.localizableLongDescription == null)
                {
                    return string.Empty;
                }
                return this.localizableLongDescription.ToString(true);
            }
        }

        /// <summary>
        /// Normalizes the ID before the lookup: an empty or purely numeric ID is replaced by the
        /// contractType enum's name, so an ID of "7" becomes contractType.ToString(). The lookup by
        /// name is cached and redone only when the cached value's Name differs from the ID, so
        /// changing contractTypeID alone makes the next read fetch a new value.
        /// </summary>
        public ContractTypeValue ContractTypeValue
        {
            get
            {
                int parsedNumber;
                if (string.IsNullOrEmpty(this.contractTypeID) || int.TryParse(this.contractTypeID, out parsedNumber))
                {
                    this.contractTypeID = this.contractType.ToString();
                }
                if (this.contractTypeValue == null || this.contractTypeValue.Name != this.contractTypeID)
                {
                    this.contractTypeValue = ContractTypeEnumeration.GetContractTypeByName(this.contractTypeID);
                }
                return this.contractTypeValue;
            }
        }

        /// <summary>
        /// The public way to set ID, whose setter is private. Copy carries the ID over to the new
        /// instance.
        /// </summary>
        public void AssignID(string id)
        {
            this.ID = id;
        }

        public string ID { get; private set; }
        /// <summary>
        /// False after FromJSON's partial read, true after FullRehydrate or FromJSONFull.
        /// </summary>
        public bool Rehydrated { get { return this.rehydrated; } }        
        internal void LoadExtraContractDataFromAdapter(ExtraContractData extraContractData)
        {
        }


        /// <summary>
        /// Writes the name and both raw description fields at this indent, then three headed
        /// sections. Each entry in a section writes itself one indent level deeper. The raw fields
        /// are used, not the localized properties.
        /// </summary>
        internal void ToMadLibReport(StringBuilder madLibReport, int indentLevel)
        {
            string indentText = SimGameEventDef.GetIndentionText(indentLevel);
            madLibReport.Append(SimGameEventDef.GetFieldLine(indentText, "Contract Name", this.contractName));
            madLibReport.Append(SimGameEventDef.GetFieldLine(indentText, "Short Desc", this.shortDescription));
            madLibReport.Append(SimGameEventDef.GetFieldLine(indentText, "Long Desc", this.longDescription));
            madLibReport.Append(SimGameEventDef.GetHeaderLine(indentText, "Contract Objective List"));
            foreach (ContractObjectiveOverride contractObjective in this.contractObjectiveList)
            {
                contractObjective.ToMadLibReport(madLibReport, indentLevel + 1);
            }
            madLibReport.Append(SimGameEventDef.GetHeaderLine(indentText, "Combat Objective List"));
            foreach (ObjectiveOverride objective in this.objectiveList)
            {
                objective.ToMadLibReport(madLibReport, indentLevel + 1);
            }
            madLibReport.Append(SimGameEventDef.GetHeaderLine(indentText, "Dialogue List"));
            foreach (DialogueOverride dialogue in this.dialogueList)
            {
                dialogue.ToMadLibReport(madLibReport, indentLevel + 1);
            }
        }

        /// <summary>
        /// Builds one team result per team in a fixed order: player 1 and player 2 (left out when
        /// skipPlayerUnits is true), then employer, employer's ally, target, target's ally, neutral
        /// and hostile. That gives eight results, or six when skipping. Anything that reads
        /// teamResultList by position must follow this order, which differs from the field order.
        /// </summary>
        public ContractOverrideValidationResult ValidateLancesAndUnits(int requestedDifficulty, bool skipPlayerUnits = false)
        {
            ContractOverrideValidationResult contractOverrideValidationResult = new ContractOverrideValidationResult();
            TeamOverrideValidationResult teamOverrideValidationResult = null;
            if (!skipPlayerUnits)
            {
                teamOverrideValidationResult = this.ValidateLancesAndUnits(BattleTech.Data.MetadataDatabase.Instance, this.player1Team, requestedDifficulty);
                contractOverrideValidationResult.teamResultList.Add(teamOverrideValidationResult);
                teamOverrideValidationResult = this.ValidateLancesAndUnits(BattleTech.Data.MetadataDatabase.Instance, this.player2Team, requestedDifficulty);
                contractOverrideValidationResult.teamResultList.Add(teamOverrideValidationResult);
            }
            teamOverrideValidationResult = this.ValidateLancesAndUnits(BattleTech.Data.MetadataDatabase.Instance, this.employerTeam, requestedDifficulty);
            contractOverrideValidationResult.teamResultList.Add(teamOverrideValidationResult);
            teamOverrideValidationResult = this.ValidateLancesAndUnits(BattleTech.Data.MetadataDatabase.Instance, this.employersAllyTeam, requestedDifficulty);
            contractOverrideValidationResult.teamResultList.Add(teamOverrideValidationResult);
            teamOverrideValidationResult = this.ValidateLancesAndUnits(BattleTech.Data.MetadataDatabase.Instance, this.targetTeam, requestedDifficulty);
            contractOverrideValidationResult.teamResultList.Add(teamOverrideValidationResult);
            teamOverrideValidationResult = this.ValidateLancesAndUnits(BattleTech.Data.MetadataDatabase.Instance, this.targetsAllyTeam, requestedDifficulty);
            contractOverrideValidationResult.teamResultList.Add(teamOverrideValidationResult);
            teamOverrideValidationResult = this.ValidateLancesAndUnits(BattleTech.Data.MetadataDatabase.Instance, this.neutralToAllTeam, requestedDifficulty);
            contractOverrideValidationResult.teamResultList.Add(teamOverrideValidationResult);
            teamOverrideValidationResult = this.ValidateLancesAndUnits(BattleTech.Data.MetadataDatabase.Instance, this.hostileToAllTeam, requestedDifficulty);
            contractOverrideValidationResult.teamResultList.Add(teamOverrideValidationResult);
            return contractOverrideValidationResult;
        }
        /// <summary>
        /// Validates every lance of one team against the shared metadata database and collects the
        /// lance results under the team's name. A team with no lances yields an empty result list.
        /// </summary>
        private TeamOverrideValidationResult ValidateLancesAndUnits(BattleTech.Data.MetadataDatabase mdd, TeamOverride team, int requestedDifficulty)
        {
            TeamOverrideValidationResult teamOverrideValidationResult = new TeamOverrideValidationResult();
            teamOverrideValidationResult.teamName = team.teamName;
            foreach (LanceOverride lance in team.lanceOverrideList)
            {
                LanceOverrideValidationResult lanceResult = lance.ValidateLancesAndUnits(mdd, requestedDifficulty);
                teamOverrideValidationResult.lanceResultList.Add(lanceResult);
            }
            return teamOverrideValidationResult;
        }

        public List<UnitSpawnPointOverride> GetForcedPlayer1Units()
        {
            return this.GetForcedPlayerUnits(this.player1Team);
        }

        public List<UnitSpawnPointOverride> GetForcedPlayer2Units()
        {
            return this.GetForcedPlayerUnits(this.player2Team);
        }

        /// <summary>
        /// Gathers every spawn point whose IsUnitDefNone is false, across all lances of the team,
        /// in lance order then slot order. A null team gives an empty list rather than null.
        /// </summary>
        private List<UnitSpawnPointOverride> GetForcedPlayerUnits(TeamOverride team)
        {
            List<UnitSpawnPointOverride> list = new List<UnitSpawnPointOverride>();
            if (team != null)
            {
                foreach (LanceOverride lance in team.lanceOverrideList)
                {
                    foreach (UnitSpawnPointOverride spawnPoint in lance.unitSpawnPointOverrideList)
                    {
                        if (!spawnPoint.IsUnitDefNone)
                        {
                            list.Add(spawnPoint);
                        }
                    }
                }
            }
            return list;
        }
        public bool RefreshObjectsFromEditor(EncounterLayerData eld)
        {
            return false;
        }

        public void ExportContractFromEditor(ExtraContractData extraContractData = null)
        {
        }

        /// <summary>
        /// Linear search that returns the first dialogue whose name equals the argument exactly,
        /// with case counted. Returns null when the list is null or nothing matches.
        /// </summary>
        public DialogueOverride GetDialogueByName(string dialogueName)
        {
            if (this.dialogueList != null)
            {
                for (int i = 0; i < this.dialogueList.Count; i++)
                {
                    if (this.dialogueList[i].name == dialogueName)
                    {
                        return this.dialogueList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as GetDialogueByName but on GUID. If GUIDs repeat, the first match wins.
        /// </summary>
        public DialogueOverride GetDialogueByGUID(string dialogueGUID)
        {
            if (this.dialogueList != null)
            {
                for (int i = 0; i < this.dialogueList.Count; i++)
                {
                    if (this.dialogueList[i].GUID == dialogueGUID)
                    {
                        return this.dialogueList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Compares names ignoring case through string.Compare and returns the first hit or null.
        /// Unlike the dialogue lookups, it has no guard for a null list.
        /// </summary>
        public CameraFocusPoint FindCameraFocusPointByName(string objectName)
        {
            foreach (CameraFocusPoint focusPoint in this.cameraFocusHelperList)
            {
                if (string.Compare(focusPoint.name, objectName, true) == 0)
                {
                    return focusPoint;
                }
            }
            return null;
        }
        public void SaveExtraContractDataFromComponent(ExtraContractData extraContractData)
        {
        }
        private void AddCameraFocusPoints<EncounterObjectType>(EncounterLayerData encounterLayerData, List<CameraFocusPoint> cameraFocusHelperList) where EncounterObjectType : EncounterObjectGameLogic
        {
        }
        public static TeamOverride ExportTeamOverrideFromEncounterLayer(EncounterLayerData selectedEncounterLayer, string teamDefinitionGuid)
        {
            return null;
        }

        /// <summary>
        /// A partially loaded instance is fully rehydrated first, so the members skipped by
        /// FromJSON's filter hold their loaded values before being copied. Lists go through
        /// CopyList, and each team goes through its own Copy, with null teams staying null.
        /// contract, dataManager, travelSeed, excludedFromProceduralGeneration, the localized
        /// descriptions, cachedJson and rehydrated are not carried over. The copy therefore needs
        /// its own setup before members that depend on RunMadLibs are used.
        /// </summary>
        public ContractOverride Copy()
        {
            if (!string.IsNullOrEmpty(this.cachedJson) && !this.rehydrated)
            {
                this.FullRehydrate();
            }
            ContractOverride copy = new ContractOverride
            {
                contractName = this.contractName,
                contractDisplayStyle = this.contractDisplayStyle,
                difficulty = this.difficulty,
                difficultyUIModifier = this.difficultyUIModifier,
                weight = this.weight,
                scope = this.scope,
                representativeCastDefIDOverride = this.representativeCastDefIDOverride,
                missionSuccessStatementOverride = this.missionSuccessStatementOverride,
                goodFaithStatementOverride = this.goodFaithStatementOverride,
                badFaithStatementOverride = this.badFaithStatementOverride,
                finalDifficulty = this.finalDifficulty,
                shortDescription = this.shortDescription,
                longDescription = this.longDescription,
                salvagePotential = this.salvagePotential,
                requirementList = Utilities.CopyUtils.CopyList<RequirementDef>(this.requirementList),
                OnContractSuccessResults = Utilities.CopyUtils.CopyList<SimGameEventResult>(this.OnContractSuccessResults),
                OnContractFailureResults = Utilities.CopyUtils.CopyList<SimGameEventResult>(this.OnContractFailureResults),
                contractType = this.contractType,
                contractTypeID = this.contractTypeID,
                contractTypeValue = this.contractTypeValue,
                encounterPlayStyle = this.encounterPlayStyle,
                maxNumberOfPlayerUnits = this.maxNumberOfPlayerUnits,
                lanceMinTonnage = this.lanceMinTonnage,
                lanceMaxTonnage = this.lanceMaxTonnage,
                mapMood = this.mapMood,
                startingFogOfWarVisibility = this.startingFogOfWarVisibility,
                encounterLayerData = new EncounterLayerDataRef(this.encounterLayerData),
                contractObjectiveList = Utilities.CopyUtils.CopyList<ContractObjectiveOverride>(this.contractObjectiveList),
                objectiveList = Utilities.CopyUtils.CopyList<ObjectiveOverride>(this.objectiveList),
                artilleryObjectiveList = Utilities.CopyUtils.CopyList<ArtilleryObjectiveOverride>(this.artilleryObjectiveList),
                buildingList = Utilities.CopyUtils.CopyList<BuildingOverride>(this.buildingList),
                chunkList = Utilities.CopyUtils.CopyList<ChunkOverride>(this.chunkList),
                cameraFocusHelperList = Utilities.CopyUtils.CopyList<CameraFocusPoint>(this.cameraFocusHelperList),
                dialogueList = Utilities.CopyUtils.CopyList<DialogueOverride>(this.dialogueList),
                extractionOverrideList = Utilities.CopyUtils.CopyList<ExtractionOverride>(this.extractionOverrideList),
                overrideAutoCompleteDialogueId = this.overrideAutoCompleteDialogueId,
                overwriteMissionCompleteWhenAutoComplete = this.overwriteMissionCompleteWhenAutoComplete,
                disableNegotations = this.disableNegotations,
                disableLanceConfiguration = this.disableLanceConfiguration,
                disableCancelButton = this.disableCancelButton,
                disableAfterAction = this.disableAfterAction,
                contractRewardOverride = this.contractRewardOverride,
                travelOnly = this.travelOnly,
                useTravelCostPenalty = this.useTravelCostPenalty,
                usesExpiration = this.usesExpiration,
                expirationTimeOverride = this.expirationTimeOverride,
                negotiatedSalary = this.negotiatedSalary,
                negotiatedSalvage = this.negotiatedSalvage,
                folder = this.folder,
                filename = this.filename,
                ID = this.ID,
                player1Team = this.player1Team?.Copy(),
                player2Team = this.player2Team?.Copy(),
                employerTeam = this.employerTeam?.Copy(),
                employersAllyTeam = this.employersAllyTeam?.Copy(),
                targetTeam = this.targetTeam?.Copy(),
                targetsAllyTeam = this.targetsAllyTeam?.Copy(),
                neutralToAllTeam = this.neutralToAllTeam?.Copy(),
                hostileToAllTeam = this.hostileToAllTeam?.Copy()
            };
            // CopyTo writes element by element into the arrays the new object already owns, so the
            // copy never shares a tonnage array with this instance.
            this.mechMinTonnages.CopyTo(copy.mechMinTonnages, 0);
            this.mechMaxTonnages.CopyTo(copy.mechMaxTonnages, 0);
            return copy;
        }

        /// <summary>
        /// The contract's own difficulty wins when it is positive, otherwise the template value is
        /// used; for example, Difficulty 0 with difficulty 5 gives finalDifficulty 5. Factions are
        /// assigned before RunMadLibs so team factions are already filled when it runs.
        /// </summary>
        public void SetupContract(Contract contract)
        {
            this.contract = contract;
            if (contract.Difficulty > 0)
            {
                finalDifficulty = contract.Difficulty;
            }
            else
            {
                finalDifficulty = this.difficulty;
            }
            this.AssignFactionsToTeams(contract.TeamFactionIDs);
            RunMadLibs(contract.DataManager);
        }
        
        /// <summary>
        /// With no combat state, the current contract and the stored data manager are kept, so this
        /// path needs contract to be set already because RunMadLibs dereferences it.
        /// finalDifficulty is difficulty plus the adjustment, for example 3 + 2 = 5, with no
        /// clamping here.
        /// </summary>
        public void SetupTestContract(int difficultyAdjustment, CombatGameState combat, Dictionary<string, int> teamFactions)
        {
            if (combat != null)
            {
                contract = combat.ActiveContract;
            }
            AssignFactionsToTeams(teamFactions);
            finalDifficulty = difficulty + difficultyAdjustment;
            RunMadLibs(combat != null ? combat.DataManager : this.dataManager);            
        }
        /// <summary>
        /// Same steps as the combat overload, but the contract and data manager are given directly
        /// instead of being taken from the combat state.
        /// </summary>
        public void SetupTestContract(int difficultyAdjustment, Contract contract, BattleTech.Data.DataManager dataManager, Dictionary<string, int> teamFactions)
        {
            this.contract = contract;
            AssignFactionsToTeams(teamFactions);            
            finalDifficulty = difficulty + difficultyAdjustment;
            RunMadLibs(dataManager);            
        }        
        
        /// <summary>
        /// Visits all eight teams. Every team field must be non-null here, because
        /// AssignFactionToTeam reads the team without a check.
        /// </summary>
        private void AssignFactionsToTeams(Dictionary<string, int> teamFactions)
        {
            AssignFactionToTeam(this.player1Team, teamFactions);
            AssignFactionToTeam(this.player2Team, teamFactions);
            AssignFactionToTeam(this.employerTeam, teamFactions);
            AssignFactionToTeam(this.employersAllyTeam, teamFactions);
            AssignFactionToTeam(this.targetTeam, teamFactions);
            AssignFactionToTeam(this.targetsAllyTeam, teamFactions);
            AssignFactionToTeam(this.neutralToAllTeam, teamFactions);
            AssignFactionToTeam(this.hostileToAllTeam, teamFactions);
        }
        /// <summary>
        /// Acts only when the map has this team's GUID, and only overwrites a faction that is still
        /// unset, so a faction already written in data is kept. The map holds numeric faction IDs,
        /// but the faction's name is what gets stored on the team.
        /// </summary>
        private void AssignFactionToTeam(TeamOverride team, Dictionary<string, int> teamFactions)
        {
            if (teamFactions.ContainsKey(team.teamGuid))
            {
                FactionValue faction = FactionEnumeration.GetFactionByID(teamFactions[team.teamGuid]);
                if (team.FactionValue.IsInvalidUnset)
                {
                    team.faction = faction.Name;
                }
            }            
        }
        /// <summary>
        /// Returns before touching any team when player 1's first lance already names a selected
        /// lance definition. Index 0 is read directly, so player 1 must have at least one lance.
        /// Otherwise all eight teams generate in order at finalDifficulty.
        /// </summary>
        public void GenerateUnits(BattleTech.Data.DataManager dataManager, DateTime? currentDate, ZENVORIA.Collections.TagSet companyTags)
        {
            if (this.player1Team.lanceOverrideList[0] != null && !string.IsNullOrEmpty(this.player1Team.lanceOverrideList[0].selectedLanceDefId))
            {
                return;
            }
            this.GenerateTeam(BattleTech.Data.MetadataDatabase.Instance, this.player1Team, currentDate, companyTags);
            this.GenerateTeam(BattleTech.Data.MetadataDatabase.Instance, this.player2Team, currentDate, companyTags);
            this.GenerateTeam(BattleTech.Data.MetadataDatabase.Instance, this.employerTeam, currentDate, companyTags);
            this.GenerateTeam(BattleTech.Data.MetadataDatabase.Instance, this.employersAllyTeam, currentDate, companyTags);
            this.GenerateTeam(BattleTech.Data.MetadataDatabase.Instance, this.targetTeam, currentDate, companyTags);
            this.GenerateTeam(BattleTech.Data.MetadataDatabase.Instance, this.targetsAllyTeam, currentDate, companyTags);
            this.GenerateTeam(BattleTech.Data.MetadataDatabase.Instance, this.neutralToAllTeam, currentDate, companyTags);
            this.GenerateTeam(BattleTech.Data.MetadataDatabase.Instance, this.hostileToAllTeam, currentDate, companyTags);
        }
        /// <summary>
        /// Passes the data manager stored by RunMadLibs together with finalDifficulty, so a setup
        /// method must have run before units are generated.
        /// </summary>
        private void GenerateTeam(BattleTech.Data.MetadataDatabase mdd, TeamOverride teamOverride, DateTime? currentDate, ZENVORIA.Collections.TagSet companyTags)
        {
            teamOverride.GenerateTeam(mdd, this.dataManager, this.finalDifficulty, currentDate, companyTags);
        }

        /// <summary>
        /// Returns true as soon as any team reports it. Once one team returns true, the later teams
        /// are not asked.
        /// </summary>
        public bool IsRequestingUnits()
        {
            return this.player1Team.IsRequestingUnits() || this.player2Team.IsRequestingUnits() || this.employerTeam.IsRequestingUnits() || this.employersAllyTeam.IsRequestingUnits() || this.targetTeam.IsRequestingUnits() || this.targetsAllyTeam.IsRequestingUnits() || this.neutralToAllTeam.IsRequestingUnits() || this.hostileToAllTeam.IsRequestingUnits();
        }

        /// <summary>
        /// Writes the contract's ID, type and mood at indentLevel, then each team one level deeper.
        /// A null builder is replaced by a new one, and the returned string includes anything the
        /// builder already held.
        /// </summary>
        public string GetSelectedUnitData(StringBuilder stringBuilder, int indentLevel)
        {
            if (stringBuilder == null)
            {
                stringBuilder = new StringBuilder();
            }
            ContractOverride.AppendLabeledLine(stringBuilder, "ContractOverride", this.ID, indentLevel);
            ContractOverride.AppendLabeledLine(stringBuilder, "Contract Type", this.contractType, indentLevel);
            ContractOverride.AppendLabeledLine(stringBuilder, "Configured Mood", this.mapMood, indentLevel);
            this.GetSelectedUnitData(BattleTech.Data.MetadataDatabase.Instance, this.player1Team, stringBuilder, indentLevel);
            this.GetSelectedUnitData(BattleTech.Data.MetadataDatabase.Instance, this.player2Team, stringBuilder, indentLevel);
            this.GetSelectedUnitData(BattleTech.Data.MetadataDatabase.Instance, this.employerTeam, stringBuilder, indentLevel);
            this.GetSelectedUnitData(BattleTech.Data.MetadataDatabase.Instance, this.employersAllyTeam, stringBuilder, indentLevel);
            this.GetSelectedUnitData(BattleTech.Data.MetadataDatabase.Instance, this.targetTeam, stringBuilder, indentLevel);
            this.GetSelectedUnitData(BattleTech.Data.MetadataDatabase.Instance, this.targetsAllyTeam, stringBuilder, indentLevel);
            this.GetSelectedUnitData(BattleTech.Data.MetadataDatabase.Instance, this.neutralToAllTeam, stringBuilder, indentLevel);
            this.GetSelectedUnitData(BattleTech.Data.MetadataDatabase.Instance, this.hostileToAllTeam, stringBuilder, indentLevel);
            return stringBuilder.ToString();
        }
        private void GetSelectedUnitData(BattleTech.Data.MetadataDatabase mdd, TeamOverride team, StringBuilder stringBuilder, int indentLevel)
        {
            team.GetSelectedUnitData(mdd, stringBuilder, indentLevel + 1);
        }
        /// <summary>
        /// Appends indentLevel tab characters; an indentLevel of 0 appends nothing.
        /// </summary>
        public static void AppendIndentLevel(StringBuilder stringBuilder, int indentLevel)
        {
            stringBuilder.Append('\t', indentLevel);
        }
        public static void AppendLine(StringBuilder stringBuilder, string text, int indentLevel)
        {
            ContractOverride.AppendIndentLevel(stringBuilder, indentLevel);
            stringBuilder.AppendLine(text);
        }
        /// <summary>
        /// Formats "label: value" and writes it as an indented line. For example, indent 2,
        /// "Configured Mood" and "x" give two tabs, "Configured Mood: x" and a newline. A null
        /// value leaves the text after the colon empty.
        /// </summary>
        public static void AppendLabeledLine(StringBuilder stringBuilder, string label, object value, int indentLevel)
        {
            ContractOverride.AppendLine(stringBuilder, string.Format("{0}: {1}", label, value), indentLevel);
        }

        /// <summary>
        /// Stores the data manager for later reads, then registers all eight teams in the
        /// contract's game context before any team runs its own substitution. This way every team
        /// object is already in the context when the first team's RunMadLibs runs.
        /// </summary>
        public void RunMadLibs(BattleTech.Data.DataManager dataManager)
        {
            this.dataManager = dataManager;
            this.contract.GameContext.SetObject(GameContextObjectTagEnum.TeamPlayer1, this.player1Team);
            this.contract.GameContext.SetObject(GameContextObjectTagEnum.TeamPlayer2, this.player2Team);
            this.contract.GameContext.SetObject(GameContextObjectTagEnum.TeamEmployer, this.employerTeam);
            this.contract.GameContext.SetObject(GameContextObjectTagEnum.TeamEmployersAlly, this.employersAllyTeam);
            this.contract.GameContext.SetObject(GameContextObjectTagEnum.TeamTarget, this.targetTeam);
            this.contract.GameContext.SetObject(GameContextObjectTagEnum.TeamTargetsAlly, this.targetsAllyTeam);
            this.contract.GameContext.SetObject(GameContextObjectTagEnum.TeamNeutralToAll, this.neutralToAllTeam);
            this.contract.GameContext.SetObject(GameContextObjectTagEnum.TeamHostileToAll, this.hostileToAllTeam);
            this.player1Team.RunMadLibs(this.contract, dataManager);
            this.player2Team.RunMadLibs(this.contract, dataManager);
            this.employerTeam.RunMadLibs(this.contract, dataManager);
            this.employersAllyTeam.RunMadLibs(this.contract, dataManager);
            this.targetTeam.RunMadLibs(this.contract, dataManager);
            this.targetsAllyTeam.RunMadLibs(this.contract, dataManager);
            this.neutralToAllTeam.RunMadLibs(this.contract, dataManager);
            this.hostileToAllTeam.RunMadLibs(this.contract, dataManager);
            // Dialogue, contract objectives, combat objectives and chunks get the contract context
            // only when the contract is not travel-only.
            if (!travelOnly)
            {
                for (int i = 0; i < this.dialogueList.Count; i++)
                {
                    DialogueOverride dialogueOverride = this.dialogueList[i];
                    dialogueOverride.SetContractContext(this.contract);
                }
                for (int j = 0; j < this.contractObjectiveList.Count; j++)
                {
                    ContractObjectiveOverride contractObjectiveOverride = this.contractObjectiveList[j];
                    contractObjectiveOverride.SetContractContext(this.contract);
                }
                for (int k = 0; k < this.objectiveList.Count; k++)
                {
                    ObjectiveOverride objectiveOverride = this.objectiveList[k];
                    objectiveOverride.SetContractContext(this.contract);
                }
                for (int l = 0; l < this.chunkList.Count; l++)
                {
                    ChunkOverride chunkOverride = this.chunkList[l];
                    chunkOverride.RunMadLibs(this.contract);
                }
            }
        }

        /// <summary>
        /// Changes this instance before serializing it. On both success and failure results,
        /// requirement objects that hold no requirement are set to null.
        /// </summary>
        public string ToJSON()
        {
            foreach (SimGameEventResult successResult in OnContractSuccessResults)
            {
                if( successResult.Requirements != null && !successResult.Requirements.HasRequirement() )
                {
                    successResult.Requirements = null;
                }
            }
            foreach (SimGameEventResult failureResult in OnContractFailureResults)
            {
                if( failureResult.Requirements != null && !failureResult.Requirements.HasRequirement() )
                {
                    failureResult.Requirements = null;
                }
            }

            // Reads player 1's first lance directly, so player 1 must have at least one lance.
            // Trailing spawn points are dropped until the count fits the limit; six entries with a
            // limit of four lose the last two.
            List<UnitSpawnPointOverride> actualList = this.player1Team.lanceOverrideList[0].unitSpawnPointOverrideList;
            while( maxNumberOfPlayerUnits < actualList.Count )
            {
                actualList.RemoveAt( actualList.Count - 1);
            }


            // Fills an empty contractTypeID so the written JSON carries a type name.
            this.UpgradeToDataDrivenEnums();
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ContractOverride>(this);
        }

        /// <summary>
        /// Copies the enum, the ID and the cached value together, so the cache keeps matching the
        /// ID and the getter has no reason to reload.
        /// </summary>
        public void CopyContractTypeData(ContractOverride ovr)
        {
            this.contractType = ovr.contractType;
            this.contractTypeID = ovr.contractTypeID;
            this.contractTypeValue = ovr.contractTypeValue;
        }

        /// <summary>
        /// Member filter for FromJSON's partial read. It accepts only these five member names.
        /// </summary>
        private bool PartialRehydratePredicate(string memberName)
        {
            return memberName == "requirementList" || memberName == "contractType" || memberName == "contractTypeID" || memberName == "difficulty" || memberName == "weight";
        }

        /// <summary>
        /// Does nothing when there is no cached JSON or a full read has already happened, so
        /// repeated calls cost nothing after the first.
        /// </summary>
        public void FullRehydrate()
        {
            if (string.IsNullOrEmpty(this.cachedJson) || this.rehydrated)
            {
                return;
            }
            // Reads into this same instance with no member filter, so members filled by the
            // partial read are set again from the same JSON.
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ContractOverride>(this, this.cachedJson);
            this.UpgradeToDataDrivenEnums();
            this.rehydrated = true;
        }

        /// <summary>
        /// Reads every member at once and marks the object rehydrated, but stores no cachedJson.
        /// </summary>
        public void FromJSONFull(string json) {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ContractOverride>(this, json);
            this.UpgradeToDataDrivenEnums();
            this.rehydrated = true;
        }

        /// <summary>
        /// Stores the JSON first so FullRehydrate can use it, then reads only the members that pass
        /// PartialRehydratePredicate. rehydrated stays false, so Copy or FullRehydrate will read
        /// the rest later.
        /// </summary>
        public void FromJSON(string json) {
            this.cachedJson = json;
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ContractOverride>(this, json, new Func<string, bool>[] { new Func<string, bool>(this.PartialRehydratePredicate) });
            this.UpgradeToDataDrivenEnums();
        }

        /// <summary>
        /// Fills an empty contractTypeID from the contractType enum's name. A numeric ID is left as
        /// it is here; only the ContractTypeValue getter replaces it. It is also called by hand
        /// after each JSON read and before ToJSON.
        /// </summary>
        [PostDeserialization]
        public void UpgradeToDataDrivenEnums()
        {
            if (string.IsNullOrEmpty(this.contractTypeID))
            {
                this.contractTypeID = this.contractType.ToString();
            }
        }
        /// <summary>
        /// Serializes a freshly constructed instance, so the template shows the default value of
        /// every serialized member.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ContractOverride>(new ContractOverride());
        }
        /// <summary>
        /// Display difficulty clamped to 1..10. For example, finalDifficulty 9 with modifier 3
        /// gives 10, and 0 with modifier 0 gives 1.
        /// </summary>
        public int GetUIDifficulty()
        {
            return Mathf.Clamp(this.finalDifficulty + this.difficultyUIModifier, 1, 10);
        }
    }
}
