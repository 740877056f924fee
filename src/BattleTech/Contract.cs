/*
 * Models one mission contract from offer to payout. It holds the map, encounter, lance and faction
 * setup, plus a ContractOverride that supplies names, objectives and difficulty, and the
 * negotiated shares of pay, salvage and reputation. State moves from Negotiable to Finalized
 * through Accept, then to InProgress through StartProgress, and ends as Complete, Retreated or
 * Failed through CompleteContract, which the mission-ending message triggers. Begin and Resume
 * queue data loads and publish a briefing level-load request once unit data, override units and
 * injected dependencies are all ready. Save hooks flatten or embed members before writing, and
 * PostDeserialize, Hydrate and CombatHydrate rebuild them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Framework;
using BattleTech.Rendering.Mood;
using BattleTech.Serialization;
using BattleTech.StringInterpolation;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using Localize;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Serialized under the contract name given here. Each SerializableMember below is written to
    /// network payloads, save games or both, as its SerializationTarget flags say. The
    /// PreSerialization, PostSerialization and PostDeserialization hooks reshape members around
    /// every pass.
    /// </summary>
    [SerializableContract("Contract")]
    public class Contract : IGuid
    {
        /// <summary>
        /// Identity assigned through SetGuid and written only to save games, so network copies of a
        /// contract carry no GUID from this member.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }

        [NonSerialized, JsonIgnore] protected static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("BattleTech.Contract");
        /// <summary>
        /// Lifecycle stage. Only the constructor, Accept, StartProgress, CompleteContract and
        /// ResetStateForRestart assign it. Update, StartProgress, CompleteContract and Accepted
        /// gate their work on its value.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking | SerializationTarget.SaveGame)]
        public ContractState State {get; private set;}
        /// <summary>
        /// Negotiable is set at construction, and Finalized by Accept or a restart. StartProgress
        /// sets InProgress. CompleteContract turns Victory into Complete, Retreat into Retreated
        /// and every other MissionResult into Failed.
        /// </summary>
        [SerializableEnum("ContractState")]
        public enum ContractState
        {
            Negotiable,
            Finalized,
            InProgress,
            Complete,
            Retreated,
            Failed
        }
        
        /// <summary>
        /// Raw mission outcome that CompleteContract records alongside State; ResetStateForRestart
        /// sets it back to NotFinished.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking | SerializationTarget.SaveGame)]
        public MissionResult TheMissionResult { get; private set; }
        /// <summary>
        /// Taken from the mission-ending data. When State is not Complete, it picks between the
        /// good-faith and no-faith modifiers for pay, experience and reputation in
        /// CompleteContract.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking | SerializationTarget.SaveGame)]
        public bool IsGoodFaithEffort { get; private set; }
        
        /// <summary>
        /// Upper bound on FinalPrioritySalvageCount. For example, 20 salvage picks with a priority
        /// modifier of 0.5 give 10, which GenerateSalvage cuts to 8.
        /// </summary>
        public const int MAX_PRIORITY_SALVAGE_COUNT = 8;
        /// <summary>
        /// Counter behind GenerateRewardUID. It is not serialized, and ResetStateForRestart sets it
        /// back to zero, so reward IDs restart at 1 after a reset.
        /// </summary>
        private int RewardsUIDCount;
        
        #region Enum Replacement Constants
        /// <summary>
        /// Substring that marks a requirement or stat name as a possible designer tag for a
        /// contract GameContext value. ResolveCompanyResult also checks the name against
        /// designerToEnumMap before using it.
        /// </summary>
        private const string ContractTagHeader = "CONTR";
        /// <summary>
        /// Substring that marks a stat name as a possible GameContextObjectTagEnum name, which
        /// ResolveCompanyResult looks up in enumStringToEnumMap.
        /// </summary>
        private const string ContractEnumHeader = "Contract";
        #endregion
        
        #region Serialized Members
        /// <summary>
        /// Map name that the briefing level-load request sends together with mapPath and
        /// encounterObjectGuid.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking|SerializationTarget.SaveGame)]
        public string mapName;

        /// <summary>
        /// Map path. IsValid requires it to be non-empty, and the constructor feeds it to GetMood
        /// to pick a mood from the map's biome.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking|SerializationTarget.SaveGame)]
        public string mapPath;

        /// <summary>
        /// Mood name chosen once in the constructor by GetMood: either the override's own mood or a
        /// random mood that the map's biome supports.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking|SerializationTarget.SaveGame)]
        public string mapMood;

        [SerializableMember(SerializationTarget.Networking|SerializationTarget.SaveGame)]
        public int mapMoodIndex;

        /// <summary>
        /// GUID of the encounter layer to load. IsValid, and through it Accept and Begin, require
        /// it to be non-empty.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking|SerializationTarget.SaveGame)]
        public string encounterObjectGuid;

        /// <summary>
        /// Name used to look up the data-driven contract type. Older data can leave it empty or
        /// holding a number; the ContractTypeValue getter and UpgradeToDataDrivenEnums replace that
        /// with the ContractType enum name.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking|SerializationTarget.SaveGame)]
        protected string contractTypeID;
        
        /// <summary>
        /// Cached lookup result for contractTypeID. It is not serialized, so it is rebuilt on the
        /// first read after loading.
        /// </summary>
        private ContractTypeValue contractTypeValue;

        /// <summary>
        /// Enum form of the contract type. It only serves as the fallback name for contractTypeID
        /// and as the base of GetDefaultContractName.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking|SerializationTarget.SaveGame)]
        private BattleTech.Framework.ContractType ContractType { get; set; }

        /// <summary>
        /// Gets the value from the list of types.  This is safe to use anywhere a ContractType is expeceted.
        /// </summary>
        /// <value>The type of the contract.</value>
        public ContractTypeValue ContractTypeValue
        {
            get
            {
                // int.TryParse catches a type stored as its numeric value. An ID of "3" parses, so
                // the name is replaced by ContractType.ToString() before the lookup.
                if (string.IsNullOrEmpty(contractTypeID) || int.TryParse(contractTypeID, out _))
                {
                    contractTypeID = ContractType.ToString();
                }

                // Looks the type up again whenever the cached value is absent or its Name no
                // longer matches the ID, so changing contractTypeID never returns an outdated
                // cache.
                if (contractTypeValue == null || contractTypeValue.Name != contractTypeID)
                {
                    contractTypeValue = ContractTypeEnumeration.GetContractTypeByName(contractTypeID);
                }

                return contractTypeValue;
            }
        }

        /// <summary>
        /// Compares names rather than enum values, so it also works for types that exist only as
        /// data rows. ShouldSaveAtMissionStart uses it to leave out the tutorial.
        /// </summary>
        public bool IsTutorial { get { return ContractTypeValue.Name == BattleTech.Framework.ContractType.Story_1A_Retreat.ToString(); } }

        /// <summary>
        /// The display-style checks here and below read Override, and each returns false when no
        /// override is set.
        /// </summary>
        public bool IsRestorationContract { get { return Override != null && Override.contractDisplayStyle == ContractDisplayStyle.BaseCampaignRestoration; } }

        public bool IsStoryContract { get { return Override != null && Override.contractDisplayStyle == ContractDisplayStyle.BaseCampaignStory; } }

        public bool IsFlashpointContract { get { return Override != null && Override.contractDisplayStyle == ContractDisplayStyle.BaseFlashpoint; } }
        
        public bool IsFlashpointCampaignContract { get { return Override != null && Override.contractDisplayStyle == ContractDisplayStyle.HeavyMetalFlashpointCampaign; } }
        
        /// <summary>
        /// Restoration and story contracts count as priority; GetContractTypeString and
        /// ShouldSaveAtMissionStart read this.
        /// </summary>
        public bool IsPriorityContract { get { return IsRestorationContract || IsStoryContract; } }
        /// <summary>
        /// Priority contracts ask for a save when the mission starts, except the tutorial contract.
        /// </summary>
        public bool ShouldSaveAtMissionStart { get { return (IsPriorityContract && !IsTutorial); } }

        /// <summary>
        /// Returns the sim game's priority-mission title for restoration and story contracts when
        /// that title is non-empty. Otherwise, or when simGame is null, it falls back to the
        /// contract type's FriendlyName.
        /// </summary>
        public string GetContractTypeString( SimGameState simGame )
        {
            string aString = string.Empty;
            if (simGame != null)
            {
                if (IsPriorityContract) { aString = simGame.PriorityMissionTitle; }
                if (!string.IsNullOrEmpty(aString)) { return aString; }
            }

            aString = ContractTypeValue.FriendlyName;
            return aString;
        }


        /// <summary>
        /// When true, CompleteContract takes objective results and casualty lists from the
        /// battle-simulator fields below instead of the live combat state.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool Simulated;

        /// <summary>
        /// Enemy results of a simulated battle. CompleteContract counts an entry as destroyed when
        /// its mech is destroyed or its pilot is incapacitated, and those entries then feed
        /// salvage.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<UnitResult> SimulatedEnemies;

        /// <summary>
        /// Outcome class that GetSimulatedObjectiveStatus turns into per-objective success or
        /// failure.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public SimGameBattleSimulator.Results SimulatedResult;

        /// <summary>
        /// Threshold for GetRandomObjectiveStatus. With 0.3, a uniform roll in [0,1] succeeds about
        /// three times in ten.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public float SimulatedCompleteObjectiveMod;


        /// <summary>
        /// Set by PreSerialization when the override has an ID. Hydrate reloads the override by
        /// this ID, and RequestOverrideOnLoad can queue it for loading first.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private string OverrideID;
        /// <summary>
        /// Player lance. PreSerialization nulls it when it holds no units, and PostSerialization
        /// and PostDeserialize put an empty one back, so code running after those hooks sees a
        /// non-null configuration.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking|SerializationTarget.SaveGame)]
        private LanceConfiguration lanceConfiguration = new LanceConfiguration();
        public LanceConfiguration Lances {
            get {
                return this.lanceConfiguration;
            }
        }
        /// <summary>
        /// Stores the given reference as is. IsValid and BeginRequestResources read it through
        /// Lances, so callers are expected to pass a non-null configuration.
        /// </summary>
        public void SetLanceConfiguration(LanceConfiguration lanceConfiguration) {
            this.lanceConfiguration = lanceConfiguration;
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        private List<SpawnOverride> spawnOverrides = new List<SpawnOverride>();
        /// <summary>
        /// Each read returns a new list, so adding to or removing from the result leaves the
        /// contract's own list unchanged; the elements themselves are shared.
        /// </summary>
        public List<SpawnOverride> SpawnOverrides { get {
            return new List<SpawnOverride>(this.spawnOverrides);
        }}

        [SerializableMember(SerializationTarget.Networking|SerializationTarget.SaveGame)]
        private List<string> lanceDefinitions = new List<string>();
        public List<string> LanceDefinitions { get {
            return new List<string>(this.lanceDefinitions);
        }}

        [SerializableMember(SerializationTarget.SaveGame)]
        private Dictionary<string, List<string>> abilityDefinitions = new Dictionary<string, List<string>>();
        /// <summary>
        /// Returns a new dictionary each time, but the value lists inside are the same instances
        /// the contract holds. Editing an inner list therefore changes contract data.
        /// </summary>
        public Dictionary<string, List<string>> AbilityDefinitions { get {
            return new Dictionary<string, List<string>>(this.abilityDefinitions);
        }}

        [SerializableMember(SerializationTarget.SaveGame)]
        private Dictionary<string, List<SpawnableUnit>> supportUnits = new Dictionary<string, List<SpawnableUnit>>();
        public Dictionary<string, List<SpawnableUnit>> SupportUnits { get {
            return new Dictionary<string, List<SpawnableUnit>>(this.supportUnits);
        }}

        /// <summary>
        /// Legacy team-to-faction map keyed by team GUID. It is read only to build teamFactionIDs
        /// when that map is null after loading older data.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking|SerializationTarget.SaveGame)]
        private Dictionary<string, Faction> teamFactions = new Dictionary<string, Faction>();
        
        /// <summary>
        /// Map from team GUID to faction ID. Dehydrate flattens it into TeamFactionKeys and
        /// TeamFactionValues for saving, and Hydrate rebuilds it from them.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking|SerializationTarget.SaveGame)]
        private Dictionary<string, int> teamFactionIDs = new Dictionary<string, int>();
        public Dictionary<string, int> TeamFactionIDs
        {
            //On first pull, update teamFactionIDs from enums if null (only occurs on deserialization from previous save data.)
            get
            {
                // A null map here means data older than teamFactionIDs was loaded; the upgrade
                // builds the map from the enum values in teamFactions.
                if (teamFactionIDs == null)
                {
                    UpgradeToDataDrivenEnums();
                }

                return teamFactionIDs;
            }
        }
        
        /// <summary>
        /// Reads the field directly. It returns the invalid unset faction for any team GUID that
        /// was not added through AddTeamFaction or restored by Hydrate.
        /// </summary>
        public FactionValue GetTeamFaction(string teamGUID)
        {
            return teamFactionIDs.ContainsKey(teamGUID) ? FactionEnumeration.GetFactionByID(teamFactionIDs[teamGUID]) : FactionEnumeration.GetInvalidUnsetFactionValue();
        }
        #endregion
        
        #region Strings
        /// <summary>
        /// Design data for this contract: names, objectives, difficulty and negotiation flags. Many
        /// members expect it to be set, and it is replaced on hydrate, on restart and when the
        /// default override loads.
        /// </summary>
        public BattleTech.Framework.ContractOverride Override { get; private set; }
        /// <summary>
        /// Game instance that supplies the data manager, simulation and combat state;
        /// PostDeserialize resets it to the running game.
        /// </summary>
        public GameInstance BattleTechGame { get; set; }
        [SerializableMember(SerializationTarget.Networking)]
        private string internalName;
        /// <value>The name.</value>
        public string Name {
            get {
                // Each read interpolates the override's name against GameContext and keeps the
                // result in internalName, which is what networking serializes. Override must be
                // non-null here.
                internalName =  Interpolator.Interpolate(Override.contractName, GameContext,true);
                return internalName;
            }
        }

        [SerializableMember(SerializationTarget.Networking)]
        private string internalShortDescription;
        /// <summary>
        /// Rebuilt on every read like Name, so the text follows context changes; OnLanguageChanged
        /// also clears the stored copy.
        /// </summary>
        public string ShortDescription {
            get {
                
                internalShortDescription =  Interpolator.Interpolate(Override.shortDescription, GameContext,true);
                return internalShortDescription;
            }
        }

        [SerializableMember(SerializationTarget.Networking)]
        private string internalLongDescription;
        /// <summary>
        /// Same pattern as Name and ShortDescription: interpolated from the override on each read
        /// and kept for network serialization.
        /// </summary>
        public string LongDescription {
            get {
                internalLongDescription =  Interpolator.Interpolate(Override.longDescription, GameContext,true);
                return internalLongDescription;
            }
        }
        #endregion
        #region Current Huge Status Stuff
        /// <summary>
        /// Set only by SetExpiration; while it is false, OnDayPassed never counts down.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool UsingExpiration { get; private set; }

        /// <summary>
        /// Days left before the offer lapses, decremented by OnDayPassed.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int ExpirationTime { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool CarryOverNegotationValues { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool SimGameContract { get; private set; }

        /// <summary>
        /// The constructor sets it to -1 unless a value is given. SetFinalDifficulty also writes
        /// the override's finalDifficulty, which is the value that pay, reputation, experience and
        /// upgrade chances use.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int Difficulty { get; private set; }

        /// <summary>
        /// Kept for old saves. A positive value replaces the computed negotiable reputation base in
        /// GetNegotiableReputationBaseValue, and PopulateContext publishes it as the base employer
        /// reputation.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        [Obsolete]
        private int InitialContractReputation;
        #endregion
        #region Metrics
        /// <summary>
        /// Seconds of mission time that Update accumulates while the contract is in progress; it is
        /// also written to save metadata.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public float TimeElapsed { get; private set; }

        /// <summary>
        /// Built by CompleteContract from simulated or live objectives. Their success and failure
        /// event results are resolved before rewards are computed.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking | SerializationTarget.SaveGame)]
        public List<MissionObjectiveResult> MissionObjectiveResultList { get; private set; }

        /// <summary>
        /// Items actually awarded. GenerateSalvage creates the list and fills it with components
        /// recovered from lost player mechs; FinalizeSalvage adds priority and weighted picks.
        /// </summary>
        public List<SalvageDef> SalvageResults { get; private set; }

        #region Calculated Rewards
        /// <summary>
        /// Expressed in CBills
        /// </summary>
        /// <value>The initial contract value.</value>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int InitialContractValue { get; private set; }

        /// <summary>
        /// Expressed as a percentage of the base value
        /// </summary>
        /// <value>The percentage contract value.</value>
        [SerializableMember(SerializationTarget.SaveGame)]
        public float PercentageContractValue { get; private set; }

        /// <summary>
        /// Expressed as a percentage of the base value
        /// </summary>
        /// <value>The percentage contract value.</value>
        [SerializableMember(SerializationTarget.SaveGame)]
        public float PercentageContractReputation { get; private set; }

        /// <summary>
        /// Expressed as a percentage of the base value
        /// </summary>
        /// <value>The percentage contract value.</value>
        [SerializableMember(SerializationTarget.SaveGame)]
        public float PercentageContractSalvage { get; private set; }

        /// <summary>
        /// C-Bills earned
        /// </summary>
        /// <value>The money earned.</value>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int MoneyResults { get; private set; }

        /// <summary>
        /// Positive or negative reputation change incurred by contract employer (eg: Liao rep increase for serving Liao ;) )
        /// </summary>
        /// <value>The employer reputation.</value>
        [SerializableMember( SerializationTarget.SaveGame )]
        public int EmployerReputationResults { get; private set; }

        /// <summary>
        /// Positive or negative reputation change incurred by contract target (eg: Liao rep decrease for attacking Liao!)
        /// </summary>
        /// <value>The target reputation.</value>
        [SerializableMember( SerializationTarget.SaveGame )]
        public int TargetReputationResults { get; private set; }

        /// <summary>
        /// Change in Mercenary Review Board reputation (it's not really a faction)
        /// </summary>
        /// <value>The m rb reputation results.</value>
        public int MercenaryReviewboardReputationResults { get; private set; }

        /// <summary>
        /// The number of potential salvage available
        /// </summary>
        /// <value>The salvage potential.</value>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int SalvagePotential { get; private set; }
        #endregion

        #region Combat Results

        /// <summary>
        /// Number of enemy mechs destroyed (not necessarily the count of enemies destroyed')
        /// </summary>
        /// <value>The destroyed enemies.</value>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int DestroyedEnemies { get; private set; }

        /// <summary>
        /// Collection of Unit Results from the player's forces
        /// </summary>
        /// <value>The player unit results.</value>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<UnitResult> PlayerUnitResults { get; private set; }

        /// <summary>
        /// Unit results from the enemy forces
        /// </summary>
        /// <value>The opponent unit results.</value>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<UnitResult> OpponentUnitResults { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public SimGameReport.ReportEntry SimReport { get; private set; }

        #endregion

        [SerializableMember(SerializationTarget.SaveGame)]
        public Biome.BIOMESKIN ContractBiome { get; private set; }

        /// <summary>
        /// GenerateSalvage creates SalvagedChassis and LostMechs empty on every run, and
        /// ResetStateForRestart sets them back to null.
        /// </summary>
        public List<SalvageDef> SalvagedChassis { get; private set; }
        public List<MechDef> LostMechs { get; private set; }
        /// <summary>
        /// Filled by FinalizeKilledMechWarriors with pilots whose death roll failed;
        /// CompleteContract creates the list first.
        /// </summary>
        public List<Pilot> KilledPilots { get; private set; }
        /// <summary>
        /// Set from the combat turn director's current round for non-simulated missions.
        /// </summary>
        public int TotalCombatRounds { get; private set; }
        #endregion

        #region Overrides
        /// <summary>
        /// setPlayerOneMorale 0 to override it, -1 to clear it
        /// </summary>
        /// <value>The player one morale override.</value>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int? MoraleOverride { get; private set; }
        /// <summary>
        /// Star system ID. For sim contracts the constructor sets it from the context's target
        /// system; SetTargetSystem can also set it.
        /// </summary>
        [SerializableMember( SerializationTarget.SaveGame )]
        public string TargetSystem { get; private set; }
        #endregion
        /// <summary>
        /// Experience from CompleteContract: difficulty times base XP, floored, then scaled for a
        /// retreat or a failure.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int ExperienceEarned { get; private set; }

        /// <summary>
        /// Taken from the game instance in the constructor or in PostDeserialize, and used for all
        /// loading and def lookups.
        /// </summary>
        private BattleTech.Data.DataManager dataManager;
        /// <summary>
        /// Used to subscribe to language-change and mission-ending messages, and to publish the
        /// accepted and level-load messages.
        /// </summary>
        private MessageCenter messageCenter;

        public BattleTech.Data.DataManager DataManager
        {
            get { return this.dataManager; }
        }

        /// <summary>
        /// Number of salvage picks the player receives. GenerateSalvage computes it, and
        /// FinalizeSalvage spends it after the priority items.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int FinalSalvageCount { get; private set; }

        /// <summary>
        /// How many of those picks the player chooses directly; it is capped at
        /// MAX_PRIORITY_SALVAGE_COUNT.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int FinalPrioritySalvageCount { get; private set; }

        /// <summary>
        /// True when GenerateSalvage has run, at least one priority pick is allowed, and the pool
        /// holds more items than picks. With 4 picks and 6 items the player must choose; with 4
        /// picks and 3 items the weighted draw empties the pool anyway.
        /// </summary>
        public bool NeedPriorityItems { get { return this.finalPotentialSalvage != null && FinalPrioritySalvageCount > 0 && FinalSalvageCount < finalPotentialSalvage.Count;}}

        /// <summary>
        /// Negotiation needs an override that does not disable it, so a contract without an
        /// override is not negotiable.
        /// </summary>
        public bool CanNegotiate {
            get {
                return Override != null && !Override.disableNegotations;
            }
        }

        /// <summary>
        /// Lance configuration is allowed by default; only an override that disables it forbids it.
        /// </summary>
        public bool CanLanceConfigure {
            get {
                return Override == null || !Override.disableLanceConfiguration;
            }
        }

        /// <summary>
        /// Begin proceeds only when this holds: the contract has been finalized and is still valid.
        /// </summary>
        public bool Accepted {
            get {
                return State == ContractState.Finalized && IsValid;
            }
        }

        #region Validations
        /// <summary>
        /// A valid contract needs an encounter GUID, a map path, and a lance that the configuration
        /// reports as valid.
        /// </summary>
        public bool IsValid {
            get {
                return !string.IsNullOrEmpty(encounterObjectGuid) && !string.IsNullOrEmpty(mapPath) && Lances.LanceValid;
            }
        }
        /// <summary>
        /// Poll to keep track of the contract's time
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        #endregion

        #region Update
        public void Update( float deltaTime )
        {
            // Time accrues only during the mission; before acceptance and after completion,
            // deltaTime is ignored.
            if ( State != ContractState.InProgress )
            {
                return;
            }
            TimeElapsed += deltaTime;
        }
        #endregion
        #region Setup
        /// <summary>
        /// Contract constructor so we can init with some basic values
        /// </summary>
        /// <param name="mapName">Map name.</param>
        /// <param name="mapPath">Map path.</param>
        /// <param name="encounterLayerGuid">Encounter Layer GUID</param>
        /// <param name="contractTypeValue">Contract Type</param>
        private Contract()
        {
        }
        /// <summary>
        /// Starts a negotiable contract at full pay share with no salvage or reputation share.
        /// fromSim adds a day-stamped sim report and a target system. A difficulty of -1 is kept as
        /// given until SetFinalDifficulty.
        /// </summary>
        public Contract( string mapName, string mapPath, string encounterLayerGuid , ContractTypeValue contractTypeValue, GameInstance game, BattleTech.Framework.ContractOverride contractOverride,GameContext baseContext, bool fromSim = false, int difficulty = -1, int initialContractValue = 0, int? playerOneMoraleOverride = null ) 
        {
            // Without a game instance, dataManager and messageCenter stay null. No language
            // subscription is made then, and the loading methods depend on them being set later.
            if ( game != null )
            {
                this.dataManager = game.DataManager;
                this.messageCenter = game.MessageCenter;
            }
            
            // Both the cached value and its name are set, so the ContractTypeValue getter needs no
            // lookup.
            this.contractTypeValue = contractTypeValue;
            this.contractTypeID = contractTypeValue.Name;
            this.mapName = mapName;
            this.mapPath = mapPath;
            this.encounterObjectGuid = encounterLayerGuid;

            BattleTechGame = game;
            if (contractOverride != null)
            {
                // The contract keeps the override's Copy() rather than the passed instance, so
                // per-contract edits such as finalDifficulty go to that copy.
                Override = contractOverride.Copy();
            }
            SimGameContract = fromSim;
            Difficulty = difficulty;
            InitialContractValue = initialContractValue;
            State = ContractState.Negotiable;
            PercentageContractReputation = 0;
            PercentageContractSalvage = 0;
            // Shares start at 100% pay, 0% salvage and 0% reputation until SetNegotiatedValues
            // changes them.
            PercentageContractValue = 1;
            // Wraps the supplied base context in a new GameContext owned by this contract.
            // PopulateContext and ResolveCompanyResult write contract values into it.
            this.GameContext = new GameContext(baseContext);

            if ( fromSim )
            {
                // Report names use the next day number: after 12 days have passed, the report is
                // named CONTRACT_DAY_13.
                var daysPassed = UnityGameInstance.BattleTechGame.Simulation.DaysPassed;
                SimReport = BattleTech.SimGameState.Report.CreateReport(string.Format("CONTRACT_DAY_{0}", (daysPassed + 1)),
                                                                         "Results");
                // The target system is read from the contract's context; if the base context holds
                // no StarSystem there, TargetSystem stays unset.
                StarSystem starsystem = this.GameContext.GetObject(GameContextObjectTagEnum.TargetStarSystem) as StarSystem;

                if (starsystem != null)
                {
                    SetTargetSystem(starsystem.ID);
                }
            }
            
            // A mood from the override wins. Otherwise GetMood picks a random mood for the map's
            // biome, and falls back to the default mood on any error.
            mapMood = GetMood(mapPath, (contractOverride != null) ? contractOverride.mapMood : null);
            
            // Only contracts built with a game instance subscribe to language changes here; loaded
            // contracts subscribe in PostDeserialize.
            if(messageCenter != null)
                messageCenter.AddSubscriber( MessageCenterMessageType.OnLanguageChanged, new ReceiveMessageCenterMessage(OnLanguageChanged) );
        }


        /// <summary>
        /// Removes the language listener when the object is finalized, passing a delegate for the
        /// same handler that was subscribed.
        /// </summary>
        ~Contract()
        {
            if ( messageCenter != null )
                messageCenter.RemoveSubscriber( MessageCenterMessageType.OnLanguageChanged, new ReceiveMessageCenterMessage(OnLanguageChanged) );
        }

        /// <summary>
        /// Clears the stored interpolated texts; the Name and description properties rebuild them
        /// on their next read.
        /// </summary>
        private void OnLanguageChanged(MessageCenterMessage msg)
        {
            //We need to recalculate the text when the language is changed so we're not caching an old value
            internalName = null;
            internalShortDescription = null;
            internalLongDescription = null;
        }

        /// <summary>
        /// Writes the difficulty both here and on the override, because the reward, reputation,
        /// experience and upgrade formulas read Override.finalDifficulty.
        /// </summary>
        public void SetFinalDifficulty(int diff)
        {
            Difficulty = diff;
            
            if(Override != null)
                Override.finalDifficulty = diff;
        }
        #endregion

        #region Serialization Code
        #region Pre/Post Serialization Event Handlers
        /// <summary>
        /// Runs before writing. It upgrades legacy data and decides how the override is stored: as
        /// an ID to reload, as an embedded object when it has no ID, or not at all when it is
        /// absent.
        /// </summary>
        [PreSerialization]
        private void PreSerialization() {
            // Makes sure contractTypeID and teamFactionIDs are filled before they are written.
            UpgradeToDataDrivenEnums();
            // A contract on offer has no lance yet, and an empty lance configuration is not saved.
            if (lanceConfiguration != null && lanceConfiguration.GetLanceUnits().Length == 0) {
                // PostSerialization puts an empty configuration back afterwards, so only the
                // serializer sees this null.
                lanceConfiguration = null;
            }
            // Nothing about the override is saved. The contract then needs an override supplied
            // later, for example through SetContractOverride.
            if (Override == null) {
                OverrideID = null;
                serialziedContractOverride = null;
                Debug.LogWarning( $"No ContractOverride detected on Contract during Dehydrate! If this is multiplayer,ignore this error, as we populate this later." );
                return;

            }
            // An override with no ID cannot be reloaded from data, so the whole object is embedded
            // for this pass.
            if (string.IsNullOrEmpty(Override.ID)) {
                serialziedContractOverride = Override;
                OverrideID = null;
                return;
            }
            // Overrides with an ID are saved by ID only; Hydrate fetches a fresh copy from the
            // data manager.
            OverrideID = Override.ID;
            serialziedContractOverride = null;
        }
        
        /// <summary>
        /// Holds the embedded override only during a save and between loading and Hydrate;
        /// PostSerialization and Hydrate clear it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public ContractOverride serialziedContractOverride;

        /// <summary>
        /// After loading, rebinds the contract to the running game, resets GameContext, subscribes
        /// to language changes, and takes the embedded override if one was saved.
        /// </summary>
        [PostDeserialization]
        private void PostDeserialize() {
            // Without a running game none of the rebinding below can happen, so the method stops
            // after logging.
            if (UnityGameInstance.BattleTechGame == null) {
                Debug.LogError("NO BATTLETECH GAME DETECTED!");
                return;
            }
            
            // Runs before the override is taken, so an embedded override is upgraded as well.
            UpgradeToDataDrivenEnums();

            dataManager = UnityGameInstance.BattleTechGame.DataManager;
            messageCenter = UnityGameInstance.BattleTechGame.MessageCenter;
            BattleTechGame = UnityGameInstance.BattleTechGame;

            //Clear the old broken Context member...
            GameContext = new GameContext();

            //Setup message center listener if it wasn't set between save games
            messageCenter.AddSubscriber(MessageCenterMessageType.OnLanguageChanged, new ReceiveMessageCenterMessage(OnLanguageChanged));
            // Null when the override was saved by ID; Hydrate then loads it.
            Override = serialziedContractOverride;
            // Puts back the configuration that PreSerialization dropped because it held no units.
            lanceConfiguration = lanceConfiguration ?? new LanceConfiguration();
        }

        /// <summary>
        /// Upgrade to data driven enums.  Necessary to load pre-"datadriven" contract savefiles.
        /// </summary>
        private void UpgradeToDataDrivenEnums()
        {
            // Legacy saves stored only the enum, so its name becomes the ID.
            if (string.IsNullOrEmpty(contractTypeID))
            {
                contractTypeID = ContractType.ToString();
            }
     
            // Only an embedded override needs upgrading; an override saved by ID is loaded fresh
            // from data.
            if (serialziedContractOverride != null)
            {
                serialziedContractOverride.UpgradeToDataDrivenEnums();
            }

            // Builds the ID map from the legacy enum map by casting each Faction value to int; an
            // existing map is left alone.
            if (teamFactionIDs == null)
            {
                teamFactionIDs = new Dictionary<string, int>();
                foreach (KeyValuePair<string, Faction> factionEntry in teamFactions)
                {
                    teamFactionIDs[factionEntry.Key] = (int) factionEntry.Value;
                }
            }
        }

        /// <summary>
        /// After writing, drops the embedded override and restores the lance configuration, leaving
        /// the live contract as it was before PreSerialization.
        /// </summary>
        [PostSerialization]
        private void PostSerialization() {
            serialziedContractOverride = null;
            lanceConfiguration = lanceConfiguration ?? new LanceConfiguration();
        }
        #endregion

        /// <summary>
        /// TeamFactionKeys and TeamFactionValues are parallel lists written by Dehydrate; entry i
        /// of each list forms one team-faction pair.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private List<string> TeamFactionKeys;

        [SerializableMember(SerializationTarget.SaveGame)]
        private List<int> TeamFactionValues;


        /// <summary>
        /// Set by Dehydrate from the context's target system and read back by
        /// SetTargetSystemFromLoad.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        // If this doesn't exist, fall back to the value in the mission (as it could have changed in sim).
        private string TargetSystemID;

        /// <summary>
        /// Unit count recorded by Dehydrate; CombatHydrate restores exactly this many units by
        /// index.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private int numSpawnUnits;

        #region Main Serialization
                
        /// <summary>
        /// Hydrate the members of this contract that aren't directly serialized
        /// </summary>
        public void Hydrate( GameContext baseContext) {
            // Hydrate rebuilds what saving left out: faction pairs, the override, GameContext and
            // the override's setup, and then republishes contract values with PopulateContext.
            // Pairs are written through TeamFactionIDs, so a null map is built first.
            if ((TeamFactionKeys != null) && (TeamFactionValues != null))
            {
                // Pairs are restored only up to the shorter list. For example, three keys and two
                // values restore two pairs, and the third key is dropped.
                int minimum = TeamFactionKeys.Count > TeamFactionValues.Count
                                  ? TeamFactionValues.Count
                                  : TeamFactionKeys.Count;
                for (int i = 0; i < minimum; i++)
                {
                    TeamFactionIDs[TeamFactionKeys[i]] = TeamFactionValues[i];
                }
            }

            // An override saved by ID is fetched from the data manager and copied. Its entry has
            // to be loaded already, which RequestOverrideOnLoad can queue beforehand.
            if (!string.IsNullOrEmpty(OverrideID)) {
                Override = dataManager.ContractOverrides.Get(OverrideID).Copy();
            }

            // Only logged; the rest of Hydrate runs with a null override and skips SetupContract.
            if (Override == null) {
                Debug.LogError( $"No ContractOverride detected on Contract during Hydrate" );
            }
            // An embedded override was already taken in PostDeserialize, so the field is cleared.
            serialziedContractOverride = null;
            // After clearing, the context copies members from the first available source: the
            // caller's base context, then the simulation context, then the global game context.
            this.GameContext.ClearContext();
            if (baseContext != null)
            {
                this.GameContext.MemberwiseCopyFrom(baseContext);
            }
            else if (BattleTechGame.Simulation != null)
            {
                this.GameContext.MemberwiseCopyFrom(BattleTechGame.Simulation.Context);
            }
            else
            {
                this.GameContext.MemberwiseCopyFrom(BattleTechGame.GlobalGameContext);
            }
            if (Override != null)
            {
                Override.SetupContract(this);
            }
            // Runs after the copy, so the contract's own values are set last; it also sets the
            // bonus entries to zero.
            PopulateContext();
            
        }

        /// <summary>
        /// Reattaches unit and pilot defs to the lance units, using references that Dehydrate
        /// stored under index-based keys. The lance must hold at least numSpawnUnits units, in the
        /// same order as when it was saved.
        /// </summary>
        public void CombatHydrate( Save.Test.SerializableReferenceContainer referneces = null ) {
            if (referneces != null && this.lanceConfiguration != null) {
                SpawnableUnit[] units = this.lanceConfiguration.GetLanceUnits("");
                // Index i pairs with keys such as spawnableUnitMech0 for the first unit.
                for (int index = 0; index < this.numSpawnUnits; index++)
                {
                    string idx = index.ToString();
                    SpawnableUnit unit = units[index];
                    PilotableActorDef unitType = null;
                    // Tries the mech, turret and vehicle keys in turn and keeps the first non-null
                    // def, since Dehydrate stored all three kinds for every unit.
                    unitType = unitType ?? referneces.GetItem<MechDef>(this, "spawnableUnitMech" + idx);
                    unitType = unitType ?? referneces.GetItem<TurretDef>(this,"spawnableUnitTurret" + idx);
                    unitType = unitType ?? referneces.GetItem<VehicleDef>(this,"spawnableUnitVehicle" + idx);
                    PilotDef pilot = referneces.GetItem<PilotDef>(this, "spawnableUnitPilot" + idx);
                    unit.UpdateUnitAfterLoad( unitType, pilot);
                }
            }
        }
        
        /// <summary>
        /// After loading, puts the saved target system back into GameContext from the sim's star
        /// map. Without a saved ID, the context keeps whatever Hydrate copied in.
        /// </summary>
        public void SetTargetSystemFromLoad(Dictionary<string, StarSystem> simStarMap)
        {
            if (string.IsNullOrEmpty(TargetSystemID))
            {
                return;
            }

            // System ID rerolled
            if (simStarMap.TryGetValue(TargetSystemID, out var StarSystem))
            {
                this.GameContext.SetObject(GameContextObjectTagEnum.TargetStarSystem, StarSystem);
            }
            else
            {
                Debug.Log( $"Could not retrieve SystemID { TargetSystemID } from StarDict on Rehydrate");
            }
        }

        /// <summary>
        /// Dehydrate the members of this contract that shouldn't be directly serialized.
        /// </summary>
        public void Dehydrate(Save.Test.SerializableReferenceContainer references = null) {
            {
                // Dehydrate flattens the faction map into the two parallel lists and records the
                // target system ID. When a reference container is given, it also stores each lance
                // unit's defs and pilot by index. The pairs come from one enumeration of the
                // dictionary, so keys and values stay aligned.
                int count = teamFactionIDs.Count;
                TeamFactionKeys = new List<string>(count);
                TeamFactionValues = new List<int>(count);
                foreach (KeyValuePair<string, int> teamFactionEntry in teamFactionIDs)
                {
                    TeamFactionKeys.Add(teamFactionEntry.Key);
                    TeamFactionValues.Add(teamFactionEntry.Value);
                }
            }

            // Only a StarSystem object yields an ID; otherwise TargetSystemID keeps its earlier
            // value.
            StarSystem starSystem = null;
            if (this.GameContext.HasObject(GameContextObjectTagEnum.TargetStarSystem))
            {
                starSystem = this.GameContext.GetObject(GameContextObjectTagEnum.TargetStarSystem) as StarSystem;
            }

            if (starSystem != null)
            {
                TargetSystemID = starSystem.ID;
            }

            // All four reference keys are written for every unit, so CombatHydrate can try each
            // kind in turn.
            if (references != null && this.lanceConfiguration != null) {
                List<SpawnableUnit> units = new List<SpawnableUnit>(this.lanceConfiguration.GetLanceUnits(""));
                for (int index = 0; index < units.Count; index++)
                {
                    SpawnableUnit unit = units[index];
                    string i = index.ToString();
                    references.AddItem<MechDef>( this, "spawnableUnitMech" + i, unit.Unit );
                    references.AddItem<TurretDef>( this, "spawnableUnitTurret" + i, unit.TUnit );
                    references.AddItem<VehicleDef>( this, "spawnableUnitVehicle" + i, unit.VUnit );
                    references.AddItem<PilotDef>( this, "spawnableUnitPilot" + i, unit.Pilot );
                }
                // Count stored for CombatHydrate, which walks the same number of indices.
                this.numSpawnUnits = units.Count();
            }
        }
        #endregion
        #endregion
        
        /// <summary>
        ///     Gets any ContractOverride that needs to be requested on load
        /// </summary>
        /// <param name="loadRequest">load request to add the override too</param>
        public void RequestOverrideOnLoad(BattleTech.Data.LoadRequest loadRequest) {
            // Only overrides saved by ID need loading; embedded ones came with the save.
            if (string.IsNullOrEmpty(OverrideID)) { return; }
            loadRequest.AddBlindLoadRequest( BattleTechResourceType.ContractOverride, OverrideID );
        }
        
        /// <summary>
        /// Uses Dictionary.Add, so adding the same team GUID twice throws ArgumentException.
        /// </summary>
        public void AddTeamFaction(string teamGUID, int factionID) {
            teamFactionIDs.Add(teamGUID, factionID);
        }
        #region GameContext Code
        /// <summary>
        /// Per-contract interpolation context. PopulateContext and ResolveCompanyResult store
        /// contract values here, and Interpolate, Name and the descriptions read from it.
        /// </summary>
        public GameContext GameContext; //Do not rename or modify this member as it breaks serialization/restoring from save.

        public void SetGuid(string newGuid) {
            GUID = newGuid;
        }

        /// <summary>
        /// Stores a copy of the given override and sets salvage potential from it; the argument
        /// must be non-null, since Copy is called on it.
        /// </summary>
        public void SetContractOverride( ContractOverride contractOverride ) {
            Override = contractOverride.Copy();
            SetupContext();
        }
        /// <summary>
        /// Does nothing without an override. Otherwise it lets the override configure this
        /// contract, then takes salvage potential from the override, the sim default, or zero, in
        /// that order.
        /// </summary>
        public void SetupContext() {
            if (Override == null)
                return;
            
            Override.SetupContract(this);
            // A negative override value falls through, so -1 leads to the sim constant, or to 0
            // outside the sim.
            if (Override.salvagePotential >= 0)
            {
                //Override if the constructor has it set
                this.SalvagePotential = Override.salvagePotential;
            }
            else if (BattleTechGame.Simulation != null)
            {
                //Default to Sim Game Constant
                this.SalvagePotential = this.BattleTechGame.Simulation.Constants.Salvage.DefaultSalvagePotential;
            }
            else
            {
                this.SalvagePotential = 0;
            }
        }
        /// <summary>
        /// Publishes the negotiated base values into GameContext and sets every bonus entry to
        /// zero. Accept and Hydrate call it, so any bonuses gathered before a later call are reset
        /// to zero.
        /// </summary>
        private void PopulateContext()
        {
            //Base
            this.GameContext.SetObject(GameContextObjectTagEnum.ContractBaseEmployerReputation, InitialContractReputation);
            this.GameContext.SetObject(GameContextObjectTagEnum.ContractNegotiatedReputationPct, PercentageContractReputation);
            this.GameContext.SetObject(GameContextObjectTagEnum.ContractBaseReward, InitialContractValue);
            this.GameContext.SetObject(GameContextObjectTagEnum.ContractNegotiatedRewardPct,PercentageContractValue);
            this.GameContext.SetObject(GameContextObjectTagEnum.ContractNegotiatedSalvagePct, PercentageContractSalvage);
            this.GameContext.SetObject(GameContextObjectTagEnum.ContractBonusRewardFlat, 0);
            this.GameContext.SetObject(GameContextObjectTagEnum.ContractBonusRewardPct, 0f);
            this.GameContext.SetObject(GameContextObjectTagEnum.ContractBonusEmployerReputation, 0f);
            this.GameContext.SetObject(GameContextObjectTagEnum.ContractBonusTargetReputation, 0f);

            // Difficulty goes into the context only when an override supplies finalDifficulty.
            if(Override != null) {
                this.GameContext.SetObject(GameContextObjectTagEnum.ContractDifficulty, Override.finalDifficulty);
            }
        }
        
        #endregion
        #region Loading
        #region State
        /// <summary>
        /// Prepares the same contract for another attempt. The state goes back to Finalized and the
        /// loading flags are cleared, so Begin runs the full load and briefing request again. It
        /// also takes a fresh override copy from data and clears all results and salvage.
        /// </summary>
        public void ResetStateForRestart() {
            PrintValuesToDisc("BeforeReset");
            State = ContractState.Finalized;
            didRequestBriefingLoad = false;
            mechsLoaded = false;
            overrideDependenciesComplete = false;
            // Only overrides with an ID can be refreshed; an embedded override, or one whose ID is
            // not found, is kept as it is.
            if(Override != null && !string.IsNullOrEmpty(Override.ID)) {
                if (DataManager.Exists(BattleTechResourceType.ContractOverride, Override.ID)) {
                    Override = ((BattleTech.Framework.ContractOverride)DataManager.Get(BattleTechResourceType.ContractOverride,Override.ID))?.Copy();
                    if (Override != null)
                    {
                        Override.SetupContract(this);
                    }
                } else {
                    logger.LogError( "UNABLE TO FIND CONTRACT OVERRIDE FOR RESET: "+Override.ID );
                }
            }
            TheMissionResult = MissionResult.NotFinished;
            MissionObjectiveResultList = null;
            SalvageResults = null;
            MoneyResults = 0;
            EmployerReputationResults = 0;
            TargetReputationResults = 0;
            MercenaryReviewboardReputationResults = 0;
            DestroyedEnemies = 0;
            PlayerUnitResults = null;
            OpponentUnitResults = null;
            SalvagedChassis = null;
            LostMechs = null;
            KilledPilots = null;
            TotalCombatRounds = 0;
            ExperienceEarned = 0;
            TimeElapsed = 0;
            loggingSalvageResults = false;
            finalPotentialSalvage = null;
            RewardsUIDCount = 0;
            if (SimReport!=null) {
                SimReport.RestartContract();
            }
            PrintValuesToDisc("AfterReset");
        }
        #endregion
        #region Sim Game Set
        public void SetBiomeSkin(Biome.BIOMESKIN skin) {
            ContractBiome = skin;
        }
        public void SetInitialReward( int cbills ) {
            InitialContractValue = cbills;
        }

        /// <summary>
        /// Flat reputation part: difficulty times a multiplier, rounded, plus a constant. For
        /// example, difficulty 5 with multiplier 2 and addition 3 gives 13.
        /// </summary>
        public int GetBaseReputationValue( SimGameConstants constants ) {
            return Mathf.RoundToInt(Override.finalDifficulty * constants.Finances.ContractBaseRepDifficultyMultiplier) + constants.Finances.ContractBaseReputationAddition;
        }

        /// <summary>
        /// Base for the negotiable part. A positive legacy InitialContractReputation wins;
        /// otherwise it uses the same shape with the negotiable constants, for example 5 × 1 + 2 =
        /// 7.
        /// </summary>
        public int GetNegotiableReputationBaseValue( SimGameConstants constants ) {
            if ( InitialContractReputation > 0 ) {
                return InitialContractReputation;
            }
            return Mathf.RoundToInt(Override.finalDifficulty * constants.Finances.ContractNegotiableRepDifficultyMultiplier) + constants.Finances.ContractNegotiableRepAddition;
        }
        
        /// <summary>
        /// Flat base plus the negotiable base scaled by the given or stored reputation share. With
        /// 13 and 7 and a share of 0.4, 7 × 0.4 = 2.8 rounds to 3, for a total of 16.
        /// </summary>
        public int GetCurrentReputationValue(SimGameConstants constants, float? negotiatedReputation = null ) {
            var flatBase = GetBaseReputationValue( constants );
            var repPercentage = negotiatedReputation.HasValue ? (float)negotiatedReputation :  PercentageContractReputation;
            var percentBase = GetNegotiableReputationBaseValue( constants ) * repPercentage;
            return flatBase + Mathf.RoundToInt(percentBase);
        }

        /// <summary>
        /// The value at a 100% reputation share, for example 13 + 7 = 20 with the numbers above.
        /// </summary>
        public int GetMaxPossibleReputation( SimGameConstants constants ) {
            return GetBaseReputationValue(constants) + GetNegotiableReputationBaseValue( constants );
        }
        /// <summary>
        /// Sets the pay and salvage shares; reputation takes whatever is left of 1.
        /// </summary>
        public void SetNegotiatedValues( float cbill, float salvage ) {
            // A sum above 1.01 is logged and salvage is cut to 1 − cbill. For example, 0.7 and 0.4
            // sum to 1.1, so salvage becomes 0.3 and reputation about 0. Shares of 0.6 and 0.2
            // pass unchanged and leave 0.2 for reputation.
            if ( (cbill + salvage) > 1.01f ) {
                logger.LogError( $"CBill({cbill:P2}) & Salvage ({salvage:P2}) % cannot exceed 100% ({cbill + salvage:P2})" );
                salvage = 1 - cbill;
            }

            PercentageContractValue = cbill;
            PercentageContractSalvage = salvage;
            PercentageContractReputation = 1 - (PercentageContractValue + PercentageContractSalvage);
        }

        public void SetPlayerOneMorale( int val ) {
            MoraleOverride = val;
        }

        public void SetTargetSystem( string id ) {
            TargetSystem = id;
        }

        /// <summary>
        /// Turns on expiry counting with the given number of days left.
        /// </summary>
        public void SetExpiration( int daysRemaining ) {
            UsingExpiration = true;
            ExpirationTime = daysRemaining;
        }

        public void SetCarryOverNegotationValues( bool carryOver ) {
            CarryOverNegotationValues = carryOver;
        }

        /// <returns><c>true</c>, if day passed, <c>false</c> otherwise.</returns>
        public bool OnDayPassed() {
            // Contracts without expiry never expire through this method.
            if ( !UsingExpiration ) {
                return false;
            }

            // Counts down first, so a contract with 1 day left returns true on the next call; a
            // value already at or below zero also returns true.
            ExpirationTime--;
            return ExpirationTime <= 0;
        }
        #endregion
        #region Contract Start
        #region Public Functions
        /// <summary>
        /// Starts loading for an accepted contract; an unaccepted contract returns without doing
        /// anything.
        /// </summary>
        public void Begin() {
            if ( !Accepted ) {
                return;
            }

            // Without an override, salvage potential and share come from sim constants, because
            // SetupContext has nothing to read them from.
            if (Override == null && BattleTechGame != null && BattleTechGame.Simulation != null) {
                SalvagePotential = BattleTechGame.Simulation.Constants.Salvage.DefaultSalvagePotential;
                PercentageContractSalvage = BattleTechGame.Simulation.Constants.Salvage.DefaultSalvageRights;
            }
            // Passing true makes the override generate its units before loading.
            BeginRequestResources(true);
        }
        /// <summary>
        /// Loads resources without generating units, and marks override dependencies complete
        /// straight away.
        /// </summary>
        public void Resume() {
            BeginRequestResources(false);
        }
        #endregion

        #region Initial Load Setup
        /// <summary>
        /// Null outside the sim game; it is passed to unit generation along with the company tags.
        /// </summary>
        private DateTime? GetSimGameCurrentDate()
        {
            DateTime? currentDate = null;
            if (BattleTechGame != null && BattleTechGame.Simulation != null)
            {
                currentDate = BattleTechGame.Simulation.CurrentDate;
            }
            return currentDate;
        }

        /// <summary>
        /// Returns a new TagSet built from the company tags, or null without a sim.
        /// </summary>
        private TagSet GetCompanyTags()
        {
            TagSet companyTags = null;
            if (BattleTechGame != null && BattleTechGame.Simulation != null)
            {
                companyTags = new TagSet(BattleTechGame.Simulation.CompanyTags);
            }
            return companyTags;
        }

        /// <summary>
        /// Queues every resource the mission needs and feeds the briefing gate.
        /// overrideDependenciesComplete is set here and mechsLoaded is set when the load request
        /// finishes. Multiplayer units may add injected dependency loads to awaitingDependencies.
        /// </summary>
        private void BeginRequestResources(bool generateUnits)
        {
            // Skirmish and invalid-unset types may run without an override. Any other type loads
            // its default override and returns; OnRetrieveContractComplete calls Begin again once
            // the override arrives.
            if (Override == null && (!this.ContractTypeValue.IsSkirmish && !this.ContractTypeValue.IsInvalidUnsetRow))
            {
                logger.LogError( "Morgan didn't think this could happen anymore. Go get him!" );
                RequestDefaultContractOverride();
                return;
            }

            // GenerateUnits is called here in line, and the override dependency flag is set right
            // after it.
            if (Override != null && generateUnits)
            {
                Override.GenerateUnits(dataManager, GetSimGameCurrentDate(), GetCompanyTags());
                OnOverrideDepdenciesComplete(Override);
            }
            else
            {
                overrideDependenciesComplete = true;
            }

            // The requests added below are processed together; RequestResourcesComplete runs when
            // the whole request finishes.
            BattleTech.Data.LoadRequest loadRequest = dataManager.CreateLoadRequest(RequestResourcesComplete, false);
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.PilotDef, UnitSpawnPointGameLogic.PilotDef_Default);

            // For each lance unit, the def and the pilot are queued only when they are not already
            // present and fully loaded.
            foreach (SpawnableUnit spawnableUnit in Lances.GetLanceUnits("")) {
                //Re-populate spawnable unit jsons.
                if (BattleTechGame.IsMultiplayer) {
                    // In multiplayer the unit is always rebuilt from its JSON, and its
                    // dependencies load through an injected loader rather than this request.
                    spawnableUnit.FromJSON();
                    RequestDependencies(spawnableUnit);
                    continue;
                }
                
                // Outside multiplayer, only units whose JSON has not been parsed yet are rebuilt.
                if (spawnableUnit.IsUnitializedJson) {
                    spawnableUnit.FromJSON();
                }

                switch (spawnableUnit.unitType) {
                    case UnitType.Mech:
                        // The null check comes first, so DependenciesLoaded only runs on a unit
                        // whose def is set.
                        if ((spawnableUnit.Unit == null) || !DependenciesLoaded( spawnableUnit )) {
                            loadRequest.AddBlindLoadRequestAllowStacking( BattleTechResourceType.MechDef, spawnableUnit.UnitId );
                        }

                        break;
                    case UnitType.Vehicle:
                        if ((spawnableUnit.VUnit == null) || !DependenciesLoaded( spawnableUnit )) {
                            loadRequest.AddBlindLoadRequestAllowStacking( BattleTechResourceType.VehicleDef, spawnableUnit.UnitId );
                        }

                        break;
                    case UnitType.Turret:
                        if ((spawnableUnit.TUnit == null) || !DependenciesLoaded( spawnableUnit )) {
                            loadRequest.AddBlindLoadRequestAllowStacking( BattleTechResourceType.TurretDef, spawnableUnit.UnitId );
                        }

                        break;
                    default:
                        // Any other unit type aborts loading with an exception.
                        throw new ArgumentException( "Contract.Begin playerLance had invalid unitType: " + spawnableUnit.unitType.ToString() );
                }

                // A pilot already attached is kept, and the commander's pilot ID is never queued
                // here.
                if (spawnableUnit.Pilot == null && spawnableUnit.PilotId != UnitSpawnPointGameLogic.PilotDef_Commander) {
                    loadRequest.AddBlindLoadRequestAllowStacking( BattleTechResourceType.PilotDef, spawnableUnit.PilotId );
                }

            }

            // The remaining requests load whole resource types that the mission uses.
            RequestCastDefs(loadRequest);
            RequestConversations(loadRequest);
            RequestDialogBuckets(loadRequest);

            loadRequest.AddBlindLoadRequest(BattleTechResourceType.Prefab, DropshipGameLogic.LeopardDropshipPrefab);
            
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.AudioEventDef, "audioeventdef_musictriggers_combat");
            RequestAudioEventDefs(loadRequest);
            
            loadRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.BuildingDef);
            
            loadRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.FactionDef);
            
            loadRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.ColorSwatch);
            loadRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.Texture2D);
            
            loadRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.HeraldryDef);
            
            loadRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.RegionDef);

            loadRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.DialogBucketDef);
            
            loadRequest.ProcessRequests(1000);
        }

        /// <summary>
        /// Built from the legacy enum; for example, a ContractType named X gives "X_Default".
        /// </summary>
        private string GetDefaultContractName() {
            return $"{ContractType}_Default";
        }
        /// <summary>
        /// Requests the default override by name. The request itself has no completion callback;
        /// the per-item callback OnRetrieveContractComplete continues the flow.
        /// </summary>
        private void RequestDefaultContractOverride() {
            var loadRequest = dataManager.CreateLoadRequest( null, false );
            loadRequest.AddLoadRequest<BattleTech.Framework.ContractOverride>( BattleTechResourceType.ContractOverride,
                                                            GetDefaultContractName(),
                                                            OnRetrieveContractComplete ,false);
            loadRequest.ProcessRequests( 10 );
        }
        /// <summary>
        /// Receives the default override, sets up the context and calls Begin again. It throws if a
        /// different ID arrives, or if the contract is no longer accepted.
        /// </summary>
        private void OnRetrieveContractComplete( string id, BattleTech.Framework.ContractOverride contractOverride) {
            var defaultContractName = GetDefaultContractName();
            if (id != defaultContractName) {
                throw new Exception( $"No provided contract override found, and no default contract named {defaultContractName}");
            }

            // The copy is stored before SetupContext, so salvage potential comes from the default
            // override.
            Override = contractOverride?.Copy();
            SetupContext();
            PopulateContext();
            if (Accepted) {
                Begin();
                
            }
            else {
                throw new InvalidOperationException("[OnRetrieveContractComplete] error with default contract on load");
            }
        }
        #endregion
        /// <summary>
        /// Multiplayer units whose injected dependency loads are still pending; the briefing is not
        /// requested until this list is empty.
        /// </summary>
        private List<SpawnableUnit> awaitingDependencies = new List<SpawnableUnit>();
        /// <summary>
        /// A unit counts as ready when the def for its type and any attached pilot both report
        /// their dependencies loaded; for other types, only the pilot is checked.
        /// </summary>
        private bool DependenciesLoaded( SpawnableUnit unit ) {
            var hasUnits = true;
            var unitType = unit.unitType;
            switch ( unitType ) {
                case UnitType.Mech:
                    if ( !unit.Unit.DependenciesLoaded( 1000u ) ) {
                        hasUnits = false;
                    }

                    break;
                case UnitType.Vehicle:
                    if ( !unit.VUnit.DependenciesLoaded( 1000u ) ) {
                        hasUnits = false;
                    }

                    break;
                case UnitType.Turret:
                    if ( !unit.TUnit.DependenciesLoaded( 1000u ) ) {
                        hasUnits = false;
                    }

                    break;
            }

            if ((unit.Pilot != null) && !unit.Pilot.DependenciesLoaded( 1000u)) {
                hasUnits = false;
            }

            return hasUnits;
        }
        
        /// <summary>
        /// Refreshes the unit's def against the data manager and gathers the unloaded dependencies
        /// of def and pilot into one injected loader. The unit is tracked only when that loader
        /// actually has work.
        /// </summary>
        private void RequestDependencies( SpawnableUnit unit ) {
            var dloader = new BattleTech.Data.DataManager.InjectedDependencyLoadRequest( dataManager );
            switch ( unit.unitType ) {
                case UnitType.Mech:
                    unit.Unit.DataManager = dataManager;
                    unit.Unit.Refresh();
                    if ( unit.Unit != null && !unit.Unit.DependenciesLoaded( 1000u ) ) {
                        unit.Unit.GatherDependencies( dataManager, dloader, 1000u );
                    }
                    break;
                case UnitType.Vehicle:
                    unit.VUnit.DataManager = dataManager;
                    unit.VUnit.Refresh();
                    if ( unit.VUnit != null && !unit.VUnit.DependenciesLoaded( 1000u ) ) {
                        unit.VUnit.GatherDependencies( dataManager, dloader, 1000u );
                    }
                    break;
                case UnitType.Turret:
                    unit.TUnit.DataManager = dataManager;
                    unit.TUnit.Refresh();
                    if ( unit.TUnit != null && !unit.TUnit.DependenciesLoaded( 1000u ) ) {
                        unit.TUnit.GatherDependencies( dataManager, dloader, 1000u );
                    }
                    break;
            }

            if ((unit.Pilot != null) && !unit.Pilot.DependenciesLoaded( 1000u )) {
                unit.Pilot.DataManager = dataManager;
                unit.Pilot.ForceRefreshAbilityDefs();
                unit.Pilot.GatherDependencies( dataManager, dloader, 1000u );
            }

            // With nothing to load, the unit is never added to awaitingDependencies and does not
            // hold up the briefing.
            if ( dloader.DependencyCount() > 0 ) {
                awaitingDependencies.Add( unit );
                dloader.RegisterLoadCompleteCallback( DependencyLoaded );
                dataManager.InjectDependencyLoader( dloader, 1000u );
            }
        }
        /// <summary>
        /// Called when an injected loader completes. Every waiting unit is refreshed and checked
        /// again, since one callback can satisfy several units.
        /// </summary>
        private void DependencyLoaded() {
            // Walks backwards, so RemoveAt does not shift entries that have not been visited yet.
            for ( int i = awaitingDependencies.Count - 1; i >= 0; i-- ) {
                SpawnableUnit unit = awaitingDependencies[i];
                unit.Refresh(dataManager);
                if ( DependenciesLoaded( unit ) ) {
                    awaitingDependencies.RemoveAt( i );
                }
            }
            // AllDependenciesReady still checks the other gates, so an empty list alone does not
            // start the briefing.
            if (awaitingDependencies.Count == 0) {
                AllDependenciesReady();
            }
        }
        /// <summary>
        /// A function to handle loading the override for the default contract.
        /// This exists to take advantage of AllDependenciesReady()
        /// </summary>
        /// <param name="contractOverride">The default ContractOverride.</param>
        private void OnOverrideDepdenciesComplete(BattleTech.Framework.ContractOverride contractOverride)
        {
            // Marks override dependencies as done, then tries the briefing gate.
            overrideDependenciesComplete = true;
            AllDependenciesReady();
        }
        private bool overrideDependenciesComplete = false;

        /// <summary>
        /// Returns the override mood when one is given, otherwise a random supported mood of the
        /// map's biome. Any failure falls back to MoodSettings.DefaultMood, for example a map with
        /// no biome or a biome with no moods.
        /// </summary>
        public static string GetMood( string mapPath, string overrideMapMood)
        {
            string mapMood;
            BattleTech.Data.BiomeSkin_MDD biomeSkin = null;
            List<BattleTech.Data.Mood_MDD> moods = new List<BattleTech.Data.Mood_MDD>();
            try
            {
                // If the ContractOverride provides a mood, then this function returns that regardless.
                if (string.IsNullOrEmpty(overrideMapMood))
                {
                    biomeSkin =BattleTech.Data.MapsAndEncounters_MDDExtensions.GetBiomeForMapPath(BattleTech.Data.MetadataDatabase.Instance, mapPath);
                    moods = BattleTech.Data.MapsAndEncounters_QueryExtensions.GetSupportedMoodsForBiome(BattleTech.Data.MetadataDatabase.Instance, biomeSkin.BiomeSkin, new TagSet());
                    // Random.Range with int bounds excludes the upper bound, so every index from 0
                    // to Count − 1 is possible; an empty list makes moods[0] throw, which leads to
                    // the fallback.
                    int randomIndex = moods.Count;
                    mapMood = moods[UnityEngine.Random.Range(0, randomIndex)].Name;
                }
                else
                {
                    mapMood = overrideMapMood;
                }
            } catch (Exception e)
            {
                Debug.LogWarning(string.Format("Caught exception while trying to find a mood. Defaulting to [{0}]. MapPath: [{1}] contractOverride.MapMood: [{2}] BiomeSkinId: [{3}] MoodListCount: [{4}] Exception: [{5}]",
                    MoodSettings.DefaultMood,
                    mapPath,
                    overrideMapMood,
                    (biomeSkin != null) ? biomeSkin.BiomeSkin.ToString() : "NULL",
                    moods.Count,
                    e));
                mapMood = MoodSettings.DefaultMood;
            }
            return mapMood;
        }
        /// <summary>
        /// Finalizes a valid contract, or any contract when force is true, then refreshes the
        /// context values and announces acceptance. An invalid contract without force is logged and
        /// throws.
        /// </summary>
        public void Accept(bool force = false) {
            if ( IsValid | force ) {
                State = ContractState.Finalized;
                PopulateContext();
                // With no game instance, the acceptance message is skipped.
                if ( BattleTechGame != null ) {
                    var message = new ReportContractAcceptedMessage( this );
                    messageCenter.PublishMessage( message );
                }
            } else {
                Debug.LogError( $"Unable to accept contract due to invalid settings. This a FATAL error. What failed? EncounterGUIDID is ({encounterObjectGuid}). MapPath is ({mapPath}). Lances valid? ({Lances.LanceValid})" );
                throw new Exception( "EXCEPTION: Invalid Contract accepted. Unable to continue into mission." );
            }
        }
        #region MadLib Definitions

        /// <summary>
        /// Interpolates every tag of the set against this contract's context, lowercases it, and
        /// replaces the set's contents with the results.
        /// </summary>
        public void RunMadLib(TagSet tagSet) {
            if (tagSet == null) {
                return;
            }
            string[] items = tagSet.ToArray();

            if (items == null) {
                return;
            }

            for (int i = 0; i < items.Length; i++) {
                string tag = items[i];
                tag = Interpolate(tag).ToString(false);
                items[i] = tag.ToLower();
            }
            tagSet.Clear();
            tagSet.AddRange(items);
        }
        
        /// <summary>
        /// Returns an empty string for null or empty input instead of interpolating.
        /// </summary>
        public string RunMadLib(string text) {
            if (string.IsNullOrEmpty( text )) {
                return "";
            }
            return Interpolate(text).ToString(false);
        }
        #endregion

        #region End State
        
        /// <summary>
        /// Moves a finalized contract into progress with an empty player result list. In that case,
        /// and for a contract already in progress, it subscribes to the mission-ending message that
        /// leads to CompleteContract; other states do nothing.
        /// </summary>
        public void StartProgress()
        {
            if ( State == ContractState.Finalized )
            {
                State = ContractState.InProgress;
                this.PlayerUnitResults = new List<UnitResult>();
                messageCenter.AddSubscriber(MessageCenterMessageType.OnMissionEnding, new ReceiveMessageCenterMessage(this.OnMissionEnd));
            }else if (State == Contract.ContractState.InProgress) {
                messageCenter.AddSubscriber(MessageCenterMessageType.OnMissionEnding, new ReceiveMessageCenterMessage(this.OnMissionEnd));

            }
        }

        /// <summary>
        /// The report helpers do nothing without a SimReport, so contracts without a report write
        /// no report text.
        /// </summary>
        private void ReportLog( string s ) {
            if ( SimReport == null ) { return; }
            
            SimReport.Log(s);
        }

        private void PushReport( string header ) {
            if ( SimReport == null ) { return; }
            
            SimReport.Push(header);
        }

        private void PopReport() {
            if ( SimReport == null ) { return; }
            SimReport.Pop();
        }

        /// <summary>
        /// Rolls survival for each incapacitated, mortal player pilot. Survivors and unaffected
        /// pilots have their recent injury damage type cleared; pilots who lose the roll go into
        /// KilledPilots.
        /// </summary>
        private void FinalizeKilledMechWarriors(SimGameState sim) {
            PushReport( "MechWarriorFinalizeKill" );
            foreach ( UnitResult result in PlayerUnitResults ) {
                Pilot mw = result.pilot;
                PilotDef pilotDef = mw.pilotDef;
                if(!result.pilot.IsIncapacitated || result.pilot.pilotDef.IsImmortal) {
                    if(pilotDef != null) {
                        pilotDef.SetRecentInjuryDamageType(DamageType.NOT_SET);
                    }
                    continue;
                }

                // Lethal injuries select the lethal death chance; other incapacitation selects the
                // incapacitated one.
                var deathChance = mw.LethalInjuries
                    ? sim.Constants.Pilot.LethalDeathChance
                    : sim.Constants.Pilot.IncapacitatedDeathChance;
                // Guts lowers the chance but never below zero. For example, 0.5 − 0.05 × 4 = 0.3,
                // so a roll of 0.25 kills and a roll of 0.35 survives.
                deathChance = Mathf.Max(0f, deathChance - sim.Constants.Pilot.GutsDeathReduction * mw.Guts);
                var rolledValue = sim.NetworkRandom.Float(0.0f, 1f);
                string report = $"Pilot {mw.Name} needs to roll above {deathChance} to survive. They roll {rolledValue} resulting in {(rolledValue < deathChance ? "DEATH" : "LIFE")}";
                ReportLog( report );
                if (rolledValue < deathChance) {
                    KilledPilots.Add( mw );
                } else {
                    if (pilotDef != null) {
                        pilotDef.SetRecentInjuryDamageType(DamageType.NOT_SET);
                    }
                }
            }
            PopReport();
        }
        /// <summary>
        /// Chooses between simulated and live objective results for the player team.
        /// </summary>
        private List<MissionObjectiveResult> GetMissionObjectiveResults() {
            List<MissionObjectiveResult> results;
            TeamController player = TeamController.Player1;
            if ( Simulated ) {
                results = GetSimulatedMissionObjectiveResults( player, SimulatedResult );
            } else {
                results = GetRealMissionObjectiveResults( player );
            }

            return results;
        }

        /// <summary>
        /// Builds results from the override's objective definitions without a battle. Contract
        /// objectives shown in the after-action report get a status from the simulated outcome,
        /// with the first primary objective treated separately.
        /// </summary>
        private List<MissionObjectiveResult> GetSimulatedMissionObjectiveResults( TeamController teamController, SimGameBattleSimulator.Results missionResult ) {
            List<MissionObjectiveResult> resultList = new List<MissionObjectiveResult>();
            // Cleared after the first qualifying primary objective, so only that one gets the
            // first-primary rules.
            bool isFirstPrimary = true;
            List<ContractObjectiveOverride> contractObjectiveList = Override.contractObjectiveList;
            for ( int i = 0; i < contractObjectiveList.Count; i++ ) {
                ContractObjectiveOverride contractObjectiveOverride = contractObjectiveList[i];
                if ( contractObjectiveOverride.IsForPlayer( teamController ) && contractObjectiveOverride.ShouldIncludeInAfterActionReport()) {
                    ObjectiveStatus status = GetSimulatedObjectiveStatus( contractObjectiveOverride.isPrimary, isFirstPrimary, missionResult );
                    MissionObjectiveResult result = new MissionObjectiveResult(contractObjectiveOverride, status);
                    if ( contractObjectiveOverride.isPrimary ) {
                        isFirstPrimary = false;
                    }
                    resultList.Add( result );
                }
            }

            // Plain objectives add an entry only when they carry event results for the sampled
            // outcome, so those results can be resolved later.
            List<ObjectiveOverride> objectiveList = Override.objectiveList;
            for ( int j = 0; j < objectiveList.Count; j++ ) {
                var objective = objectiveList[j];
                // Sampled as a non-primary objective: success on a simulated Success, otherwise a
                // random roll.
                ObjectiveStatus sampleStatus = GetSimulatedObjectiveStatus( false, false, missionResult );
                if ( objective.HasSuccessResults() && sampleStatus == ObjectiveStatus.Succeeded ) {
                    MissionObjectiveResult successResult = new MissionObjectiveResult(objective, sampleStatus);
                    successResult.AddSimGameEventResults( objective.OnSuccessResults );
                    resultList.Add( successResult );
                } else if (objective.HasFailureResults() && sampleStatus == ObjectiveStatus.Failed){
                    MissionObjectiveResult failureResult = new MissionObjectiveResult( objective, sampleStatus);
                    failureResult.AddSimGameEventResults( objective.OnFailureResults );
                    resultList.Add( failureResult );
                }
            }

            return resultList;
        }

        /// <summary>
        /// Catastrophe fails everything. For a primary objective, Success or Partial_Success
        /// succeeds, Good_Faith_Retreat succeeds only for the first primary, and Failure fails the
        /// first primary and rolls for the rest; any other result stays Failed. For a non-primary
        /// objective, Success succeeds and anything else rolls.
        /// </summary>
        private ObjectiveStatus GetSimulatedObjectiveStatus( bool isPrimary, bool isFirstPrimary, SimGameBattleSimulator.Results simulatedMissionResult ) {
            var status = ObjectiveStatus.Failed;
            if (simulatedMissionResult == SimGameBattleSimulator.Results.Catastrophe )
            {
                status = ObjectiveStatus.Failed;
            }
            else if ( isPrimary ) {
                if ( simulatedMissionResult == SimGameBattleSimulator.Results.Success || simulatedMissionResult == SimGameBattleSimulator.Results.Partial_Success )
                {
                    status = ObjectiveStatus.Succeeded;
                }
                else if ( simulatedMissionResult == SimGameBattleSimulator.Results.Good_Faith_Retreat )
                {
                    if ( isFirstPrimary )
                    {
                        status = ObjectiveStatus.Succeeded;
                    }
                    else
                    {
                        status = ObjectiveStatus.Failed;
                    }
                }
                else if ( simulatedMissionResult == SimGameBattleSimulator.Results.Failure )
                {
                    if ( isFirstPrimary )
                    {
                        status = ObjectiveStatus.Failed;
                    }
                    else
                    {
                        status = GetRandomObjectiveStatus();
                    }
                }
            } else {
                if(simulatedMissionResult == SimGameBattleSimulator.Results.Success) {
                    status = ObjectiveStatus.Succeeded;
                } else {
                    status = GetRandomObjectiveStatus();
                }
            }
            return status;
        }

        /// <summary>
        /// Succeeds when a uniform roll in [0,1] is at most SimulatedCompleteObjectiveMod, so a
        /// value of 1 always succeeds.
        /// </summary>
        private ObjectiveStatus GetRandomObjectiveStatus() {
            if ( UnityEngine.Random.Range( 0f, 1f ) <= SimulatedCompleteObjectiveMod ) {
                return ObjectiveStatus.Succeeded;
            }
            return ObjectiveStatus.Failed;
        }

        /// <summary>
        /// Reads objective state from the live combat. Each player contract objective shown in the
        /// report has its title interpolated in place before it is recorded.
        /// </summary>
        private List<MissionObjectiveResult> GetRealMissionObjectiveResults(TeamController teamController ) {
            List<MissionObjectiveResult> resultList = new List<MissionObjectiveResult>();
            foreach ( ContractObjectiveGameLogic contractObjective in BattleTechGame.Combat.EncounterLayerData.contractObjectiveGameLogicList ) {
                if ( contractObjective.IsForPlayer( teamController ) && contractObjective.ShouldIncludeInAfterActionReport()) {
                    contractObjective.title = Interpolator.Interpolate( contractObjective.title, BattleTechGame.Combat.GameContext, true );
                    MissionObjectiveResult item = new MissionObjectiveResult(contractObjective);
                    resultList.Add( item );
                }
            }

            // Without an override there are no extra objectives to check.
            List<ObjectiveOverride> objectiveList = Override == null ? new List<ObjectiveOverride>() : Override.objectiveList;
            for ( int j = 0; j < objectiveList.Count; j++ ) {
                var objective = objectiveList[j];
                ObjectiveGameLogic encounterObject = objective.objective.GetEncounterObject( BattleTechGame.Combat.ItemRegistry );
                if ( objective.HasSuccessResults() && encounterObject.IsSucceeded) {
                    MissionObjectiveResult successResult = new MissionObjectiveResult(encounterObject);
                    successResult.AddSimGameEventResults( objective.OnSuccessResults );
                    resultList.Add( successResult );
                } else if (objective.HasFailureResults()) {
                    if ( encounterObject.IsFailed || encounterObject.IsInProgress ) {
                        MissionObjectiveResult failureResult = new MissionObjectiveResult(encounterObject);
                        failureResult.AddSimGameEventResults( objective.OnFailureResults );
                        resultList.Add( failureResult );
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// Finishes an in-progress contract. It records the outcome and gathers objective and unit
        /// results. For sim contracts it also resolves objective events, computes experience, pay
        /// and reputation, and generates salvage. A call in any other state is only logged.
        /// </summary>
        public void CompleteContract( MissionResult result, bool isGoodFaithEffort ) {
            if ( State == ContractState.InProgress ) {
                // The mission-ending listener added by StartProgress is removed here; the state
                // change below also sends any further call to the logging branch.
                messageCenter.RemoveSubscriber( MessageCenterMessageType.OnMissionEnding, new ReceiveMessageCenterMessage(this.OnMissionEnd) );
                ContractState finalState;
                switch ( result ) {
                    case MissionResult.Victory:
                        finalState = ContractState.Complete;
                        break;
                    case MissionResult.Retreat:
                        finalState = ContractState.Retreated;
                        break;
                    default:
                        finalState = ContractState.Failed;
                        break;
                }

                State = finalState;
                TheMissionResult = result;
                IsGoodFaithEffort = isGoodFaithEffort;

                // Fresh lists for this completion. PlayerUnitResults is not recreated: it comes
                // from StartProgress, and both the live and the simulated path use it.
                KilledPilots = new List<Pilot>();
                OpponentUnitResults= new List<UnitResult>();
                finalPotentialSalvage = new List<SalvageDef>();

                ReportLog( "Contract complete with the state of: " + State );
                MissionObjectiveResultList = GetMissionObjectiveResults();
                
                List<UnitResult> destroyedOpponents = new List<UnitResult>();
                List<VehicleDef> enemyVehicleDefs = new List<VehicleDef>();
                List<UnitResult> lostUnits = new List<UnitResult>();
                List<AbstractActor> allKilledActors = new List<AbstractActor>();
                // Live missions read mechs and actors from combat; simulated ones use the stored
                // unit results.
                if ( !Simulated ) {
                    CombatGameState combat = BattleTechGame.Combat;
                    TotalCombatRounds = combat.TurnDirector.CurrentRound;
                    List<Mech> allMechs = combat.AllMechs;
                    List<AbstractActor> allEnemies = combat.AllEnemies;
                    for ( int i = 0; i < allMechs.Count; i++ ) {
                        Mech mech = allMechs[i];
                        // Enemy mechs are recorded whether alive or not, and dead ones also become
                        // salvage sources. Player mechs are matched by team GUID, and dead ones go
                        // to lostUnits.
                        if ( combat.HostilityMatrix.IsEnemy( combat.LocalPlayerTeam, mech.team ) ) {
                            Pilot operatingPilot = mech.pilot;
                            UnitResult opponentResult = new UnitResult(mech.ToMechDef(), Pilot.MakeDumbClone(operatingPilot));
                            OpponentUnitResults.Add( opponentResult );
                            if ( mech.IsDead ) {
                                UnitResult destroyedResult = new UnitResult(mech.ToMechDef(), Pilot.MakeDumbClone(mech.GetPilot()));
                                destroyedOpponents.Add( destroyedResult );
                            }
                        } else if(mech.TeamId == combat.LocalPlayerTeam.GUID) {
                            UnitResult playerResult = new UnitResult(mech.ToMechDef(), Pilot.MakeDumbClone(mech.pilot));
                            PlayerUnitResults.Add(playerResult);
                            if (mech.IsDead) {
                                lostUnits.Add(playerResult);
                            }
                        }
                    }

                    // Every dead enemy actor is collected, and dead vehicles also add their
                    // VehicleDef for salvage.
                    for ( int i = 0; i < allEnemies.Count; i++ ) {
                        if ( allEnemies[i].IsDead ) {
                            if ( allEnemies[i].UnitType == UnitType.Vehicle ) {
                                Vehicle vehicle = allEnemies[i] as Vehicle;
                                enemyVehicleDefs.Add( vehicle.VehicleDef );
                            }

                            allKilledActors.Add( allEnemies[i] );
                        }
                    }
                } else {
                    for ( int i = 0; i < SimulatedEnemies.Count; i++ ) {
                        UnitResult simResult = SimulatedEnemies[i];
                        if ( simResult.mech.IsDestroyed || simResult.pilot.IsIncapacitated ) {
                            destroyedOpponents.Add( simResult );
                        }
                    }

                    // In simulation, a player unit counts as lost when its mech is destroyed or
                    // its pilot is incapacitated.
                    foreach ( UnitResult simResult in PlayerUnitResults ) {
                        if ( simResult.mech.IsDestroyed || simResult.pilot.IsIncapacitated ) {
                            lostUnits.Add( simResult );
                        }
                    }
                }

                // Pilot deaths, rewards and salvage are settled only for sim-game contracts.
                if ( SimGameContract ) {

                    SimGameState sim = UnityGameInstance.Instance.Game.Simulation;
                    // Pilot deaths and objective events are settled before any reward math,
                    // because company events can add bonuses to GameContext that the pay and
                    // reputation formulas below read.
                    FinalizeKilledMechWarriors( sim );
                    for ( int i = 0; i < MissionObjectiveResultList.Count; i++ ) {
                        var objective = MissionObjectiveResultList[i];
                        ResolveResults( objective.simGameEventResultList, objective.guid );
                    }
                    // Full pay on Complete; retreats and failures scale pay by the good-faith or
                    // no-faith modifier.
                    float goodFaithMod = 1.0f;
                    if (State != ContractState.Complete) { 
                        if ( IsGoodFaithEffort ) {
                            goodFaithMod = sim.Constants.Finances.GoodFaithModifier;
                        } else {
                            goodFaithMod = sim.Constants.Finances.NoFaithModifier;
                        }
                    }
                    ExperienceEarned = 0;
                    if ( SimGameContract ) {
                        // Floored base experience, for example difficulty 5 × 100 = 500. A retreat
                        // then multiplies it by the good-faith or bad-faith mod, and a failure by
                        // the failure mod, each floored again.
                        ExperienceEarned = Mathf.FloorToInt(Override.finalDifficulty * sim.Constants.Pilot.BaseXPGainPerMission);
                        switch ( State ) {
                            case ContractState.Retreated:
                            {
                                float mod;
                                if ( IsGoodFaithEffort ) {
                                    mod = sim.Constants.Story.XPGoodFaithMod;
                                } else {
                                    mod = sim.Constants.Story.XPBadFaithMod;
                                }
                                ExperienceEarned = Mathf.FloorToInt( ExperienceEarned * mod );
                                break;
                            }
                            case ContractState.Failed:
                                ExperienceEarned = Mathf.FloorToInt( ExperienceEarned * sim.Constants.Story.XPFailureMod );
                                break;
                        }
                    }

                    // Pay base: the initial value times the negotiated share, plus the sim's
                    // scaled value of the initial amount. With 100000 at 0.8 and a scaled value of
                    // 20000, this is 100000.
                    float cbillVal = this.InitialContractValue;
                    
                    cbillVal *= PercentageContractValue;
                    
                    cbillVal += sim.GetScaledCBillValue(InitialContractValue);
                    
                    // The bonus percentage is taken of that base, so 0.1 of 100000 adds 10000.
                    float bonusReward = System.Convert.ToSingle( GameContext.GetObject( GameContextObjectTagEnum.ContractBonusRewardPct ));
                    float currentReward = bonusReward;
                    bonusReward *= cbillVal / 1;
                    
                    
                    float bonusRewardFlat = System.Convert.ToSingle( GameContext.GetObject( GameContextObjectTagEnum.ContractBonusRewardFlat ));

                    // Any modifications for failures or retreating, etc are applied to your earnings
                    var modValue = cbillVal * goodFaithMod;
                    // Only the base is scaled by the faith modifier, and the bonuses are added in
                    // full. In the example, a modifier of 1 and a flat bonus of 500 give 110500
                    // after flooring.
                    MoneyResults = Mathf.FloorToInt(modValue + bonusReward + bonusRewardFlat);

                    // Employer reputation is the negotiable base times the reputation share, plus
                    // the context bonus, plus the flat base; for example 7 × 0.4 + 0 + 13 = 15.8.
                    float employerRepPct = this.GetNegotiableReputationBaseValue(sim.Constants) * this.PercentageContractReputation;
                    
                    
                    var bonusEmployerRep = System.Convert.ToSingle(this.GameContext.GetObject(GameContextObjectTagEnum.ContractBonusEmployerReputation));
                    var baseReputation = (float)this.GetBaseReputationValue(sim.Constants);
                    float employerRep = employerRepPct + bonusEmployerRep + baseReputation;
                    // Target reputation starts from the employer value before the employer
                    // modifier is applied, then adds its own context bonus.
                    float targetRep = employerRep + System.Convert.ToSingle(this.GameContext.GetObject(GameContextObjectTagEnum.ContractBonusTargetReputation));
                    // The review board change is difficulty scaled by the sim's MRB modifier.
                    var mrbValue = Override.finalDifficulty * sim.GetMRBReputationMod();

                    //Rep impact is relative to the outcome of the op
                    float employerFactionRepMod;
                    float targetFactionRepMod;
                    float mrbRepMod;
                    // Complete uses the success modifiers; otherwise IsGoodFaithEffort picks the
                    // good-faith or bad-faith set.
                    if ( State == ContractState.Complete ) {
                        employerFactionRepMod = sim.Constants.Story.EmployerRepSuccessMod;
                        targetFactionRepMod = sim.Constants.Story.TargetRepSuccessMod;
                        mrbRepMod = sim.Constants.Story.MRBSuccessMod;
                    } else if(IsGoodFaithEffort) {
                        employerFactionRepMod = sim.Constants.Story.EmployerRepGoodFaithMod;
                        targetFactionRepMod = sim.Constants.Story.TargetRepGoodFaithMod;
                        mrbRepMod = sim.Constants.Story.MRBGoodFaithMod;
                    } else{
                        employerFactionRepMod = sim.Constants.Story.EmployerRepBadFaithMod;
                        targetFactionRepMod = sim.Constants.Story.TargetRepBadFaithMod;
                        mrbRepMod = sim.Constants.Story.MRBFailureMod;
                    }
                    employerRep *= employerFactionRepMod; // modifier for good/bad faith
                    targetRep *= targetFactionRepMod; // modifier for good/bad faith
                    mrbValue *= mrbRepMod; // modifier for good/bad faith
                    // The two team GUID literals select the teams whose factions receive the
                    // employer and target changes. The rounded amounts are passed to the sim
                    // together with each faction.
                    EmployerReputationResults = sim.GetFinalReputationChange( GetTeamFaction( "ecc8d4f2-74b4-465d-adf6-84445e5dfc230" ), Mathf.RoundToInt(employerRep) );
                    TargetReputationResults = sim.GetFinalReputationChange( GetTeamFaction( "be77cadd-e245-4240-a93e-b99cc98902a5" ), Mathf.RoundToInt(targetRep));
                    // The review board value is rounded but does not go through
                    // GetFinalReputationChange.
                    MercenaryReviewboardReputationResults = Mathf.RoundToInt(mrbValue);  
                    string summary = $"Recieved {MoneyResults} C-Bills for a mission result of {State}, ( BASE VALUE: {cbillVal}, NEGOTIATED % {PercentageContractValue:P2}, BONUS % {currentReward:P2}, FLAT BONUS {bonusRewardFlat}";
                    MakeReport( summary );
                    // Salvage is generated last, with report logging switched on.
                    GenerateSalvage( destroyedOpponents, enemyVehicleDefs, lostUnits, true );
                    logger.Log(summary);
                }
            } else {
                logger.LogError( "Attempting to complete a contract not in progress!" );
            }
        }

        /// <summary>
        /// Message handler registered by StartProgress; it forwards the mission result and the
        /// good-faith flag to CompleteContract.
        /// </summary>
        private void OnMissionEnd( MessageCenterMessage message ) {
            MissionEndingMessage endingMessage = message as MissionEndingMessage;
            CompleteContract( endingMessage.theMissionResult, endingMessage.isGoodFaithEffort);
        }
        
        /// <summary>
        /// Writes a nested report: a summary, each objective's final status, and then for each
        /// player unit its per-location structure and component states and its pilot's injuries.
        /// </summary>
        private void MakeReport( string summary ) {
            ReportLog("Summary:");
            ReportLog(summary);
            foreach ( MissionObjectiveResult objective in MissionObjectiveResultList ) {
                PushReport("Objective: " + objective.title);
                ReportLog("Final Status: " + objective.status);
                PopReport();
            }

            int i = 0;
            foreach ( UnitResult pu in PlayerUnitResults ) {
                PushReport("Unit " + i);
                ReportLog("Status:");
                PushReport("Mech: " + pu.mech.Description.Id);
                Dictionary<ChassisLocations, List<MechComponentRef>> componentMap = new Dictionary<ChassisLocations, List<MechComponentRef>>();

                foreach ( MechComponentRef invComp in pu.mech.Inventory ) {
                    if ( !componentMap.ContainsKey( invComp.MountedLocation ) ) {
                        componentMap.Add( invComp.MountedLocation, new List<MechComponentRef>() );
                    }
                    componentMap[invComp.MountedLocation].Add( invComp );
                }
                // Aggregate location values are skipped, so each physical location appears once.
                foreach ( ChassisLocations loc in Enum.GetValues( typeof(ChassisLocations) ) ) {
                    switch ( loc ) {
                        case ChassisLocations.None:
                        case ChassisLocations.All:
                        case ChassisLocations.Arms:
                        case ChassisLocations.Legs:
                        case ChassisLocations.Torso:
                        case ChassisLocations.MainBody:
                            continue;
                    }
                    LocationLoadoutDef mcl = pu.mech.GetLocationLoadoutDef( loc );
                    // Shows remaining over maximum internal structure, for example 12/20.
                    ReportLog( $"{loc} Structure Damage: {mcl.CurrentInternalStructure}/{pu.mech.GetChassisLocationDef(loc).InternalStructure}" );
                    PushReport( "Components" );
                    if ( componentMap.ContainsKey( loc ) ) {
                        foreach ( MechComponentRef mechComponentRef in componentMap[loc] ) {
                            ReportLog( $"Component {mechComponentRef.ComponentDefID} Status: {mechComponentRef.DamageLevel}" );
                        }
                    }
                    PopReport();
                }
                PopReport();
                PushReport("Pilot: " + pu.pilot.Description.Id);
                ReportLog("Current Injuries: " + pu.pilot.Injuries);
                ReportLog("Is Incapacitated? " + pu.pilot.IsIncapacitated);
                PopReport();
                PopReport();
                i++;
            }
            
        }
        
        /// <summary>
        /// Applies each event result according to its scope: the company, the commander, every
        /// player mech or pilot, or one random player mech. Null or empty lists are only logged.
        /// </summary>
        private void ResolveResults(List<SimGameEventResult> results, string objectiveGuid) {
            if ( results == null  || results.Count == 0) {
                logger.Log("No results to resolve for objective "+objectiveGuid);
                return;
            }
            SimGameState sim = UnityGameInstance.Instance.Game.Simulation;
            for ( int i = 0; i < results.Count; i++ ) {
                SimGameEventResult result = results[i];
                switch ( result.Scope ) {
                    case EventScope.Company:
                        ResolveCompanyResult(result);
                        break;
                    case EventScope.Commander:
                        Pilot commander = sim.Commander;
                        ResolveMechWarriorResult( result, commander );
                        break;
                    // Both scopes walk every player unit and apply the result to the mech or the
                    // pilot, depending on the scope.
                    case EventScope.AllMechWarriors:
                    case EventScope.AllMechs:
                        for ( int e = 0; e < PlayerUnitResults.Count; e++ ) {
                            UnitResult playerUnitResult = PlayerUnitResults[e];
                            if ( result.Scope == EventScope.AllMechs ) {
                                ResolveMechResult( result, playerUnitResult.mech );
                            } else {
                                ResolveMechWarriorResult( result, playerUnitResult.pilot );
                            }
                        }
                        break;
                    // Tries shuffled player mechs one by one until one meets the result's
                    // requirements, so at most one mech is changed.
                    case EventScope.RandomMech: {
                        List<UnitResult> playerUnitResults = new List<UnitResult>( PlayerUnitResults );
                        Utilities.Shuffle( playerUnitResults );
                        bool requirementsMet;
                        while ( playerUnitResults.Count > 0 ) {
                            UnitResult playerUnitResult = playerUnitResults[0];
                            playerUnitResults.RemoveAt( 0 );
                            if ( result.Scope == EventScope.RandomMech ) {
                                requirementsMet = ResolveMechResult( result, playerUnitResult.mech );
                            } else {
                                requirementsMet = ResolveMechWarriorResult( result, playerUnitResult.pilot );
                            }
                            if ( requirementsMet ) {
                                break;
                            }
                        }
                        break;
                    }
                    default:
                        logger.LogWarning( $"Cannot resolve scope of {result.Scope}" );
                        break;
                }
                
            }
        }
        
        /// <summary>
        /// Checks contract-context requirements and then company requirements. It then adds
        /// contract-related stat changes into GameContext and applies the result itself. Returns
        /// false when a requirement fails.
        /// </summary>
        private bool ResolveCompanyResult( SimGameEventResult result ) {
            SimGameState sim = UnityGameInstance.Instance.Game.Simulation;
            RequirementDef requirements = result.Requirements;
            if ( requirements != null ) {
                foreach ( ComparisonDef comparison in requirements.RequirementComparisons ) {
                    // Comparisons whose name maps to a contract context tag are checked against
                    // the current context value, for example a bonus of 0.1 against a required
                    // minimum.
                    if ( comparison.obj.Contains( ContractTagHeader ) && GameContextEnumTagToDesignerTag.designerToEnumMap.ContainsKey( comparison.obj ) ) {
                        GameContextObjectTagEnum enumTag = GameContextEnumTagToDesignerTag.designerToEnumMap[comparison.obj];
                        float contextValue = System.Convert.ToSingle( this.GameContext.GetObject( enumTag ) );
                        if ( !comparison.Compare( contextValue ) ) {
                            return false;
                        }
                    }
                }
            }
            // All requirements are then checked against the company tags and stats.
            if ( !SimGameState.MeetsRequirements( result.Requirements, sim.CompanyTags, sim.CompanyStats, null ) ) {
                return false;
            }
            foreach ( SimGameStat stat in result.Stats ) {
                bool contextObject = false;
                GameContextObjectTagEnum enumParsed = GameContextObjectTagEnum.Commander;
                // A stat may name a context tag either by its enum string or by its designer tag;
                // contextObject stays false unless one of the two maps matches.
                if ( stat.name.Contains( ContractEnumHeader ) && GameContextEnumTagToDesignerTag.enumStringToEnumMap.ContainsKey( stat.name ) ) {
                    enumParsed = GameContextEnumTagToDesignerTag.enumStringToEnumMap[stat.name];
                    contextObject = true;
                } else if ( stat.name.Contains( ContractTagHeader ) && GameContextEnumTagToDesignerTag.designerToEnumMap.ContainsKey( stat.name ) ) {
                    enumParsed = GameContextEnumTagToDesignerTag.designerToEnumMap[stat.name];
                    contextObject = true;
                }

                // Only the five listed tags accumulate. The stat's float or int value is added to
                // the current context value, so two results of +0.05 give 0.1.
                if ( contextObject ) {
                    switch ( enumParsed ) {
                        case GameContextObjectTagEnum.ContractNegotiatedSalvagePct:
                        case GameContextObjectTagEnum.ContractBonusRewardFlat:
                        case GameContextObjectTagEnum.ContractBonusRewardPct:
                        case GameContextObjectTagEnum.ContractBonusEmployerReputation:
                        case GameContextObjectTagEnum.ContractBonusTargetReputation: {
                            float currentValue = System.Convert.ToSingle(this.GameContext.GetObject(enumParsed));
                            if (stat.Type == typeof(float)) {
                                currentValue += stat.ToSingle();
                            } else if (stat.Type == typeof(int)) {
                                currentValue += stat.ToInt();
                            } else {
                                logger.LogError("RTError - Current unsupported type: " + stat.typeString);
                            }
                            this.GameContext.SetObject(enumParsed, currentValue);
                            break;
                        }
                    }
                    
                }
            }
            // The result is then applied to the sim as well.
            SimGameState.ApplySimGameEventResult( result, new List<object> {
                0
            });
            return true;
        }

        /// <summary>
        /// Checks the result's requirements against the pilot's tags and stats and, if they are
        /// met, applies the result to them; returns whether it applied.
        /// </summary>
        private bool ResolveMechWarriorResult( SimGameEventResult result, Pilot mw ) {
            SimGameState sim = UnityGameInstance.Instance.Game.Simulation;
            if ( !SimGameState.MeetsRequirements( result.Requirements, mw.pilotDef.PilotTags, mw.StatCollection, null ) ) {
                return false;
            }
            SimGameState.ApplySimGameResult( result, mw.StatCollection, mw.pilotDef.PilotTags );
            return true;
        }

        /// <summary>
        /// Same as for pilots, using the mech's tags and stats.
        /// </summary>
        private bool ResolveMechResult( SimGameEventResult result, MechDef mech ) {
            SimGameState sim = UnityGameInstance.Instance.Game.Simulation;
            if ( !SimGameState.MeetsRequirements( result.Requirements, mech.MechTags, mech.Stats, null ) ) {
                return false;
            }
            SimGameState.ApplySimGameResult( result, mech.Stats, mech.MechTags );
            return true;
        }
        
        /// <summary>
        /// Each of these Request helpers adds one whole resource type to the shared load request.
        /// </summary>
        private void RequestConversations( BattleTech.Data.LoadRequest loadRequest ) {
            loadRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.ConversationContent);
        }
        
        private void RequestDialogBuckets( BattleTech.Data.LoadRequest loadRequest ) {
            loadRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.DialogBucketDef);
        }
        
        private void RequestCastDefs( BattleTech.Data.LoadRequest loadRequest ) {
            loadRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.CastDef);
        }
        
        private void RequestAudioEventDefs( BattleTech.Data.LoadRequest loadRequest ) {
            loadRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.AudioEventDef);
        }

        /// <summary>
        /// Runs when the main load request finishes. It loads combat audio, initializes every lance
        /// unit and pilot, and renders pilot portraits, then opens the mechsLoaded gate.
        /// </summary>
        private void RequestResourcesComplete( BattleTech.Data.LoadRequest loadRequest ) {
            SceneSingletonBehavior<WwiseManager>.Instance.LoadCombatBanks();
            AudioEventManager.LoadAudioEventDef("audioeventdef_musictriggers_combat");
            AudioEventManager.LoadAudioEventDef("audioeventdef_uiinteractions");
            foreach ( SpawnableUnit spawnableUnit in Lances.GetLanceUnits("")) {
                InitUnit(spawnableUnit);
                if ( spawnableUnit.Pilot != null ) {
                    spawnableUnit.Pilot.InitFromSave();
                    if ( spawnableUnit.Pilot.PortraitSettings != null ) {
                        spawnableUnit.Pilot.PortraitSettings.RenderPortrait(dataManager);
                    }
                }
            }
            mechsLoaded = true;
            AllDependenciesReady();
        }

        private bool mechsLoaded = false;
        private bool didRequestBriefingLoad;
        /// <summary>
        /// Briefing gate: all three loading conditions must hold, and the request is published only
        /// once. ResetStateForRestart clears the flags, so a restart can publish it again.
        /// </summary>
        private void AllDependenciesReady() {
            if(mechsLoaded && overrideDependenciesComplete && !didRequestBriefingLoad && awaitingDependencies.Count == 0) {
                didRequestBriefingLoad = true;
                messageCenter.PublishMessage( new LevelLoadRequestMessage(mapName, mapPath, encounterObjectGuid, "Interstitial_Briefing") );
            }
        }
        
        /// <summary>
        /// Attaches defs from the data manager to a unit that is not yet initialized, keeping a
        /// pilot that is already attached.
        /// </summary>
        private void InitUnit( SpawnableUnit unit ) {
            if ( unit.Initialized ) {
                return ;
            }
            PilotableActorDef actor;
            PilotDef pilot;
            switch ( unit.unitType ) {
                case UnitType.Mech:
                    actor = dataManager.MechDefs.GetOrCreate( unit.UnitId );
                    break;
                case UnitType.Vehicle:
                    actor = dataManager.VehicleDefs.GetOrCreate( unit.UnitId );
                    break;
                case UnitType.Turret:
                    actor = dataManager.TurretDefs.GetOrCreate( unit.UnitId );
                    break;
                default:
                    throw new ArgumentException( "Contract.initUnit had invalid unitType: " + unit.unitType.ToString() );
            }

            if ( unit.Pilot == null ) {
                pilot = dataManager.PilotDefs.GetOrCreate( unit.PilotId );
                unit.Init(actor, pilot);
            } else {
                unit.Init(actor, unit.Pilot);
            }
        }
        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Returns sequential IDs such as CRewardRef_1, then CRewardRef_2; each salvage entry gets
        /// one.
        /// </summary>
        public string GenerateRewardUID() {
            RewardsUIDCount++;
            return "CRewardRef_"+RewardsUIDCount;
        }
        #region Salvage

        /// <summary>
        /// Set on each GenerateSalvage call. FinalizeSalvage reads it to decide whether to log the
        /// received items and close the report sections.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private bool loggingSalvageResults;

        /// <summary>
        /// Pool that salvage is drawn from. It is not serialized, so NeedPriorityItems and
        /// GetPotentialSalvage see nothing after a reload until GenerateSalvage runs again.
        /// </summary>
        private List<SalvageDef> finalPotentialSalvage;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool ResultsResolved;
        
        /// <summary>
        /// Ignores null entries; SalvageResults must already have been created by GenerateSalvage.
        /// </summary>
        private void AddToFinalSalvage(SalvageDef def) {
            if (def == null) { return; }
            SalvageResults.Add( def );
        }
        
        /// <summary>
        /// Drops every entry whose resource is not in the installed content, walking backwards
        /// while removing.
        /// </summary>
        private void FilterPotentialSalvage(List<SalvageDef> salvageList) {
            if (salvageList == null) { return; }
            for(int i = salvageList.Count-1; i>=0;i--) {
                SalvageDef def = salvageList[i];
                if(!IsSalvageInContent( def )) {
                    salvageList.Remove( def );
                    continue;
                }
            }
        }


        /// <summary>
        /// Maps the salvage type to the resource type its ID belongs to: ChassisDef for a chassis,
        /// MechDef for a mech part, or the component's own type. It then asks the resource locator
        /// for an entry.
        /// </summary>
        private bool IsSalvageInContent(SalvageDef def) {
            if (def == null) { return false; }
            
            BattleTechResourceType resourceType;
            //If chassis, this is Chassis.
            if (def.Type == SalvageDef.SalvageType.CHASSIS) {
                resourceType = BattleTechResourceType.ChassisDef;
            } else if (def.Type == SalvageDef.SalvageType.MECH_PART) {
                //If a mech part, it's mechdef.
                resourceType = BattleTechResourceType.MechDef;
            } else {
                //Otherwise it's some kind of component, which needs its own resource entry
                resourceType = SimGameState.ComponentTypeToBattleTechResourceType(def.MechComponentDef.ComponentType);
            }
            
            //Only adds if the DLC is installed.
            if (DataManager.ResourceLocator.EntryByID(def.Description.Id, resourceType, true) == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Blacklisted mechs or chassis give no parts. Otherwise count parts are made, and each is
        /// kept only if its resource exists.
        /// </summary>
        private void CreateAndAddMechPart(SimGameConstants sc, MechDef m, int count, List<SalvageDef> salvageList) {
            if ( m.MechTags.Contains("BLACKLISTED") || m.Chassis.ChassisTags.Contains("BLACKLISTED") ) {
                return;
            }
            for (int i = 0; i < count; i++) {
                SalvageDef def = CreateMechPart( sc, m );
                //Only adds if the DLC is installed.
                if (IsSalvageInContent(def))
                {
                    salvageList.Add(def);
                }
            }
        }

        /// <summary>
        /// A part keeps the mech's ID but shows the mech name with the part suffix, so grouping by
        /// ID merges parts of the same mech.
        /// </summary>
        private SalvageDef CreateMechPart(SimGameConstants sc, MechDef m) {
            SalvageDef part = new SalvageDef() {
                Type = SalvageDef.SalvageType.MECH_PART,
                ComponentType = ComponentType.MechPart,
                Count = 1,
                Weight = sc.Salvage.DefaultMechPartWeight,
            };
            DescriptionDef desc = m.Description;
            
            //Append the Mech Part string to make it readable
            DescriptionDef suffixedDescription = new DescriptionDef(desc.Id, $"{desc.Name} {sc.Story.DefaultMechPartName}", 
                desc.Details, desc.Icon, desc.Cost, desc.Rarity, desc.Purchasable, desc.Manufacturer, desc.Model, desc.UIName);
            
            part.Description = suffixedDescription;
            part.RewardID = this.GenerateRewardUID();
            return part;
        }
        /// <summary>
        /// Builds the salvage pool and pick counts after a sim mission. Lost player mechs give back
        /// their intact components; disabled enemy mechs give parts and components; dead vehicles
        /// give components. The negotiated share, the outcome and the losses then set how many
        /// picks the player gets.
        /// </summary>
        private void GenerateSalvage(List<UnitResult> enemyMechs, List<VehicleDef> enemyVehicles, List<UnitResult> lostUnits, bool logResults = false) {
            loggingSalvageResults = logResults;
            // Outside the sim game no salvage is built, and the lists keep their earlier values.
            if (BattleTechGame.Simulation == null) {
                logger.LogError("Can't generate salvage without sim game.");
                return;
            }
            finalPotentialSalvage = new List<SalvageDef>();
            SalvagedChassis = new List<SalvageDef>();
            LostMechs = new List<MechDef>();
            SalvageResults = new List<SalvageDef>();
            SimGameState sim = BattleTechGame.Simulation;
            SimGameConstants sc = sim.Constants;
            // A destroyed player mech is recovered when its centre torso survived, or when the
            // roll is at or below the recovery chance. With a chance of 0.5, a roll of 0.3
            // recovers a mech whose torso was destroyed and a roll of 0.7 loses it.
            for ( int i = 0; i < lostUnits.Count; i++ ) {
                MechDef unit = lostUnits[i].mech;
                float destroyChance = sim.NetworkRandom.Float(0,1f);
                bool recovered = destroyChance <= sc.Salvage.DestroyedMechRecoveryChance;

                logger.LogWarning( $"Player Unit {i}:  {unit.Description.Name} was destroyed in combat. Attempting to recover. Did Torso Get Destroyed? {unit.IsLocationDestroyed(ChassisLocations.CenterTorso)}." );
                logger.LogWarning( $"Rolled a recovery roll of {destroyChance}, attempting to roll below {sc.Salvage.DestroyedMechRecoveryChance}" );
                if ( !unit.IsLocationDestroyed(ChassisLocations.CenterTorso) || recovered ) {
                    logger.LogWarning( $"Recovery Succeeded" );
                    lostUnits[i].mechLost = false;
                } else {
                    logger.LogWarning( $"Recovery Failed, Unit Lost");

                    lostUnits[i].mechLost = true;
                    // Intact components in surviving locations of a lost mech go straight into
                    // SalvageResults, outside the pick count.
                    foreach ( MechComponentRef component in unit.Inventory ) {
                        if ( !unit.IsLocationDestroyed( component.MountedLocation ) && component.DamageLevel != ComponentDamageLevel.Destroyed ) {
                            SalvageDef salvage = new SalvageDef {
                                MechComponentDef = component.Def,
                                Description = new DescriptionDef( component.Def.Description ),
                                RewardID = GenerateRewardUID(),
                                Type = SalvageDef.SalvageType.COMPONENT,
                                ComponentType = component.Def.ComponentType,
                                Damaged = false,
                                Count = 1
                            };
                            AddToFinalSalvage( salvage );
                        }
                    }

                }
            }
            // Enemy mech parts: a destroyed centre torso gives 1, both legs gone gives 2, and a
            // downed pilot or destroyed head gives 3. A mech that fits none of these gives
            // nothing, not even components.
            for ( int i = 0; i < enemyMechs.Count; i++ ) {
                MechDef mech = enemyMechs[i].mech;
                Pilot pilot = enemyMechs[i].pilot;
                if ( mech.IsLocationDestroyed( ChassisLocations.CenterTorso ) ) {
                    CreateAndAddMechPart( sc, mech, 1, finalPotentialSalvage );
                } else if ( mech.IsLocationDestroyed( ChassisLocations.LeftLeg ) && mech.IsLocationDestroyed( ChassisLocations.RightLeg ) ) {
                    CreateAndAddMechPart( sc, mech, 2, finalPotentialSalvage );
                } else if ( pilot.IsIncapacitated || mech.IsLocationDestroyed( ChassisLocations.Head ) ) {
                    CreateAndAddMechPart( sc, mech, 3, finalPotentialSalvage );
                } else {
                    continue;
                }

                // Only components outside destroyed locations, and not destroyed themselves, are
                // offered.
                foreach ( MechComponentRef component in mech.Inventory ) {
                    if ( !mech.IsLocationDestroyed( component.MountedLocation ) && component.DamageLevel != ComponentDamageLevel.Destroyed ) {
                        AddMechComponentToSalvage( finalPotentialSalvage, component.Def, ComponentDamageLevel.Functional, false, sc, sim.NetworkRandom );
                    }
                }
            }
            // Dead vehicles offer every inventory item regardless of damage.
            for ( int i = 0; i < enemyVehicles.Count; i++ ) {
                VehicleDef enemyVehicle = enemyVehicles[i];
                foreach ( VehicleComponentRef component in enemyVehicle.Inventory ) {
                    AddMechComponentToSalvage( finalPotentialSalvage, component.Def, ComponentDamageLevel.Functional, false, sc, sim.NetworkRandom);
                }
            }
            

            //Filter for predefined sims
            FilterPotentialSalvage( finalPotentialSalvage );
            // The chance factor and the reduction per lost mech depend on the outcome: victory
            // constants by default, defeat or retreat constants otherwise.
            int salvagePotential = SalvagePotential;
            float chanceFactor = sc.Salvage.VictorySalvageChance;
            float mechReduction = sc.Salvage.VictorySalvageLostPerMechDestroyed;
            if ( State == ContractState.Failed) {
                chanceFactor = sc.Salvage.DefeatSalvageChance;
                mechReduction = sc.Salvage.DefeatSalvageLostPerMechDestroyed;
            } else if ( State == ContractState.Retreated ) {
                chanceFactor = sc.Salvage.RetreatSalvageChance;
                mechReduction = sc.Salvage.RetreatSalvageLostPerMechDestroyed;
            }

            var prevChance = chanceFactor;

            // Base picks are potential times salvage share, plus the floor bonus when potential is
            // positive.
            var prevVal = salvagePotential * PercentageContractSalvage;
            if ( salvagePotential > 0 ) {
                prevVal += sc.Finances.ContractFloorSalvageBonus;
            }

            // Worked example: potential 10 at 0.3 gives 3, and a floor bonus of 2 makes 5. Chance
            // 1.0 minus 0.1 for each of 2 lost mechs gives 0.8, and floor(5 × 0.8) = 4 picks. The
            // chance never drops below 0.
            chanceFactor = Mathf.Max( 0, prevChance - mechReduction * lostUnits.Count );
            int modPotential = Mathf.FloorToInt(prevVal * chanceFactor);

            // This raised potential only appears in the log summary below.
            if ( salvagePotential > 0 ) {
                salvagePotential += sc.Finances.ContractFloorSalvageBonus;
            }
           
            FinalSalvageCount = modPotential;
            // Priority picks are floor(4 × 0.5) = 2 with a 0.5 modifier, and never more than 8.
            var salvageMod = Math.Min(MAX_PRIORITY_SALVAGE_COUNT,Mathf.FloorToInt(modPotential * sc.Salvage.PrioritySalvageModifier));
            FinalPrioritySalvageCount = salvageMod;
            
            if ( loggingSalvageResults ) {
                PushReport( "Salvage" );
                string summary = $"Salvage Potential: {salvagePotential}, Modifier: {prevChance}, Lost Mechs: {lostUnits.Count}, Final Modifier: {chanceFactor}, Total Salvage Receieved: {modPotential}, Potential Salvage: {finalPotentialSalvage.Count}";
                ReportLog( summary );
                PushReport( "Potential Salvage" );
                foreach ( SalvageDef salvageDef in finalPotentialSalvage ) {
                    ReportLog( $"{salvageDef.Description.Id} of type {salvageDef.Type} in damage state of {salvageDef.Type == SalvageDef.SalvageType.CHASSIS || salvageDef.Damaged}" );
                }
                PopReport();
                logger.LogWarning(summary);
            }
            if ( chanceFactor == 0 || modPotential < 1 ) {
                if(loggingSalvageResults)
                    PopReport();
                return;
            }
        }

        /// <summary>
        /// Returns grouped copies of the pool for display. Entries with the same ID and damaged
        /// flag are merged by raising the first copy's Count, and the pool itself is left
        /// unchanged.
        /// </summary>
        public List<SalvageDef> GetPotentialSalvage() {
            List<SalvageDef> tempList = new List<SalvageDef>();
            if ( finalPotentialSalvage == null ) { return tempList; }

            foreach ( SalvageDef def in finalPotentialSalvage ) {
                SalvageDef found =
                    tempList.Find( x => x.Description.Id == def.Description.Id && x.Damaged == def.Damaged);
                if ( found != null ) {
                    found.Count++;
                } else {
                    tempList.Add( new SalvageDef( def ));
                }
            }

            return tempList;
        }

        /// <summary>
        /// Awards the player's priority picks, then draws the remaining picks by weight from the
        /// pool; both go into SalvageResults. GenerateSalvage must have run first.
        /// </summary>
        public void FinalizeSalvage( List<SalvageDef> priorityItems ) {
            SimGameState sim = BattleTechGame.Simulation;
            int modPotential = FinalSalvageCount;
            int priorityCount = 0;

            if ( priorityItems != null ) {
                priorityCount = priorityItems.Count;
            }

            // Remaining weighted picks: with 4 picks and 2 priority items, 2 are drawn. If
            // priority items outnumber the picks, the value is negative and no draw happens.
            int weightedCount = modPotential - priorityCount;
            if ( priorityItems != null ) {
                // Each priority item is awarded as a single item, and one matching unit is removed
                // from the pool; the caller's list ends up empty.
                while ( priorityItems.Count > 0 ) {
                    SalvageDef priority = new SalvageDef(priorityItems[0]);
                    priorityItems.RemoveAt( 0 );
                    priority.Count = 1;
                    AddToFinalSalvage( priority );
                    SalvageDef potential =
                        finalPotentialSalvage.Find( x => x.Description.Id == priority.Description.Id && x.Damaged == priority.Damaged);
                    if ( potential != null ) {
                        potential.Count--;
                        if ( potential.Count < 1 ) {
                            finalPotentialSalvage.Remove( potential );
                        }
                    }
                }
            }

            // weights stays parallel to finalPotentialSalvage, because every removal below removes
            // the same index from both lists.
            List<int> weights = new List<int>();

            for ( int i = 0; i < finalPotentialSalvage.Count; i++ ) {
                weights.Add( finalPotentialSalvage[i].Weight );
            }

            // Draws until the picks run out or the pool is empty. An entry with a Count above 1
            // stays in the pool with one less.
            while ( finalPotentialSalvage.Count > 0 && weightedCount > 0 ) {
                int weightedResult = SimGameState.GetWeightedResult( weights, sim.NetworkRandom.Float( 0, 1f ) );
                SalvageDef salvageDef = finalPotentialSalvage[weightedResult];
                int newSalvage = 0;
                if ( salvageDef != null ) {
                    newSalvage = salvageDef.Count - 1;
                    weightedCount--;
                    salvageDef = new SalvageDef( salvageDef );
                    salvageDef.Count = 1;
                    AddToFinalSalvage( salvageDef );
                }

                if ( newSalvage > 0 ) {
                    finalPotentialSalvage[weightedResult].Count = newSalvage;
                } else {
                    finalPotentialSalvage.RemoveAt( weightedResult );
                    weights.RemoveAt( weightedResult );
                }
            }
            // Closes this section and the Salvage section that GenerateSalvage opened.
            if ( loggingSalvageResults ) {
                PushReport( "Received Salvage" );
                foreach ( SalvageDef salvageDef in SalvageResults ) {
                    ReportLog( $"{salvageDef.Description.Id} of type {salvageDef.Type} in damage state of {salvageDef.Damaged}" );
                }

                PopReport();
                PopReport();
            }

        }
        
        /// <summary>
        /// Adds a component to the pool, possibly swapped for a random upgrade. Weapons go to
        /// AddWeaponToSalvage, blacklisted items are skipped, and items at or above the auto-cull
        /// rarity are dropped with a warning.
        /// </summary>
        private void AddMechComponentToSalvage(List<SalvageDef> salvageList, MechComponentDef def, ComponentDamageLevel damageLevel, bool breakComponents, SimGameConstants sc, NetworkRandom rand, bool chanceForUpgrade = true) {
            if ( def.ComponentTags.Contains("BLACKLISTED") ) {
                return;
            }
            if ( def.ComponentType == ComponentType.Weapon ) {
                AddWeaponToSalvage(salvageList, def, damageLevel, breakComponents, sc, rand, chanceForUpgrade);
                return;
            }
            float randomUpgradeRoll = rand.Float(0, 1f);
            // Upgrade chances grow with difficulty. With difficulty 5, constants 1 and 5 and a
            // divisor of 100, very rare is 0.06 and rare is 0.10. A roll of 0.04 takes very rare,
            // 0.08 takes rare, and 0.5 keeps the original.
            float veryRareChance = (Override.finalDifficulty + sc.Salvage.VeryRareUpgradeChance) / sc.Salvage.UpgradeChanceDivisor;
            float rareChance = (Override.finalDifficulty + sc.Salvage.RareUpgradeChance) / sc.Salvage.UpgradeChanceDivisor;
            float[] upgradeRarity = null;

            bool gotUpgraded = false;
            MechComponentDef finalDef = def;
            if ( randomUpgradeRoll < veryRareChance ) {
                upgradeRarity = sc.Salvage.VeryRareUpgradeLevel;
            } else if(randomUpgradeRoll < rareChance) {
                upgradeRarity = sc.Salvage.RareUpgradeLevel;
            }
            
            if ( upgradeRarity != null ) {
                // When any upgrade of the chosen rarity exists, a random one replaces the
                // component; otherwise the original stays.
                List<BattleTech.Data.UpgradeDef_MDD> upgradeDefs = BattleTech.Data.MechComponents_MDDExtensions.GetUpgradesByRarityAndOwnership(BattleTech.Data.MetadataDatabase.Instance, upgradeRarity);
                if ( upgradeDefs != null && upgradeDefs.Count > 0 ) {
                    Utilities.Shuffle( upgradeDefs );
                    BattleTech.Data.UpgradeDef_MDD upgrade = upgradeDefs[0];
                    finalDef = dataManager.UpgradeDefs.Get(upgrade.UpgradeDefID);
                    gotUpgraded = true;
                }
            }

            SalvageDef salvage;
            salvage = new SalvageDef{
                MechComponentDef = finalDef,
                Description = new DescriptionDef(finalDef.Description),
                RewardID = GenerateRewardUID(),
                Type = SalvageDef.SalvageType.COMPONENT,
                ComponentType = finalDef.ComponentType,
                Damaged = false,
                Weight = sc.Salvage.DefaultComponentWeight,
                Count = 1
            };

            // Only components below the cull rarity are offered, and only if their resource
            // exists.
            if (finalDef.Description.Rarity < sc.Salvage.ItemAutoCullLevel) {
                if (IsSalvageInContent(salvage)) {
                    finalPotentialSalvage.Add(salvage);
                }
            } else {
                logger.LogWarning( $"CULLED ILLEGAL MECH COMPONENT ({finalDef.Description.Id}) of RARITY ({finalDef.Description.Rarity}). From Random Upgrade? {gotUpgraded}." );
            }
        }

        /// <summary>
        /// Weapon version of the same roll, using the weapon constants; a replacement is drawn from
        /// weapons of the same subtype.
        /// </summary>
        private void AddWeaponToSalvage(List<SalvageDef> salvageList, MechComponentDef def, ComponentDamageLevel damageLevel, bool breakComponents, SimGameConstants sc, NetworkRandom rand, bool chanceForUpgrade = true) {
            float randomUpgradeRoll = rand.Float(0, 1f);
            float veryRareChance = (Override.finalDifficulty + sc.Salvage.VeryRareWeaponChance) / sc.Salvage.WeaponChanceDivisor;
            float rareChance = (Override.finalDifficulty + sc.Salvage.RareWeaponChance) / sc.Salvage.WeaponChanceDivisor;
            float[] upgradeRarity = null;

            if ( randomUpgradeRoll < veryRareChance ) {
                upgradeRarity = sc.Salvage.VeryRareWeaponLevel;
            } else if(randomUpgradeRoll < rareChance) {
                upgradeRarity = sc.Salvage.RareWeaponLevel;
            }


            WeaponDef weapon = def as WeaponDef;
            
            if ( upgradeRarity != null ) {
                List<BattleTech.Data.WeaponDef_MDD>  weaponDefs = BattleTech.Data.MechComponents_MDDExtensions.GetWeaponsByTypeAndRarityAndOwnership(BattleTech.Data.MetadataDatabase.Instance, weapon.WeaponSubType, upgradeRarity);
                if ( weaponDefs != null && weaponDefs.Count > 0 ) {
                    Utilities.Shuffle( weaponDefs );
                    BattleTech.Data.WeaponDef_MDD data = weaponDefs[0];
                    weapon = dataManager.WeaponDefs.Get(data.WeaponDefID);
                }
            }

            SalvageDef salvage = new SalvageDef{
                MechComponentDef = weapon,
                Description = new DescriptionDef(weapon.Description),
                RewardID = GenerateRewardUID(),
                Type = SalvageDef.SalvageType.COMPONENT,
                ComponentType = weapon.ComponentType,
                Damaged = false,
                Weight = sc.Salvage.DefaultWeaponWeight,
                Count = 1
            };

            //Only adds if the DLC is installed.
            if ( IsSalvageInContent( salvage ) ) {
                finalPotentialSalvage.Add( salvage );
            }
        }
        #endregion
        #region Localize

        /// <summary>
        /// Wraps text for interpolation against this contract's GameContext; RunMadLib calls
        /// ToString(false) on the result.
        /// </summary>
        public InterpolatedText Interpolate( string input) {
            return new InterpolatedText(input, this.GameContext);
        }
        #endregion
        #region Debug

        
        public void PrintValuesToDisc( string prefix ) {
        }
        #endregion
    }
}
