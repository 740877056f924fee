/*
 * Holds a snapshot of a sim-game campaign; each serialized member is tagged with a
 * SerializationTarget of SaveGame, MetaData or SaveGameAndMetaData. It is built from a live
 * SimGameState. Dehydrate records the commander and current system name, lets the state fill the
 * remaining fields, and then drops the state reference. After a load, BuildReferenceClasses
 * restores the reference container and reattaches the two pilot lists to this save.
 */
using System;
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using ZENVORIA.Collections;

namespace BattleTech.Save
{
    [SerializableContract("SimGameSave")]
    public class SimGameSave : ISaveData
    {
        /// <summary>
        /// Set only by the public constructor and cleared at the end of Dehydrate. Dehydrate
        /// therefore needs an instance built from a SimGameState, and it can be called once.
        /// </summary>
        private SimGameState simGameState;

        /// <summary>
        /// Starts at 1, the same as currentVersion, and is tagged for metadata as well, so the
        /// metadata alone carries the format version.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        private int version = 1;

        public const int currentVersion = 1;

        public string FileID { get; set; }

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public bool failedCampaign;

        /// <summary>
        /// Copied from the state at construction; the private setter leaves it to construction and
        /// deserialization.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public string InstanceGUID { get; private set; }

        /// <summary>
        /// Also taken from the state at construction and kept in metadata next to the GUID.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public bool IsIronmanCampaign { get; private set; }

        public int Version
        {
            get { return version; }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<int> RepairStateKeys;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<int> RepairStateValues;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> UsedRoninIDs;

        /// <summary>
        /// Filled by Dehydrate, not by the state's own dehydration, so it and CurrentSystemName
        /// exist only after Dehydrate has run.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public Pilot MetaDataCommander { get; private set; }

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public string CurrentSystemName { get; private set; }

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public HeraldryDef Heraldry { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int RandomCalls { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int Seed { get; set; }

        /// <summary>
        /// CampaignStartDate and Day go into both targets, while DaysRemainingInQuarter below goes
        /// into the full save only.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public string CampaignStartDate { get; set; }

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public int Day { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int DaysRemainingInQuarter { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<int> CharacterList;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<bool> CharacterStatus;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> MapDiscardPile;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> ContractDiscardPile;

        [SerializableMember(SerializationTarget.SaveGame)]
        public StatCollection CompanyStats { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> PilotGenCallsignDiscardPile;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> PilotGenVoiceDiscardPile;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> PilotGenPortraitDiscardPile;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool AllowDebug;

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public SimGameState.SimGameType SimGameMode;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool PreviouslyAttachedHeadState;

        [SerializableMember(SerializationTarget.SaveGame)]
        public TagSet CompanyTags { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<int> IgnoredContractEmployers;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<int> IgnoredContractTargets;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int ProRatedRefund { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<TechDef> MechTechs { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<TechDef> MedTechs { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> ConsumedMilestones { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> LastUsedMechs { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> LastUsedPilots { get; set; }

        /// <summary>
        /// Both pilot lists are created in the private constructor with the names "Graveyard" and
        /// "PilotRoster"; the private setters mean only construction or deserialization replaces
        /// them, and SetSave links them back here.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public WeightedPilotListSave Graveyard { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public WeightedPilotListSave PilotRoster { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<TemporarySimGameResult> TempResultTracker { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> DisplayedFactions;

        /// <summary>
        /// The dropship type is tagged for metadata as well as the full save, like the difficulty
        /// settings further down.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public DropshipType CurDropship { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<ContractData> ContractBits { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public Contract Breadcrumb { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<Contract> GlobalContracts { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public ContractScope contractScope { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public SimGameContext SimGameContext { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> ConversationIDRefsWeHaveSelected;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> ActiveTravelPath { get; set; }

        /// <summary>
        /// TravelIndex and TravelStatus are stored as plain ints; GetSaveTravelData turns the
        /// status into SimGameTravelStatus.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int TravelIndex { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int TravelStatus { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public SimGameConstantOverride.SimGameConstantOverrideSave ConstantOverrides;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> WhitelistedRonin;

        /// <summary>
        /// The difficulty settings are tagged for metadata too, unlike the neighbouring constant
        /// overrides.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public SimGameDifficulty.SimGameDifficultySave DifficultySettings;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> FactionDefContainerValues;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> FactionDefContainerTags;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> FlashpointDiscardPile;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<Flashpoint> AvailableFlashpointList;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> PurchasedShipUpgrades { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public string ActiveFlashpoint;

        /// <summary>
        /// These two flags are stored as plain bools next to InFlashpointCooldown and
        /// FlashpointCooldownDays.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool InFlashpointCooldownHasValue;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool FlashpointCooldownDaysHasValue;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool InFlashpointCooldown;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int FlashpointCooldownDays;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> CompletedFlashpoints;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> AlliedFactions;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> VisitedStarSystems;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int CareerModeFlashpointStartDate;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> CareerModeEndAlliedFactions;

        [SerializableMember(SerializationTarget.SaveGame)]
        public uint UIDCount { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool CareerModeLocked;

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<WorkOrderEntry> MechLabQueue { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public WorkOrderEntry_MedBayGeneric MedBayQueue { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public SimGameEventTracker CompanyEventTracker { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public SimGameEventTracker MechWarriorEventTracker { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public SimGameEventTracker DeadEventTracker { get; set; }
        /// <summary>
        /// Untagged; set by both Dehydrate and BuildReferenceClasses so that this save always
        /// points at the container of the current write or read.
        /// </summary>
        public SerializableReferenceContainer GlobalReferences { get; private set; }

        /// <summary>
        /// The only MetaData-only member; nothing shown here assigns it.
        /// </summary>
        [SerializableMember(SerializationTarget.MetaData)]
        public string ActiveContractName { get; set; }

        /// <summary>
        /// Chains to the private constructor first, so the pilot lists exist and are linked before
        /// the GUID and ironman flag are copied.
        /// </summary>
        public SimGameSave(SimGameState simGameState) : this()
        {
            this.simGameState = simGameState;
            this.InstanceGUID = simGameState.InstanceGUID;
            this.IsIronmanCampaign = simGameState.IsIronmanCampaign;
        }

        /// <summary>
        /// The parameterless path: it creates both pilot lists and gives them their back-reference,
        /// leaving simGameState null.
        /// </summary>
        private SimGameSave()
        {
            this.Graveyard = new WeightedPilotListSave("Graveyard");
            this.PilotRoster = new WeightedPilotListSave("PilotRoster");
            SetSave();
        }

        /// <summary>
        /// Called again from BuildReferenceClasses, so whatever objects Graveyard and PilotRoster
        /// hold after a load point back to this save.
        /// </summary>
        private void SetSave()
        {
            
            this.Graveyard.Save = this;
            this.PilotRoster.Save = this;
            
        }

        /// <summary>
        /// Wraps the three travel members in a fresh SaveTravelData on each call.
        /// </summary>
        public SaveTravelData GetSaveTravelData()
        {
            return new SaveTravelData(TravelStatus, ActiveTravelPath, TravelIndex);
        }

        /// <summary>
        /// The container is stored first, and the metadata fields are read from the live state
        /// before simGameState.Dehydrate fills the rest. The state reference is then cleared, so
        /// the save stops holding the live game.
        /// </summary>
        public void Dehydrate(SerializableReferenceContainer references)
        {
            this.GlobalReferences = references;

            // Builds a separate Pilot from the commander for the metadata instead of storing the
            // commander reference itself.
            MetaDataCommander = new Pilot(simGameState.Commander);
            CurrentSystemName = simGameState.CurSystem.Name;
            simGameState.Dehydrate(this, references);
            simGameState = null;
        }

        /// <summary>
        /// The counterpart to Dehydrate on the loading side: it stores the container and relinks
        /// the pilot lists; it does not touch simGameState.
        /// </summary>
        public void BuildReferenceClasses(SerializableReferenceContainer references)
        {
            this.GlobalReferences = references;
            SetSave();
            
        }

    }
}
