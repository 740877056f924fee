/*
 * Recycles T instances through a queue that Get and Put lock; Get builds a new T when the queue is
 * empty.
 */
using System;
using System.Collections.Generic;

namespace ZENVORIA.Pooling
{
	public class BasicObjectPool<T> where T : new()
	{
		private Queue<T> pool;
		public bool CheckPuts;

		public BasicObjectPool (uint prealloc)
		{
			this.pool = new Queue<T>((int)prealloc);
		}

		public T Get()
		{
			lock (this.pool)
			{
				if (this.pool.Count == 0)
				{
					return new T();
				}

				return this.pool.Dequeue();
			}
		}

		public void Put(T obj)
		{
			lock (this.pool)
			{
				// Contains scans the whole queue, so this duplicate check costs time linear in
				// pool size.
				if (CheckPuts && this.pool.Contains(obj))
				{
					throw new ArgumentException("object already exists in pool!");
				}
				this.pool.Enqueue(obj);
			}
		}
	}
}
