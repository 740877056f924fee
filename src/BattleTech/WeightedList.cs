/*
 * Picks items from a list in a mode set by WeightedListType flags: in order, reversing on each
 * refill, uniformly at random, or by weight. rootList keeps every item. activeList, together with
 * the parallel uses and activeWeights lists in listCore, holds what remains of the current pass,
 * and GetNext removes items from these lists as they are used up. Reset refills the pass from
 * rootList. Export and Import carry both item lists as they are, and the core state as bytes
 * through Serializer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech {
    public class WeightedList<T> : IEnumerable<T> {
        private List<T> rootList = new List<T>();
        private List<T> activeList = new List<T>();
        /// <summary>
        /// Holds every field except the items, so that state can be serialized in one call; the
        /// properties below only forward to it.
        /// </summary>
        private WeightedListCore listCore = new WeightedListCore();

        protected bool isReverse { get { return this.listCore.isReverse; } set { this.listCore.isReverse = value; } }
        protected WeightedListType _type { get{ return this.listCore.underscoreType; } set { this.listCore.underscoreType = value; } }
        public WeightedListType Type { get { return _type; } }
        protected List<int> rootWeights { get{ return this.listCore.rootWeights; } set { this.listCore.rootWeights = value; } }
        protected List<int> activeWeights { get{ return this.listCore.activeWeights; } set { this.listCore.activeWeights = value; } }
        protected List<int> uses { get{ return this.listCore.uses; } set { this.listCore.uses = value; } }
        protected int maxUses { get { return this.listCore.maxUses; } set { this.listCore.maxUses = value; } }

        /// <summary>
        /// Both lists are handed out by reference, so later changes to them appear in this object.
        /// </summary>
        public void Export(out List<T> rootList, out List<T> activeList, out byte[] coreBytes) {
            rootList = this.rootList;
            activeList = this.activeList;
            coreBytes = Serializer.Serialize(this.listCore, SerializationTarget.All, TargetMaskOperation.HAS_ANY);
        }

        /// <summary>
        /// Uses the private constructor, so no Reset runs and the pass resumes as it was exported.
        /// </summary>
        public static WeightedList<T> Import(List<T> rootList, List<T> activeList, byte[] coreBytes) {
            return new WeightedList<T> { 
                listCore = Serializer.Deserialize<WeightedListCore>(coreBytes, SerializationTarget.All, TargetMaskOperation.HAS_ANY),
                rootList = rootList,
                activeList = activeList,
            };
        }

        public int Count { get { return rootList.Count; } }

        public int ActiveListCount { get { return activeList.Count; } }

        private WeightedList() {
        }

        /// <summary>
        /// elementWeights is read only for WeightedRandom and must line up with elements. With no
        /// elements the constructor returns before Reset, and the pass stays empty until items are
        /// added.
        /// </summary>
        public WeightedList(WeightedListType type, List<T> elements = null, List<int> elementWeights = null, int useCount = 0) {
            this._type = type;
            this.maxUses = useCount;

            if (elements == null || elements.Count < 1) return;

            rootList.AddRange(elements);

            if ((this.Type & WeightedListType.WeightedRandom) != 0) rootWeights.AddRange(elementWeights);

            Reset();
        }

        public T this[int i] {
            get { return rootList[i]; }
        }

        public T Find(Predicate<T> match) {
            return rootList.Find(match);
        }

        public bool Contains(T element) {
            return rootList.Contains(element);
        }

        public bool ActiveListContains(T element) {
            return activeList.Contains(element);
        }

        /// <summary>
        /// Items added mid-pass join the end of the current pass with zero uses.
        /// </summary>
        public void Add(T element, int elementWeight = 0 ) {
            this.rootList.Add(element);
            this.activeList.Add(element);
            this.uses.Add(0);
            if ( (this.Type & WeightedListType.WeightedRandom ) != 0 ) {
                this.rootWeights.Add(elementWeight);
                this.activeWeights.Add(elementWeight);
            }
        }

        public void AddRange(IEnumerable<T> keys) {
            foreach (T k in keys) {
                this.Add(k);
            }
        }

        public void Insert(T element, int idx, int elementWeight = 0) {
            this.rootList.Insert(idx, element);
            // An index past the end of the active list appends there, so active positions can
            // drift from root positions.
            if (idx < this.activeList.Count) this.activeList.Insert(idx, element);
            else this.activeList.Add(element);
            if (idx <= this.uses.Count) this.uses.Insert(idx, 0);
            else this.uses.Add(0);

            if ((this.Type & WeightedListType.WeightedRandom) != 0) {
                this.rootWeights.Insert(idx, elementWeight);
                if (idx < this.activeWeights.Count) this.activeWeights.Insert(idx, elementWeight);
                else this.activeWeights.Add(elementWeight);
            }
        }

        public void RemoveAt(int index) {
            if (index < 0 || index >= rootList.Count) return;   //Out of bounds

            Remove(rootList[index]);
        }

        /// <summary>
        /// Removes the first match. uses and activeWeights follow the active position while
        /// rootWeights follows the root position, so both indices are read before anything is
        /// removed.
        /// </summary>
        public void Remove(T element) {
            if (!rootList.Contains(element)) return;

            int rootIdx = rootList.IndexOf(element);
            int activeIdx = -1;
            rootList.Remove(element);
            if (activeList.Contains(element)) {
                activeIdx = activeList.IndexOf(element);
                activeList.Remove(element);
                uses.RemoveAt(activeIdx);
            }

            if ((Type & WeightedListType.WeightedRandom) != 0) {
                rootWeights.RemoveAt(rootIdx);
                if (activeIdx >= 0) activeWeights.RemoveAt(activeIdx);
            }
        }

        public void Reset(bool useReverse = false) {
            if (useReverse) {
                // Each reversing reset flips direction again, so a PingPong list A, B, C yields A,
                // B, C, then C, B, A, then A, B, C.
                isReverse = !isReverse;
            }

            activeList.Clear();
            activeList.AddRange(rootList);

            activeWeights.Clear();
            activeWeights.AddRange(rootWeights);

            if (isReverse) {
                activeList.Reverse();
                activeWeights.Reverse();
            }

            uses.Clear();
            for (int i = 0; i < activeList.Count; i++) {
                uses.Add(0);
            }
        }

        /// <summary>
        /// Throws when rootList is empty. When the pass is used up, it refills the pass or, if
        /// resetIfEmpty is false, returns the default value of T.
        /// </summary>
        public T GetNext(bool resetIfEmpty = true) {
            if ( rootList == null || activeList == null || rootList.Count < 1) throw new Exception("Weighted list must have at least one element");

            //When the active list is empty
            if (activeList.Count == 0) {
                if (resetIfEmpty) Reset(((this.Type & WeightedListType.PingPong) != 0));
                else return default(T);
            }

            // Get the index
            int idx = 0;
            // PureRandom is checked first; with neither random flag set the index stays 0, so
            // picks go front to back.
            if ((this._type & WeightedListType.PureRandom) != 0) {
                idx = UnityEngine.Random.Range(0, activeList.Count);
            } else if ((this._type & WeightedListType.WeightedRandom) != 0) {
                idx = SimGameState.GetWeightedResult(activeWeights, UnityEngine.Random.Range(0.0f, 1.0f));
            }

            // Guards the index returned by the weighted pick before it is used.
            if (idx >= activeList.Count) {
                throw new Exception(string.Format("Weighted list attempting to pull index {0} out of an active array of {1}", idx, activeList.Count));
            }

            // Found an element!
            T element = activeList[idx];

            // Increment usage of this element
            uses[idx]++;
            
            // Cull out used-up elements
            if ((this._type & (WeightedListType.UseOnce | WeightedListType.Sequential | WeightedListType.PingPong)) != 0 ||
                ((this._type & WeightedListType.UseMultipleTimes) != 0 && uses[idx] > maxUses)) {
                // UseOnce, Sequential and PingPong drop an item after one pick. UseMultipleTimes
                // drops it once its count exceeds maxUses, so with maxUses 2 an item is returned
                // three times per pass.
                activeList.RemoveAt(idx);
                uses.RemoveAt(idx);
                if ((this._type & WeightedListType.WeightedRandom) != 0) activeWeights.RemoveAt(idx);
            }

            // Return the element
            return element;
        }

        /// <summary>
        /// Returns a copy of all items, so changing it does not affect the list.
        /// </summary>
        public List<T> ToList() {
            return new List<T>(this.rootList);
        }

        /// <summary>
        /// Enumeration and indexing cover every item, not only those left in the current pass.
        /// </summary>
        public IEnumerator<T> GetEnumerator() {
            return rootList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return rootList.GetEnumerator();
        }
    }
}
