using System;
using System.Collections.Generic;
using BattleTech.Rendering;
using BattleTech.Rendering.UrbanWarfare;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using UnityEngine;
using BattleTech.Data;

namespace BattleTech
{
    /// <summary>
    /// Both constructors assign the fixed DEFAULT_GUID, so every instance reports the same GUID.
    /// </summary>
    [SerializableContract("TurnDirector")]
    public class TurnDirector : ISaveable, IGuid
    {
        #region Saveable Members
        /// <summary>
        /// A list of all the turn actors that this Role Sequence should handle.
        /// </summary>
        public List<TurnActor> TurnActors { get; private set; }

        /// <summary>
        /// Snapshot of every turn actor's GUID in list order, filled by Dehydrate and read by
        /// InitFromSave to restore the order of TurnActors after loading.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private List<string> turnActorGUIDS { get; set; }

        /// <summary>
        /// Not a save-game member; InitFromSave replaces it with an empty list.
        /// </summary>
        public List<TurnEvent> TurnEvents { get; private set; }

        /// <summary>
        /// Index into TurnActors of the actor whose turn it is; a negative value makes
        /// ActiveTurnActor return null. OnEncounterBegin starts it at the last index so the first
        /// search wraps round to index 0.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int ActiveTurnActorIndex { get; private set; }

        /// <summary>
        /// Counts NotifyInspiredAction calls; this class never resets it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int NumInspiredActionsTaken { get; private set; }

        /// <summary>
        /// Phase number between FirstPhase and LastPhase, which may run in either direction; set
        /// only by BeginNewPhase and Load.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int CurrentPhase { get; private set; }

        /// <summary>
        /// The current round, 1-indexed.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int CurrentRound { get; private set; }

        /// <summary>
        /// Serialized backing field behind IsInterleaved; writing it through _isInterleaved
        /// bypasses the public setter's multiplayer override and its UpdateMusic call.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private bool serializableIsInterleaved;
        bool _isInterleaved
        {
            get { return serializableIsInterleaved; }
            set { serializableIsInterleaved = value; }
        }

        /// <summary>
        /// True means activations alternate between turn actors; false means a turn actor keeps
        /// activating until it has no unused units this phase (see OnTurnActorActivateComplete).
        /// </summary>
        public bool IsInterleaved
        {
            get { return _isInterleaved; }
            private set
            {
                // With the debug flag on during an active network game, every assignment stores
                // true, even an assignment of false.
                if (DebugBridge.ForceInterleavedInMultiplayer && Combat.NetworkGameInstance.IsNetworkGameActive())
                    _isInterleaved = true;
                else
                    _isInterleaved = value;

                #region // Audio
                // Runs on every assignment, including ones that leave the value unchanged.
                UpdateMusic();
                #endregion
            }
        }

        /// <summary>
        /// Set by NotifyContact on first contact while not interleaved, so FirstContactMessage goes
        /// out once; cleared whenever BeginNewRound, FinishBeginRound or IncrementActiveTurnActor
        /// evaluates the switch to interleaved.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsInterleavePending { get; private set; }

        /// <summary>
        /// Set by OnLostContact and reported by GetStats.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsNonInterleavePending { get; private set; }

        public bool DoAnyUnitsHaveContactWithEnemy
        {
            get
            {
                List<AbstractActor> allActors = this.Combat.AllActors;
                // Dead actors and actors flagged for death are dropped before scanning, so a unit
                // that is about to die does not count as contact.
                allActors.RemoveAll(x => x.IsDead || x.IsFlaggedForDeath);

                // Returns on the first remaining actor with any enemy contact; an empty list
                // yields false.
                for (int i = 0; i < allActors.Count; i++)
                {
                    if (allActors[i].HasAnyContactWithEnemy)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public bool DoAnyUnitsHaveVisibilityToEnemy
        {
            get
            {
                List<AbstractActor> allActors = this.Combat.AllActors;
                // Unlike the contact check above, only dead actors are removed; actors flagged for
                // death still count.
                allActors.RemoveAll(x => x.IsDead);

                for (int i = 0; i < allActors.Count; i++)
                {
                    if (allActors[i].VisibilityCache.HasAnyVisibility)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
        #endregion

        /// <summary>
        /// The current Turn Actor.
        /// </summary>
        public TurnActor ActiveTurnActor
        {
            get
            {
                // Only the lower bound is checked: a non-negative index must be below
                // TurnActors.Count.
                if (ActiveTurnActorIndex >= 0)
                {
                    return TurnActors[ActiveTurnActorIndex];
                }
                return null;
            }
        }

        public int NumTurnActors
        {
            get
            {
                // Reports 0 instead of throwing while TurnActors is still null, as it is after the
                // private constructor.
                return TurnActors != null ? TurnActors.Count : 0;
            }
        }

        /// <summary>
        /// Reused by GetStats, which clears it on each call.
        /// </summary>
        private StatsGatherer statsGatherer = new StatsGatherer();

        /// <summary>
        /// Sets only the GUID. TurnActors, TurnEvents and Combat stay null and no messages are
        /// subscribed, so Hydrate (which subscribes and fills TurnActors) or Load must run before
        /// use.
        /// </summary>
        private TurnDirector()
        {
            SetGuid(DEFAULT_GUID);
        }

        public void NotifyInspiredAction()
        {
            NumInspiredActionsTaken++;
        }

        /// <summary>
        /// Returns LastPhase whatever CurrentPhase is.
        /// </summary>
        public int NonInterleavedPhase { get { return LastPhase; } }

        public int TotalElapsedPhases
        {
            // Full rounds times phases per round, plus progress within the round. Counting down
            // with FirstPhase 5 and LastPhase 1 gives five phases, so round 2 at phase 3 gives 2*5
            // + (5-3) = 12. Counting up with FirstPhase 1 and LastPhase 5, round 2 at phase 3
            // gives 10 + 3 = 13.
            get { return ((CurrentRound * NumPhasesPerRound) + (LastPhase > FirstPhase ? CurrentPhase : (FirstPhase - CurrentPhase))); }
        }

        public void SetTurnDirectorBehavior(TurnDirectorBehaviorType turnDirectorBehavior)
        {
        }

        /// <summary>
        /// Must be polled repeatedly; the two frame counters below count its calls, not time.
        /// </summary>
        public void Update()
        {
            // if our mission is over, send the message
            if (IsMissionOver && Combat.StackManager.CanEndMission())
            {
                // Published on every call while the mission is over and the stack allows ending;
                // this class keeps no flag that limits it to one send.
                MissionEndingMessage message = new MissionEndingMessage(TheMissionResult, IsGoodFaithEffort);
                this.Combat.MessageCenter.PublishMessage(message);
            }

            // Set by OnRoundEndComplete with a delay of 3. The counter goes from 3 to 2, then to
            // 1, then to 0 on the third call where CanAdvanceTurns holds, and that same call
            // starts the next round. Calls where it is false neither count down nor advance.
            if (needsToEndRound)
            {
                // wait for any messaging or interactions to complete before ending this sequence
                if (endRoundFrameDelayRemaining > 0 && CanAdvanceTurns())
                {
                    endRoundFrameDelayRemaining--;
                }

                // Trigger end of round when we're ready
                if (endRoundFrameDelayRemaining <= 0 && CanAdvanceTurns())
                {
                    // BeginNewRound clears needsToEndRound first, so this fires once per round
                    // end; if the mission is already over it stops there without starting a round.
                    BeginNewRound(CurrentRound + 1);
                }
            }

            // Set by BeginNewRound with a delay of 6 and counted like the round-end delay, so
            // FinishBeginRound runs on the sixth call where CanAdvanceTurns holds.
            if (needsToFinishBeginRound)
            {
                // wait for any messaging or interactions to complete before ending this sequence
                if (finishBeginRoundDelayFrames > 0 && CanAdvanceTurns())
                {
                    finishBeginRoundDelayFrames--;
                }

                // Trigger end of round when we're ready
                if (finishBeginRoundDelayFrames <= 0 && CanAdvanceTurns())
                {
                    FinishBeginRound();
                }
            }
        }

        /// <summary>
        /// Gate for both deferred steps. It returns false until SetEncounterLayerData has supplied
        /// the layer and its parent, while the parent still has queued messages, and while the
        /// layer reports that objectives cannot yet be checked.
        /// </summary>
        private bool CanAdvanceTurns()
        {
            if (encounterLayerData == null || encounterLayerParent == null)
            {
                return false;
            }

            if (encounterLayerParent.GetMessageQueueCount() != 0)
            {
                return false;
            }

            if (!encounterLayerData.CanCheckObjective())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Linear search that returns the first matching index, or -1 when no turn actor has that
        /// GUID.
        /// </summary>
        public int GetTurnActorIndex(string GUID)
        {
            for (int i = 0; i < this.TurnActors.Count; i++)
            {
                if (TurnActors[i].GUID == GUID)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Same search as GetTurnActorIndex but returns the actor itself, or null when none
        /// matches.
        /// </summary>
        public TurnActor GetTurnActorByUniqueId(string GUID)
        {
            for (int i = 0; i < this.TurnActors.Count; i++)
            {
                if (TurnActors[i].GUID == GUID)
                {
                    return TurnActors[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Together with LastPhase, gives the phase range and its direction. The constructor loads
        /// both from Combat.Constants.Phase and nothing here orders them, so phases may count up or
        /// down.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int FirstPhase { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int LastPhase { get; private set; }

        // Round Messages
        [SerializableMember(SerializationTarget.SaveGame)]
        public MissionResult TheMissionResult { get; private set; }
        /// <summary>
        /// Copied from MissionFailedMessage or MissionRetreatMessage; a victory leaves it
        /// unchanged.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsGoodFaithEffort { get; private set; }

        /// <summary>
        /// Any result other than Undecided counts as over; BeginNewRound, BeginNewPhase,
        /// IncrementActiveTurnActor and OnTurnActorActivateComplete check this and stop advancing.
        /// </summary>
        public bool IsMissionOver
        {
            get
            {
                return (TheMissionResult != MissionResult.Undecided);
            }
        }

        /// <summary>
        /// Step added to CurrentPhase to reach the next phase: +1 when phases count up and -1
        /// otherwise, including when FirstPhase equals LastPhase.
        /// </summary>
        public int PhaseIncrement
        {
            get
            {
                return LastPhase > FirstPhase ? 1 : -1;
            }
        }

        public int NumPhasesPerRound
        {
            // Inclusive count of phases; FirstPhase 5 and LastPhase 1 give |1-5|+1 = 5.
            get { return Math.Abs(LastPhase - FirstPhase) + 1; }
        }

        /// <summary>
        /// True only while a networked activation waits for its synchronized reply; see
        /// SendTurnActorActivateMessage.
        /// </summary>
        public bool HasPendingTurnActorActivateMessage
        {
            get { return hasPendingTurnActorActivateMessage; }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        private bool hasPendingTurnActorActivateMessage;

        /// <summary>
        /// Set by StartFirstRound just before round 1 begins.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool GameHasBegun { get; private set; }

        /// <summary>
        /// Not serialized; set by the public constructor or by Hydrate, and nulled by
        /// ClearNonSerializedMembers.
        /// </summary>
        public CombatGameState Combat { get; private set; }

        /// <summary>
        /// The next three flags gate the game start: camera intro, then the player lance's dropship
        /// animation, then the mission-start dialogue. Each is set once by its handler and saved
        /// with the game.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        bool hasCameraIntroCompleted = false;
        [SerializableMember(SerializationTarget.SaveGame)]
        bool hasDropshipAnimationCompleted = false;
        [SerializableMember(SerializationTarget.SaveGame)]
        bool hasMissionStartDialogCompleted = false;
        /// <summary>
        /// Not saved; ensures persistent unit audio starts only once per instance.
        /// </summary>
        bool hasPlayerLanceSpawned = false;
        /// <summary>
        /// Not saved; lets CheckCameraIntroAndDropshipComplete trigger the mission-start dialogue
        /// only once.
        /// </summary>
        bool cameraIntroAndDropshipCompleted = false;

        /// <summary>
        /// Called to determine if a given phase has crossed the last phase for this direction.
        /// </summary>
        /// <param name="phase">Phase index to test.</param>
        /// <returns>True if the given phase index is after the Last Phase</returns>
        public bool PastLastPhase(int phase)
        {
            // Direction-aware test. Counting up with First 1 and Last 5, phase 6 is past. Counting
            // down with First 5 and Last 1, phase 0 is past. When First equals Last the else
            // branch applies, matching PhaseIncrement's -1 step.
            if (LastPhase > FirstPhase)
            {
                return phase > LastPhase;
            }
            else
            {
                return phase < LastPhase;
            }
        }

        /// <summary>
        /// Live-game constructor; the subscriptions it makes are removed by OnCombatGameDestroyed.
        /// </summary>
        public TurnDirector(CombatGameState combat)
        {
            Combat = combat;
            this.TurnActors = new List<TurnActor>();
            this.TurnEvents = new List<TurnEvent>();

            SubscribeToMessages(true);

            FirstPhase = Combat.Constants.Phase.PhaseSpecial;
            LastPhase = Combat.Constants.Phase.PhaseAssault;

            SetGuid(DEFAULT_GUID);
        }

        /// <summary>
        /// Runs after a save has been hydrated. Turn events restart empty, and TurnActors is
        /// reordered to match the GUID order that Dehydrate recorded.
        /// </summary>
        public void InitFromSave()
        {
            TurnEvents = new List<TurnEvent>();
            TurnActors.Sort((x, y) =>
            {
                string xGUID = x.GUID;
                string yGUID = y.GUID;

                // An actor whose GUID is missing from the snapshot gets -1 and sorts ahead of all
                // recorded ones.
                int xIndex = this.turnActorGUIDS.IndexOf(xGUID);
                int yIndex = this.turnActorGUIDS.IndexOf(yGUID);

                return xIndex.CompareTo(yIndex);
            });
        }

        /// <summary>
        /// Static logger whose messages trace each round, phase and activation.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.RoundSequence", LogLevel.Debug);

        /// <summary>
        /// Order matters here. Unsubscribing goes through Combat.MessageCenter, so it must run
        /// before ClearNonSerializedMembers sets Combat to null, and each turn actor is notified
        /// before the list is cleared.
        /// </summary>
        public void OnCombatGameDestroyed()
        {
            SubscribeToMessages(false);

            for (int i = 0; i < TurnActors.Count; ++i)
            {
                TurnActors[i].OnCombatGameDestroyed();
            }

            ClearNonSerializedMembers();
        }

        /// <summary>
        /// Pass true to subscribe every handler and false to remove them. Removal works with fresh
        /// delegates because delegates compare equal by target and method.
        /// </summary>
        protected void SubscribeToMessages(bool shouldAdd)
        {
            MessageCenter messageCenter = this.Combat.MessageCenter;
            messageCenter.Subscribe(MessageCenterMessageType.OnInitializeContractComplete, new ReceiveMessageCenterMessage(this.OnInitializeContractComplete), shouldAdd);
            messageCenter.Subscribe(MessageCenterMessageType.OnEncounterBegin, new ReceiveMessageCenterMessage(this.OnEncounterBegin), shouldAdd);
            messageCenter.Subscribe(MessageCenterMessageType.OnEncounterIntroComplete, new ReceiveMessageCenterMessage(this.OnEncounterIntroComplete), shouldAdd);
            messageCenter.Subscribe(MessageCenterMessageType.OnPlayerLanceSpawned, new ReceiveMessageCenterMessage(this.OnPlayerLanceSpawned), shouldAdd);
            messageCenter.Subscribe(MessageCenterMessageType.OnDropshipAnimationComplete, new ReceiveMessageCenterMessage(this.OnDropshipAnimationComplete), shouldAdd);
            messageCenter.Subscribe(MessageCenterMessageType.OnDialogueComplete, new ReceiveMessageCenterMessage(this.OnDialogueComplete), shouldAdd);			
            messageCenter.Subscribe(MessageCenterMessageType.OnFirstContact, new ReceiveMessageCenterMessage(this.OnFirstContact), shouldAdd);
            messageCenter.Subscribe(MessageCenterMessageType.OnLostContact, new ReceiveMessageCenterMessage(this.OnLostContact), shouldAdd);
            messageCenter.Subscribe(MessageCenterMessageType.OnMissionFailed, new ReceiveMessageCenterMessage(this.OnMissionFailed), shouldAdd);
            messageCenter.Subscribe(MessageCenterMessageType.OnMissionRetreat, new ReceiveMessageCenterMessage(this.OnMissionRetreat), shouldAdd);
            messageCenter.Subscribe(MessageCenterMessageType.OnMissionSucceeded, new ReceiveMessageCenterMessage(this.OnMissionSucceeded), shouldAdd);
            messageCenter.Subscribe(MessageCenterMessageType.OnUnitSpawned, new ReceiveMessageCenterMessage(this.OnUnitSpawned), shouldAdd);
        }

        /// <summary>
        /// The first outcome to arrive wins; later success, failure or retreat messages are ignored
        /// once TheMissionResult is set. Victory does not touch IsGoodFaithEffort.
        /// </summary>
        private void OnMissionSucceeded(MessageCenterMessage message)
        {
            if (IsMissionOver == false)
            {
                WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_mission_done);
                TheMissionResult = MissionResult.Victory;
            }
        }

        private void OnMissionFailed(MessageCenterMessage message)
        {
            if (IsMissionOver == false)
            {
                WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_mission_fail);
                TheMissionResult = MissionResult.Defeat;
                MissionFailedMessage missionMessage = message as MissionFailedMessage;
                this.IsGoodFaithEffort = missionMessage.isGoodFaithEffort;
            }
        }

        /// <summary>
        /// Same first-wins rule as the other outcome handlers, with the good-faith flag taken from
        /// the retreat message.
        /// </summary>
        private void OnMissionRetreat(MessageCenterMessage message)
        {
            if (IsMissionOver == false)
            {
                WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_mission_withdraw);
                TheMissionResult = MissionResult.Retreat;
                MissionRetreatMessage missionMessage = message as MissionRetreatMessage;
                this.IsGoodFaithEffort = missionMessage.isGoodFaithEffort;
            }
        }

        /// <summary>
        /// Duplicates, as judged by List.Contains, are ignored. Insertion order is turn order,
        /// because IncrementActiveTurnActor walks the list by index.
        /// </summary>
        public void AddTurnActor(TurnActor actor)
        {
            if (!TurnActors.Contains(actor))
            {
                this.TurnActors.Add(actor);
            }
        }

        /// <summary>
        /// A new event is announced, then the sequences returned by its Init are pushed through
        /// AddSequenceToStackMessage. Adding the same event again does nothing, so Init runs once
        /// per event.
        /// </summary>
        public void AddTurnEvent(TurnEvent tEvent)
        {
            if (!TurnEvents.Contains(tEvent))
            {
                this.TurnEvents.Add(tEvent);
                this.Combat.MessageCenter.PublishMessage(new TurnEventAddedMessage(tEvent.GUID));

                List<IStackSequence> childSequences = tEvent.Init();
                for (int i = 0; i < childSequences.Count; i++)
                {
                    AddSequenceToStackMessage message = new AddSequenceToStackMessage(childSequences[i]);
                    this.Combat.MessageCenter.PublishMessage(message);
                }
            }
        }

        /// <summary>
        /// Returns null when no event has that GUID.
        /// </summary>
        public TurnEvent FindTurnEvent(string GUID)
        {
            return TurnEvents.Find(x => { return x.GUID == GUID; });
        }

        /// <summary>
        /// Only turn actors that are Teams are reset; other kinds are skipped.
        /// </summary>
        private void ResetUnitVisibility(List<AbstractActor> allUnits)
        {
            for (int i = 0; i < this.NumTurnActors; ++i)
            {
                Team team = this.TurnActors[i] as Team;
                if (team != null)
                {
                    team.ResetUnitVisibilityLevels();
                }
            }
        }

        /// <summary>
        /// Each Team rebuilds its units' caches against the given living combatants, and afterwards
        /// the first entry of Combat.AllActors also updates its own cache.
        /// </summary>
        private void RebuildVisCaches(List<ICombatant> allLivingCombatants)
        {
            for (int i = 0; i < this.NumTurnActors; ++i)
            {
                Team team = this.TurnActors[i] as Team;
                if (team != null)
                {
                    team.RebuildVisibilityCacheAllUnits(allLivingCombatants);
                }
            }

            this.Combat.AllActors[0].UpdateVisibilityCache(allLivingCombatants);
        }

        /// <summary>
        /// Acts only if a VFX culling controller instance already exists.
        /// </summary>
        public void OnInitializeContractComplete(MessageCenterMessage message)
        {
            if (LazySingletonBehavior<VFXCullingController>.HasInstance)
            {
                LazySingletonBehavior<VFXCullingController>.Instance.SetCarParentActiveByPlayerSettings();
            }
        }

        /// <summary>
        /// Serves both fresh starts and save resumes: IsLoadingFromSave selects the fresh-start
        /// steps, and WasFromSave selects the resume steps.
        /// </summary>
        public void OnEncounterBegin(MessageCenterMessage message)
        {
            logger.Log("[[[[[[<<<<<<===============================================--------- Encounter Begin! ---------===============================================>>>>>>]]]]]]");

            if (Combat.IsLoadingFromSave == false)
            {
                // A fresh encounter starts non-interleaved; StartFirstRound may switch it on
                // later.
                IsInterleaved = false;
            }

            #region // Audio
            AudioEventManager.ResumeSFXAudio();
            WwiseManager.PostEvent<AudioEventList_vo>(AudioEventList_vo.vo_static_start_mission);

            string persistentVOQueue = $"TurnDirector_Start"; //Manual queue determines when actions take place
            AudioEventManager.CreateVOQueue(persistentVOQueue);
            AudioEventManager.QueueComputerVOEvent(persistentVOQueue, ComputerVOEvents.Mission_Start);
            AudioEventManager.StartVOQueue();
            #endregion

            if (Combat.IsLoadingFromSave == false)
            {
                // With 3 turn actors this sets 2, so the first search in IncrementActiveTurnActor
                // checks index 0 first.
                ActiveTurnActorIndex = NumTurnActors - 1; // Initialize the active team so it looks to the be last team, this will make the start of the round messaging correct in case something happens there.
            }

            List<AbstractActor> allUnits = this.Combat.AllActors;
            List<ICombatant> allLivingCombatants = this.Combat.GetAllLivingCombatants();

            // Reset runs first, then rebuild, so caches are built from cleared visibility levels.
            ResetUnitVisibility(allUnits);
            RebuildVisCaches(allLivingCombatants);

            if (!Combat.WasFromSave)
                CameraControl.Instance.InitialCameraZoom();

            // Runs the gate check here as well; it succeeds if the intro and dropship flags were
            // both set before this message arrived.
            if (!Combat.IsLoadingFromSave)
                CheckCameraIntroAndDropshipComplete();

            // Cleared only after the checks above have read it. WasFromSave keeps its value and
            // selects the activation below.
            Combat.IsLoadingFromSave = false;

            // only do activations when we're from a save
            // doing this because CheckGameBegin will call activations with the new system
            if (Combat.WasFromSave)
            {
                SendTurnActorActivateMessage(ActiveTurnActorIndex);
            }
        }

        /// <summary>
        /// Sets its flag on the first message only, then retries the combined gate.
        /// </summary>
        private void OnEncounterIntroComplete(MessageCenterMessage message)
        {
            logger.Log("TurnDirector.EncounterIntroComplete");

            if (!hasCameraIntroCompleted)
            {
                hasCameraIntroCompleted = true;
                CheckCameraIntroAndDropshipComplete();
            }
        }

        private void OnUnitSpawned(MessageCenterMessage message)
        {
        }

        /// <summary>
        /// On the first message only, starts persistent audio for each actor that has a GameRep;
        /// actors without one are skipped.
        /// </summary>
        private void OnPlayerLanceSpawned(MessageCenterMessage message)
        {
            logger.Log("TurnDirector.OnPlayerLanceSpawned");

            if (!hasPlayerLanceSpawned)
            {
                hasPlayerLanceSpawned = true;

                foreach (AbstractActor unit in this.Combat.AllActors)
                {
                    if (unit.GameRep == null)
                    {
                        continue;
                    }
                    unit.GameRep.StartPersistentAudio();
                }
            }
        }

        /// <summary>
        /// Dropship animations of other lances are ignored. The dropship GUID is mapped to its
        /// lance spawner GUID, and only the player lance's dropship sets the flag.
        /// </summary>
        private void OnDropshipAnimationComplete(MessageCenterMessage message)
        {
            logger.Log("TurnDirector.OnDropshipAnimationComplete");

            if (!hasDropshipAnimationCompleted)
            {
                var m = message as DropshipAnimationCompleteMessage;
                string lanceGuid = LanceSpawnerGameLogic.GetLanceSpawnerGuidFromDropshipGuid(m.DropshipGuid);
                bool isPlayerLance = PlayerLanceSpawnerGameLogic.HACK_IsPlayerLanceGuid(lanceGuid);
                if (isPlayerLance)
                {
                    hasDropshipAnimationCompleted = true;
                    CheckCameraIntroAndDropshipComplete();
                }
            }
        }

        /// <summary>
        /// The camera intro and the player dropship may finish in either order; the dialogue starts
        /// once both have finished, and only once per instance.
        /// </summary>
        private void CheckCameraIntroAndDropshipComplete()
        {
            logger.Log("TurnDirector.CheckCameraIntroAndDropshipComplete - checking");

            if (!cameraIntroAndDropshipCompleted && hasCameraIntroCompleted && hasDropshipAnimationCompleted)
            {
                logger.Log("TurnDirector.CheckCameraIntroAndDropshipComplete - success");

                cameraIntroAndDropshipCompleted = true;
                ShowMissionStartDialogue();
            }
        }

        /// <summary>
        /// Completion of this dialogue comes back through OnDialogueComplete, matched by the same
        /// missionStartDialogueGuid.
        /// </summary>
        private void ShowMissionStartDialogue()
        {
            TriggerDialog dialogue = new TriggerDialog(DialogueGameLogic.missionStartDialogueGuid, false);
            this.Combat.MessageCenter.PublishMessage(dialogue);
        }

        /// <summary>
        /// Other dialogues are ignored. Only the mission-start dialogue completes this gate, queues
        /// pilot chatter and tries CheckGameBegin.
        /// </summary>
        void OnDialogueComplete(MessageCenterMessage message)
        {
            if (!hasMissionStartDialogCompleted)
            {
                DialogComplete m = message as DialogComplete;
                if (m.dialogGuid == DialogueGameLogic.missionStartDialogueGuid)
                {
                    hasMissionStartDialogCompleted = true;
                    QueuePilotChatter();
                    CheckGameBegin();
                }
            }
        }

        /// <summary>
        /// Must be called before turns can advance, since CanAdvanceTurns returns false while
        /// either reference is null. The parent is found with GetComponentInParent, which searches
        /// the layer's own object and its ancestors.
        /// </summary>
        public void SetEncounterLayerData(EncounterLayerData encounterLayerData)
        {
            this.encounterLayerData = encounterLayerData;
            this.encounterLayerParent = encounterLayerData.GetComponentInParent<EncounterLayerParent>();
        }

        /// <summary>
        /// Story and restoration contracts get no chatter. Otherwise a network game uses PvP
        /// chatter, while single player picks a line set from the first matching biome tag of the
        /// current mood, in the order listed, and falls back to generic.
        /// </summary>
        private void QueuePilotChatter()
        {
            // Mission starting VO dialogue

            if (UnityGameInstance.BattleTechGame.Combat.EncounterLayerData.SupportedContractTypeValue.IsStoryOrRestoration)
            {
                return;
            }

            string persistentVOQueue = $"TurnDirector_Start_Chatter"; //Manual queue determines when actions take place
            AudioEventManager.CreateVOQueue(persistentVOQueue);

            if (Combat.NetworkGameInstance.IsNetworkGameActive())
            {
                AudioEventManager.QueueRandomPilotVO(persistentVOQueue, VOEvents.Chatter_PVP, Combat.LocalPlayerTeam, Combat.LocalPlayerTeam.units);
            }
            else
            // Queue player chatter lines - these are entirely positive/non-commital and act more like rallying cries
            {
                // With no mood controller or no current mood nothing is queued, but the queue is
                // still created and StartVOQueue still runs.
                if (BattleTech.Rendering.Mood.MoodController.Instance != null && BattleTech.Rendering.Mood.MoodController.Instance.CurrentMood != null)
                {
                    BattleTech.Rendering.Mood.MoodSettings currentMood = BattleTech.Rendering.Mood.MoodController.Instance.CurrentMood;
                    if (currentMood.moodTags.Contains("biomeVerdantHighlands") || currentMood.moodTags.Contains("biomeVerdantLowlands"))
                    {
                        AudioEventManager.QueueRandomPilotVO(persistentVOQueue, VOEvents.Chatter_Verdant, Combat.LocalPlayerTeam, Combat.LocalPlayerTeam.units);
                    }
                    else if (currentMood.moodTags.Contains("biomeAridDesert") || currentMood.moodTags.Contains("biomeAridBadlands"))
                    {
                        AudioEventManager.QueueRandomPilotVO(persistentVOQueue, VOEvents.Chatter_Arid, Combat.LocalPlayerTeam, Combat.LocalPlayerTeam.units);
                    }
                    else if (currentMood.moodTags.Contains("biomeIcyGlacier") || currentMood.moodTags.Contains("biomeIcyTundra"))
                    {
                        AudioEventManager.QueueRandomPilotVO(persistentVOQueue, VOEvents.Chatter_Frozen, Combat.LocalPlayerTeam, Combat.LocalPlayerTeam.units);
                    }
                    else if (currentMood.moodTags.Contains("biomeBarrenMars") || currentMood.moodTags.Contains("biomeBarrenMoon"))
                    {
                        AudioEventManager.QueueRandomPilotVO(persistentVOQueue, VOEvents.Chatter_Martian, Combat.LocalPlayerTeam, Combat.LocalPlayerTeam.units);
                    }
                    else if (currentMood.moodTags.Contains("biomeVerdantJungle"))
                    {
                        AudioEventManager.QueueRandomPilotVO(persistentVOQueue, VOEvents.Chatter_Jungle, Combat.LocalPlayerTeam, Combat.LocalPlayerTeam.units);
                    }
                    else if (currentMood.moodTags.Contains("biomeCityUrban"))
                    {
                        AudioEventManager.QueueRandomPilotVO(persistentVOQueue, VOEvents.Chatter_Urban, Combat.LocalPlayerTeam, Combat.LocalPlayerTeam.units);
                    }
                    else
                    {
                        AudioEventManager.QueueRandomPilotVO(persistentVOQueue, VOEvents.Chatter_Generic, Combat.LocalPlayerTeam, Combat.LocalPlayerTeam.units);
                    }
                }
            }

            AudioEventManager.StartVOQueue();
        }

        /// <summary>
        /// Read by CanAdvanceTurns; stays null until SetEncounterLayerData is called.
        /// </summary>
        EncounterLayerData encounterLayerData = null;
        private EncounterLayerParent encounterLayerParent;

        /// <summary>
        /// Rechecks all three intro flags. Auras are updated and visibility caches rebuilt before
        /// StartFirstRound, which tests enemy contact.
        /// </summary>
        void CheckGameBegin()
        {
            if (hasCameraIntroCompleted && hasDropshipAnimationCompleted && hasMissionStartDialogCompleted)
            {
                List<AbstractActor> allUnits = this.Combat.AllActors;
                List<ICombatant> allLivingCombatants = this.Combat.GetAllLivingCombatants();

                AuraCache.UpdateAllAuras(allUnits, true);

                RebuildVisCaches(allLivingCombatants);

                StartFirstRound();
            }
        }

        /// <summary>
        /// Determines the interleave state of the game, in particular determining if it should be interleaved, and messages that state to everyone. Finally, it kicks off the actual round.
        /// </summary>
        public void StartFirstRound()
        {
            // AlwaysInterleaved encounters, and encounters that start with enemy contact, begin
            // interleaved; InterleaveChangedMessage is sent only when the mode is switched on
            // here.
            if (this.Combat.EncounterLayerData.turnDirectorBehavior == TurnDirectorBehaviorType.AlwaysInterleaved || this.DoAnyUnitsHaveContactWithEnemy)
            {
                IsInterleaved = true;
                this.Combat.MessageCenter.PublishMessage(new InterleaveChangedMessage());
            }

            // Set before BeginNewRound, so handlers of the first RoundBeginMessage already see the
            // game as begun.
            GameHasBegun = true;

            // Start the first round so the AI will be able to see it
            BeginNewRound(1);
        }

        void BeginNewRound(int round)
        {
            // Cleared before the mission check, so a finished mission does not retry from Update
            // every call.
            needsToEndRound = false;

            if (IsMissionOver)
                return;

            this.CurrentRound = round;

            // Contact gained since the last check switches the game to interleaved. The pending
            // flag is cleared either way, which lets NotifyContact publish a new first-contact
            // message later.
            if (!IsInterleaved && this.DoAnyUnitsHaveContactWithEnemy)
            {
                IsInterleaved = true;
                this.Combat.MessageCenter.PublishMessage(new InterleaveChangedMessage());
            }
            IsInterleavePending = false;

            logger.Log("[[[============== Round " + CurrentRound + " Begin! ================]]]");

            this.Combat.MessageCenter.PublishMessage(new RoundBeginMessage(CurrentRound, String.Empty));

            // The rest of the round start runs from Update after 6 ready calls; see
            // FinishBeginRound.
            finishBeginRoundDelayFrames = 6;
            needsToFinishBeginRound = true;
        }

        protected void FinishBeginRound()
        {
            needsToFinishBeginRound = false;

            // Repeats BeginNewRound's contact check, because contact may change during the frame
            // delay.
            if (!IsInterleaved && this.DoAnyUnitsHaveContactWithEnemy)
            {
                IsInterleaved = true;
                this.Combat.MessageCenter.PublishMessage(new InterleaveChangedMessage());
            }
            IsInterleavePending = false;

            List<IStackSequence> childSequences = new List<IStackSequence>();
            for (int i = 0; i < this.TurnActors.Count; i++)
            {
                childSequences.AddRange(this.TurnActors[i].OnRoundBegin(this.CurrentRound));
            }

            // With no new sequences, items already on the stack delay the first phase through
            // CheckAndFixStack; an empty stack starts it at once.
            if (childSequences.Count == 0)
            {
                var shouldWeWait = CheckAndFixStack("OnRoundBegin", this.OnRoundBeginSequencesCompleted);
                if (!shouldWeWait)
                {
                    this.BeginNewPhase(this.Combat.TurnDirector.FirstPhase);
                }

                return;
            }

            // The holder is published ahead of the children and calls
            // OnRoundBeginSequencesCompleted when it completes; this path does not consult
            // CheckAndFixStack.
            AutoCompleteSequence holder = new AutoCompleteSequence(this.Combat, this.OnRoundBeginSequencesCompleted);
            this.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(holder));

            for (int i = 0; i < childSequences.Count; i++)
            {
                AddSequenceToStackMessage message = new AddSequenceToStackMessage(childSequences[i]);
                this.Combat.MessageCenter.PublishMessage(message);
            }
        }

        /// <summary>
        /// Callback for the round-begin holder or the stack hook; always starts at FirstPhase.
        /// </summary>
        public void OnRoundBeginSequencesCompleted()
        {
            this.BeginNewPhase(this.Combat.TurnDirector.FirstPhase);
        }

        void BeginNewPhase(int newPhase)
        {
            if (IsMissionOver)
                return;

            // Publishes PhaseBeginMessage, gathers each turn actor's OnPhaseBegin sequences, then
            // continues to OnPhaseBeginComplete directly, through a holder, or through the
            // existing stack.
            CurrentPhase = newPhase;

            logger.Log("=== Phase " + CurrentPhase + " Begin! ===");

            this.Combat.MessageCenter.PublishMessage(new PhaseBeginMessage(this.CurrentRound, this.CurrentPhase, String.Empty));
            List<IStackSequence> phaseBeginChildSequences = new List<IStackSequence>();
            for (int i = 0; i < this.TurnActors.Count; i++)
            {
                phaseBeginChildSequences.AddRange(this.TurnActors[i].OnPhaseBegin(this.CurrentPhase));
            }

            // Checked before this phase's sequences are pushed, so only earlier leftovers count.
            // When it returns true, OnPhaseBeginComplete is already hooked to the bottom sequence
            // and no holder is added.
            bool shouldWait = CheckAndFixStack("OnPhaseBegin", OnPhaseBeginComplete);

            if (phaseBeginChildSequences.Count == 0)
            {
                if (!shouldWait)
                {
                    this.OnPhaseBeginComplete();
                }
                return;
            }

            if (!shouldWait)
            {
                AutoCompleteSequence holder = new AutoCompleteSequence(this.Combat, this.OnPhaseBeginComplete);
                this.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(holder));
            }

            for (int i = 0; i < phaseBeginChildSequences.Count; i++)
            {
                AddSequenceToStackMessage message = new AddSequenceToStackMessage(phaseBeginChildSequences[i]);
                this.Combat.MessageCenter.PublishMessage(message);
            }
        }

        /// <summary>
        /// Every phase opens by searching for the first turn actor with unused units.
        /// </summary>
        public void OnPhaseBeginComplete()
        {
            IncrementActiveTurnActor();
        }

        /// <summary>
        /// Three outcomes are possible. Gaining contact while non-interleaved flips the mode and
        /// ends the round at once, skipping any remaining phases. Losing all contact while
        /// interleaved under Dynamic behavior does the same in reverse. Otherwise it searches for
        /// the next turn actor with unused units this phase.
        /// </summary>
        private void IncrementActiveTurnActor()
        {
            if (IsMissionOver)
                return;

            if (!IsInterleaved && this.DoAnyUnitsHaveContactWithEnemy == true)
            {
                IsInterleaved = true;
                IsInterleavePending = false;
                this.Combat.MessageCenter.PublishMessage(new InterleaveChangedMessage());
                EndCurrentRound();
            }
            else if (IsInterleaved && this.Combat.EncounterLayerData.turnDirectorBehavior == TurnDirectorBehaviorType.Dynamic && this.DoAnyUnitsHaveContactWithEnemy == false)
            {
                IsInterleaved = false;
                this.Combat.MessageCenter.PublishMessage(new InterleaveChangedMessage());
                EndCurrentRound();
            }
            else
            {
                int checkedTurnActorIndex = ActiveTurnActorIndex;
                // Round-robin search that starts after the current index and wraps, checking each
                // actor at most once with the current one last; with 3 actors and current index 1
                // it checks 2, 0, then 1. With no actors, or no unused units anywhere, the phase
                // ends.
                for (int i=0; i<NumTurnActors; i++)
                {
                    checkedTurnActorIndex++;
                    if (checkedTurnActorIndex >= NumTurnActors)
                    {
                        checkedTurnActorIndex = 0;
                    }

                    if (TurnActors[checkedTurnActorIndex].GetNumUnusedUnitsForCurrentPhase() > 0)
                    {
                        ActiveTurnActorIndex = checkedTurnActorIndex;
                        SendTurnActorActivateMessage(ActiveTurnActorIndex);
                        return;
                    }
                }

                EndCurrentPhase();
            }
        }

        private void SendTurnActorActivateMessage(int turnActorIndex)
        {
            logger.Log($"[SendTurnActorActivateMessage] turnActorIndex {turnActorIndex} ");

            // Outside an active network game the activation happens at once. Otherwise it requests
            // a synchronized message and activates only when that message arrives.
            if (this.Combat == null || this.Combat.NetworkGameInstance == null || !this.Combat.NetworkGameInstance.IsNetworkGameActive())
            {
                _SendTurnActorActivateMessage(turnActorIndex);
                return;
            }

            logger.Log("[SendTurnActorActivateMessage] waiting for synchronized turn actor activate message @ " + DateTime.UtcNow.ToString("ddd MMM d yyyy HH:mm:ss"));

            hasPendingTurnActorActivateMessage = true;
            // One subscriber is added per request, and the handler removes it.
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.SynchronizedTurnDirectorTurnActorActivateMessage, new ReceiveMessageCenterMessage(HandleSynchronizedTurnDirectorTurnActorActivateMessage));
            var turnActorActivateMessage = new SynchronizedTurnDirectorTurnActorActivateMessage(turnActorIndex);
            NetSynchronizeMessageRequest netSyncMessageRequest = new NetSynchronizeMessageRequest(turnActorActivateMessage);
            this.Combat.MessageCenter.PublishMessage(netSyncMessageRequest);
        }

        /// <summary>
        /// Activates the index carried by the synchronized message, not a local value. It clears
        /// the pending flag and removes its own subscription first, so a later request adds a fresh
        /// one.
        /// </summary>
        private void HandleSynchronizedTurnDirectorTurnActorActivateMessage(MessageCenterMessage message)
        {
            logger.Log("[HandleSynchronizedTurnDirectorTurnActorActivateMessage] @ " + DateTime.UtcNow.ToString("ddd MMM d yyyy HH:mm:ss"));
            hasPendingTurnActorActivateMessage = false;
            Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.SynchronizedTurnDirectorTurnActorActivateMessage, new ReceiveMessageCenterMessage(HandleSynchronizedTurnDirectorTurnActorActivateMessage));

            SynchronizedTurnDirectorTurnActorActivateMessage msg = (SynchronizedTurnDirectorTurnActorActivateMessage)message;

            _SendTurnActorActivateMessage(msg.TurnActorIndex);
        }

        private void _SendTurnActorActivateMessage(int turnActorIndex)
        {
            logger.Log($"[_SendTurnActorActivateMessage]");

            // Precondition: turnActorIndex must be a valid TurnActors index.
            TurnActor activeTurnActor = this.TurnActors[turnActorIndex];

            if (logger.IsDebugEnabled)
            {
                logger.LogDebug($"Local Player Team GUID {this.Combat.LocalPlayerTeamGuid}");
                logger.LogDebug($"TurnActorIndex {turnActorIndex}");
                {
                    logger.LogDebug($"TurnActors");
                    for (int i = 0; i < this.TurnActors.Count; i++)
                    {
                        TurnActor actor = this.TurnActors[i];
                        logger.LogDebug($"TurnActor {actor.GetType().Name} {actor.GUID}");
                    }
                }
            }

            Team team = activeTurnActor as Team;
            if (team != null)
            {
                logger.Log("Team " + team.DisplayName + " becoming active");
            }
            else
            {
                logger.Log("Turn Actor " + turnActorIndex + " becoming active");
            }

            // Announces the activation, publishes a holder whose completion calls
            // OnTurnActorActivateComplete, then pushes the actor's own activation sequences.
            TurnActorActivateMessage message = new TurnActorActivateMessage(this.CurrentRound, this.CurrentPhase, activeTurnActor.GUID);
            this.Combat.MessageCenter.PublishMessage(message);

            AutoCompleteSequence holder = new AutoCompleteSequence(this.Combat, this.OnTurnActorActivateComplete);
            this.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(holder));

            List<IStackSequence> childSequences = activeTurnActor.TurnActorProcessActivation();
            for (int i = 0; i < childSequences.Count; i++)
            {
                AddSequenceToStackMessage cMessage = new AddSequenceToStackMessage(childSequences[i]);
                this.Combat.MessageCenter.PublishMessage(cMessage);
            }
        }

        /// <summary>
        /// Decides who goes next once an activation's sequences have finished.
        /// </summary>
        public void OnTurnActorActivateComplete()
        {
            if (IsMissionOver)
                return;

            int activeTurnActorUnitsLeftToActivate = this.TurnActors[this.ActiveTurnActorIndex].GetNumUnusedUnitsForCurrentPhase();
            logger.Log("--- received turnActorActivateComplete from " + this.ActiveTurnActorIndex + " with " + activeTurnActorUnitsLeftToActivate + " available units left");

            if (!IsInterleaved && activeTurnActorUnitsLeftToActivate > 0)
            {
                // if we're not interleaved, and the current Team has more tanks to activate, don't increment and move to the next team, just loop with the next tank.
                SendTurnActorActivateMessage(ActiveTurnActorIndex);
                return;
            }

            // In interleaved mode the search always moves on, so turn actors alternate single
            // activations.
            IncrementActiveTurnActor();
        }

        /// <summary>
        /// First of three end-of-phase steps: the turn actors' OnPhaseEnd sequences here, then turn
        /// events, then PhaseEndCompleteMessage and the phase step.
        /// </summary>
        void EndCurrentPhase()
        {
            logger.Log("=== Ending current phase!!");
            this.Combat.MessageCenter.PublishMessage(new PhaseEndMessage(this.CurrentRound, this.CurrentPhase, String.Empty));
            List<IStackSequence> phaseEndChildSequences = new List<IStackSequence>();
            for (int i = 0; i < this.TurnActors.Count; i++)
            {
                phaseEndChildSequences.AddRange(this.TurnActors[i].OnPhaseEnd(this.CurrentPhase));
            }

            // Same wait rule as BeginNewPhase: when leftovers exist, NotifyTurnEvents is hooked to
            // them and no holder is added.
            bool shouldWait = CheckAndFixStack("OnPhaseEnd", this.NotifyTurnEvents);

            if (phaseEndChildSequences.Count == 0)
            {
                if (!shouldWait)
                {
                    this.NotifyTurnEvents();
                }
                return;
            }

            if (!shouldWait)
            {
                // This sequence holds up resolution while the child sequences are processing
                AutoCompleteSequence holder = new AutoCompleteSequence(this.Combat, this.NotifyTurnEvents);
                this.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(holder));
            }

            for (int i = 0; i < phaseEndChildSequences.Count; i++)
            {
                AddSequenceToStackMessage message = new AddSequenceToStackMessage(phaseEndChildSequences[i]);
                this.Combat.MessageCenter.PublishMessage(message);
            }
        }

        /// <summary>
        /// Every event produces its phase-end sequences before completed events are removed, so an
        /// event that finishes this phase still contributes its sequences.
        /// </summary>
        void NotifyTurnEvents()
        {
            List<IStackSequence> turnEventChildSequences = new List<IStackSequence>();
            for (int j = 0; j < TurnEvents.Count; j++)
            {
                turnEventChildSequences.AddRange(TurnEvents[j].OnPhaseEnd());
            }
            // Iterates backward so RemoveAt does not shift entries that have not been visited yet.
            for (int i = TurnEvents.Count - 1; i >= 0; i--)
            {
                TurnEvent tEvent = TurnEvents[i];
                if (tEvent.IsComplete)
                {
                    TurnEvents.RemoveAt(i);
                }
            }

            // Reuses the OnPhaseEnd context label in its warning.
            var shouldWait = CheckAndFixStack("OnPhaseEnd", this.EndCurrentPhaseComplete);

            if (turnEventChildSequences.Count == 0)
            {
                if (!shouldWait)
                {
                    this.EndCurrentPhaseComplete();
                }
                return;
            }

            if (!shouldWait)
            {
                // This sequence holds up resolution while the child sequences are processing
                AutoCompleteSequence holder = new AutoCompleteSequence(this.Combat, this.EndCurrentPhaseComplete);
                this.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(holder));
            }

            for (int i = 0; i < turnEventChildSequences.Count; i++)
            {
                AddSequenceToStackMessage message = new AddSequenceToStackMessage(turnEventChildSequences[i]);
                this.Combat.MessageCenter.PublishMessage(message);
            }
        }

        void EndCurrentPhaseComplete()
        {
            // Published before the phase steps forward, so the message carries the phase that just
            // finished.
            PhaseEndCompleteMessage message = new PhaseEndCompleteMessage(this.CurrentRound, this.CurrentPhase, String.Empty);
            this.Combat.MessageCenter.PublishMessage(message);
            IncrementCurrentPhase();
        }

        void IncrementCurrentPhase()
        {
            // Counting up with First 1 and Last 5, phase 5 + 1 = 6 is past and ends the round,
            // while phase 3 moves on to 4.
            int newPhase = CurrentPhase + PhaseIncrement;

            // Check to end round
            if (PastLastPhase(newPhase))
            {
                EndCurrentRound();
                return; // do NOT keep going =)
            }

            BeginNewPhase(newPhase);
        }

        void EndCurrentRound()
        {
            // Reached from IncrementCurrentPhase, or directly from IncrementActiveTurnActor when
            // the interleave mode flips.
            logger.Log("--- ending round " + this.CurrentRound + " ---");
            this.Combat.MessageCenter.PublishMessage(new RoundEndMessage(this.CurrentRound, String.Empty));
            List<IStackSequence> childSequences = new List<IStackSequence>();
            for (int i = 0; i < this.TurnActors.Count; i++)
            {
                childSequences.AddRange(this.TurnActors[i].OnRoundEnd(this.CurrentRound));
            }

            // Auras are refreshed after the OnRoundEnd sequences are gathered and before the stack
            // check.
            AuraCache.UpdateAllAuras(this.Combat.AllActors, true);

            bool shouldWait = CheckAndFixStack("OnRoundEnd", this.OnRoundEndComplete);

            if (childSequences.Count == 0)
            {
                if (!shouldWait)
                {
                    this.OnRoundEndComplete();
                }
                return;
            }

            if (!shouldWait)
            {
                AutoCompleteSequence message = new AutoCompleteSequence(this.Combat, this.OnRoundEndComplete);
                this.Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(message));
            }

            for (int i = 0; i < childSequences.Count; i++)
            {
                AddSequenceToStackMessage sMessage = new AddSequenceToStackMessage(childSequences[i]);
                this.Combat.MessageCenter.PublishMessage(sMessage);
            }
        }

        /// <summary>
        /// Remaining ready Update calls before the next round; reloaded from endRoundFrameDelay.
        /// </summary>
        int endRoundFrameDelayRemaining = 0;
        const int endRoundFrameDelay = 3;
        bool needsToEndRound = false;

        // ugly way to get around issue in gameplay enumeration
        bool needsToFinishBeginRound = false;
        /// <summary>
        /// Remaining ready Update calls before FinishBeginRound; BeginNewRound sets it to 6.
        /// </summary>
        int finishBeginRoundDelayFrames = 0;

        /// <summary>
        /// Does not start the next round itself; it schedules BeginNewRound through Update after
        /// endRoundFrameDelay ready calls.
        /// </summary>
        public void OnRoundEndComplete()
        {
            endRoundFrameDelayRemaining = endRoundFrameDelay;
            needsToEndRound = true;
        }

        #region Message Handling
        public void OnFirstContact(MessageCenterMessage message)
        {
            logger.Log("=== First contact! ===");
        }

        /// <summary>
        /// Temporary holder used only inside CheckAndFixNoUnitsCondition and reset to null at its
        /// end.
        /// </summary>
        Team scratchTeam;
        /// <summary>
        /// Acts only when the given GUID belongs to the active turn actor and that actor has no
        /// unused units this phase, and only a Team can skip. Other GUIDs and other actor kinds are
        /// left alone.
        /// </summary>
        public void CheckAndFixNoUnitsCondition(string teamGUIDToCheck)
        {
            // if the current team has no units this phase who can act, we need to remove them from the queue
            if (teamGUIDToCheck == this.ActiveTurnActor.GUID && this.ActiveTurnActor.GetNumUnusedUnitsForCurrentPhase() == 0)
            {
                scratchTeam = this.ActiveTurnActor as Team;
                if (scratchTeam != null)
                {
                    scratchTeam.SkipActivation();
                }
            }
            scratchTeam = null;
        }

        /// <summary>
        /// Only records the pending flag; switching back to non-interleaved happens in
        /// IncrementActiveTurnActor under Dynamic behavior.
        /// </summary>
        public void OnLostContact(MessageCenterMessage message)
        {
            logger.Log("=== Lost contact! ===");
            IsNonInterleavePending = true;
        }

        public void NotifyContact(VisibilityLevel contactLevel)
        {
            // Non-interleaved with any visibility above None publishes FirstContactMessage once,
            // until IsInterleavePending is cleared at the next mode check. Interleaved with a None
            // level and no contact left anywhere publishes LostContactMessage, with no pending
            // flag to limit repeats.
            if (!IsInterleaved && contactLevel.IsGreaterThan(VisibilityLevel.None))
            {
                if (!IsInterleavePending)
                {
                    logger.LogWarning("Made contact");
                    this.Combat.MessageCenter.PublishMessage(new FirstContactMessage());
                    IsInterleavePending = true;
                }
            }
            else if (IsInterleaved && contactLevel.Equals(VisibilityLevel.None) && !DoAnyUnitsHaveContactWithEnemy)
            {
                logger.LogWarning("Lost contact");
                this.Combat.MessageCenter.PublishMessage(new LostContactMessage());
            }
        }
        #endregion

        /// <summary>
        /// Returns true when a sequence is still on the stack and hooks onStackEmptied to that
        /// bottom sequence's completion, so callers must then skip both the direct call and a new
        /// holder. Returns false on an empty stack.
        /// </summary>
        private bool CheckAndFixStack(string context, SequenceFinished onStackEmptied)
        {
            var lastSequence = Combat.StackManager.GetBottomOfStack;
            if(lastSequence != null)
            {
                logger.LogWarning($"Found items on the stack when we didn't expect them; bottom item is {lastSequence.GetType()}. May have been added by someone's {context}. Waiting for completion...");
                lastSequence.CompletedCallback += onStackEmptied;

                return true;
            }

            return false;
        }

        public void UpdateMusic()
        {
        }

        /// <summary>
        /// Clears the lists in place rather than replacing them, so any holder of these list
        /// references sees them empty.
        /// </summary>
        public void ClearNonSerializedMembers()
        {
            this.TurnActors?.Clear();
            this.TurnEvents?.Clear();
            this.Combat = null;
        }

        /// <summary>
        /// Must mirror Save field by field: one int for the count, each actor's type-name string
        /// plus its own size, three ints for index, phase and round, and two bools for the
        /// interleave flags.
        /// </summary>
        public virtual int Size()
        {
            int size = 0;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            for (int i = 0; i < TurnActors.Count; i++)
            {
                size += ZENVORIA.Util.Serialization.StorageSpaceString(TurnActors[i].GetType().ToString());
                size += TurnActors[i].Size();
            }
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;

            return size;
        }

        public virtual bool ShouldSave()
        {
            return true;
        }

        public virtual void Save(SerializationStream stream)
        {
            // The count comes first, and each actor's type name precedes its data so Load can
            // construct the right subclass; Load reads everything in exactly this order.
            stream.PutInt(this.NumTurnActors);
            if (TurnActors != null)
            {
                for (int i = 0; i < this.NumTurnActors; i++)
                {
                    stream.PutString(TurnActors[i].GetType().ToString());
                    TurnActors[i].Save(stream);
                }
            }
            stream.PutInt(this.ActiveTurnActorIndex);
            stream.PutInt(this.CurrentPhase);
            stream.PutInt(this.CurrentRound);
            stream.PutBool(this.IsInterleaved);
            stream.PutBool(this.IsInterleavePending);
        }

        /// <summary>
        /// Replaces TurnActors with new actors built from the stored type names. IsInterleaved is
        /// assigned through its setter, so the multiplayer override and UpdateMusic both apply.
        /// </summary>
        public virtual void Load(SerializationStream stream)
        {
            int targetNumTurnActors = stream.GetInt();
            this.TurnActors = new List<TurnActor>();
            for (int i = 0; i < targetNumTurnActors; i++)
            {
                TurnActor turnActor = TurnActor.GetNewTurnActor(stream.GetString());
                turnActor.Load(stream);
                this.TurnActors.Add(turnActor);
            }

            this.ActiveTurnActorIndex = stream.GetInt();
            this.CurrentPhase = stream.GetInt();
            this.CurrentRound = stream.GetInt();
            this.IsInterleaved = stream.GetBool();
            this.IsInterleavePending = stream.GetBool();
        }

        /// <summary>
        /// Lets each turn actor finish loading after all of them have been read.
        /// </summary>
        public virtual void LoadComplete()
        {
            for (int i = 0; i < this.NumTurnActors; i++)
            {
                TurnActors[i].LoadComplete();
            }
        }

        /// <summary>
        /// Diagnostic snapshot; the two contact properties rescan all actors on each call.
        /// </summary>
        public Dictionary<string, string> GetStats()
        {
            this.statsGatherer.Clear();
            this.statsGatherer.Add("ActiveTurnActorIndex", this.ActiveTurnActorIndex);
            this.statsGatherer.Add("CurrentPhase", this.CurrentPhase);
            this.statsGatherer.Add("CurrentRound", this.CurrentRound);
            this.statsGatherer.Add("IsInterleaved", this.IsInterleaved);
            this.statsGatherer.Add("IsInterleavePending", this.IsNonInterleavePending);
            this.statsGatherer.Add("TheMissionResult", this.TheMissionResult);
            this.statsGatherer.Add("DoAnyUnitsHaveContactWithEnemy", this.DoAnyUnitsHaveContactWithEnemy);
            this.statsGatherer.Add("DoAnyUnitsHaveVisibilityWithEnemy", this.DoAnyUnitsHaveVisibilityToEnemy);
            this.statsGatherer.Add("hasPendingTurnActorActivateMessage", this.hasPendingTurnActorActivateMessage);
            return this.statsGatherer.GetDictionary();
        }

        #region Unique ID
        /// <summary>
        /// Assigned by both constructors; SetGuid can replace it.
        /// </summary>
        const string DEFAULT_GUID = "COMBAT_GAME_TURN_DIRECTOR";
        public string GUID { get; private set; }

        public void SetGuid(string newGUID)
        {
            GUID = newGUID;
        }
        #endregion

        #region Hydrate
        /// <summary>
        /// Hydrates in this order: mech, vehicle and turret definitions, then turn actors (each
        /// cast to Team), then actors and buildings, then components. The turn actors pulled from
        /// references are appended to any existing list, and InitFromSave can then restore their
        /// order. Finally combat lists and the effect manager are rebuilt and messages subscribed,
        /// which the private constructor does not do.
        /// </summary>
        public void Hydrate(CombatGameState combat, SerializableReferenceContainer references)
        {
            this.Combat = combat;
            references.OperateOnAllSourceObjects<MechDef>((x) =>
            {
                if (x != null)
                {
                    x.Hydrate(references);
                }
            });

            references.OperateOnAllSourceObjects<VehicleDef>((x) =>
            {
                if (x != null)
                {
                    x.Hydrate(references);
                }
            });

            references.OperateOnAllSourceObjects<TurretDef>((x) =>
            {
                if (x != null)
                {
                    x.Hydrate(references);
                }
            });

            references.OperateOnAllSourceObjects<TurnActor>((turnActor) =>
            {
                ((Team)turnActor).Hydrate(combat, references);
            });

            references.OperateOnAllSourceObjects<AbstractActor>((abstractActor) =>
            {
                abstractActor.Hydrate(references, combat);
            });

            references.OperateOnAllSourceObjects<Building>((building) =>
            {
                building.Hydrate(references, combat);
            });

            references.OperateOnAllSourceObjects<MechComponent>((x) =>
            {
                if (x != null)
                {
                    x.Hydrate(references);
                }
            });

            // The key string must match the one used in Dehydrate.
            List<TurnActor> pulledList = references.GetItemList<TurnActor>(this, "TEMP: MODIFIED TurnActores - teams only");
            if (this.TurnActors == null)
            {
                this.TurnActors = pulledList;
            }
            else
            {
                this.TurnActors.AddRange(pulledList);
            }

            combat.RebuildAllLists();

            if (combat.EffectManager != null)
            {
                this.Combat.EffectManager.Hydrate(combat, references);
            }

            SubscribeToMessages(true);
        }

        /// <summary>
        /// Records every actor's GUID in order, the EffectManager included, but stores only
        /// non-EffectManager actors under the shared key. Hydrate's pulled list therefore lacks the
        /// EffectManager, while the GUID order used by InitFromSave still covers it.
        /// </summary>
        public void Dehydrate(SerializableReferenceContainer references)
        {
            turnActorGUIDS = new List<string>(TurnActors.Count);
            List<TurnActor> teamsOnlyList = new List<TurnActor>(TurnActors.Count - 1);
            foreach (TurnActor actor in TurnActors)
            {
                turnActorGUIDS.Add(actor.GUID);
                if (!(actor is EffectManager))
                {
                    teamsOnlyList.Add(actor);
                }
            }

            references.AddItemList(this, "TEMP: MODIFIED TurnActores - teams only", teamsOnlyList);
        }
        #endregion
    }
}
