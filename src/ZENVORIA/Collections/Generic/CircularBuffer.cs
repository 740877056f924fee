using System;
using System.Collections;
using System.Collections.Generic;


namespace ZENVORIA.Collections.Generic
{
	/// <summary>
	/// Fixed-capacity ring where, once full, each Append discards the oldest item. One array slot
	/// always stays unused so that head == tail means empty.
	/// </summary>
	public class CircularBuffer<T> : IEnumerable<T>
	{
		public CircularBuffer(int bufferSize)
		{
			if (bufferSize <= 0)
				throw new ArgumentException("bufferSize must be > 0");
			
			this.bufferSize = bufferSize + 1; // the increment here is to allow us to discern between overrun and empty conditions
			
			// A capacity of 8 gives an array of 9.
			items = new T[this.bufferSize];
			head = 0;
			tail = 0;
		}
		
		public int Capacity
		{
			get { return bufferSize-1; }
			set
			{
				if (value <= 0)
					throw new ArgumentException("Capacity must be > 0", "value");
				
				// don't need to do anything if same size
				// we remember the buffer is one bigger than this int mostly for internally queries
				if (value + 1 == bufferSize)
					return;
				
				// to resize, clone the items back in
				// it's a little inefficient, but that's tough luck,
				// means you chose a bad capacity or had to modify it after seeing some contents
				var list = new List<T>(this);
				
				// Old contents are re-appended into the fresh array. Append drops the oldest once
				// more than value items arrive.
				bufferSize = value + 1;
				items = new T[bufferSize];
				head = 0;
				tail = 0;
				
				int back = list.Count - value;
				int start = back > 0 ? back : 0;
				int end = value < list.Count ? value : list.Count;
				int count = end + start;
				
				for (int i = 0; i < count; ++i)
					Append(list[i]);
				
			}
		}
		
		public bool IsEmpty { get { return head == tail; } }
		
		public int Count
		{
			get
			{
				if (tail < head)
					return bufferSize - head + tail;
				
				return tail-head;
			}
		}
		
		private int MapIndex(int index)
		{
			if (index < 0)
				throw new IndexOutOfRangeException("index out of range: " + index);
			
			if (tail < head)
			{
				int offset = bufferSize - head + tail;

				if (index >= offset)
					throw new IndexOutOfRangeException("index out of range: " + index);
				
				// Logical index 0 is the slot at head, which holds the oldest item.
				return (head + index) % bufferSize;
			}
			else
			{
				return (head + index) % bufferSize;
			}
		}
		
		public T this[int index]
		{
			get { return items[MapIndex(index)]; }
			set { items[MapIndex(index)] = value; }
		}

		public void Clear()
		{
			head = 0;
			tail = 0;
			// Clearing the array releases references still held by old slots.
			System.Array.Clear(items, 0, items.Length);
		}

		// true when adding wraps around and saturates buffer
		public bool Append(T item)
		{
			// Writes first, then advances. Returns true when tail reaches head and the oldest item
			// is discarded by moving head.
			items[tail] = item;
			tail = (tail + 1) % bufferSize;
			if (tail == head)
			{
				head = (head + 1) % bufferSize;
				return true;
			}
			return false;
		}
		
		#region IEnumerable<T>
		
		struct Enumerator : IEnumerator<T>
		{
			public Enumerator(CircularBuffer<T> buffer)
			{
				this.buffer = buffer;
				i = -1;
			}
			
			public T Current { get { return buffer[i];	} }
			object IEnumerator.Current { get { return buffer[i];	} }
			
			/// <summary>
			/// Reads Count on every step, so items appended during enumeration are seen.
			/// </summary>
			public bool MoveNext() { if (i + 1 >= buffer.Count) return false; ++i; return true; }
			
			public void Reset() {	i = -1; }
			
			public void Dispose() {	buffer = null;	}
			
			int i;
			CircularBuffer<T> buffer;
		}

		public IEnumerator<T> GetEnumerator() { return new Enumerator(this); }
		
		IEnumerator IEnumerable.GetEnumerator() { return new Enumerator(this); }
		#endregion
		
		T[] items;
		int bufferSize;
		int head;
		int tail;
	}
}
