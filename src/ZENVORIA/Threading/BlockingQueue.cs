using System.Collections.Generic;
using System.Threading;

namespace ZENVORIA.Threading {
    /// <summary>
    /// thread-safe, unbounded, blocking queue
    /// </summary>
    public class BlockingQueue<T> {
        /// <summary>
        /// The queue is also the monitor for every lock, Wait and Pulse in this class.
        /// </summary>
        private readonly Queue<T> queue = new Queue<T>();
        private bool stopped;
        
        public int Count {
            get {
                lock (queue)
                    return queue.Count;
            }
        }

        /// <returns> false if already stopped, otherwise true </returns>
        public bool Enqueue(T item) {
            lock (queue) {
                if (stopped) return false;
                queue.Enqueue(item);
                // Wakes one waiting consumer. TryDequeue passes the wake-up on when items remain.
                Monitor.Pulse(queue);
            }

            return true;
        }

        /// <returns> false if stopped, or true if item was dequeued sucessfully</returns>
        public bool TryDequeue(out T t) {
            lock (queue) {
                if (stopped) {
                    t = default(T);
                    return false;
                }

                // Loops because a woken consumer may find the item already taken by another
                // consumer.
                while (queue.Count == 0) {
                    Monitor.Wait(queue);
                    if (stopped) {
                        t = default(T);
                        return false;
                    }
                }

                t = queue.Dequeue();
                if (queue.Count > 0) {
                    // Try to avoid unnecessary wake-ups
                    Monitor.Pulse(queue);
                }

                return true;
            }
        }

        /// <summary>
        /// Signal to wake up all threads, clear the queue, and prevent more data from being enqueued.
        /// </summary>
        public void Stop() {
            // Calling this twice does nothing more. Pending items are discarded, and PulseAll
            // releases every waiting consumer, which then returns false.
            lock (queue) {
                if (stopped) return;
                stopped = true;
                queue.Clear();
                Monitor.PulseAll(queue);
            }
        }
    }
}
