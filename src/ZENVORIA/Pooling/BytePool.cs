using System;
using System.Collections.Generic;

namespace ZENVORIA.Pooling
{
	public class BytePool
	{
		// Dictionary power of 2 byte arrays
		private Dictionary<uint, Queue<byte[]>> pool = new Dictionary<uint, Queue<byte[]>>(10);
		public bool CheckPut;

		#region Singleton
		static BytePool singleton;
		public static BytePool Singleton
		{
			get
			{
				if (singleton == null)
				{
					singleton = new BytePool();
				}

				return singleton;
			}
		}
		#endregion

		public byte[] GetByteArray (uint size)
		{
			if (size == 0)
			{
				throw new ArgumentException ("size == 0");
			}

			// Requests are rounded up to a power-of-two bucket. Asking for 100 bytes returns a
			// 128-byte array, which is longer than asked for.
			size = Pow2(size);

			Queue<byte[]> byteQueue = null;
			byte[] data = null;

			lock (this.pool)
			{
				if (!this.pool.TryGetValue(size, out byteQueue))
				{
					byteQueue = new Queue<byte[]>(10);
					this.pool[size] = byteQueue;
				}

				if (byteQueue.Count > 0)
				{
					data = byteQueue.Dequeue();
				}
				else
				{
					data = new byte[size];
				}
			}

			return data;
		}

		// returns a byte array back to the pool
		public void PutByteArray (byte[] bytes)
		{
			if (bytes == null)
			{
				throw new ArgumentException ("bytes == null");
			}

			Queue<byte[]> byteQueue = null;
			lock (this.pool)
			{
				// A queue exists only for lengths that GetByteArray has produced. An array of any
				// other length, such as 100, is not kept.
				if (this.pool.TryGetValue((uint)bytes.Length, out byteQueue))
				{
					if (CheckPut && byteQueue.Contains(bytes))
					{
						throw new ArgumentException("byte array already exists in pool!");
					}

					byteQueue.Enqueue (bytes);
				} // else byte array of this size is not pooled, let GC get it
			}
		}

		// Smallest power of 2 not less than num (at least 2)
		public static uint Pow2 (uint num)
		{
			// Sizes 0 and 1 both map to 2, the smallest bucket.
			if (num <= 1)
			{
				return 2;
			}

			// Here num > 1, so n is num - 1. The shifts copy the top set bit into every lower bit.
			// For example 100 becomes 99, then 127, then 128. An exact power stays the same: 64
			// becomes 63, then 64.
			int n = num > 0 ? (int)num - 1 : 0;
			n |= n >> 1;
			n |= n >> 2;
			n |= n >> 4;
			n |= n >> 8;
			n |= n >> 16;

			return (uint)(n + 1);
		}
	}
}
