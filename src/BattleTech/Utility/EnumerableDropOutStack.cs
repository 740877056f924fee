/*
 * Fixed-capacity stack over a ring buffer: once it is full, each Push overwrites the oldest item
 * and the count stays at the capacity.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace BattleTech.Utility {
    [System.Serializable]
    public class EnumerableDropOutStack<T> : IEnumerable<T> {
        protected readonly T[] _items;
        int _top, _count;

        /// <summary>
        /// Capacity must be at least 1, since Push indexes the array and takes a modulo by its
        /// length.
        /// </summary>
        public EnumerableDropOutStack(int capacity) {
            _items = new T[capacity];
        }

        public virtual void Push(T item) {
            _count++;
            _count     = _count > _items.Length ? _items.Length : _count;
            _items[_top] = item;
            // _top is the next slot to write. With capacity 3, pushing a, b, c, d leaves [d, b, c]
            // with _top 1, so a has been dropped.
            _top         = (_top + 1) % _items.Length;
        }

        public virtual T Pop() {
            _count--;
            _count = _count < 0 ? 0 : _count;
            _top   = (_items.Length + _top - 1) % _items.Length;
            return _items[_top];
        }

        public virtual T Peek() {
            return _items[(_items.Length + _top - 1) % _items.Length];
        }

        public virtual int Count() {
            return _count;
        }

        public virtual T GetItem(int index) {
            if (index > Count()) {
                throw new InvalidOperationException("Index out of bounds");
            }

            // Index 0 is the newest item: in the state above, indices 0, 1 and 2 give d, c and b.
            return _items[(_items.Length + _top - (index + 1)) % _items.Length];
        }

        public virtual T GetItem(Func<T, bool> whereExpression) {
            // Scans the whole backing array in slot order, not newest first.
            return _items.FirstOrDefault(whereExpression);
        }

        public virtual void Clear() {
            _count = 0;
        }

        public virtual IEnumerator<T> GetEnumerator() {
            for (int i = 0; i < Count(); i++) {
                yield return GetItem(i);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
