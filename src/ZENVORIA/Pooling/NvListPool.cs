/*
 * Keeps released lists on one shared stack per element type and hands them out again, so buffers
 * are reused instead of allocated. The lock lets Claim and Release run from several threads.
 */
using System.Collections.Generic;

namespace ZENVORIA.Pooling
{
    /// <summary>
    /// Reuses temporary lists: Claim hands out an empty list, Release takes it back.
    /// </summary>
    public static class NvListPool<T>
    {
        private static readonly Stack<List<T>> free = new Stack<List<T>>();

        public static List<T> Claim(int capacity)
        {
            lock (free)
            {
                if (free.Count > 0)
                {
                    List<T> list = free.Pop();
                    // A reused list only grows: one with capacity 64, claimed with 16, keeps 64.
                    if (list.Capacity < capacity)
                    {
                        list.Capacity = capacity;
                    }
                    return list;
                }
            }
            return new List<T>(capacity);
        }

        public static void Release(List<T> list)
        {
            if (list == null)
            {
                return;
            }
            list.Clear();
            lock (free)
            {
                free.Push(list);
            }
        }
    }
}
