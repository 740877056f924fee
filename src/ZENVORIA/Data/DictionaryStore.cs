/*
 * Stores items of type T under string ids in a dictionary, optionally tagged with a name that
 * appears in lookup errors. It offers strict lookup, tolerant lookup and create-on-demand lookup,
 * and it exposes an untyped GetObject for callers that know only IDataItemStore<string>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZENVORIA.Logging;

namespace ZENVORIA.Data
{
	public class DictionaryStore<T> : IDataItemStore<string, T>, IEnumerable<KeyValuePair<string, T>>, IEnumerable, IDataItemStore<string> where T : new()
	{
		private string name;

		private Dictionary<string, T> items = new Dictionary<string, T>();

		public DictionaryStore()
		{
		}

		public DictionaryStore(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public bool Exists(string id)
		{
			return items.ContainsKey(id);
		}

		/// <summary>
		/// Throws KeyNotFoundException instead of returning a default value. The message includes
		/// the store's name when one is set.
		/// </summary>
		public T Get(string id)
		{
			T item;
			if (items.TryGetValue(id, out item))
			{
				return item;
			}
			if (string.IsNullOrEmpty(name))
			{
				throw new KeyNotFoundException("No " + typeof(T).Name + " entry with id: '" + id + "'");
			}
			throw new KeyNotFoundException("No " + typeof(T).Name + " entry in '" + name + "' with id: '" + id + "'");
		}

		public bool TryGet(string id, out T t)
		{
			// A null or empty id returns false instead of reaching Dictionary, which throws on a
			// null key.
			if (string.IsNullOrEmpty(id))
			{
				t = default(T);
				return false;
			}
			return items.TryGetValue(id, out t);
		}

		public T GetOrCreate(string id)
		{
			T item;
			if (!items.TryGetValue(id, out item))
			{
				// The new() constraint lets this create a default T, which is stored under the id
				// so that later calls return the same instance.
				item = Activator.CreateInstance<T>();
				items.Add(id, item);
			}
			return item;
		}

		public void Add(string id, T item)
		{
			// If the id is already taken, the existing item is kept and the new one is silently
			// dropped.
			if (!items.ContainsKey(id))
			{
				items.Add(id, item);
			}
		}

		public bool Remove(string id)
		{
			return items.Remove(id);
		}

		public void Clear()
		{
			items.Clear();
		}

		public int Count
		{
			get { return items.Count; }
		}

		public IEnumerable<string> Keys
		{
			get { return items.Keys; }
		}

		public IEnumerator<KeyValuePair<string, T>> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}

		public object GetObject(string id)
		{
			return Get(id);
		}
	}
}
