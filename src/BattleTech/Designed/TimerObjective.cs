/*
 * An objective that counts down a number of phases or rounds and can restart a set number of
 * times, or forever with -1. When it finally runs out, it succeeds, fails or is ignored according
 * to a configured action. AlwaysInit tracks AdvanceTimer for both phase-end and round-end
 * messages, while SubscribeToMessages subscribes it only to the message that matches durationType
 * and sets the running status; pause, resume and reset all go through that subscription. Instant
 * timers have no countdown and advance once when the objective becomes active. ContractInitialize
 * sets the counters, AdvanceTimer decrements them and posts update and completion messages, and
 * CheckForSuccess and CheckForFailure read the resulting timerComplete flag.
 */
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;

namespace BattleTech.Designed
{
    [SerializableContract("TimerObjective")]
    public class TimerObjective : ObjectiveGameLogic
    {
        [SerializableMember(SerializationTarget.All)]
        public DurationType durationType;

        [SerializableMember(SerializationTarget.All)]
        public int durationToCount;

        /// <summary>
        /// Live countdown: set from durationToCount at contract start and on each restart, and
        /// decremented by AdvanceTimer.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public int durationRemaining;

        [Tooltip("The number of times this timer will restart and count down. -1 means restart forever.")]
        [SerializableMember(SerializationTarget.All)]
        public int restartTimerCount;

        /// <summary>
        /// Restarts left. Once it reaches 0, and restartTimerCount is not -1, the next expiry is
        /// final.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        protected int restartTimerRemaining;

        [Tooltip("Once the timer has completed for it's final restart timer.")]
        [SerializableMember(SerializationTarget.All)]
        public DurationCompleteType durationCompleteAction;

        /// <summary>
        /// Set only on the final expiry, and both CheckForSuccess and CheckForFailure depend on it.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        protected bool timerComplete;

        /// <summary>
        /// Running while subscribed, and NotRunning after an unsubscribe or after TimerEnded.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [ReadOnly]
        public TimerStatusType timerStatus;

        /// <summary>
        /// Subclasses override this to true to allow an Instant duration and a zero count without
        /// validation errors.
        /// </summary>
        protected virtual bool SupportsInstantTimer => false;

        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);
        }

        public override void ContractInitialize()
        {
            base.ContractInitialize();

            // Instant timers start at zero, so the single AdvanceTimer call from OnEnterActive
            // completes them at once without any restart.
            if (durationType == DurationType.Instant)
            {
                durationRemaining = 0;
                restartTimerRemaining = 0;
            }
            else
            {
                durationRemaining = durationToCount;
                restartTimerRemaining = restartTimerCount;
            }
        }

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);

            // Tracks the method for both message types so that either one can be subscribed later,
            // depending on durationType.
            messageMemory.TrackMethod(MessageCenterMessageType.OnRoundEnd, AdvanceTimer);
            messageMemory.TrackMethod(MessageCenterMessageType.OnPhaseEnd, AdvanceTimer);
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            if (shouldAdd)
            {
                timerStatus = TimerStatusType.Running;
            }
            else
            {
                timerStatus = TimerStatusType.NotRunning;
            }

            // Instant timers subscribe to nothing and advance only through OnEnterActive.
            switch (durationType)
            {
                case DurationType.Phases:
                    messageMemory.Subscribe(MessageCenterMessageType.OnPhaseEnd, AdvanceTimer, shouldAdd);
                    break;
                case DurationType.Rounds:
                    messageMemory.Subscribe(MessageCenterMessageType.OnRoundEnd, AdvanceTimer, shouldAdd);
                    break;
                case DurationType.Instant:
                    break;
                default:
                    break;
            }

            base.SubscribeToMessages(shouldAdd);
        }

        public virtual void PauseTimer(bool showObjective)
        {
            // A finished objective is left alone, so a pause after completion neither unsubscribes
            // nor changes visibility.
            if (IsObjectiveFinished == false)
            {
                SubscribeToMessages(false);

                ShowObjectiveByFlag(showObjective);
            }
        }

        public virtual void ResumeTimer(bool showObjective)
        {
            if (IsObjectiveFinished == false)
            {
                SubscribeToMessages(true);

                ShowObjectiveByFlag(showObjective);
            }
        }

        public virtual void ResetTimer(bool showObjective)
        {
            if (IsObjectiveFinished == false)
            {
                // Only the countdown is reset; restartTimerRemaining and timerComplete keep their
                // values.
                durationRemaining = durationToCount;

                SubscribeToMessages(true);

                ShowObjectiveByFlag(showObjective);
            }
        }

        public bool TimerIsAtStart()
        {
            return durationRemaining == durationToCount;
        }

        public void StopRestarting()
        {
            LogMessage("Artillery will no longer restart.");

            // Zeroing both counters makes the next expiry final, even for a timer set to -1
            // (restart forever).
            restartTimerCount = 0;
            restartTimerRemaining = 0;
        }

        private void ShowObjectiveByFlag(bool showObjective)
        {
            if (showObjective)
                ShowObjective();
            else
                HideObjective();
        }

        /// <summary>
        /// True only when expiry fails the objective; the succeed and ignore actions report false.
        /// </summary>
        public override bool completeOnMissionSuccess =>
            durationCompleteAction == DurationCompleteType.FailObjective;

        public override bool CheckForSuccess()
        {
            // The base result is discarded, and success comes only from a final expiry with the
            // SucceedObjective action.
            base.CheckForSuccess();

            if (timerComplete && durationCompleteAction == DurationCompleteType.SucceedObjective)
                return true;

            return false;
        }

        public override bool CheckForFailure()
        {
            base.CheckForFailure();

            // A true result from this linked-objective check stops every failure path below.
            if (CheckAllObjectivesForSuccessWhereThisIsTheLinkedTimerObjective())
                return false;

            // autoFailIfWeCantCompleteInTime and linkedTimerObjective are inherited. When the flag
            // is set, this objective fails early if it has more time left than the linked timer.
            if (autoFailIfWeCantCompleteInTime)
            {
                TimerObjective linkedTimerObjectiveObj = linkedTimerObjective.GetEncounterObject(Combat.ItemRegistry);

                if (linkedTimerObjectiveObj != null)
                {
                    if (!CanSucceedInTime(durationRemaining, durationType, linkedTimerObjectiveObj.durationRemaining, linkedTimerObjectiveObj.durationType, this))
                        return true;
                }
            }

            if (timerComplete && durationCompleteAction == DurationCompleteType.FailObjective)
                return true;

            return false;
        }

        /// <summary>
        /// Example: 3 rounds remaining against a linked timer at 2 rounds returns false, and 2
        /// against 2 returns true. Mismatched duration types cannot be compared, so an error is
        /// logged and true is returned.
        /// </summary>
        public static bool CanSucceedInTime(int myDurationRemaining, DurationType myDurationType, int linkedTimerDurationRemaining, DurationType linkedTimerDurationType, ObjectiveGameLogic objective)
        {
            if (myDurationType != linkedTimerDurationType)
            {
                string format = "CanSucceedInTime? - Linked timer DurationType mismatch. My durationType[{0}] - LinkedTimer DurationType[{1}] - assuming yes we can finish in time.";
                objective.LogError(string.Format(format, myDurationType, linkedTimerDurationType));
                return true;
            }

            if (myDurationRemaining <= linkedTimerDurationRemaining)
                return true;

            return false;
        }

        public void AdvanceTimer(MessageCenterMessage message)
        {
            // Ignores messages while the objective is inactive or already finished, so paused or
            // completed timers never count down.
            if (IsStatusActive == false || IsObjectiveFinished)
                return;

            LogObjective("Advance Timer Fired");

            // Instant timers are not decremented; they sit at 0 from ContractInitialize, so their
            // first call counts as expiry.
            if (durationType != DurationType.Instant)
                --durationRemaining;

            EncounterLayerParent.EnqueueLoadAwareMessage(new TimerUpdatedMessage(encounterObjectGuid));

            // Example: with durationToCount 3 and restartTimerCount 1, the ticks go 3, 2, 1, 0.
            // The restart resets the count to 3 and leaves 0 restarts, and the next run down to 0
            // is final and sets timerComplete.
            if (durationRemaining == 0)
            {
                EncounterLayerParent.EnqueueLoadAwareMessage(new TimerCompleteMessage(encounterObjectGuid));

                // A count of -1 restarts forever; otherwise a restart is used while any remain.
                if (restartTimerCount == -1 || restartTimerRemaining > 0)
                {
                    restartTimerRemaining--;
                    durationRemaining = durationToCount;
                    TimerComplete();
                }
                else
                {
                    timerComplete = true;
                    LogObjective($"Timer Complete. Duration complete action: [{durationCompleteAction}]");

                    // Queues an objective check now that timerComplete is set, so CheckForSuccess
                    // or CheckForFailure can act on it.
                    QueueCheckObjective();

                    switch (durationCompleteAction)
                    {
                        case DurationCompleteType.IgnoreObjective:
                            // IgnoreObjective means the objective is ignored, so it neither succeeds nor
                            // fails.
                            IgnoreObjective();
                            break;
                        case DurationCompleteType.FailObjective:
                            // Fail and succeed need no action here, because the queued check reads
                            // timerComplete and the configured action.
                            break;
                        case DurationCompleteType.SucceedObjective:
                            break;
                        default:
                            break;
                    }

                    TimerComplete();
                    TimerEnded();
                    
                    // Returns early so the final expiry does not queue a second check below.
                    return;
                }
            }

            // Non-final ticks and restarts still queue a check, which lets the linked-timer test
            // in CheckForFailure run on every tick.
            QueueCheckObjective();

            LogObjective("HERE IS WHAT I THINK durationRemaining IS!: " + durationRemaining);
        }

        /// <summary>
        /// Hook for subclasses, called on every expiry including restarts; it does nothing in this
        /// class.
        /// </summary>
        protected virtual void TimerComplete()
        {
            
        }

        /// <summary>
        /// Called only on the final expiry, after TimerComplete.
        /// </summary>
        protected virtual void TimerEnded()
        {
            LogObjective("timer is finished and won't restart any more.");
            timerStatus = TimerStatusType.NotRunning;
        }

        public override Localize.Text GetProgressText()
        {
            Localize.Text localText = base.GetProgressText();

            // Fills the placeholders in the base progress text with the remaining count and the
            // plural name of the duration unit.
            localText.Replace("[durationRemaining]", durationRemaining.ToString());
            localText.Replace("[pluralDurationType]", OccupyRegionObjective.GetPluralDurationType(durationType));

            return localText;
        }

        public override void OnEnterActive()
        {
            base.OnEnterActive();

            if (durationType == DurationType.Instant)
                AdvanceTimer(null);
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> runningList = base.Validate(encounterObjectDict);

            // Without SupportsInstantTimer, an Instant duration is rejected and the count must be
            // at least 1.
            if (SupportsInstantTimer == false && durationType == DurationType.Instant)
            {
                var errorEntry = EncounterObjectValidationEntry.CanNotBeSpecificValue(this, DisplayName, "durationType", DurationType.Instant.ToString());
                runningList.Add(errorEntry);
            }

            if (SupportsInstantTimer == false && durationToCount <= 0)
            {
                var errorEntry = EncounterObjectValidationEntry.RequiredMinimumValue(this, DisplayName, "durationToCount", 1, durationToCount);
                runningList.Add(errorEntry);
            }

            // Even with instant support, a zero or negative count is allowed only for Instant
            // timers.
            if (durationToCount <= 0 && durationType != DurationType.Instant)
            {
                var errorEntry = EncounterObjectValidationEntry.GenericGameLogicError(this, DisplayName, "durationToCount can only be 0 if durationType is set to Instant.");
                runningList.Add(errorEntry);
            }

            // -1 is the lowest allowed value and means restart forever.
            if (restartTimerCount < -1)
            {
                var errorEntry = EncounterObjectValidationEntry.RequiredMinimumValue(this, DisplayName, "restartTimerCount", -1, restartTimerCount);
                runningList.Add(errorEntry);
            }

            return runningList;
        }

        public override int Size()
        {
            // Counts one enum, four ints, a second enum and one bool, in the same order that Save
            // writes and Load reads them.
            return base.Size() +
                   ZENVORIA.Util.Serialization.StorageSpaceEnum(durationType) +
                   ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                   ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                   ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                   ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                   ZENVORIA.Util.Serialization.StorageSpaceEnum(durationCompleteAction) +
                   ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);

            stream.PutEnum(durationType);
            stream.PutInt(durationToCount);
            stream.PutInt(durationRemaining);
            stream.PutInt(restartTimerCount);
            stream.PutInt(restartTimerRemaining);
            stream.PutEnum(durationCompleteAction);
            stream.PutBool(timerComplete);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            durationType = stream.GetEnum<DurationType>();
            durationToCount = stream.GetInt();
            durationRemaining = stream.GetInt();
            restartTimerCount = stream.GetInt();
            restartTimerRemaining = stream.GetInt();
            durationCompleteAction = stream.GetEnum<DurationCompleteType>();
            timerComplete = stream.GetBool();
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
            // Serializes a fresh instance, so the template shows default field values.
            var template = new TimerObjective();
            return JSONSerializationUtility.ToJSON(template);
        }
    }
}
