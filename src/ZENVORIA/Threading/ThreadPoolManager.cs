using System;
using UnityEngine;

namespace ZENVORIA.Threading {
    // This class is similar to the Unity Coroutine delegation... but it uses threads!
    public class ThreadPoolManager : LazySingletonBehavior<ThreadPoolManager> {
        /// <summary>
        /// Read only when the pool is created. A change takes effect after the pool is stopped and
        /// created again.
        /// </summary>
        public int maxConcurrency = 1;

        public bool dontDestroyOnLoad = true;

        private SimpleThreadPool threadPool;

        private object lockObj = new object();

        protected override void Awake() {
            base.Awake();

            SingletonInit(dontDestroyOnLoad);
        }

        public void QueueTask(Action task) {
            // Tasks are dropped without error once appShuttingDown is set.
            if (appShuttingDown) return;

            if (task == null) throw new ArgumentNullException("task");

            // The lock ensures that concurrent callers create a single pool.
            lock (lockObj) {
                if (threadPool == null) {
                    Debug.Log("Starting ThreadPool with " + maxConcurrency + " thread(s).", this);
                    threadPool = new SimpleThreadPool(maxConcurrency);
                }

                threadPool.QueueTask(task);
            }
        }

        private void BlockingStopThreads() {
            // Dispose runs after lockObj is released, so a running task that calls QueueTask
            // does not wait on the stop. A later QueueTask starts a new pool. A second stop does
            // nothing, because threadPool is null by then.
            SimpleThreadPool pool;
            lock (lockObj) {
                pool = threadPool;
                threadPool = null;
            }
            if (pool != null) {
                Debug.Log("Stopping ThreadPool", this);
                pool.Dispose();
                Debug.Log("Threadpool stopped");
            }
        }

        protected void OnZENVORIAApplicationQuit() {
            BlockingStopThreads();
        }

        protected override void OnDestroy() {
            base.OnDestroy();

            BlockingStopThreads();
        }
    }
}
