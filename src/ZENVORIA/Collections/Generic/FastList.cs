using System.Collections.Generic;

namespace ZENVORIA.Collections.Generic
{
	/// <summary>
	/// A list that can also remove in constant time by moving its last item into the gap, which
	/// does not keep the order.
	/// </summary>
	public class FastList<T> : List<T>
	{
		public FastList()
		{
		}

		public FastList(int capacity)
			: base(capacity)
		{
		}

		public FastList(IEnumerable<T> items)
			: base(items)
		{
		}

		public void RemoveAtFast(int index)
		{
			int last = Count - 1;
			this[index] = this[last];
			RemoveAt(last);
		}

		public bool RemoveFast(T item)
		{
			int index = IndexOf(item);
			if (index < 0)
			{
				return false;
			}
			RemoveAtFast(index);
			return true;
		}
	}
}
