/*
 * Lets code on any thread queue an action to run later on the Unity main thread, inside this
 * component's Update. The queue is static and locked by both Synchronize and Update. Each frame
 * only the head entry is examined. It runs when its condition is null or true, is dropped if its
 * condition or callback throws or its waiting time reaches the timeout, and otherwise ages by the
 * frame time. Entries behind a waiting head wait with it, so order stays first in, first out.
 */
using System;
using ZENVORIA.Logging;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    public class ThreadUtility : MonoBehaviour
    {
        private static readonly ILog logger = Logger.GetLogger("ThreadSynchronizationUtility");
        private static readonly Queue<SynchronizedAction> _callbacks = new Queue<SynchronizedAction>();

        /// <summary>
        /// The timeout is in milliseconds and only starts counting once the entry reaches the head.
        /// For example, at about 16.7 ms per frame, a condition that never becomes true is dropped
        /// after roughly 31 frames.
        /// </summary>
        public static void Synchronize(Action callback, Func<bool> condition = null, float millisecondsTimeout = 500f)
        {
            lock(_callbacks)
            {
                _callbacks.Enqueue(new SynchronizedAction
                {
                    Callback = callback,
                    Condition = condition,
                    Timeout = millisecondsTimeout
                });
            }
        }

        /// <summary>
        /// The callback runs while the lock is held, so Synchronize calls from other threads block
        /// until it returns; a callback on this thread may still call Synchronize because the lock
        /// is reentrant.
        /// </summary>
        private void Update()
        {
            lock(_callbacks)
            {
                if(_callbacks.Count == 0)
                {
                    return;
                }
                SynchronizedAction action = _callbacks.Peek();
                bool ready;
                try
                {
                    ready = action.IsReady();
                }
                catch(Exception exception)
                {
                    // A condition that throws drops its callback, as a throwing callback does.
                    _callbacks.Dequeue();
                    logger.LogException("Thread Callback Condition Failed", exception);
                    return;
                }
                if(ready)
                {
                    try
                    {
                        action.Callback();
                    }
                    catch(Exception exception)
                    {
                        logger.LogException("Thread Callback Failed", exception);
                    }
                    finally
                    {
                        // Runs in finally, so the head is removed whether the callback succeeds or
                        // throws.
                        _callbacks.Dequeue();
                    }
                }
                else if(action.MillisecondsElapsed >= action.Timeout)
                {
                    _callbacks.Dequeue();
                    logger.LogError("Dropped callback request");
                }
                else
                {
                    // Time.deltaTime is in seconds, so it is multiplied by 1000 to match the
                    // millisecond timeout.
                    action.MillisecondsElapsed += Time.deltaTime * 1000;
                }
            }
        }

        private class SynchronizedAction
        {
            public Action Callback
            {
                get; set;
            }

            public Func<bool> Condition
            {
                get; set;
            }

            public float MillisecondsElapsed
            {
                get; set;
            }

            public float Timeout
            {
                get; set;
            }

            /// <summary>
            /// A null condition counts as ready, so such callbacks run on the first frame they
            /// reach the head.
            /// </summary>
            public bool IsReady()
            {
                return Condition == null || Condition();
            }
        }
    }
}
