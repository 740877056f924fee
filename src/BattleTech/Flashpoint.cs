/*
 * Tracks one flashpoint in the sim game: it loads the data its definition points to, walks a graph
 * of milestones as days pass, and ties an optional active contract to follow-up results. The
 * constructor sets WAITING_FOR_DATA and calls LoadDependencies, which requests the cast, the
 * milestone set and the optional reward collection. Each load callback sets a bit in loadingState,
 * and once all three bits are set CheckForAllLoads installs the starting milestone and moves the
 * status to AVAILABLE. OnDayPassed counts days, compares them against a timeout that depends on
 * the status, and otherwise runs MilestoneCheck, which applies a milestone's results once its
 * requirements hold. Dehydrate turns the runtime references and the reputation dictionary into IDs
 * and parallel lists for the save, and Rehydrate rebuilds them from a SimGameState.
 */
using BattleTech.Data;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using BattleTech.UI;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;

namespace BattleTech
{
    /// <summary>
    /// Only members marked SerializableMember are written to the save, so Def, MilestoneSet,
    /// Milestone, CurSystem and ActiveContract must be rebuilt from the stored IDs and the
    /// reference container after loading.
    /// </summary>
    [SerializableContract("Flashpoint")]
    public class Flashpoint : IGuid
    {
        // Flashpoint state
        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public Flashpoint.Status CurStatus { get; private set; }

        // Status over time
        [SerializableMember(SerializationTarget.SaveGame)]
        public int DaysActive { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int DaysOnNode { get; private set; }

        // State
        [SerializableMember(SerializationTarget.SaveGame)]
        public string NextMilestone { get; private set; }
        /// <summary>
        /// Legacy enum field: UpgradeToDataDrivenEnums reads its ToString into employerID only when
        /// employerID is empty or the invalid default.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private Faction Employer { get; set; }

        /// <summary>
        /// employerID is the persisted key, and employerValue is a cache resolved from it by name.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        protected string employerID;
        private FactionValue employerValue;
        public FactionValue EmployerValue
        {
            get
            {
                // The ID is repaired from the legacy enum before it is used as a lookup key.
                if (employerID == FactionEnumeration.INVALID_DEFAULT_ID)
                {
                    this.UpgradeToDataDrivenEnums();
                }
                // The cache is resolved again whenever it is empty or its Name no longer equals
                // employerID, so assigning employerID alone is enough to switch the employer.
                if (employerValue == null || employerValue.Name != employerID)
                {
                    employerValue = FactionEnumeration.GetFactionByName(employerID);
                }

                return employerValue;
            }
            private set
            {
                employerValue = value;
                // The ID and the cache are kept in step, and a null value is not accepted because
                // its Name is read here.
                employerID = employerValue.Name;
            }
        }

        // Live Game Data
        [SerializableMember(SerializationTarget.SaveGame)]
        public TagSet Tags { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public StatCollection Stats { get; private set; }

        /// <summary>
        /// These references are runtime only: the load callbacks, Rehydrate or SetActiveContract
        /// fill them in.
        /// </summary>
        public Contract ActiveContract { get; private set; }
        public SimGameMilestoneSet MilestoneSet { get; private set; }
        public SimGameMilestoneDef Milestone { get; private set; }
        public FlashpointDef Def { get; private set; }
        public StarSystem CurSystem { get; private set; }
        public ItemCollectionDef RewardCollection { get; private set; }
        /// <summary>
        /// Each access returns the current FactionRepChanges instance, and
        /// GatherCurrentFactionReputations and Rehydrate replace that instance, so callers should
        /// read the property again rather than keep an old reference.
        /// </summary>
        public Dictionary<string, float> FactionReputations => FactionRepChanges;
        public void SetGuid(string newGuid)
        {
            GUID = newGuid;
        }

        /// <summary>
        /// CurSystemID, DefID and MilestoneID are written by Dehydrate and read back through
        /// Rehydrate, LoadDependencies and OnMilestoneSetReady.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        protected string CurSystemID;

        // Constants
        public const string CONTRACT_SAVE_NAME = "ACTIVE_CONTRACT";

        [SerializableMember(SerializationTarget.SaveGame)]
        protected string DefID;
        [SerializableMember(SerializationTarget.SaveGame)]
        protected string MilestoneID;

        // Cast for this flashpoint describer
        public CastDef FlashpointDescriberCastDef = null;

        // Sim State connection
        protected SimGameState simState;

        /// <summary>
        /// These lists are applied by CompleteActiveContract, and they are saved so a contract
        /// still pending at save time still resolves after a load.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        protected List<SimGameEventResult> OnActiveContractSuccessResults = new List<SimGameEventResult>();
        [SerializableMember(SerializationTarget.SaveGame)]
        protected List<SimGameEventResult> OnActiveContractFailureResults = new List<SimGameEventResult>();
        protected Dictionary<string, float> FactionRepChanges = new Dictionary<string, float>();
        protected string castDefId
        {
            get
            {
                // When the def names no describer cast, a fixed default cast ID is used, so the
                // CastDef request always has an ID.
                if (string.IsNullOrEmpty(Def.FlashpointDescriberCastDefId))
                {
                    return "castDef_DariusDefault";
                }
                return Def.FlashpointDescriberCastDefId;
            }
        }

        // Internal stuff
        private BitMask loadingState = new BitMask(0);

        /// <summary>
        /// These are parallel lists: the key at index i pairs with the value at index i, and they
        /// stand in for the dictionary, which is not saved.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private List<string> factionRepChangesKeys = new List<string>();
        [SerializableMember(SerializationTarget.SaveGame)]
        private List<float> factionRepChangesValues = new List<float>();

        // Defines the reason a flashpoint failed, to be used when providing a message to the player about why it failed.
        public enum FailureType
        {
            UNKNOWN = -1,
            /// <summary>
            /// CONTRACT has the value 0, so SetActiveContract stores the failure reason as the
            /// string "0".
            /// </summary>
            CONTRACT,
            EVENT,
            TIMEOUT
        }

        private Flashpoint()
        {
        }

        public Flashpoint(FlashpointDef def, SimGameState state, StarSystem starSystem, FactionValue employer)
        {
            this.Def = def;
            // The GUID is taken from the def's ID, so two flashpoints built from the same def
            // share a GUID until SetGuid is called.
            this.GUID = def.Description.Id;
            this.CurSystem = starSystem;
            this.simState = state;
            this.employerID = employer.Name;
            this.EmployerValue = employer;
            this.DaysActive = 0;
            this.DaysOnNode = 0;
            this.Tags = new TagSet();
            this.Stats = new StatCollection();
            // This must be set before LoadDependencies, because the load callbacks record their
            // bits only while the status is WAITING_FOR_DATA.
            this.CurStatus = Flashpoint.Status.WAITING_FOR_DATA;

            this.LoadDependencies(this.simState.DataManager);
        }

        private enum LoadingFlags
        {
            MilestoneDef = 0x01,
            ItemCollection = 0x02,
            CastDef = 0x04
        }

        public void LoadDependencies(DataManager dataManager)
        {
            LoadRequest request = dataManager.CreateLoadRequest(null, false);
            // The loading has two stages: when only DefID is known, as after deserialization, the
            // def is loaded first, and its callback then requests the dependencies, since their
            // IDs come from Def.
            if (Def == null && !string.IsNullOrEmpty(this.DefID))
            {
                request.AddLoadRequest<FlashpointDef>(BattleTechResourceType.FlashpointDef, this.DefID, delegate (string id, FlashpointDef flashpointDef)
                {
                    Def = flashpointDef;
                    this.RequestDependencies(null, dataManager);
                }, false);

                request.ProcessRequests(10u);
                // Returning here keeps RequestDependencies from running while Def is still null.
                return;
            }

            this.RequestDependencies(request, dataManager);
        }

        private void RequestDependencies(LoadRequest request, DataManager dataManager)
        {
            // A null request comes from the def-loaded callback, so a fresh request is created
            // there.
            if (request == null)
                request = dataManager.CreateLoadRequest(null, false);

            request.AddLoadRequest<CastDef>(BattleTechResourceType.CastDef, this.castDefId, this.OnCastDefReady, false);
            request.AddLoadRequest<SimGameMilestoneSet>(BattleTechResourceType.SimGameMilestoneSet, Def.MilestoneSetID, this.OnMilestoneSetReady, false);

            // The reward collection is optional, and without one its bit is set at once so that
            // CheckForAllLoads is not blocked waiting for it.
            if (!string.IsNullOrEmpty(Def.RewardCollectionID))
                request.AddLoadRequest<ItemCollectionDef>(BattleTechResourceType.ItemCollectionDef, Def.RewardCollectionID, this.OnItemCollectionReady, false);
            else if (this.CurStatus == Status.WAITING_FOR_DATA)
            {
                this.loadingState.SetBit((int)LoadingFlags.ItemCollection, true);
                this.CheckForAllLoads();
            }

            request.ProcessRequests(10u);
        }

        private void OnCastDefReady(string id, CastDef flashpointDescriberCastDef)
        {
            FlashpointDescriberCastDef = flashpointDescriberCastDef;
            // The cast is always stored, but the bit is set only while waiting, so reloading an
            // available flashpoint does not run CheckForAllLoads again and reset its milestone.
            if (this.CurStatus == Status.WAITING_FOR_DATA)
            {
                this.loadingState.SetBit((int)LoadingFlags.CastDef, true);
                this.CheckForAllLoads();
            }
        }

        private void OnMilestoneSetReady(string id, SimGameMilestoneSet set)
        {
            MilestoneSet = set;
            if (this.CurStatus == Status.WAITING_FOR_DATA)
            {
                this.loadingState.SetBit((int)LoadingFlags.MilestoneDef, true);
                this.CheckForAllLoads();
            }
            // This restores the saved milestone by the ID that Dehydrate wrote, but only when
            // CheckForAllLoads has not already set one. MilestoneID is cleared either way, so an
            // unknown ID leaves Milestone null instead of being retried.
            if (Milestone == null
                && !string.IsNullOrEmpty(this.MilestoneID))
            {
                if (this.MilestoneSet.MilestoneDictionary.ContainsKey(this.MilestoneID))
                {
                    this.Milestone = this.MilestoneSet.MilestoneDictionary[this.MilestoneID];
                }

                this.MilestoneID = null;
            }
        }

        private void OnItemCollectionReady(string id, ItemCollectionDef def)
        {
            RewardCollection = def;
            if (this.CurStatus == Status.WAITING_FOR_DATA)
            {
                this.loadingState.SetBit((int)LoadingFlags.ItemCollection, true);
                this.CheckForAllLoads();
            }
        }

        private void CheckForAllLoads()
        {
            // The starting milestone is set before the status becomes AVAILABLE, so a caller that
            // sees AVAILABLE already has a Milestone.
            if (this.loadingState.HasBit((int)LoadingFlags.MilestoneDef)
                && this.loadingState.HasBit((int)LoadingFlags.ItemCollection)
                && this.loadingState.HasBit((int)LoadingFlags.CastDef))
            {
                this.SetNextMilestone(this.MilestoneSet.StartingMilestoneID);
                CurStatus = Flashpoint.Status.AVAILABLE;
            }
        }

        public string GetRewardType()
        {
            if (RewardCollection == null)
            {
                return "None";
            }
            return RewardCollection.CollectionType;
        }

        /// <summary>
        /// Replaces the dictionary with each faction's current raw reputation, counting only
        /// factions that gain reputation; if a name repeats, the first value is kept.
        /// </summary>
        public void GatherCurrentFactionReputations()
        {
            FactionRepChanges = new Dictionary<string, float>();
            foreach (FactionValue faction in FactionEnumeration.FactionList)
            {
                if (faction.DoesGainReputation && !FactionRepChanges.ContainsKey(faction.Name))
                {
                    FactionRepChanges.Add(faction.Name, simState.GetRawReputation(faction));
                }
            }
        }

        #region Init
        /// <summary>
        /// Called by EmployerValue, Rehydrate and Dehydrate, so saves that hold only the legacy
        /// enum get a usable employerID.
        /// </summary>
        private void UpgradeToDataDrivenEnums()
        {
            // This data is serialized out, so we need to rehydrate it into valid data
            if (string.IsNullOrEmpty(employerID) || employerID == FactionEnumeration.INVALID_DEFAULT_ID)
            {
                employerID = this.Employer.ToString();
            }
        }

        #endregion

        #region Status
        // Handles updates from the SimGameState
        public void OnDayPassed()
        {
            // Update state
            DaysActive++;

            // DaysOnNode counts only while a next milestone is set, and SetNextMilestone resets
            // it.
            if (!string.IsNullOrEmpty(this.NextMilestone))
            {
                DaysOnNode++;
            }
            // Check for timeout
            if (DaysActive >= GetCurrentTimeout())
            {
                // DaysActive is never reset here, so the timeout is measured from the first
                // counted day. For example, with an AVAILABLE timeout of 30, the day DaysActive
                // reaches 30 sets TIMED_OUT.
                this.OnMilestoneTimeout();
                CurStatus = Flashpoint.Status.TIMED_OUT;
            }
            else if (CurStatus == Flashpoint.Status.IN_PROGRESS)
            {
                // Only IN_PROGRESS flashpoints advance milestones on a day tick.
                this.MilestoneCheck();
            }
        }

        // Handles milestone checks
        public void MilestoneCheck(bool force = false)
        {
            SimGameMilestoneDef currentMilestone = this.Milestone;
            // A check needs a current milestone, the player in this flashpoint's system and not
            // travelling, and an IN_PROGRESS status; otherwise it does nothing.
            if (currentMilestone == null)
            {
                return;
            }
            if(this.simState.CurSystem != this.CurSystem)
            {
                return;
            }

            if(this.simState.TravelState != SimGameTravelStatus.IN_SYSTEM)
            {
                return;
            }

            // Do we have enough data to do a milestone check?
            if(this.CurStatus != Status.IN_PROGRESS)
            {
                return;
            }

            SimGameInterruptManager interruptQueue = this.simState.GetInterruptQueue();
            SimGameInterruptManager queue = this.simState.InterruptQueue;
            // While the interrupt queue is open or holds items, the check is put on the interrupt
            // queue instead, unless force is set.
            bool isQueueBusy = queue.IsOpen || queue.HasQueue;
            if (isQueueBusy && !force)
            {
                interruptQueue.QueueFlashpointMilestoneCheck();
                return;
            }

            bool requirementsMet = true;
            if (currentMilestone.Requirements != null)
            {
                // The first requirement that fails stops the loop, and a null or empty requirement
                // array counts as met.
                for (int i = 0; i < currentMilestone.Requirements.Length; i++)
                {
                    SimGameRequirement requirement = currentMilestone.Requirements[i];
                    if (!this.simState.MeetsRequirements(requirement, null))
                    {
                        requirementsMet = false;
                    }
                    if (!requirementsMet)
                    {
                        break;
                    }
                }
            }

            if (!requirementsMet)
            {
                return;
            }

            // The milestone is cleared before its results run, so it cannot fire twice. If the
            // results install another milestone, the recursive call below checks it within the
            // same tick; if they do not, that call returns at once.
            this.Milestone = null;
            if (SimGameState.ApplySimGameEventResult(new List<SimGameEventResult>(currentMilestone.Results)))
            {
                this.simState.AttemptEvents(false, true);
                // Events raised by the results are tried, and the queued interrupts are shown if
                // the queue is not already open.
                if (interruptQueue.HasQueue && !this.simState.InterruptQueueOpen)
                {
                    this.simState.GetInterruptQueue().DisplayIfAvailable();
                }
                this.MilestoneCheck(false);
            }
        }

        public int GetCurrentTimeout()
        {
            int timeout = 0;
            switch (CurStatus)
            {
                // int.MaxValue keeps a flashpoint that is still loading from ever timing out.
                case Status.WAITING_FOR_DATA:
                    return int.MaxValue;
                case Status.AVAILABLE:
                    if (Def.UseAvailableTimeoutOverride)
                    {
                        timeout = Def.AvailableTimeout;
                    }
                    else
                    {
                        timeout = this.simState.Constants.Flashpoints.DefaultAvailableFlashpointTimeout;
                    }
                    return timeout;
                case Status.IN_PROGRESS:
                case Status.PAUSED:
                // PAUSED and SELECTED_ENROUTE share the in-progress timeout.
                case Status.SELECTED_ENROUTE:
                    if (Def.UseInProgressTimeoutOverride)
                    {
                        timeout = Def.InProgressTimeout;
                    }
                    else
                    {
                        timeout = this.simState.Constants.Flashpoints.DefaultInProgressFlashpointTimeout;
                    }
                    return timeout;
                default:
                    // Every other status gets 0, so a day tick marks it TIMED_OUT because
                    // DaysActive is at least 0.
                    return 0;
            }
        }

        public int GetRemainingTime()
        {
            // For example, a timeout of 30 with 12 active days gives 18. The result can be
            // negative, and while loading it is int.MaxValue minus DaysActive.
            return this.GetCurrentTimeout() - this.DaysActive;
        }

        public void OnMilestoneTimeout()
        {
        }
        #endregion

        #region Milestones
        public bool SetNextMilestone(string nextNode)
        {
            bool setNewMilestone = false;
            // When nextNode is empty, the short-circuit skips MilestoneSet, but any other value
            // needs MilestoneSet loaded.
            if (!string.IsNullOrEmpty(nextNode) && MilestoneSet.MilestoneDictionary.ContainsKey(nextNode))
            {
                Milestone = MilestoneSet.MilestoneDictionary[nextNode];
                NextMilestone = nextNode;
                setNewMilestone = true;
            }
            else
            {
                // An unknown or empty node clears NextMilestone but leaves Milestone as it was.
                // DaysOnNode is reset in both cases, and the return value tells the caller which
                // case applied.
                NextMilestone = null;
            }
            DaysOnNode = 0;
            return setNewMilestone;
        }
        #endregion

        #region Contracts
        // Creates a result object, adds it to the contract, and sends to encounter layer
        public void SetActiveContract(Contract c, string onSucessMilestone, string onFailureMilestone)
        {
            if (c == null)
            {
                return;
            }
            SimGameEventResult onSuccessResult = new SimGameEventResult();
            // When a failure milestone is given, contract failure moves to that milestone;
            // otherwise it fails the whole flashpoint with the CONTRACT reason.
            if (!string.IsNullOrEmpty(onFailureMilestone))
            {
                onSuccessResult.Actions = new SimGameResultAction[1];
                onSuccessResult.Actions[0] = new SimGameResultAction();
                onSuccessResult.Actions[0].Type = SimGameResultAction.ActionType.Flashpoint_SetNextMilestone;
                onSuccessResult.Actions[0].value = onFailureMilestone;
                this.OnActiveContractFailureResults.Add(onSuccessResult);
            }
            else
            {
                onSuccessResult.Actions = new SimGameResultAction[1];
                onSuccessResult.Actions[0] = new SimGameResultAction();
                onSuccessResult.Actions[0].Type = SimGameResultAction.ActionType.Flashpoint_FailFlashpoint;
                onSuccessResult.Actions[0].value = ((int)FailureType.CONTRACT).ToString();
                this.OnActiveContractFailureResults.Add(onSuccessResult);
            }
            SimGameEventResult onFailureResult = new SimGameEventResult();
            // When no success milestone is given, nothing is added for success. These lists are
            // appended to rather than replaced, so they build up until ClearActiveContract runs.
            if (!string.IsNullOrEmpty(onSucessMilestone))
            {
                onFailureResult.Actions = new SimGameResultAction[1];
                onFailureResult.Actions[0] = new SimGameResultAction();
                onFailureResult.Actions[0].Type = SimGameResultAction.ActionType.Flashpoint_SetNextMilestone;
                onFailureResult.Actions[0].value = onSucessMilestone;
                this.OnActiveContractSuccessResults.Add(onFailureResult);
            }
            this.ActiveContract = c;
        }

        // Takes the result, applies it, and then deletes the contract
        public void CompleteActiveContract(bool success)
        {
            if (success)
            {
                // Only one list is applied, and both are then cleared, so each set of results runs
                // at most once for each contract.
                SimGameState.ApplySimGameEventResult(this.OnActiveContractSuccessResults);
            }
            else
            {
                SimGameState.ApplySimGameEventResult(this.OnActiveContractFailureResults);
            }
            this.ClearActiveContract();
        }

        public void ClearActiveContract()
        {
            this.ActiveContract = null;
            this.OnActiveContractFailureResults = new List<SimGameEventResult>();
            this.OnActiveContractSuccessResults = new List<SimGameEventResult>();
        }
        #endregion

        #region Notifications
        [SerializableEnum("Status")]
        public enum Status
        {
            /// <summary>
            /// GetCurrentTimeout gives real timeouts only to AVAILABLE, PAUSED, SELECTED_ENROUTE
            /// and IN_PROGRESS.
            /// </summary>
            WAITING_FOR_DATA = -2,
            UNAVAILABLE = -1,
            POTENTIAL = 0,
            AVAILABLE = 1,
            PAUSED = 2,
            SELECTED_ENROUTE = 3,
            IN_PROGRESS = 4,
            COMPLETE_SUCCESS = 5,
            COMPLETE_FAILED = 6,
            TIMED_OUT = 7,
            REMOVED = 8
        }

        public void SetStatus(Flashpoint.Status status)
        {
            // Sets the status with no checks, and setting WAITING_FOR_DATA again makes the load
            // callbacks record their bits once more.
            this.CurStatus = status;
        }

        #endregion

        #region Reward
        public void OnFlashpointSucceeded(string rewardMilestoneID, string rewardItemCollectionOverrideID)
        {
            SimGameEventResult[] results = null;
            if (!string.IsNullOrEmpty(rewardMilestoneID))
            {
                // rewardMilestoneID must be a key in MilestoneSet, because the dictionary indexer
                // throws for a missing key.
                results = MilestoneSet.MilestoneDictionary[rewardMilestoneID].Results;
            }

            if (!string.IsNullOrEmpty(rewardItemCollectionOverrideID))
            {
                ItemCollectionDef collection = simState.DataManager.ItemCollectionDefs.Get(rewardItemCollectionOverrideID);
            }

            // The override ID and the milestone results are passed on to the end screen queued on
            // the interrupt queue.
            simState.GetInterruptQueue().QueueFlashpointEndScreen(this, rewardItemCollectionOverrideID, results);
        }
        #endregion

        #region Rehydrate/Dehydrate
        /// <summary>
        /// The order matters: the employer ID is repaired first, and simState is assigned before
        /// the system and contract lookups. The GUID fallback reads Def, so it needs Def loaded.
        /// CurSystemID must be a key in StarSystemDictionary.
        /// </summary>
        public void Rehydrate(SimGameState state, SerializableReferenceContainer referenceContainer)
        {
            // Rehydrate
            this.UpgradeToDataDrivenEnums();

            // Stored off sim state
            simState = state;

            //Init Def Requirements
            if (string.IsNullOrEmpty(GUID))
                GUID = Def.Description.Id;

            // Get Current System
            CurSystem = simState.StarSystemDictionary[CurSystemID];

            // Rehydrate all references
            ActiveContract = referenceContainer.GetItem<Contract>(this, CONTRACT_SAVE_NAME);

            // Re-collect the faction rep changes
            if (this.factionRepChangesKeys != null && this.factionRepChangesValues != null)
            {
                this.FactionRepChanges = new Dictionary<string, float>();
                // Pairs are matched by index, so the values list must be at least as long as the
                // keys list, and for a repeated key the later value wins.
                for (int i = 0; i < factionRepChangesKeys.Count; i++)
                {
                    string key = factionRepChangesKeys[i];
                    float value = factionRepChangesValues[i];
                    if (this.FactionRepChanges.ContainsKey(key))
                    {
                        this.FactionRepChanges[key] = value;
                    }
                    else
                    {
                        this.FactionRepChanges.Add(key, value);
                    }
                }
            }
        }

        public void Dehydrate(SerializableReferenceContainer referenceContainer)
        {
            this.UpgradeToDataDrivenEnums();

            // This writes the IDs that Rehydrate, LoadDependencies and OnMilestoneSetReady use to
            // rebuild the runtime references.
            CurSystemID = CurSystem.ID;
            DefID = Def.Description.Id;
            if (string.IsNullOrEmpty(GUID))
                GUID = Def.Description.Id;

            if (Milestone != null)
                MilestoneID = Milestone.Description.Id;
            else
                MilestoneID = null;

            if (this.factionRepChangesKeys == null && this.factionRepChangesValues == null)
            {
                this.factionRepChangesKeys = new List<string>();
                this.factionRepChangesValues = new List<float>();
            }
            else
            {
                // The existing lists are cleared and refilled, so the saved pairs match the
                // dictionary exactly, with no leftovers from an earlier save.
                this.factionRepChangesKeys.Clear();
                this.factionRepChangesValues.Clear();
            }

            if (this.FactionRepChanges != null)
            {
                foreach (KeyValuePair<string, float> factionRepChange in this.FactionRepChanges)
                {
                    this.factionRepChangesKeys.Add(factionRepChange.Key.ToString());
                    this.factionRepChangesValues.Add(factionRepChange.Value);
                }
            }
            // The contract is stored under CONTRACT_SAVE_NAME, the same key Rehydrate reads.
            referenceContainer.AddItem<Contract>(this, CONTRACT_SAVE_NAME, ActiveContract);
        }
        #endregion
    }
}
