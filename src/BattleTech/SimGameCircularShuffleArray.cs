/*
 * Hands out the elements of a fixed array in random order with no repeats, then reshuffles and
 * starts over. A shuffled index permutation is walked by nextIndex; the data array itself is never
 * reordered.
 */
using System;

namespace BattleTech
{
    public class SimGameCircularShuffleArray<T>
    {
        public int Length
        {
            get { return array.Length; }
        }

        public int NextIndex
        {
            get { return nextIndex % Length; }
        }

        public SimGameCircularShuffleArray(T[] array)
        {
            this.array = array;
            // Seeded from the millisecond field of the current time, a value from 0 to 999.
            networkRandom = new NetworkRandom {seed = DateTime.Now.Millisecond};
            Reset();
        }

        /// <summary>
        /// Reads the current slot and advances. Past the end, Get fails, Reset reshuffles and slot
        /// 0 of the new order is returned: with 3 elements, calls 1 to 3 give one permutation and
        /// call 4 starts a fresh one. An empty array yields default(T).
        /// </summary>
        public T GetNext()
        {
            T result;
            if (!Get(nextIndex++, out result))
            {
                Reset();
                Get(nextIndex++, out result);
            }
            return result;
        }

        public void Reset()
        {
            SetIndexArray();
            Utilities.Shuffle(indexArray, networkRandom);
            nextIndex = 0;
        }

        bool Get(int index, out T outParm)
        {
            outParm = default;
            if (index < 0 || index >= array.Length || index >= indexArray.Length)
            {
                return false;
            }

            int dataIdx = indexArray[index];

            outParm = array[dataIdx];
            return true;
        }

        private void SetIndexArray()
        {
            indexArray = new int[array.Length];
            for (int i = 0; i < indexArray.Length; i++)
            {
                indexArray[i] = i;
            }
        }

        int nextIndex = 0;
        int[] indexArray;
        T[] array;
        NetworkRandom networkRandom;
    }
}
