/*
 * Plays queued pilot or computer voice-over lines one after another, with a gap between lines, and
 * signals completion through a callback and a message. StartQueue begins playback unless
 * AudioEventManager already reports an active queue. PlayNextQueuedVO dequeues an entry and skips
 * entries that fail to play; either the audio end callback or a 5-second timeout then moves on to
 * the next line. Completion fires queueCompleteDelay seconds after the first line that plays, or
 * when the queue runs dry, and ends by handing control back to AudioEventManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using ZENVORIA.Logging;

namespace BattleTech
{
    /// <summary>
    /// One queued line; isComputerEvent decides whether computerVOEvent or voEvent (with voActor)
    /// is used.
    /// </summary>
    public class QueuedVOData
    {
        public bool isComputerEvent;
        public VOEvents voEvent;
        public ComputerVOEvents computerVOEvent;
        public AbstractActor voActor;
        /// <summary>
        /// Set by the first end report, whether from the audio callback or the timeout, so later
        /// reports for the same line are ignored.
        /// </summary>
        public bool hasCompleted;

        public QueuedVOData(VOEvents voEvent, ComputerVOEvents computerVOEvent, bool computerEvent, AbstractActor voActor)
        {
            this.voEvent = voEvent;
            this.voActor = voActor;
            this.isComputerEvent = computerEvent;
            this.computerVOEvent = computerVOEvent;

            this.hasCompleted = false;
        }

        public override string ToString()
        {
            if(isComputerEvent)
            {
                return "ComputerVOEvent: " + computerVOEvent.ToString();
            }
            return "VOEvent: " + voEvent.ToString();
        }
    }

    public class VOQueue : MonoBehaviour
    {
        public string queueId;
        public List<QueuedVOData> queueData;
        /// <summary>
        /// Audio object of the line now playing, or null between lines.
        /// </summary>
        public AkGameObj activeAudioObject;
        public bool queueActive;
        /// <summary>
        /// Guards against issuing completion twice; it is set as soon as a delayed completion is
        /// scheduled, so other paths do not schedule or publish another.
        /// </summary>
        public bool hasCalledQueueComplete;

        [System.NonSerializedAttribute]
        [fastJSON.JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("AudioEvents");

        private MessageCenterMessage queueCompleteMessage;
        private AkCallbackManager.EventCallback queueCompleteCallback;
        /// <summary>
        /// A negative value means completion waits until the queue drains. Zero or more means
        /// completion follows that many seconds after the first line that plays; zero also makes
        /// StartQueue publish completion at once.
        /// </summary>
        public float queueCompleteDelay = -1.0f;

        /// <summary>
        /// StopAllCoroutines runs first, so delays or timeouts still pending from an earlier run
        /// cannot act on the new queue.
        /// </summary>
        public void Init(string id, float queueCompleteDelay, MessageCenterMessage queueCompleteMessage, AkCallbackManager.EventCallback queueCompleteCallback)
        {
            StopAllCoroutines();

            this.queueId = id;
            this.queueData = new List<QueuedVOData>();
            this.activeAudioObject = null;
            this.queueCompleteDelay = queueCompleteDelay;
            this.queueCompleteMessage = queueCompleteMessage;
            this.queueCompleteCallback = queueCompleteCallback;
            this.queueActive = false;
            this.hasCalledQueueComplete = false;
        }

        public void AddQueueData(QueuedVOData data)
        {
            queueData.Add(data);
        }

        /// <summary>
        /// Takes entries in the order they were added and returns null when the list is empty.
        /// </summary>
        public QueuedVOData GetQueueData()
        {
            QueuedVOData ret = null;

            if(queueData.Count > 0)
            {
                ret = queueData[0];

                queueData.RemoveAt(0);
            }
            return ret;
        }

        /// <summary>
        /// With queueCompleteDelay -1 and two entries, playback starts after initialDelay and
        /// completion waits. With no entries, completion is published right away.
        /// </summary>
        public void StartQueue(float initialDelay)
        {
            if(AudioEventManager.QueueActive)
            {
                logger.LogWarning(" StartVOQueue attempted to start queue " + this.queueId + ", but another queue was already active: " + AudioEventManager.ActiveQueue.queueId);
                return;
            }

            this.queueActive = true;
            bool finalize = this.queueCompleteDelay == 0f;

            if (queueData.Count > 0)
            {
                StartCoroutine(DelayQueuedVO(initialDelay));
            }
            else
            {
                finalize = true;
            }

            if (finalize && !hasCalledQueueComplete)
            {
                PublishQueueCompleteMessage();
            }
        }

        /// <summary>
        /// A delay of zero or less plays the next line immediately; this is also how lines are
        /// spaced by QueuedAudioDelay.
        /// </summary>
        public IEnumerator DelayQueuedVO(float delay)
        {
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }

            PlayNextQueuedVO();
        }

        /// <summary>
        /// Reports the line as ended with AK_EndOfEvent after the timeout, so the queue advances
        /// even if the audio engine never calls back; hasCompleted stops a double advance.
        /// </summary>
        public IEnumerator VOTimeoutCallback(VOQueue queue, QueuedVOData eventData, float timeout)
        {
            if (timeout > 0f)
            {
                yield return new WaitForSeconds(timeout);
            }
            VOQueueAudioCallback(eventData, AkCallbackType.AK_EndOfEvent, null);
        }

        /// <summary>
        /// Computer lines use the global audio object. Pilot lines use the actor's audio object
        /// when the actor has a GameRep.
        /// </summary>
        public void PlayNextQueuedVO()
        {
            if(queueData.Count > 0)
            {
                QueuedVOData eventData = GetQueueData();
                bool eventPlayed = false;

                activeAudioObject = null;
                if (eventData.isComputerEvent)
                {
                    activeAudioObject = WwiseManager.GlobalAudioObject;
                    eventPlayed = AudioEventManager.PlayComputerVO(eventData.computerVOEvent, VOQueueAudioCallback, eventData);
                }
                else
                {
                    if (eventData.voActor != null && eventData.voActor.GameRep != null)
                    {
                        activeAudioObject = eventData.voActor.GameRep.audioObject;
                    }
                    eventPlayed = AudioEventManager.PlayPilotVO(eventData.voEvent, eventData.voActor, VOQueueAudioCallback, eventData, true);
                }

                // If the line did not play, this recurses to the next entry, so a run of failures
                // drains the queue and ends in completion.
                if(eventPlayed)
                {
                    StartCoroutine(VOTimeoutCallback(this, eventData, 5f));
                    // Only the first line that plays schedules the delayed completion.
                    if(queueCompleteDelay >= 0f && !hasCalledQueueComplete)
                    {
                        hasCalledQueueComplete = true;
                        StartCoroutine(DelayQueueCompleteMessage(queueCompleteDelay));
                    }
                }
                else
                {
                    PlayNextQueuedVO();
                }
            }
            else if(!hasCalledQueueComplete)
            {
                PublishQueueCompleteMessage();
            }
        }

        /// <summary>
        /// Only the first end report for a line forwards the callback and schedules the next line
        /// after QueuedAudioDelay (0.3 seconds unless set otherwise).
        /// </summary>
        public void VOQueueAudioCallback(object in_cookie, AkCallbackType in_type, object in_info)
        {
            StopCoroutine("VOTimeoutCallback");

            QueuedVOData eventData = in_cookie as QueuedVOData;

            if(eventData.hasCompleted)
            {
                return;
            }

            eventData.hasCompleted = true;

            if (eventData.isComputerEvent == (WwiseManager.GlobalAudioObject == true))
            {
                AudioEventManager.ComputerVOAudioCallback(in_cookie, in_type, in_info);
            }
            else
            {
                // Pilot lines go to the actor's pilot representation when there is one, otherwise
                // to the manager's generic pilot callback.
                if (eventData.voActor != null && eventData.voActor.GameRep != null)
                {
                    eventData.voActor.GameRep.pilotRep.AudioCallback(in_cookie, in_type, in_info);
                }
                else
                {
                    AudioEventManager.PilotVOAudioCallback(in_cookie, in_type, in_info);
                }
            }
            activeAudioObject = null;

            StartCoroutine(DelayQueuedVO(AudioEventManager.AudioConstants.QueuedAudioDelay));
        }

        /// <summary>
        /// Sets the flag before waiting, so no other path publishes completion during the delay.
        /// </summary>
        public IEnumerator DelayQueueCompleteMessage(float delay)
        {
            hasCalledQueueComplete = true;
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }

            PublishQueueCompleteMessage();
        }

        /// <summary>
        /// Reads and clears the message and callback before using them, so a second call only
        /// finalizes again. The callback gets no cookie and AK_EndOfEvent.
        /// </summary>
        private void PublishQueueCompleteMessage()
        {
            MessageCenterMessage msg = this.queueCompleteMessage;
            hasCalledQueueComplete = true;
            this.queueCompleteMessage = null;

            if(queueCompleteCallback != null)
            {
                queueCompleteCallback(null, AkCallbackType.AK_EndOfEvent, null);
                queueCompleteCallback = null;
            }

            if (msg != null)
            {
                UnityGameInstance.BattleTechGame.Combat.MessageCenter.PublishMessage(msg);
            }
            FinalizeQueue();
        }

        /// <summary>
        /// The queue is marked inactive and passed to AudioEventManager; if completion came early,
        /// the coroutines can still play its remaining entries.
        /// </summary>
        private void FinalizeQueue()
        {
            this.queueActive = false;
            this.activeAudioObject = null;

            AudioEventManager.StartNextVOQueue(this);
        }
    }
}
