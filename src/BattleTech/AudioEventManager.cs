/*
 * Central static hub for the game's audio. It gates pilot and computer voice lines, runs a chain
 * of voice-line queues, and drives music and ambience states. It also loads sound banks for audio
 * event definitions, spawns positional emitters and applies volume settings. Voice playback shares
 * two markers across all paths: computerVOPriority and lastPilotVOPriority hold the priority of
 * the line speaking, or -1 when none is, and a new line must beat both. Cooldowns are counters
 * that each blocked request decrements: per team and per pilot for pilot lines, and in
 * VOComputerCooldowns for computer lines. VO queues play front-first from voQueues, and finished
 * ones are parked in availableQueues for CreateVOQueue to reuse.
 */
using AkAudio;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    public static class AudioEventManager
    {
        /// <summary>
        /// The attributes keep the logger out of .NET and fastJSON serialization.
        /// </summary>
        [NonSerialized] [JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("AudioEvents");

        private const string VOQUEUE_PREFAB = "Prefabs/Dynamic/BattleTechVOQueue";
        /// <summary>
        /// Remaining cooldown per computer event, counted in blocked requests;
        /// SetComputerVOCooldown stores only positive values, so a missing key means the event is
        /// free.
        /// </summary>
        public static Dictionary<ComputerVOEvents, int> VOComputerCooldowns = new Dictionary<ComputerVOEvents, int>();
        /// <summary>
        /// Priority of the computer line now playing, -1 when none; set by ComputerVOEvent and
        /// reset by ComputerVOAudioCallback and StartNextVOQueue.
        /// </summary>
        public static int computerVOPriority = -1;
        /// <summary>
        /// Priority of the last pilot line started, -1 when none; PlayPilotVO and PlayComputerVO
        /// only play a line whose priority is strictly greater than this.
        /// </summary>
        public static int lastPilotVOPriority = -1;
        /// <summary>
        /// While true, both PlayPilotVO and PlayComputerVO refuse to play anything.
        /// </summary>
        public static bool DialogSequencePlaying = false;

        /// <summary>
        /// Loaded from and saved to the cloud settings by LoadAudioSettings and SaveAudioSettings;
        /// ResumeSFXAudio reapplies these fields, so they must hold the current values.
        /// </summary>
        public static float MasterVolume = 100f;
        public static float MusicVolume = 100f;
        public static float VoiceVolume = 100f;
        public static float SFXVolume = 100f;
        public static float AmbienceVolume = 100f;
        public static float CinematicVolume = 100f;
        /// <summary>
        /// Playing ID returned when SetMusicState last posted the gameplay music play event.
        /// </summary>
        public static UInt32 musicLastPlayedID = 0;

        public static bool UseSubtitles = true;
        public static bool UsePilotVO = true;

        public static bool ambiencesStarted = false;
        public static bool PlayInBackground = false;

        public static List<string> ambientVODiscardPile = new List<string>();


        private static AudioConstantsDef audioConstants = null;
        public static AudioConstantsDef AudioConstants
        {
            get
            {
                // Fetched lazily from the running game and cached; while the game returns null,
                // the lookup is retried on each access.
                if (audioConstants == null)
                {
                    audioConstants = UnityGameInstance.BattleTechGame.AudioConstants;
                }
                return audioConstants;
            }
        }

        /// <summary>
        /// Definitions whose banks LoadAudioEventDef has loaded; lookups search in order, so with
        /// duplicates the first entry wins.
        /// </summary>
        public static List<AudioEventDef> loadedAudioEventDefs = new List<AudioEventDef>();
        /// <summary>
        /// Emitters tracked for short one-shot sounds; SpawnAudioEmitter caps their count at
        /// maxShortAudioEmitters.
        /// </summary>
        private static List<AudioEmitterObject> ActiveShortAudioEmitters = new List<AudioEmitterObject>();
        /// <summary>
        /// Emitters for persistent sounds, kept oldest first; when the cap is reached the entry at
        /// index 0 is reused.
        /// </summary>
        private static List<AudioEmitterObject> ActiveLongAudioEmitters = new List<AudioEmitterObject>();

        /// <summary>
        /// Pending queues in play order; index 0 is the one StartVOQueue starts and ActiveQueue
        /// reports.
        /// </summary>
        private static List<VOQueue> voQueues = new List<VOQueue>();
        /// <summary>
        /// Finished queues that CreateVOQueue reuses before making new GameObjects.
        /// </summary>
        private static List<VOQueue> availableQueues = new List<VOQueue>();

        public static VOQueue ActiveQueue
        {
            get
            {
                // Only the front queue counts; a later queue in voQueues is never reported as
                // active.
                if (QueueActive)
                    return voQueues[0];

                return null;
            }
        }

        public static bool QueueActive
        {
            get
            {
                // The count guard keeps voQueues[0] from throwing on an empty list.
                return ((voQueues.Count > 0) && (voQueues[0].queueActive));
            }
        }

        public static VOQueue GetVOQueue(string queueId)
        {
            // Linear search by id that returns the first match. An unknown id creates a new queue
            // with no completion delay, message or callback, appended at the end of voQueues.
            for(int i = 0; i < voQueues.Count; i++)
            {
                if (voQueues[i].queueId == queueId)
                {
                    return voQueues[i];
                }
            }

            return CreateVOQueue(queueId, -1.0f, null, null);
        }

        public static VOQueue CreateVOQueue(string id, float queueCompleteDelay = -1.0f, MessageCenterMessage queueCompleteMessage = null, 
            AkCallbackManager.EventCallback queueCompleteCallback = null)        
        {
            VOQueue queue = null;

            // Recycled queues are taken from the front of the pool, so the oldest finished queue
            // is reused first.
            if (availableQueues.Count > 0)
            {
                queue = availableQueues[0];
                availableQueues.RemoveAt(0);

                // A reused queue should already have fired its completion; if not, the error is
                // logged and the queue is still reinitialised below.
                if (queue.hasCalledQueueComplete == false)
                {
                    logger.LogError(string.Format("CREATE VO QUEUE: {0} has uncompleted callback when adding {1}", queue.queueId, id));
                }

                // Renaming keeps the GameObject name matching the new id, e.g. VOQueue_intro for
                // the id intro.
                queue.gameObject.name = string.Format("VOQueue_{0}", id);
            }
            else
            {
                // New queue objects are parented under the global audio object.
                GameObject go = new GameObject(string.Format("VOQueue_{0}", id));
                go.transform.SetParent(WwiseManager.GlobalAudioObject.transform);
                queue = go.AddComponent<VOQueue>();
            }

            // Init runs on both recycled and new queues, and the queue is appended after any
            // already waiting, so it plays last.
            queue.Init(id, queueCompleteDelay, queueCompleteMessage, queueCompleteCallback);
            voQueues.Add(queue);

            return queue;
        }

        static string GetDebugListItems(List<VOQueue> queue)
        {
            // Builds a colon-separated id list for logging: for ids a and b the result is ":a:b",
            // with a leading colon because the first format call starts from an empty string.
            string retVal = "";
            for(int i = 0; i < queue.Count; i++)
            {
                retVal = string.Format("{0}:{1}", retVal, queue[i].queueId);
            }
            return retVal;
        }

        public static void QueueVOEvent(string queueId, VOEvents voEvent, AbstractActor audioActor)
        {
            // A null actor adds nothing and skips GetVOQueue, so no queue is created for the id.
            if (audioActor == null)
            {
                return;
            }

            // The flag is false for pilot entries and true in QueueComputerVOEvent; the computer
            // event slot gets Warning_Generic here.
            QueuedVOData data = new QueuedVOData(voEvent, ComputerVOEvents.Warning_Generic, false, audioActor);
            // Gets or creates the queue; its entries only play once StartVOQueue reaches it.
            VOQueue voQueue = AudioEventManager.GetVOQueue(queueId);

            voQueue.AddQueueData(data);
        }

        public static void QueueRandomPilotVO(string queueId, VOEvents voEvent, Team team, List<AbstractActor> availableActors)
        {
            // make sure we're on a team the player controls
            if ((team.LocalPlayerControlsTeam == false) || (availableActors == null) || (availableActors.Count < 1) ||
                availableActors[0].GameRep == null || availableActors[0].GameRep.pilotRep == null)
            {
                return;
            }

            // will check valid components etc next time it plays
            int index = UnityEngine.Random.Range(0, availableActors.Count);
            // Only availableActors[0] is checked above; with three actors, Range(0, 3) returns 0,
            // 1 or 2, so any of them may be chosen.
            AbstractActor audioActor = availableActors[index];

            QueuedVOData data = new QueuedVOData(voEvent, ComputerVOEvents.Warning_Generic, false, audioActor);
            VOQueue voQueue = AudioEventManager.GetVOQueue(queueId);

            voQueue.AddQueueData(data);
        }

        public static void QueueComputerVOEvent(string queueId, ComputerVOEvents voEvent)
        {
            // Computer entries carry no actor; VOEvents.Generic fills the pilot event slot and the
            // flag is true.
            QueuedVOData data = new QueuedVOData(VOEvents.Generic, voEvent, true, null);
            VOQueue voQueue = AudioEventManager.GetVOQueue(queueId);

            voQueue.AddQueueData(data);
        }

        public static void StartVOQueue(float initialDelay = 0f)
        {
            // Starting is refused while the front queue is already running, so a second call does
            // not restart it.
            if (QueueActive)
            {
                logger.LogWarning("AudioEventManager.StartVOQueue called when a queue was already active: " + ActiveQueue.queueId);
                return;
            }

            if (voQueues.Count < 1)
            {
                logger.LogWarning("AudioEventManager.StartVOQueue called with no available queues!");
                return;
            }

            // Only the front queue is started; the others wait until StartNextVOQueue advances the
            // chain.
            voQueues[0].StartQueue(initialDelay);
        }

        public static void StartNextVOQueue(VOQueue finishedQueue)
        {
            // The finished queue moves to the reuse pool; with a null argument, whatever is at the
            // front is simply started.
            if (finishedQueue != null)
            {
                voQueues.Remove(finishedQueue);
                availableQueues.Add(finishedQueue);
            }

            // Both markers are cleared so the next queue's first line is not blocked by a line
            // from the finished one.
            AudioEventManager.lastPilotVOPriority = -1;
            AudioEventManager.computerVOPriority = -1;

            if (voQueues.Count > 0)
            {
                // The next queue starts after QueuedAudioDelay; if voQueues[0] is already running,
                // StartVOQueue only logs a warning.
                StartVOQueue(AudioConstants.QueuedAudioDelay);
            }
        }

        public static void ClearAllQueues()
        {
            // Only the lists are emptied; since the pool is then empty, later CreateVOQueue calls
            // build new queue objects.
            voQueues.Clear();
            availableQueues.Clear();
        }


        #region generic VO
        /// <summary>
        /// Gates run in this order: actor and team, death, dialog and settings, team cooldown,
        /// pilot cooldown, priority, random chance, then the entry key check. Returns true only
        /// when the line is handed to the pilot representation.
        /// </summary>
        public static bool PlayPilotVO(VOEvents voEvent, AbstractActor audioActor, AkCallbackManager.EventCallback callback = null, object in_cookie = null, bool decrementGlobalCooldown = true)
        {
            if (audioActor == null)
            {
                return false;
            }

            Team team = audioActor.team;

            // make sure we're on a team the player controls and that the actor has a valid audio object
            if (!team.LocalPlayerControlsTeam || audioActor.GameRep == null || audioActor.GameRep.pilotRep == null)
            {
                return false;
            }

            // Pilot_Death is exempt, so a death line can still play for a dead or flagged unit.
            if (voEvent != VOEvents.Pilot_Death)
            {
                // if unit is dead, don't play a line unless we're saying they're dead
                // unit will also be flagged when they are destroyed on this round, even if the pilot
                // hasn't died yet
                if (audioActor.IsDead || audioActor.IsFlaggedForDeath)
                {
                    return false;
                }
            }

            if (DialogSequencePlaying)
            {
                return false;
            }

            if (!UsePilotVO)
            {
                return false;
            }

            // check team cooldown
            int cooldown = team.GetGlobalVOCooldown(voEvent);

            // A cooldown of N blocks the next N requests: with 2, the first call stores 1 and
            // returns false, the second stores 0 and returns false, and the third passes. With
            // decrementGlobalCooldown false the request is still blocked but the counter stays.
            if (cooldown > 0)
            {
                if (decrementGlobalCooldown)
                {
                    cooldown--;
                    team.SetGlobalVOCooldown(voEvent, cooldown);
                }

                // DEBUG_Always_Play_VO lets the line continue despite a cooldown, after the
                // counter has been updated.
                if (!AudioConstants.DEBUG_Always_Play_VO)
                    return false;
            }

            // grab the vo representation for the pilot
            PilotRepresentation pilotRep = audioActor.GameRep.pilotRep;
            // The pilot cooldown is always decremented when positive, with no flag to skip it.
            cooldown = pilotRep.GetLocalVOCooldown(voEvent);

            // check pilot cooldown
            if (cooldown > 0)
            {
                cooldown--;
                pilotRep.SetLocalVOCooldown(voEvent, cooldown);

                if (!AudioConstants.DEBUG_Always_Play_VO)
                    return false;
            }

            // grab VO data for the requested event
            VOEntryData voData = AudioConstants.GetVOEntryData(voEvent);

            // The new line must be strictly higher than the pilot's current line, the last pilot
            // line and any computer line. With a computer line at 3 playing, a pilot line of 3 is
            // dropped and 4 passes; -1 means nothing is playing, so any priority of 0 or more
            // passes that check.
            if ((voData.priority <= pilotRep.CurrentVOPriority) ||
                (voData.priority <= lastPilotVOPriority) ||
                (voData.priority <= computerVOPriority))
            {
                return false;
            }

            // check if we actually want to play the file
            if (UnityEngine.Random.Range(0f, 1f) > AudioConstants.GetVOPlayChance(voData.voChance))
            {
                return false;
            }

            // sanity check
            if (voData.key == voEvent)
            {
                pilotRep.PlayPilotVO<AudioSwitch_dialog_lines_pilots>(voData.switchValue, voData.priority, callback, in_cookie);
                // Stays set until something resets it to -1, such as PilotVOAudioCallback or
                // StartNextVOQueue.
                AudioEventManager.lastPilotVOPriority = voData.priority;

                // Cooldowns restart only after a successful play, and only when the entry defines
                // a positive value.
                if (voData.globalCooldown > 0)
                    team.SetGlobalVOCooldown(voEvent, voData.globalCooldown);

                if (voData.localCooldown > 0)
                    pilotRep.SetLocalVOCooldown(voEvent, voData.localCooldown);
            }
            else
            {
                logger.LogWarning("PlayVO had audio event mismatch: had " + voData.key.ToString() + ", expected: " + voEvent.ToString());
                return false;
            }

            return true;
        }

        public static void InterruptPilotVOForTeam(Team team, AbstractActor actorToIgnore = null)
        {
            // Non-player teams are ignored, matching the team check in PlayPilotVO.
            if (team.LocalPlayerControlsTeam)
            {
                for (int i = 0; i < team.unitCount; ++i)
                {
                    var act = team.units[i];
                    // actorToIgnore lets one unit keep speaking while the rest of the team is cut
                    // off.
                    if (act != actorToIgnore && act.GameRep != null && act.GameRep.audioObject != null)
                    {
                        InterruptPilotVO(act.GameRep.audioObject);
                    }
                }
            }
        }

        public static void InterruptPilotVO(AkGameObj audioObject)
        {
            // Posts the pilot stop event on the given audio object; the priority markers are not
            // reset here.
            WwiseManager.PostEvent<AudioEventList_vo>(AudioEventList_vo.vo_stop_pilots, audioObject);
        }

        public static bool PlayRandomPilotVO(VOEvents voEvent, Team team, List<AbstractActor> availableActors)
        {
            // make sure we're on a team the player controls
            if ((team.LocalPlayerControlsTeam == false) || (availableActors == null) || (availableActors.Count < 1) ||
                availableActors[0].GameRep == null || availableActors[0].GameRep.pilotRep == null)
            {
                return false;
            }

            // check team cooldown
            int cooldown = team.GetGlobalVOCooldown(voEvent);

            // Unlike PlayPilotVO, a positive team cooldown here always decrements and blocks, with
            // no debug override.
            if (cooldown > 0)
            {
                cooldown--;
                team.SetGlobalVOCooldown(voEvent, cooldown);
                return false;
            }

            // Dead and flagged units are removed before the random pick, so the choice lands on a
            // unit that can speak.
            List<AbstractActor> usableActors = new List<AbstractActor>();
            for (int i = 0; i < availableActors.Count; i++)
            {
                if (availableActors[i].IsDead == false && availableActors[i].IsFlaggedForDeath == false)
                {
                    usableActors.Add(availableActors[i]);
                }
            }

            if(usableActors.Count == 0)
            {
                return false;
            }

            int index = UnityEngine.Random.Range(0, usableActors.Count);
            AbstractActor audioActor = usableActors[index];

            // The team cooldown is 0 at this point, so passing false leaves that counter alone;
            // the chosen actor still goes through every other gate in PlayPilotVO.
            return PlayPilotVO(voEvent, audioActor, null, null, false);
        }

        /// <summary>
        /// Picks the highest-priority event; &gt;= lets a later entry win a tie, so with priorities
        /// [2, 5, 5] the third event is returned. An empty list returns VOEvents.Generic, and the
        /// returned value is the entry's key from the constants.
        /// </summary>
        public static VOEvents ChooseVOEventUsingPriority(List<VOEvents> possibleEvents)
        {
            // The AudioConstants property fetches lazily, so null here means the game has no
            // constants yet.
            if ((possibleEvents == null) || (AudioConstants == null))
            {
                throw new ArgumentNullException("ChooseVOEventUsingPriority had a null argument");
            }

            VOEvents defaultEvent = VOEvents.Generic;
            int currentPriority = int.MinValue;

            for (int i = 0; i < possibleEvents.Count; i++)
            {
                VOEntryData entryData = AudioConstants.GetVOEntryData(possibleEvents[i]);
                if (entryData.priority >= currentPriority)
                {
                    defaultEvent = entryData.key;
                    currentPriority = entryData.priority;
                }
            }

            return defaultEvent;
        }

        /// <summary>
        /// Sets a sound-engine switch on the actor's audio object, and does nothing when the actor
        /// or its audio object is missing.
        /// </summary>
        public static void SetPilotVOSwitch<T>(T switchVal, AbstractActor audioActor) where T : struct, IConvertible
        {
            // sanity check
            if (audioActor == null || audioActor.GameRep == null || audioActor.GameRep.audioObject == null)
            {
                return;
            }

            WwiseManager.SetSwitch(switchVal, audioActor.GameRep.audioObject);
        }

        /// <summary>
        /// Clears the pilot marker when a line finishes so lower-priority lines can play again;
        /// PlayPilotVO does not install it itself, so callers pass it in.
        /// </summary>
        public static void PilotVOAudioCallback(object in_cookie, AkCallbackType in_type, object in_info)
        {
            AudioEventManager.lastPilotVOPriority = -1;
        }
        #endregion

        #region computer VO
        /// <summary>
        /// Only positive cooldowns are stored; 0 or below removes the key, keeping
        /// VOComputerCooldowns free of expired entries.
        /// </summary>
        public static void SetComputerVOCooldown(ComputerVOEvents voEvent, int cooldown)
        {
            if (cooldown > 0)
            {
                VOComputerCooldowns[voEvent] = cooldown;
            }

            if (cooldown <= 0)
            {
                VOComputerCooldowns.Remove(voEvent);
            }
        }

        public static int GetComputerVOCooldown(ComputerVOEvents voEvent)
        {
            int cooldown = 0;
            // TryGetValue leaves cooldown at 0 when the event has no entry.
            VOComputerCooldowns.TryGetValue(voEvent, out cooldown);
            
            return cooldown;
        }

        /// <summary>
        /// Returns true once the line is scheduled, not when it plays; the post happens later in
        /// DelayComputerVO on the WwiseManager coroutine.
        /// </summary>
        public static bool PlayComputerVO(ComputerVOEvents voEvent, AkCallbackManager.EventCallback callback = null, object in_cookie = null)
        {
            if (DialogSequencePlaying)
            {
                return false;
            }

            int cooldown = GetComputerVOCooldown(voEvent);

            // check cooldown
            if (cooldown > 0)
            {
                // Each blocked request consumes one count; reaching 0 removes the entry, so the
                // next request passes.
                cooldown--;
                SetComputerVOCooldown(voEvent, cooldown);

                return false;
            }

            // grab VO data for the requested event
            ComputerVOEntryData voData = AudioConstants.GetComputerVOEntryData(voEvent);

            // Strictly greater priority is required against both markers, as in PlayPilotVO.
            if (voData.priority <= computerVOPriority || voData.priority <= lastPilotVOPriority)
            {
                return false;
            }

            // check if we actually want to play the file
            if (UnityEngine.Random.Range(0f, 1f) > AudioConstants.GetVOPlayChance(voData.voChance))
            {
                return false;
            }

            float delay = 0f;

            // When any line is speaking, 0.3 seconds is used both as the polling interval and as
            // the gap after that line ends.
            if (computerVOPriority >= 0 || lastPilotVOPriority >= 0)
            {
                delay = 0.3f;
            }

            // sanity check
            if (voData.key == voEvent)
            {
                // Defaulting to ComputerVOAudioCallback resets computerVOPriority when the line
                // finishes; a caller's own callback replaces that reset.
                if (callback == null)
                {
                    callback = ComputerVOAudioCallback;
                }

                // The coroutine runs on the scene's WwiseManager, and Unity stops it if that
                // object is destroyed or deactivated.
                SceneSingletonBehavior<WwiseManager>.Instance.StartCoroutine(
                    DelayComputerVO(voEvent, voData, delay, callback, in_cookie));
            }
            else
            {
                UnityEngine.Debug.LogWarning("PlayComputerVO had audio event mismatch: had " + voData.key.ToString() + ", expected: " + voEvent.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// The switch is set on the global audio object before the play event is posted, so the
        /// event picks that line; the priority is recorded afterwards.
        /// </summary>
        public static bool ComputerVOEvent(ComputerVOEntryData voData, AkCallbackManager.EventCallback callback = null, object in_cookie = null)
        {
            WwiseManager.SetSwitch<AudioSwitch_dialog_lines_computer_ai>(
                voData.switchValue, WwiseManager.GlobalAudioObject);
            WwiseManager.PostEvent<AudioEventList_vo>(
                AudioEventList_vo.vo_play_computer_ai, WwiseManager.GlobalAudioObject, callback, in_cookie);
            AudioEventManager.computerVOPriority = voData.priority;

            return true;
        }

        public static IEnumerator DelayComputerVO(ComputerVOEvents voEvent, ComputerVOEntryData voData, float delay, AkCallbackManager.EventCallback callback = null, object in_cookie = null)
        {
            // Polls every delay seconds, or every frame when delay is 0, until no line is marked
            // as speaking. The priority check in PlayComputerVO ran before this wait, and
            // computerVOPriority is only set once ComputerVOEvent runs.
            while (AudioEventManager.computerVOPriority >= 0 || AudioEventManager.lastPilotVOPriority >= 0)
            {
                if (delay > 0f)
                {
                    yield return new WaitForSeconds(delay);
                }
                else
                {
                    yield return null;
                }
            }

            // Leaves a gap of delay after the previous line before this one starts.
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }

            ComputerVOEvent(voData, callback, in_cookie);

            // set cooldown
            if (voData.globalCooldown > 0)
            {
                SetComputerVOCooldown(voEvent, voData.globalCooldown);
            }
        }

        /// <summary>
        /// Same rule as ChooseVOEventUsingPriority: the highest priority wins, ties go to the later
        /// entry, and an empty list gives Warning_Generic.
        /// </summary>
        public static ComputerVOEvents ChooseComputerVOEventUsingPriority(List<ComputerVOEvents> possibleEvents)
        {
            if ((possibleEvents == null) || (AudioConstants == null))
            {
                throw new ArgumentNullException("ChooseComputerVOEventUsingPriority had a null argument");
            }

            ComputerVOEvents defaultEvent = ComputerVOEvents.Warning_Generic;
            int currentPriority = int.MinValue;

            for (int i = 0; i < possibleEvents.Count; i++)
            {
                ComputerVOEntryData entryData = AudioConstants.GetComputerVOEntryData(possibleEvents[i]);
                if (entryData.priority >= currentPriority)
                {
                    defaultEvent = entryData.key;
                    currentPriority = entryData.priority;
                }
            }

            return defaultEvent;
        }

        /// <summary>
        /// Default callback set by PlayComputerVO; clearing the marker also lets any pending
        /// DelayComputerVO leave its wait loop.
        /// </summary>
        public static void ComputerVOAudioCallback(object in_cookie, AkCallbackType in_type, object in_info)
        {
            AudioEventManager.computerVOPriority = -1;
        }
        #endregion

        #region music and ambience
        /// <summary>
        /// Starts true and is cleared by PlayMainMenuMusic; MusicInitialized reports its inverse.
        /// </summary>
        private static bool resetFirstMusic = true;
        public static bool MusicInitialized { get { return !resetFirstMusic; } }

        /// <summary>
        /// Last values sent to the sound engine; SetMusicState compares against them to skip
        /// redundant changes.
        /// </summary>
        public static AudioState_Music_State musicCurrentMusicState = AudioState_Music_State.None;
        public static AudioState_Player_State musicCurrentPlayerState = AudioState_Player_State.None;
        public static AudioSwitch_Mission_Status musicCurrentMissionStatus = AudioSwitch_Mission_Status.ambient;

        /// <summary>
        /// Snapshot taken by StoreMusicState and reapplied by RestoreMusicState.
        /// </summary>
        public static AudioState_Music_State storedMusicMusicState = AudioState_Music_State.None;
        public static AudioState_Player_State storedMusicPlayerState = AudioState_Player_State.None;
        public static AudioSwitch_Mission_Status storedMusicMissionStatus = AudioSwitch_Mission_Status.ambient;

        public static void PlayMainMenuMusic()
        {
            SetMusicState(AudioState_Music_State.menu_main,
                          AudioSwitch_Mission_Status.in_menus,
                          AudioState_Player_State.None);

            resetFirstMusic = false;
        }

        public static void PlayLoadingMusic()
        {
            SetMusicState(AudioState_Music_State.menu_loading,
                          AudioSwitch_Mission_Status.in_menus,
                          AudioState_Player_State.None);
        }

        public static void PlayCreditsMusic()
        {
            // The current music is saved first so RestoreMusicState can return to it after the
            // credits.
            StoreMusicState();
            SetMusicState(AudioState_Music_State.menu_main,
                          AudioSwitch_Mission_Status.in_menus,
                          AudioState_Player_State.None);
        }

        /// <summary>
        /// Switches to the nothing music state; by default the previous state is saved so
        /// RestoreMusicState can resume it.
        /// </summary>
        public static void SuspendMusic(bool storeOldMusicState = true)
        {
            if (storeOldMusicState)
            {
                StoreMusicState();
            }

            SetMusicState(AudioState_Music_State.nothing,
                          AudioSwitch_Mission_Status.in_menus,
                          AudioState_Player_State.None);
        }

        /// <summary>
        /// Returns false without touching the engine when all three values match the current ones
        /// and no stop is forced.
        /// </summary>
        public static bool SetMusicState(AudioState_Music_State newMusicState,
                                         AudioSwitch_Mission_Status newMissionStatus,
                                         AudioState_Player_State newPlayerState,
                                         bool stopOldMusic = false)
        {
            // if the music object isn't active, then manually
            // force stopping the music
            if (!AkSoundEngine.GetIsGameObjectActive(WwiseManager.MusicAudioObject.gameObject))
            {
                // An inactive music object forces a full stop and restart, so the change is never
                // skipped as unchanged.
                stopOldMusic = true;
            }

            // check if one or more state groups are different
            if (!stopOldMusic &&
                    newMusicState == musicCurrentMusicState &&
                    newMissionStatus == musicCurrentMissionStatus &&
                    newPlayerState == musicCurrentPlayerState)
            {
                return false; // nothing changed - don't play any new music
            }

            // The old music is stopped before the new state is set, and the play event is posted
            // after, so playback starts in the new state.
            if (stopOldMusic)
            {
                StopMusic();
            }

            // play new music
            // music state
            WwiseManager.SetState<AudioState_Music_State>(newMusicState);
            musicCurrentMusicState = newMusicState;
            // mission status
            WwiseManager.SetSwitch<AudioSwitch_Mission_Status>(newMissionStatus, WwiseManager.MusicAudioObject);
            musicCurrentMissionStatus = newMissionStatus;
            // player state
            WwiseManager.SetState<AudioState_Player_State>(newPlayerState);
            musicCurrentPlayerState = newPlayerState;

            // Without a stop, only the states and switch change and no play event is posted, so
            // the already-posted music keeps running.
            if (stopOldMusic)
            {
                // post new music event
                musicLastPlayedID = WwiseManager.PostEvent<AudioEventList_MU>(
                                        AudioEventList_MU.MU_Play_GameplayMusic, WwiseManager.MusicAudioObject);
            }

            return true;
        }

        public static void StoreMusicState()
        {
            storedMusicMusicState = musicCurrentMusicState;
            storedMusicMissionStatus = musicCurrentMissionStatus;
            storedMusicPlayerState = musicCurrentPlayerState;
        }

        /// <summary>
        /// Returns false when the stored state equals the current one, since no restart is forced.
        /// </summary>
        public static bool RestoreMusicState()
        {
            return SetMusicState(storedMusicMusicState, storedMusicMissionStatus, storedMusicPlayerState);
        }

        public static void StopMusic()
        {
            // Stop the old music state
            WwiseManager.PostEvent<AudioEventList_MU>(AudioEventList_MU.MU_Stop_GameplayMusic, WwiseManager.MusicAudioObject);
        }

        /// <summary>
        /// Stop, set state, then start: the state is set between the two events so the restarted
        /// ambience uses it.
        /// </summary>
        public static void SetAmbience(AudioState_ambiences newAmbience)
        {
            WwiseManager.PostEvent<AudioEventList_ambiences>(AudioEventList_ambiences.ambiences_stop, WwiseManager.GlobalAudioObject);
            WwiseManager.SetState<AudioState_ambiences>(newAmbience);
            WwiseManager.PostEvent<AudioEventList_ambiences>(AudioEventList_ambiences.ambiences_start, WwiseManager.GlobalAudioObject);
        }
        #endregion

        #region audio events
        public static void LoadAudioEventDef(string eventDefId)
        {
            AudioEventDef def = null;
            // An unknown id does nothing and adds nothing to loadedAudioEventDefs.
            if (UnityGameInstance.BattleTechGame.DataManager.AudioEventDefs.TryGet(eventDefId, out def))
            {
                foreach (string soundbank in def.soundbankList)
                {
                    if (String.IsNullOrEmpty(soundbank))
                    {
                        continue;
                    }

                    // Enum.Parse throws if a name is not an AudioBankList member. That ends the
                    // loop, leaves the def out of loadedAudioEventDefs, and keeps earlier banks
                    // loaded.
                    AudioBankList parsedEnum = (AudioBankList) Enum.Parse(typeof(AudioBankList), soundbank);

                    SceneSingletonBehavior<WwiseManager>.Instance.LoadBank(parsedEnum);
                    // Recorded on WwiseManager so UnloadAudioEventBanks can unload them together
                    // later.
                    SceneSingletonBehavior<WwiseManager>.Instance.audioEventBanks.Add(soundbank);
                }
                // Added even if already present, so loading the same id twice gives two entries.
                loadedAudioEventDefs.Add(def);
            }
        }

        public static void UnloadAudioEventDefs()
        {
            // Unloads every bank recorded by LoadAudioEventDef, then forgets all defs.
            SceneSingletonBehavior<WwiseManager>.Instance.UnloadAudioEventBanks();
            loadedAudioEventDefs.Clear();
        }

        public static void UnloadAudioEventDef(string eventDefId)
        {
            // Removes only the first def with this id; an id that was never loaded is ignored.
            AudioEventDef def = loadedAudioEventDefs.Find(x => x.id == eventDefId);
            if (def != null)
            {
                SceneSingletonBehavior<WwiseManager>.Instance.UnloadAudioEventBanks(def.soundbankList);
                loadedAudioEventDefs.Remove(def);
            }
        }

        public static AudioEventDef GetAudioEventDef(string defId)
        {
            for (int i = 0; i < loadedAudioEventDefs.Count; ++i)
            {
                AudioEventDef def = loadedAudioEventDefs[i];
                if (def.id == defId)
                {
                    return def;
                }
            }

            return null;
        }

        /// <summary>
        /// Null when the def is not loaded or has no such event.
        /// </summary>
        public static AudioEvent GetAudioEvent(string defId, string eventId)
        {
            AudioEventDef def = GetAudioEventDef(defId);
            if (def == null)
            {
                return null;
            }

            AudioEvent evt = def.GetAudioEvent(eventId);
            if (evt != null)
            {
                return evt;
            }

            return null;
        }

        /// <summary>
        /// Plays nothing and returns false when the lookup fails.
        /// </summary>
        public static bool PlayAudioEvent(string defId, string eventId, AkGameObj audioObject = null, AkCallbackManager.EventCallback audioEventCallback = null)
        {
            return PlayAudioEvent(GetAudioEvent(defId, eventId), audioObject, audioEventCallback);
        }

        /// <summary>
        /// Returns true once Play is called; it does not report whether the sound engine played
        /// anything.
        /// </summary>
        public static bool PlayAudioEvent(AudioEvent evt, AkGameObj audioObject = null, AkCallbackManager.EventCallback audioEventCallback = null)
        {
            if (evt == null)
            {
                return false;
            }

            evt.Play(audioObject, audioEventCallback);

            return true;
        }

        /// <summary>
        /// Spawns a pooled emitter at worldPos and posts the event on it. Short sounds are dropped
        /// once maxShortAudioEmitters are active; persistent sounds past maxLongAudioEmitters reuse
        /// the oldest long emitter at the new position.
        /// </summary>
        public static void SpawnAudioEmitter<T>(T audioEventEnum, Vector3 worldPos, bool persistentSound = false) where T : struct, System.IConvertible
        {
            CombatGameState combat = UnityGameInstance.BattleTechGame.Combat;

            // pop off a short sound effect emitter here
            if ((persistentSound == false) && (ActiveShortAudioEmitters.Count >= AudioConstants.maxShortAudioEmitters))
            {
                // instead of creating another sound effect emitter, let the sound get
                // skipped
                return;
            }

            AudioEmitterObject emitter = null;
            // With a maximum of 4 and 4 long emitters active, the one at index 0 is taken out,
            // moved, and added back at the end, so the list stays oldest first.
            if ((persistentSound == true) && (ActiveLongAudioEmitters.Count >= AudioConstants.maxLongAudioEmitters))
            {
                emitter = ActiveLongAudioEmitters[0];
                ActiveLongAudioEmitters.RemoveAt(0);
                emitter.gameObject.transform.position = worldPos;
            }
            else
            {
                // New emitters come from the combat DataManager pool, which needs a current combat
                // game state.
                var emitterGO = combat.DataManager.PooledInstantiate(AudioConstants.audioEmitterPrefab, BattleTechResourceType.Prefab, worldPos);
                emitterGO.transform.position = worldPos;
                emitter = emitterGO.GetComponent<AudioEmitterObject>();
            }

            // Skipped before tracking when the prefab has no AudioEmitterObject, so no list counts
            // it.
            if (emitter == null)
            {
                return;
            }

            // The emitter stays in its list until PoolAudioEmitter removes it.
            if (persistentSound == true)
            {
                ActiveLongAudioEmitters.Add(emitter);
            }
            else
            {
                ActiveShortAudioEmitters.Add(emitter);
            }

            emitter.PostEvent(audioEventEnum, worldPos, persistentSound);
        }

        // for three-way head turn audio events
        public static void SpawnUniqueAudioEvent<T>(T audioEventEnum, Vector3 worldPos) where T : struct, System.IConvertible
        {
            // These emitters are added to neither tracking list, so the caps in SpawnAudioEmitter
            // do not count or limit them.
            CombatGameState combat = UnityGameInstance.BattleTechGame.Combat;
            var emitterGO = combat.DataManager.PooledInstantiate(AudioConstants.audioEmitterPrefab, BattleTechResourceType.Prefab, worldPos);
            AudioEmitterObject emitter = emitterGO.GetComponent<AudioEmitterObject>();

            if (emitter == null)
            {
                return;
            }

            // Posted as persistent, the same flag SpawnAudioEmitter passes for long sounds.
            emitter.PostEvent(audioEventEnum, worldPos, true);
        }

        /// <summary>
        /// Stops tracking an emitter so its slot counts as free again; persistentSound must match
        /// the spawn flag, or the wrong list is searched.
        /// </summary>
        public static void PoolAudioEmitter(AudioEmitterObject audioEmitter, bool persistentSound)
        {
            if (persistentSound)
            {
                ActiveLongAudioEmitters.Remove(audioEmitter);
            }
            else
            {
                ActiveShortAudioEmitters.Remove(audioEmitter);
            }
        }
        #endregion

        #region settings
        public static void LoadAudioSettings()
        {
            // Reads the stored values, then pushes them to the engine; cinematic volume and
            // subtitles are only kept in fields here.
            MasterVolume = Save.ActiveOrDefaultSettings.CloudSettings.masterVolume;
            MusicVolume = Save.ActiveOrDefaultSettings.CloudSettings.musicVolume;
            VoiceVolume = Save.ActiveOrDefaultSettings.CloudSettings.voiceVolume;
            SFXVolume = Save.ActiveOrDefaultSettings.CloudSettings.sfxVolume;
            AmbienceVolume = Save.ActiveOrDefaultSettings.CloudSettings.ambienceVolume;
            CinematicVolume = Save.ActiveOrDefaultSettings.CloudSettings.cinematicVolume;
            UseSubtitles = Save.ActiveOrDefaultSettings.CloudSettings.subtitles;
            UsePilotVO = Save.ActiveOrDefaultSettings.CloudSettings.pilotVO;
            PlayInBackground = Save.ActiveOrDefaultSettings.CloudSettings.playAudioInBackground;

            // Set the value to Master bus.
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_master, MasterVolume);
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_music, MusicVolume);
            // The voice volume drives both the general VO bus and the pilot VO bus.
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_vo, VoiceVolume);
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_vo_pilots, VoiceVolume);
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_sfx_ui, SFXVolume);
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_ambience, AmbienceVolume);

            SceneSingletonBehavior<WwiseManager>.Instance.playInBackground = PlayInBackground;
        }

        /// <summary>
        /// Writes the fields back to the cloud settings object; persisting that object is left to
        /// other code.
        /// </summary>
        public static void SaveAudioSettings()
        {
            Save.ActiveOrDefaultSettings.CloudSettings.masterVolume = MasterVolume;
            Save.ActiveOrDefaultSettings.CloudSettings.musicVolume = MusicVolume;
            Save.ActiveOrDefaultSettings.CloudSettings.voiceVolume = VoiceVolume;
            Save.ActiveOrDefaultSettings.CloudSettings.sfxVolume = SFXVolume;
            Save.ActiveOrDefaultSettings.CloudSettings.ambienceVolume = AmbienceVolume;
            Save.ActiveOrDefaultSettings.CloudSettings.cinematicVolume = CinematicVolume;
            Save.ActiveOrDefaultSettings.CloudSettings.subtitles = UseSubtitles;
            Save.ActiveOrDefaultSettings.CloudSettings.pilotVO = UsePilotVO;
            Save.ActiveOrDefaultSettings.CloudSettings.playAudioInBackground = PlayInBackground;
        }

        /// <summary>
        /// Mutes effects, ambience and both voice buses; music and master volume are left as they
        /// are.
        /// </summary>
        public static void PauseSFXAudio()
        {
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_sfx_ui, 0f);
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_ambience, 0f);
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_vo, 0f);
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_vo_pilots, 0f);
        }

        /// <summary>
        /// Restores from the fields rather than from saved settings, so unsaved changes to these
        /// fields take effect.
        /// </summary>
        public static void ResumeSFXAudio()
        {
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_sfx_ui, SFXVolume);
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_ambience, AmbienceVolume);
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_vo, VoiceVolume);
            WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_vo_pilots, VoiceVolume);
        }
        #endregion
    }
}
