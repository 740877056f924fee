using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace ZENVORIA.Threading {
    /// <summary>
    /// A manager that handles simple thread pool for running one-time tasks
    /// </summary>
    public sealed class SimpleThreadPool : IDisposable {
        /// <summary>
        /// Also serves as the lock object that orders QueueTask against Dispose.
        /// </summary>
        private readonly BlockingQueue<Action> tasks = new BlockingQueue<Action>();
        private readonly LinkedList<Thread> workers;
        private bool disposed = false;

        /// <summary>
        /// Set up the thread pool and start all threads.
        /// </summary>
        /// <param name="name">The common name for all of the threads in the pool.</param>
        /// <param name="size">The size of the thread pool. Goes directly to CPU utilization.</param>
        public SimpleThreadPool(string name, int size) {
            workers = new LinkedList<Thread>();
            // Create threads
            for (var i = 0; i < size; i++) {
                var worker = new Thread(Worker) {
                    Name = name + "-Worker " + i
                };
                workers.AddLast(worker);
                // Background threads don't keep the process alive at exit.
                worker.IsBackground = true;
                worker.Start();
            }
        }

        /// <inheritdoc cref="SimpleThreadPool(string, int)"/>
        public SimpleThreadPool(int size) : this("SimpleThreadPool", size) { }

        /// <summary>
        /// Blocks until all threads complete their current tasks, then destroys all threads
        /// </summary>
        /// <remarks>
        /// After Dispose(), no future tasks can be queued.
        /// </remarks>
        public void Dispose() {
            // Stop discards tasks that have not started, so Dispose waits only for tasks already
            // running.
            var needsJoin = false;
            lock (tasks) {
                if (!disposed) {
                    // Prevent finalizer from being called.
                    GC.SuppressFinalize(this);
                    disposed = true;
                    tasks.Stop();
                    needsJoin = true;
                }
            }

            // Joining happens outside the lock, so the wait doesn't hold it. Calling Dispose from
            // a task on this pool would make that worker join itself and never return.
            if (needsJoin) {
                foreach (var thread in workers) {
                    thread.Join();
                }
            }
        }

        /// <summary>
        /// Queue a task to be performed after all Enqueued tasks are completed. This does not cause immediate execution.
        /// </summary>
        public void QueueTask(Action task) {
            // Checking disposed under the same lock as Dispose means no task is accepted once Stop
            // has been decided.
            lock (tasks) {
                if (disposed) {
                    throw new ObjectDisposedException("Instance has already been disposed");
                }

                tasks.Enqueue(task);
            }
        }

        private void Worker() {
            Action task;

            // The loop ends once the queue is stopped. Exceptions are logged so that one failing
            // task doesn't end the worker.
            while (tasks.TryDequeue(out task)) {
                try {
                    task();
                }
                catch (Exception e) {
                    Debug.LogException(e);
                }
            }
        }
    }
}
