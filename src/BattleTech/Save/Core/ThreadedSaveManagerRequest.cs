/*
 * Base for save-manager work run on a worker thread. A subclass's ThreadPoolManagerTask does the
 * work and reports through two queues, one of result messages and one of log entries, which
 * another thread drains with DequeueMessage and DequeueLog. The started, completed and cancelled
 * flags share one lock, progress has its own lock, and each queue is locked on itself, so polling
 * from outside never sees a half-updated value. The subclasses shown check for cancellation, call
 * StartTask, do their work and finish with CompleteTask, including when cancelled before starting.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace BattleTech.Save.Core
{
    public abstract class ThreadedSaveManagerRequest
    {
        /// <summary>
        /// Starts at -1 so the first request constructed gets ID 0; each constructor increments it
        /// before copying it into RequestID.
        /// </summary>
        private static int nextRequestID = -1;

        public int RequestID { get; private set; }

        private object lockObject = new object();
        private bool markedForCancellation;
        private bool started;
        private bool completed;
        protected WriteLocation WriteLocation { get; private set; }

        private Queue<MessageCenterMessage> messages = new Queue<MessageCenterMessage>();

        public class Log
        {
            public ZENVORIA.Logging.LogLevel level;
            public string message;

            public Log(ZENVORIA.Logging.LogLevel level, string message)
            {
                this.level = level;
                this.message = message;
            }
        }
        private Queue<Log> logs = new Queue<Log>();

        protected bool DebugLogging { get; private set; }

        /// <summary>
        /// Replaced by the runtime class name in the constructor, for example LoadBytesTask; the
        /// default stays only if that name is empty.
        /// </summary>
        private string typeName = "ThreadedSaveManagerRequest";

        protected ThreadedSaveManagerRequest(WriteLocation writeLocation, bool debugLogging)
        {
            nextRequestID++;
            RequestID = nextRequestID;
            this.WriteLocation = writeLocation;
            DebugLogging = debugLogging;

            Type type = this.GetType();
            if (type != null)
            {
                string t = type.Name;
                if (!string.IsNullOrEmpty(t))
                    typeName = t;
            }
        }

        public string TypeName { get { return typeName; } }

        public abstract void ThreadPoolManagerTask();

        public bool IsCompleted()
        {
            lock (lockObject)
            {
                return completed;
            }
        }

        public bool DidStart()
        {
            lock (lockObject)
            {
                return started;
            }
        }

        public bool IsMarkedForCancellation()
        {
            lock (lockObject)
            {
                return markedForCancellation;
            }
        }

        private float percentageCompleteNumerator = 0.0f;
        private float percentageCompleteDenominator = 1.0f;
        private object percentageCompleteLock = new object();
        /// <summary>
        /// Numerator divided by denominator, or 0 when the denominator is 0; CompleteTask sets both
        /// to 1, so a finished request reads 1.0.
        /// </summary>
        public float PercentageComplete
        {
            get
            {
                lock (percentageCompleteLock)
                {
                    if (percentageCompleteDenominator == 0.0f)
                        return 0.0f;

                    return percentageCompleteNumerator / percentageCompleteDenominator;
                }
            }
        }

        //DebugMessage messages
        public int NumMessagesQueued
        {
            get
            {
                lock (messages)
                {
                    return messages.Count;
                }
            }
        }
        /// <summary>
        /// Returns null instead of throwing when the queue is empty, so a caller can loop until
        /// null to drain it.
        /// </summary>
        public MessageCenterMessage DequeueMessage()
        {
            lock (messages)
            {
                if (messages.Count > 0)
                {
                    return messages.Dequeue();
                }
                return null;
            }
        }

        //DebugLogging messages
        public int NumLogsQueued
        {
            get
            {
                lock (logs)
                {
                    return logs.Count;
                }
            }
        }

        public Log DequeueLog()
        {
            lock (logs)
            {
                if (logs.Count > 0)
                {
                    return logs.Dequeue();
                }
                return null;
            }
        }

        /// <summary>
        /// Only sets a flag: the running task has to poll IsMarkedForCancellation to stop, and a
        /// task already past its last check finishes normally.
        /// </summary>
        public void Cancel()
        {
            lock (lockObject)
            {
                markedForCancellation = true;
            }
        }

        /// <summary>
        /// The completion message is queued before the completed flag is set, so any thread that
        /// sees IsCompleted true already finds that message in the queue.
        /// </summary>
        protected void CompleteTask()
        {
            SaveManagerRequestComplete message = new SaveManagerRequestComplete(RequestID);
            AddMessage(message);
            SetPercentageCompleteNumerator(1.0f);
            SetPercentageCompleteDenominator(1.0f);
            lock (lockObject)
            {
                completed = true;
            }
        }

        protected void StartTask()
        {
            lock (lockObject)
            {
                started = true;
            }
        }

        protected void SetPercentageCompleteNumerator(float value)
        {
            lock (percentageCompleteLock)
            {
                percentageCompleteNumerator = value;
            }
        }

        protected void SetPercentageCompleteDenominator(float value)
        {
            lock (percentageCompleteLock)
            {
                percentageCompleteDenominator = value;
            }
        }

        protected void AddMessage(MessageCenterMessage message)
        {
            if (message == null)
                return;

            lock (messages)
            {
                messages.Enqueue(message);
            }
        }

        protected void AddErrorMessage(string errorMessage)
        {
            AddMessage(ZENVORIA.Logging.LogLevel.Error, errorMessage);
        }

        protected void AddDebugMessage(string debugMessage)
        {
            if (!DebugLogging)
                return;
            AddMessage(ZENVORIA.Logging.LogLevel.Debug, debugMessage);
        }

        /// <summary>
        /// Null or empty text is dropped, so callbacks can pass their error string through
        /// unchecked; entries from AddDebugMessage are also dropped unless DebugLogging was set at
        /// construction.
        /// </summary>
        void AddMessage(ZENVORIA.Logging.LogLevel logLEvel, string message)
        {
            if (string.IsNullOrEmpty(message))
                return;

            Log log = new Log(logLEvel, message);
            lock (logs)
            {
                logs.Enqueue(log);
            }
        }

        /// <summary>
        /// Sleeps for 1ms between iterations of a polling loop.
        /// </summary>
        protected void LoopSleep()
        {
            Thread.Sleep(1);
        }

    }
}
