/*
 * Tracks one combat objective through the Hidden, Active, Succeeded, Failed and Ignored states,
 * decides when it completes, and broadcasts each change as an objective message. Layer state
 * changes call OnEnterActive or OnExitActive, which activate or hide the objective and raise
 * checkObjectiveFlag. Update then runs CheckObjective on a later frame, consulting the subclass
 * hooks CheckForFailure and CheckForSuccess and the optional linked timer objective.
 * SucceedObjective and FailObjective apply invertObjective and trigger dialogue, while the private
 * work methods set the status and publish messages unless completion was made silent. Message
 * handlers drive music, audio parameters and timer relays, and Save, Load and Size must list the
 * same fields in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech;
using BattleTech.Designed;
using BattleTech.Framework;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using Localize;
using UnityEngine;
using Logger = ZENVORIA.Logging.Logger;

namespace BattleTech.Framework
{
    /// <summary>
    /// Base for concrete objectives: subclasses supply the units and buildings concerned through
    /// GetTargetUnits and the win and loss rules through CheckForSuccess and CheckForFailure, all
    /// of which return empty or false here.
    /// </summary>
    [SerializableContract("ObjectiveGameLogic")]
    public abstract class ObjectiveGameLogic : EncounterObjectGameLogic
    {
        [NonSerialized] [JsonIgnore] 
        private static readonly ILog logger = Logger.GetLogger("EncounterLogic.Objective");

        /// <summary>
        /// Height in world units added above the sampled terrain height for beacon and average-unit
        /// positions; it is a mutable static, so changing it affects every objective.
        /// </summary>
        public static float BEACON_OFFSET = 2f;

        #region ---DEPRECATED---
        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public int objectiveOnActivatedAudioEventEntryIndex;
        #endregion

        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public string objectiveOnActivatedAudioEventEntryText = "NONE";

        [SerializableMember(SerializationTarget.All)]
        public bool showProgress = true;

        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        public String title;
        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        public String progressFormat;
        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        public String description;

        [Tooltip("If you want to force something to display on the bottom, give it a priority of -10. If you want to force it to the top, give it +10. If you want the current sorting, leave it set to 0")]
        [SerializableMember(SerializationTarget.All)]
        public int priority = 0;

        [Tooltip("Check this in order to forcibly clear the linked timer objective.")]
        public bool clearLinkedTimerObjective;

        /// <summary>
        /// Every Is* property reads this; it starts Hidden and changes only through the activate,
        /// hide, show, ignore and completion methods and through Load.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        protected ObjectiveStatus currentObjectiveStatus = ObjectiveStatus.Hidden;

        [Tooltip("Will failing this objective make the ContractObjective fail?")]
        [SerializableMember(SerializationTarget.All)]
        [LabelOverride("Required By Contract Objective")]
        [SerializeField]
        private bool primary = true;

        /// <summary>
        /// Lets runtime reads of IsContractObjectivePrimary search the parents only once;
        /// FindAndSetMyContractObjective sets it before searching, so a search that finds nothing
        /// is not repeated by that property at runtime.
        /// </summary>
        private bool attemptedToGrabContractObjective;
        private ContractObjectiveGameLogic contractObjective;
        /// <summary>
        /// Set by every CompleteObjective call, even one that is skipped, and read by the
        /// completion work methods; because it stays set, a later SucceedObjective or FailObjective
        /// also completes without messages until CompleteObjective runs again.
        /// </summary>
        private bool completeSilently;
        

        /// <summary>
        /// The swap happens only in SucceedObjective and FailObjective; CompleteObjective calls the
        /// work methods directly and ignores this flag.
        /// </summary>
        [Tooltip("AKA Negative objective. When this objective Succeeds, it sends an ObjectiveFailed message. When it fails, it sends an ObjectiveSucceeded message.")]
        [SerializableMember(SerializationTarget.All)]
        public bool invertObjective;

        [Tooltip("Used by the system to check the objective on the next frame. You can click this to reevaluate the objective.")]
        public bool checkObjectiveFlag = false;

        [SerializableMember(SerializationTarget.All)]
        public TimerObjectiveRef linkedTimerObjective = new TimerObjectiveRef();

        /// <summary>
        /// When true, succeeding pauses the linked timer, unless the completion is silent.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool pauseLinkedTimerWhenWeComplete = true;

        public bool autoFailIfWeCantCompleteInTime = true;

        [Tooltip("When this objective is active, should we show it in the game?")]
        [SerializableMember(SerializationTarget.All)]
        public bool displayToUser = true;

        [Tooltip("Show a beacon for this objective.")]
        [SerializableMember(SerializationTarget.All)]
        public bool useBeacon = false;

        /// <summary>
        /// Any value other than None lets GetAverageUnitPosition compute a position instead of
        /// returning null.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public ObjectiveMark markUnitsWith = ObjectiveMark.None;

        /// <summary>
        /// Enables the per-frame distance audio parameter in Update.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool audioTracksDistanceToObjective = false;
        protected bool audioTracksDistanceUsesEscort = false;
        /// <summary>
        /// Last value sent to the distance audio parameter; starting at float.MaxValue guarantees
        /// the first clamped value, which lies between 0 and 100, differs and is sent.
        /// </summary>
        protected float previousAudioDist = float.MaxValue;

        #region ---DEPRECATED---
        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public int objectiveOnContactAudioEventEntryIndex;
        #endregion

        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public  string objectiveOnContactAudioEventEntryText = "NONE";

        #region ---DEPRECATED---
        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public int objectiveTracksHealthRTPCIndex;
        #endregion

        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public string objectiveTracksHealthRTPCText = "NONE";

        public bool enableObjectiveLogging = true;

        [Tooltip("A listing of results to be applied to Sim Game when objective is passed.")]
        public List<SimGameEventResult> OnSuccessResults = new List<SimGameEventResult>();

        [Tooltip("A listing of results to be applied to Sim Game when objective is failed.")]
        public List<SimGameEventResult> OnFailureResults = new List<SimGameEventResult>();

        [SerializableMember(SerializationTarget.All)]
        public DialogueRef onSuccessDialogue;
        [SerializableMember(SerializationTarget.All)]
        public DialogueRef onFailureDialogue;

        /// <summary>
        /// Filled lazily by the EncounterLayerData property.
        /// </summary>
        private EncounterLayerData encounterLayerData;

        public ObjectiveStatus CurrentObjectiveStatus => currentObjectiveStatus;

        public bool IsRequiredForContractObjective => primary;
        /// <summary>
        /// True only when this objective counts toward its contract objective and that contract
        /// objective is itself marked primary.
        /// </summary>
        public bool IsRequiredForPrimaryContractObjective => IsRequiredForContractObjective && IsContractObjectivePrimary;

        protected bool IsContractObjectivePrimary
        {
            get
            {
                // Outside play mode the parent search runs on every read, so editor changes are
                // picked up; in play it runs once here, and ContractInitialize or EncounterResume
                // may run it again.
                if (!Application.isPlaying || !attemptedToGrabContractObjective)
                {
                    FindAndSetMyContractObjective();
                }
                return contractObjective != null && contractObjective.primary;
            }
        }

        private bool IsAttachedToContractObjective
        {
            get
            {
                // Searches the parents on every read; Validate uses this for its warning.
                FindAndSetMyContractObjective();
                return contractObjective != null;
            }
        }

        public bool IsCompletingSilently()
        {
            return completeSilently;
        }

        /// <summary>
        /// Completes the objective directly with the given result, bypassing the invertObjective
        /// swap and the dialogue triggers found in SucceedObjective and FailObjective.
        /// </summary>
        public void CompleteObjective(string sourceName, CompleteObjectiveType completeObjectiveType,
            bool forceComplete = false, bool completeSilently = false)
        {
            // Stored before the status check, so it also governs any later completion of this
            // objective.
            this.completeSilently = completeSilently;
            // An objective that is already Succeeded, Failed or Ignored fails both tests and is
            // only logged.
            if ((forceComplete && !IsComplete) || (currentObjectiveStatus == ObjectiveStatus.Active || currentObjectiveStatus == ObjectiveStatus.Hidden))
            {
                string logMessage = string.Format("{0} Objective[{1}] - Completing objective as [{2}]", sourceName, DisplayName, completeObjectiveType);
                logger.Log(logMessage);

                // Any other CompleteObjectiveType value falls through without changing the status,
                // although the completion has already been logged.
                switch (completeObjectiveType)
                {
                    case CompleteObjectiveType.Succeed:
                        DoSucceededWork();
                        break;
                    case CompleteObjectiveType.Failed:
                        DoFailedWork();
                        break;
                }
            }
            else
            {
                string logMessage = string.Format("{0} Objective[{1}] - Skipping objective because it's already completed.", sourceName, DisplayName);
                logger.Log(logMessage);
            }
        }

        /// <summary>
        /// Subclasses return true to be completed by the mission-succeeded message;
        /// SubscribeToMessages reads it to decide whether to subscribe at all, and
        /// OnMissionSucceeded checks it again.
        /// </summary>
        public virtual bool completeOnMissionSuccess {
            get {
                return false;
            }
        }

        public bool DisplayInObjectiveList
        {
            get {
                // Needs an active layer status, displayToUser and a status other than Ignored or
                // Hidden, so succeeded and failed objectives stay listed while the layer is
                // active.
                bool shouldShow = IsStatusActive && displayToUser && currentObjectiveStatus != ObjectiveStatus.Ignored
                                                 && currentObjectiveStatus != ObjectiveStatus.Hidden;
                return shouldShow;
            }
        }

        /// <summary>
        /// Map markers disappear as soon as the objective completes, while the list entry remains.
        /// </summary>
        public virtual bool ShouldDisplayMapElements => DisplayInObjectiveList && !IsComplete;

        public bool IsObjectiveActive
        {
            get { return IsStatusActive && currentObjectiveStatus != ObjectiveStatus.Ignored; }
        }

        /// <summary>
        /// Checks the same three statuses as IsComplete.
        /// </summary>
        public bool IsObjectiveFinished
        {
            get
            {
                return currentObjectiveStatus == ObjectiveStatus.Failed ||
                       currentObjectiveStatus == ObjectiveStatus.Succeeded ||
                       currentObjectiveStatus == ObjectiveStatus.Ignored;
            }
        }

        public override TaggedObjectType Type { get; } = TaggedObjectType.Objective;

        /// <summary>
        /// Returns the object's own position with y replaced by terrain height plus BEACON_OFFSET;
        /// for example, terrain at 12 gives y 14 with the default offset, and without map data the
        /// raw transform height is kept.
        /// </summary>
        public virtual Vector3 GetBeaconPosition()
        {
            Vector3 retVal = transform.position;

            if(Combat != null && Combat.MapMetaData != null)
            {
                retVal.y = Combat.MapMetaData.GetLerpedHeightAt(retVal) + BEACON_OFFSET;
            }

            return retVal;
        }

        /// <summary>
        /// Returns true for every controller.
        /// </summary>
        public bool IsForPlayer(TeamController controller)
        {
            return true;
        }

        /// <summary>
        /// Averages the current positions of living target units and lifts the result to terrain
        /// height plus BEACON_OFFSET; without markUnitsWith or forceCheck it returns null at once.
        /// </summary>
        public virtual Vector3? GetAverageUnitPosition(bool includeDetectedUnits, bool forceCheck = false)
        {
            Vector3? averageBeaconPosition = null;
            if (markUnitsWith != ObjectiveMark.None || forceCheck)
            {
                Vector3 tally = Vector3.zero;
                Team localPlayerTeam = Combat.ItemRegistry.GetItemByGUID<Team>(Combat.LocalPlayerTeamGuid);
                List<ICombatant> targetUnits = GetTargetUnits();
                float countOfUnits = 0;

                for (int unitIndex = 0; unitIndex < targetUnits.Count; unitIndex++)
                {
                    if (targetUnits[unitIndex].IsDead) continue;

                    AbstractActor unit = targetUnits[unitIndex] as AbstractActor;
                    Building building = targetUnits[unitIndex] as Building;

                    // Buildings and actors supply the team id; any other combatant type gives null
                    // and is skipped below.
                    string closestTeamAbleToSeeTarget = building != null ? building.TeamId : unit?.TeamId;

                    if (closestTeamAbleToSeeTarget == null) continue; //that's weird.

                    VisibilityLevel visibilityLevel = VisibilityLevel.None;
                    
                    // Units on a team friendly to the local player are treated as fully seen
                    // without asking the visibility cache.
                    if (Combat.HostilityMatrix.IsFriendly(closestTeamAbleToSeeTarget, Combat.LocalPlayerTeamGuid))
                    {
                        visibilityLevel = VisibilityLevel.LOSFull;
                    }
                    else
                    {
                        visibilityLevel = localPlayerTeam.VisibilityCache.VisibilityToTarget(targetUnits[unitIndex]).VisibilityLevel;
                    }

                    // With includeDetectedUnits false, the first living unit whose visibility is
                    // anything but None ends the search with null, and friendly units always count
                    // as LOSFull; for example, three unseen units at x 0, 10 and 20 average to x
                    // 10.
                    if (includeDetectedUnits || visibilityLevel == VisibilityLevel.None)
                    {
                        tally += targetUnits[unitIndex].CurrentPosition;
                        countOfUnits++;
                    }
                    else
                    {
                        return null;
                    }

                }

                // Stays null when nothing was counted, for example when every target unit is dead,
                // so there is no division by zero.
                if (countOfUnits > 0) averageBeaconPosition = tally / countOfUnits;
            }

            if (averageBeaconPosition.HasValue)
                averageBeaconPosition = new Vector3(averageBeaconPosition.Value.x,
                    Combat.MapMetaData.GetLerpedHeightAt(averageBeaconPosition.Value) + BEACON_OFFSET,
                    averageBeaconPosition.Value.z);

            return averageBeaconPosition;
        }

        /// <summary>
        /// Uses the strict mode, so a marker position exists only while no living target unit is
        /// seen by the local player.
        /// </summary>
        public Vector3? GetSuperMarkerPosition()
        {
            return GetAverageUnitPosition(false);
        }

        /// <summary>
        /// Subclasses return the units and buildings this objective concerns; with the empty
        /// default, averaging returns null and health tracking sends nothing.
        /// </summary>
        public virtual List<ICombatant> GetTargetUnits()
        {
            return new List<ICombatant>();
        }
        
        public void AttachRegionToObjective(RegionRef regionRef)
        {
            // Resolves the reference through the item registry and lets that region record this
            // objective.
            regionRef.GetEncounterObject(Combat.ItemRegistry).AttachRegionToObjective(this);
        }

        public void AttachRegionListToObjective(List<RegionRef> regionRefList)
        {
            for(int regionRefIndex = 0; regionRefIndex < regionRefList.Count; regionRefIndex++)
            {
                RegionRef regionRef = regionRefList[regionRefIndex];

                AttachRegionToObjective(regionRef);
            }
        }

        /// <summary>
        /// A GUID that is not registered as a Building is ignored.
        /// </summary>
        public void AttachBuildingToObjective(string buildingGuid)
        {
            Building building = Combat.ItemRegistry.GetItemByGUID<Building>(buildingGuid);

            if (building != null)
            {
                building.AttachBuildingToObjective(this);
            }
        }

        /// <summary>
        /// Only entries whose Type is Building are attached; units and a null list are ignored.
        /// </summary>
        public void AttachBuildingListToObjective(List<ICombatant> combatantList)
        {
            if(combatantList == null)
            {
                return;
            }

            for(int combatantIndex = 0; combatantIndex < combatantList.Count; combatantIndex++)
            {
                ICombatant combatant = combatantList[combatantIndex];

                if(combatant.Type == TaggedObjectType.Building)
                {
                    (combatant as Building).AttachBuildingToObjective(this);
                }
            }
        }

        /// <summary>
        /// By default no tag set is targeted; subclasses override this.
        /// </summary>
        public virtual bool DoesObjectiveTargetThisTagset(TagSet tags)
        {
            return false;
        }
        
        /// <summary>
        /// Marks every obstruction in the dictionary that carries all the required tags and is not
        /// yet an objective target, dirties it and logs a warning; no entries are added to the
        /// returned list here, so the corrections appear only in the log.
        /// </summary>
        public List<EncounterObjectValidationEntry> ValidateObjectiveBuildingsAreMarkedAsObjectiveTargets(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, TagSet requiredTagsOnBuilding)
        {
            List<EncounterObjectValidationEntry> validationEntryList = new List<EncounterObjectValidationEntry>();

            foreach(EncounterObjectGameLogic encounterObject in encounterObjectDict.Values)
            {
                if(encounterObject.Type == TaggedObjectType.ObstructionGameLogic)
                {
                    ObstructionGameLogic building = encounterObject as ObstructionGameLogic;

                    if(building.isObjectiveTarget == false && building.encounterTags.ContainsAll(requiredTagsOnBuilding))
                    {
                        building.isObjectiveTarget = true;
                        MakeComponentDirty(building);

                        string message = string.Format("Building[{0}] was not marked as Objective Target, but this objective targets it. Auto Correcting and marking building as Objective Target.", building.LogDisplayName);
                        this.LogWarning(message);
                    }
                }
            }

            return validationEntryList;
        }

        public virtual void Update()
        {
            // A queued check runs once per frame while in play, until CheckObjective manages to
            // clear the flag.
            if (checkObjectiveFlag && Application.isPlaying)
            {
                CheckObjective();
            }

            if(Application.isPlaying == false)
            {
                return;
            }

            // Distance audio needs the option enabled and the encounter already begun.
            if(audioTracksDistanceToObjective == false || EncounterLayerParent.encounterBegan == false)
            {
                return;
            }

            // Distance is measured from the beacon position, not from the average of the target
            // units, to the local team's average unit position.
            Vector3? averageUnitPosition = GetBeaconPosition();

            Vector3 localTeamAveragePosition = Combat.LocalPlayerTeam.GetAverageUnitsPosition(false);
            float distToTarget = Vector3.Distance(averageUnitPosition.Value, localTeamAveragePosition);

            // distToTarget normalized using distanceToTargetRTPCThreshold which should put it from 0 to 100
            distToTarget = distToTarget / (AudioEventManager.AudioConstants.distanceToTargetRTPCThreshold) * 100;
            // If the threshold were 200, a distance of 50 becomes 25, while a distance of 300
            // becomes 150 and is clamped to 100.
            distToTarget = Mathf.Clamp(distToTarget, 0, 100);

            // The parameter is sent only when the value changes, so a static scene sends nothing
            // on later frames.
            if (distToTarget != previousAudioDist)
            {
                // Escort distance uses its own parameter; the flag is protected and false by
                // default.
                if (audioTracksDistanceUsesEscort == true)
                    WwiseManager.SetRTPC(AudioRTPCList.distance_from_escort, distToTarget);
                else
                    WwiseManager.SetRTPC(AudioRTPCList.distance_from_waypoint, distToTarget);

                previousAudioDist = distToTarget;
            }
        }

        public virtual void DoMadlibs(Dictionary<String, String> substitution)
        {
        }

        #region Initialize

        /// <summary>
        /// Registers each handler with messageMemory; SubscribeToMessages later subscribes only the
        /// handlers that this objective's settings need.
        /// </summary>
        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);

            messageMemory.TrackMethod(MessageCenterMessageType.OnTakeDamage, OnActorDamaged);
            messageMemory.TrackMethod(MessageCenterMessageType.OnMissionSucceeded, OnMissionSucceeded);
            messageMemory.TrackMethod(MessageCenterMessageType.OnVisibilityIncreased, OnVisibilityIncreased);
            messageMemory.TrackMethod(MessageCenterMessageType.OnInitializeContractComplete, OnInitializeContractComplete);
            messageMemory.TrackMethod(MessageCenterMessageType.OnObjectiveUpdated, OnTimerUpdated);
            messageMemory.TrackMethod(MessageCenterMessageType.OnObjectiveFailed, OnLinkedTimerObjectiveFailed);
        }

        /// <summary>
        /// Called with true to subscribe and false to unsubscribe, so the settings it reads (audio
        /// texts, completeOnMissionSuccess, the linked timer) must match between the two calls for
        /// every subscription to be removed.
        /// </summary>
        protected override void SubscribeToMessages(bool shouldAdd)
        {
            base.SubscribeToMessages(shouldAdd);

            messageMemory.Subscribe(MessageCenterMessageType.OnInitializeContractComplete, OnInitializeContractComplete, shouldAdd);

            // Contact music is subscribed only when a real event name is set.
            if (!String.IsNullOrEmpty(objectiveOnContactAudioEventEntryText) && objectiveOnContactAudioEventEntryText != "NONE")
            {
                messageMemory.Subscribe(MessageCenterMessageType.OnVisibilityIncreased, OnVisibilityIncreased, shouldAdd);
            }

            if (!String.IsNullOrEmpty(objectiveTracksHealthRTPCText) && objectiveTracksHealthRTPCText != "NONE")
            {
                messageMemory.Subscribe(MessageCenterMessageType.OnTakeDamage, OnActorDamaged, shouldAdd);
            }

            if(completeOnMissionSuccess)
            {
                messageMemory.Subscribe(MessageCenterMessageType.OnMissionSucceeded, OnMissionSucceeded, shouldAdd);
            }

            // Timer updates matter only with a linked timer, and its failure messages only when
            // that timer fails objectives on expiry.
            TimerObjective timerObjective = GetLinkedTimerObjective();
            if(timerObjective != null)
            {
                messageMemory.Subscribe(MessageCenterMessageType.OnObjectiveUpdated, OnTimerUpdated, shouldAdd);

                if(timerObjective.durationCompleteAction == DurationCompleteType.FailObjective)
                {
                    messageMemory.Subscribe(MessageCenterMessageType.OnObjectiveFailed, OnLinkedTimerObjectiveFailed, shouldAdd);
                }
            }
        }

        private TimerObjective GetLinkedTimerObjective()
        {
            // Resolves through Combat's item registry, so Combat must be set; callers treat null
            // as having no linked timer.
            return linkedTimerObjective.GetEncounterObject(Combat.ItemRegistry);
        }

        protected void OnMissionSucceeded(MessageCenterMessage message)
        {
            // Reacts only while the objective is active and not complete. With invertObjective
            // set, FailObjective swaps again to the success work, so the objective still ends
            // Succeeded here but triggers the failure dialogue.
            if (completeOnMissionSuccess && IsStatusActive && IsInProgress)
            {
                if (invertObjective)
                {
                    FailObjective();
                }
                else
                {
                    SucceedObjective();
                }
            }
        }

        private void OnTimerUpdated(MessageCenterMessage message)
        {
            // Updates from every objective arrive here; only one for the linked timer is relayed
            // as an update of this objective and followed by a queued check, so a timer reaching
            // zero is caught by CheckObjective on a later frame.
            ObjectiveUpdated objectiveUpdated = message as ObjectiveUpdated;

            TimerObjective timerObjective = GetLinkedTimerObjective();
            if(timerObjective != null && objectiveUpdated.ObjectiveGuid == timerObjective.encounterObjectGuid)
            {
                EncounterLayerParent.EnqueueLoadAwareMessage(new ObjectiveUpdated(this.encounterObjectGuid));
                QueueCheckObjective();
            }
        }

        private void OnLinkedTimerObjectiveFailed(MessageCenterMessage message)
        {
            
        }

        protected void OnBuildingSpawned(MessageCenterMessage message)
        {
            UpdateBuildingList();
        }

        /// <summary>
        /// Re-attaches each building among the current target units to this objective.
        /// </summary>
        protected void UpdateBuildingList()
        {
            List<ICombatant> targetUnitList = GetTargetUnits();

            AttachBuildingListToObjective(targetUnitList);
        }


        /// <summary>
        /// Queues the first check once the contract has finished initialising.
        /// </summary>
        private void OnInitializeContractComplete(MessageCenterMessage message)
        {
            QueueCheckObjective();
        }

        protected void OnVisibilityIncreased(MessageCenterMessage message)
        {
            VisibilityLevelIncreasedMessage visibilityMessage = message as VisibilityLevelIncreasedMessage;
            if (visibilityMessage != null)
            {
                // Only spotting by the local player counts, and the music plays at most once per
                // message, when a target unit reaches Blip4Type or higher.
                if(visibilityMessage.VisibilityLevelAndAttribution.SpottingTeamGUID == Combat.LocalPlayerTeamGuid)
                {
                    List<ICombatant> targetUnits = GetTargetUnits();

                    for(int unitIndex = 0; unitIndex < targetUnits.Count; unitIndex++)
                    {
                        if(visibilityMessage.TargetUnitGUID == targetUnits[unitIndex].GUID && visibilityMessage.VisibilityLevelAndAttribution.VisibilityLevel >= VisibilityLevel.Blip4Type)
                        {
                            AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", objectiveOnContactAudioEventEntryText);
                            return;
                        }
                    }
                }
            }
        }

        protected void OnActorDamaged(MessageCenterMessage message)
        {
            if (!String.IsNullOrEmpty(objectiveTracksHealthRTPCText) && objectiveTracksHealthRTPCText != "NONE")
            {
                TakeDamageMessage damageMessage = message as TakeDamageMessage;
                if (damageMessage != null && damageMessage.HasAffectedObject)
                {
                    List<ICombatant> targetUnits = GetTargetUnits();

                    // Sums HealthAsRatio over all target units and divides by their count, so two
                    // units at 1.0 and 0.5 give 0.75; with no target units, didDamageTargetUnit
                    // stays false and the quotient is never sent.
                    float healthRatio = 0f;
                    bool didDamageTargetUnit = false;
                    for(int i = 0; i < targetUnits.Count; i++)
                    {
                        healthRatio += targetUnits[i].HealthAsRatio;

                        if(targetUnits[i].GUID == damageMessage.affectedObjectGuid)
                        {
                            didDamageTargetUnit = true;
                        }
                    }

                    // this may not be the same number if the target unit count changes -- but for now it works
                    healthRatio = healthRatio / targetUnits.Count;

                    if (didDamageTargetUnit)
                    {
                        // The text must name an AudioRTPCList member, or Enum.Parse throws
                        // ArgumentException; the value is sent only when the damaged object is one
                        // of the target units.
                        WwiseManager.SetRTPC((AudioRTPCList)Enum.Parse(typeof(AudioRTPCList), objectiveTracksHealthRTPCText), healthRatio);
                    }
                }
            }
        }
        #endregion

        #region Get Methods
        public bool IsSucceeded
        {
            get { return currentObjectiveStatus == ObjectiveStatus.Succeeded; }
        }

        public bool IsFailed
        {
            get { return currentObjectiveStatus == ObjectiveStatus.Failed; }
        }

        public bool IsHidden
        {
            get { return currentObjectiveStatus == ObjectiveStatus.Hidden; }
        }

        public bool IsComplete
        {
            // Ignored counts as complete, so ActivateObjective, HideObjective, ShowObjective and
            // the completion methods leave ignored objectives untouched.
            get { return (currentObjectiveStatus == ObjectiveStatus.Succeeded || currentObjectiveStatus == ObjectiveStatus.Failed || currentObjectiveStatus == ObjectiveStatus.Ignored); }
        }

        public bool IsInProgress
        {
            get
            {
                // Hidden still counts as in progress, so hidden objectives are checked and can
                // complete.
                return IsObjectiveActive && (currentObjectiveStatus == ObjectiveStatus.Active || currentObjectiveStatus == ObjectiveStatus.Hidden);
            }
        }

        #endregion

        #region Calculations
        /// <summary>
        /// Defers the check to the next Update, which keeps retrying until the layer permits
        /// checking.
        /// </summary>
        public void QueueCheckObjective()
        {
            checkObjectiveFlag = true;
        }

        private EncounterLayerData EncounterLayerData
        {
            get
            {
                if (encounterLayerData == null)
                {
                    // Searched among the parents and cached; a null result is searched for again
                    // on the next read.
                    encounterLayerData = gameObject.GetComponentInParent<EncounterLayerData>();
                }
                return encounterLayerData;
            }
        }

        public virtual void CheckObjective()
        {
            // While the layer refuses checks, the flag stays raised, so Update tries again next
            // frame.
            if(EncounterLayerData.CanCheckObjective() == false)
            {
                return;
            }

            checkObjectiveFlag = false;

            // Counts are refreshed before the rules run, so subclasses judge current data.
            UpdateCounts();

            if (IsInProgress)
            {
                TimerObjective timerObjective = GetLinkedTimerObjective();
                // The order sets precedence: the linked objectives all being done wins first,
                // failure beats success when both hold, and timer expiry fails the objective only
                // when neither rule decided.
                if (CheckAllObjectivesForSuccessWhereThisIsTheLinkedTimerObjective())
                {
                    SucceedObjective();
                }
                else if (CheckForFailure())
                {
                    FailObjective();
                }
                else if (CheckForSuccess())
                {
                    SucceedObjective();
                }
                else if (timerObjective != null && timerObjective.durationRemaining == 0)
                {
                    string logMessage = String.Format("Failing objective because linked timer objective [{0}] failed.", timerObjective.DisplayName);
                    LogObjective(logMessage);
                    FailObjective();
                }
                //Always update
                   
                EncounterLayerParent.EnqueueLoadAwareMessage(new ObjectiveUpdated(this.encounterObjectGuid));
            }
        }

        /// <summary>
        /// True only when at least one objective names this one as its linked timer and each such
        /// objective has either succeeded or passes CheckForSuccess now; with two linked
        /// objectives, one Succeeded and one whose check fails, the result is false and the loop
        /// stops early.
        /// </summary>
        protected bool CheckAllObjectivesForSuccessWhereThisIsTheLinkedTimerObjective()
        {
            bool ObjectiveFoundWithThisAsTheLinkedTimerObjectiveWasIt = false;
            bool ObjectiveConditions = true;

            List<ObjectiveGameLogic> allObjectives = Combat.ItemRegistry.GetObjectsOfType<ObjectiveGameLogic>(TaggedObjectType.Objective);
            for (int objectiveIndex = 0; objectiveIndex < allObjectives.Count; objectiveIndex++)
            {
                ObjectiveGameLogic objective = allObjectives[objectiveIndex];

                if (objective.linkedTimerObjective.EncounterObjectGuid == this.encounterObjectGuid)
                {
                    ObjectiveFoundWithThisAsTheLinkedTimerObjectiveWasIt = true;

                    if (objective.IsSucceeded == false && objective.CheckForSuccess() == false)
                    {
                        ObjectiveConditions = false;
                        break;
                    }
                }
            }

            return ObjectiveFoundWithThisAsTheLinkedTimerObjectiveWasIt && ObjectiveConditions;
        }

        /// <summary>
        /// The default refresh re-attaches target buildings; subclasses override it to recount
        /// their targets.
        /// </summary>
        public virtual void UpdateCounts()
        {
            UpdateBuildingList();
        }

        /// <summary>
        /// Starts from progressFormat and, with a linked timer, replaces the [timerProgressText]
        /// token with the timer's own progress text after refreshing both objectives' counts.
        /// </summary>
        public virtual Text GetProgressText()
        {
            UpdateCounts();

            Text progressText = new Text(progressFormat);

            TimerObjective timerObjective = GetLinkedTimerObjective();
            if (timerObjective != null)
            {
                timerObjective.UpdateCounts();
                progressText.Replace("[timerProgressText]", timerObjective.GetProgressText());
            }
            return progressText;
        }

        public virtual bool CheckForSuccess()
        {
            return false;
        }

        public virtual bool CheckForFailure()
        {
            return false;
        }
        #endregion


        #region Completion
        /// <summary>
        /// Does nothing on a complete objective; otherwise it sets Active, announces it, shows the
        /// description as a dialog when one is set and plays the activation music.
        /// </summary>
        public virtual void ActivateObjective()
        {
            if (IsComplete) return;
            LogObjective("ActivateObjective()");
            this.currentObjectiveStatus = ObjectiveStatus.Active;
            EncounterLayerParent.EnqueueLoadAwareMessage(new ObjectiveActivated(this.encounterObjectGuid));

            if (!String.IsNullOrEmpty(description))
            {
                EncounterLayerParent.EnqueueLoadAwareMessage(new DisplayDialog(true, 0f, description, Color.white, string.Empty, string.Empty, string.Empty));
            }

            if (!String.IsNullOrEmpty(objectiveOnActivatedAudioEventEntryText))
            {
                AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", objectiveOnActivatedAudioEventEntryText);
            }
        }

        /// <summary>
        /// With invertObjective set, success runs the failure work; the success dialogue is
        /// triggered either way.
        /// </summary>
        public virtual void SucceedObjective()
        {
            if (IsComplete) return;

            if (invertObjective)
            {
                LogObjective("SucceedObjective() - This objective is inverted so we're failing.");
                DoFailedWork();
            }
            else
            {
                LogObjective("SucceedObjective()");
                this.DoSucceededWork();
            }

            // The dialogue follows the call rather than the resulting status, so an inverted
            // success still plays onSuccessDialogue.
            if (onSuccessDialogue.HasGuid)
            {
                TriggerDialog dialogMessage = new TriggerDialog(onSuccessDialogue.EncounterObjectGuid, false);
                Combat.MessageCenter.PublishMessage(dialogMessage);
            }
        }

        public virtual void FailObjective()
        {
            if (IsComplete) return;

            if (invertObjective)
            {
                LogObjective("FailObjective() - This objective is inverted so we're succeeding.");
                DoSucceededWork();
            }
            else
            {
                LogObjective("FailObjective()");
                DoFailedWork();
            }

            if (onFailureDialogue.HasGuid)
            {
                // Published directly on the message center, not through the load-aware queue that
                // the status messages use.
                TriggerDialog dialogMessage = new TriggerDialog(onFailureDialogue.EncounterObjectGuid, false);
                Combat.MessageCenter.PublishMessage(dialogMessage);
            }
        }

        /// <summary>
        /// The status changes even when silent; only the message and the timer pause are skipped.
        /// </summary>
        private void DoSucceededWork()
        {
            this.currentObjectiveStatus = ObjectiveStatus.Succeeded;

            if(completeSilently == false)
            {
                EncounterLayerParent.EnqueueLoadAwareMessage(new ObjectiveSucceeded(this.encounterObjectGuid));

                TimerObjective timerObjective = GetLinkedTimerObjective();
                if (timerObjective != null && pauseLinkedTimerWhenWeComplete)
                {
                    timerObjective.PauseTimer(false);
                }
            }
        }
        
        /// <summary>
        /// Failing never touches the linked timer.
        /// </summary>
        private void DoFailedWork()
        {
            this.currentObjectiveStatus = ObjectiveStatus.Failed;

            if(completeSilently == false)
            {
                EncounterLayerParent.EnqueueLoadAwareMessage(new ObjectiveFailed(this.encounterObjectGuid));
            }
        }

        /// <summary>
        /// This function takes the Active objective and sets it to be Hidden from the active objective box
        /// </summary>
        public virtual void HideObjective()
        {
            if (IsComplete) return;
            LogObjective("Objective Hidden");
            this.currentObjectiveStatus = ObjectiveStatus.Hidden;
            EncounterLayerParent.EnqueueLoadAwareMessage(new ObjectiveUpdated(this.encounterObjectGuid));
        }

        /// <summary>
        /// This function takes a Hidden objective and sets it to be in the active mission box as an Active mission
        /// </summary>
        protected virtual void ShowObjective()
        {
            if (IsComplete) return;
            LogObjective("Objective Shown");
            this.currentObjectiveStatus = ObjectiveStatus.Active;
            EncounterLayerParent.EnqueueLoadAwareMessage(new ObjectiveUpdated(this.encounterObjectGuid));
        }

        /// <summary>
        /// This function removes the objective from the active mission tracker
        /// </summary>
        public virtual void IgnoreObjective()
        {
            // Unlike the other transitions, this also runs on succeeded or failed objectives,
            // turning them into Ignored; the message is skipped when Combat is not set.
            if (currentObjectiveStatus != ObjectiveStatus.Ignored)
            {
                LogObjective("Objective Ignored");
                this.currentObjectiveStatus = ObjectiveStatus.Ignored;
                if (Combat != null)
                {
                    EncounterLayerParent.EnqueueLoadAwareMessage(new ObjectiveUpdated(this.encounterObjectGuid));
                }
            }
        }

        #endregion

        #region Persistence
        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);
        }

        /// <summary>
        /// When loading from a save, Load restores the status, so building attachment is skipped
        /// and EncounterResume locates the contract objective instead.
        /// </summary>
        public override void ContractInitialize()
        {
            base.ContractInitialize();
            if (Combat.IsLoadingFromSave)
            {
                return;
            }

            UpdateBuildingList();

            FindAndSetMyContractObjective();
        }

        public override void EncounterResume(BattleTech.Data.LoadRequest loadRequest)
        {
            base.EncounterResume(loadRequest);

            FindAndSetMyContractObjective();
        }

        private void FindAndSetMyContractObjective()
        {
            attemptedToGrabContractObjective = true;

            // Each parent contract objective that lists this GUID is assigned in turn, so the last
            // match in the parent list is kept; contractObjective is not cleared when nothing
            // matches.
            List<ContractObjectiveGameLogic> allParentContractObjectives = new List<ContractObjectiveGameLogic>(GetComponentsInParent<ContractObjectiveGameLogic>());

            for(int contractObjectiveIndex = 0; contractObjectiveIndex < allParentContractObjectives.Count; contractObjectiveIndex++)
            {
                ContractObjectiveGameLogic currentContractObjective = allParentContractObjectives[contractObjectiveIndex];

                if (currentContractObjective.ContainsObjective(this.encounterObjectGuid))
                {
                    contractObjective = currentContractObjective;

                    MakeComponentDirty(this);
                }
            }
        }

        public override void OnStarting()
        {
            base.OnStarting();
        }

        public override void OnEnterActive()
        {
            // Activation is skipped when the objective is already Active, but a check is always
            // queued after the base call.
            if (currentObjectiveStatus != ObjectiveStatus.Active)
            {
                UpdateCounts();
                ActivateObjective();
            }

            base.OnEnterActive();
            
            QueueCheckObjective();
        }

      
        public override void OnExitActive()
        {
            // HideObjective leaves complete objectives alone, so leaving the active state does not
            // undo a result.
            if (currentObjectiveStatus != ObjectiveStatus.Hidden)
            {
                HideObjective();
            }

            base.OnExitActive();
        }

       public override void OnEnterInactive()
        {
            if (currentObjectiveStatus != ObjectiveStatus.Hidden)
            {
                HideObjective();
            }
        }
        #endregion

        /// <summary>
        /// Adds errors for a raised debug flag, a missing title and a linked timer that does not
        /// fail on expiry; a required objective that no contract objective lists is only logged.
        /// </summary>
        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> entryList = base.Validate(encounterObjectDict);

            if(checkObjectiveFlag)
            {
                string message = "checkObjectiveFlag is for in game debug purposes only and should not be checked on the encounter layer.";
                EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.GenericGameLogicError(this, DisplayName, message);
                entryList.Add(entry);
            }

            if(string.IsNullOrEmpty(title))
            {
                EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.MissingRequiredField(this, DisplayName, "Title");
                entryList.Add(entry);
            }

            linkedTimerObjective.Validate(encounterObjectDict, this, DisplayName, "linkedObjectiveGameLogic");

            if(linkedTimerObjective.encounterObject != null)
            {
                if(linkedTimerObjective.encounterObject.durationCompleteAction != DurationCompleteType.FailObjective)
                {
                    EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.CanNotBeSpecificValue(this, DisplayName, "linkedTimerObjective", linkedTimerObjective.encounterObject.durationCompleteAction.ToString() + " - only timers that Fail are acceptable linked timer objectives.");
                    entryList.Add(entry);
                }
            }

            if(primary && IsAttachedToContractObjective == false)
            {
                var entry = EncounterObjectValidationEntry.GenericGameLogicError(this, name, "WARNING - This objective is marked as being required for a ContractObjective but isn't part of any combat objective");
                LogWarning(entry.validationError);
            }

            return entryList;
        }

        public static List<ICombatant> GetTaggedCombatants(CombatGameState combatGameState, TagSet requiredTagsOnUnit, LanceSpawnerRef requiredLance)
        {
            List<ICombatant> unitList;

            // With a lance set, that spawner's lance GUID narrows the tag search; without one,
            // every tagged unit and building qualifies.
            if (requiredLance.HasGuid)
            {
                LanceSpawnerGameLogic lanceSpawner = combatGameState.ItemRegistry.GetItemByGUID<LanceSpawnerGameLogic>(requiredLance.EncounterObjectGuid);

                unitList = GetTaggedCombatants(combatGameState, requiredTagsOnUnit, lanceSpawner.LanceGuid);
            }
            else
            {
                unitList = GetTaggedCombatants(combatGameState, requiredTagsOnUnit);
            }

            return unitList;
        }

        /// <summary>
        /// Runs the tag search first, then keeps only actors whose LanceId matches, so buildings
        /// are always dropped; three tagged mechs, two of them in the lance, plus one tagged
        /// building give two results.
        /// </summary>
        public static List<ICombatant> GetTaggedCombatants(CombatGameState combatGameState, TagSet requiredTags, string lanceGuid)
        {
            List<ICombatant> unitsInLance = GetTaggedCombatants(combatGameState, requiredTags);

            List<ICombatant> taggedUnits = new List<ICombatant>();

            for(int unitIndex = 0; unitIndex < unitsInLance.Count; unitIndex++)
            {
                AbstractActor unit = unitsInLance[unitIndex] as AbstractActor;

                if(unit != null && unit.LanceId == lanceGuid)
                {
                    taggedUnits.Add(unitsInLance[unitIndex]);
                }
            }

            return taggedUnits;
        }

        /// <summary>
        /// This function retrieves all buildings and units that match the set of requiredTags.
        /// 
        /// Note: This function only retrieves Buildings and Units, these can be turned into ICombatants because Buildings and Units derive from this interface.
        /// </summary>
        /// <returns></returns>
        public static List<ICombatant> GetTaggedCombatants(CombatGameState combatGameState, TagSet requiredTags)
        {
            // Units and buildings are searched separately and joined, units first.
            var units = combatGameState.ItemRegistry.WithType(TaggedObjectType.Unit).WithTags(requiredTags);
            var buildings = combatGameState.ItemRegistry.WithType(TaggedObjectType.Building).WithTags(requiredTags);

            List<ITaggedItem> targetableItemList = units.Search();
            targetableItemList.AddRange(buildings.Search());

            return GetCombatantsFromTaggedList(targetableItemList);
        }

        /// <summary>
        /// Drops items that do not implement ICombatant and keeps the order of the rest.
        /// </summary>
        public static List<ICombatant> GetCombatantsFromTaggedList(List<ITaggedItem> taggedItemList)
        {
            List<ICombatant> validUnits = new List<ICombatant>();

            for (int itemIndex = 0; itemIndex < taggedItemList.Count; itemIndex++)
            {
                ICombatant combatant = taggedItemList[itemIndex] as ICombatant;

                if (combatant != null)
                {
                    validUnits.Add(combatant);
                }
            }

            return validUnits;
        }

        /// <summary>
        /// Must match Save: the base size plus three strings, one enum and four bools
        /// (showProgress, primary, displayToUser, checkObjectiveFlag).
        /// </summary>
        public override int Size()
        {
            return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(title) + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL +
                ZENVORIA.Util.Serialization.StorageSpaceString(progressFormat) + ZENVORIA.Util.Serialization.StorageSpaceString(description) +
                ZENVORIA.Util.Serialization.StorageSpaceEnum(currentObjectiveStatus) + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// This field order is the format; Load must read the same eight values in the same order,
        /// and fields not written here are not restored by Load.
        /// </summary>
        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutString(this.title);
            stream.PutBool(this.showProgress);
            stream.PutString(this.progressFormat);
            stream.PutString(this.description);
            stream.PutEnum(this.currentObjectiveStatus);
            stream.PutBool(this.primary);
            stream.PutBool(this.displayToUser);
            stream.PutBool(this.checkObjectiveFlag);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.title = stream.GetString();
            this.showProgress = stream.GetBool();
            this.progressFormat = stream.GetString();
            this.description = stream.GetString();
            this.currentObjectiveStatus = stream.GetEnum<ObjectiveStatus>();
            this.primary = stream.GetBool();
            this.displayToUser = stream.GetBool();
            this.checkObjectiveFlag = stream.GetBool();
        }

        /// <summary>
        /// Prefixes the object name; switched off with enableObjectiveLogging.
        /// </summary>
        public void LogObjective(string logMessage)
        {
            if (enableObjectiveLogging)
            {
                string outputString = string.Format("[{0}] - {1}", Name, logMessage);
                logger.Log(outputString, this);
            }
        }
        
        /// <summary>
        /// Replaces the title, description, result lists and dialogue GUIDs with the contract
        /// override's values.
        /// </summary>
        public void ApplyContractOverride(ObjectiveOverride objectiveOverride, Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            title = objectiveOverride.title;
            description = objectiveOverride.description;
            OnSuccessResults = Utilities.CopyUtils.CopyList(objectiveOverride.OnSuccessResults);
            OnFailureResults = Utilities.CopyUtils.CopyList(objectiveOverride.OnFailureResults);
            onSuccessDialogue.EncounterObjectGuid = objectiveOverride.OnSuccessDialogueGUID;
            onFailureDialogue.EncounterObjectGuid = objectiveOverride.OnFailureDialogueGUID;
        }
    }
}
