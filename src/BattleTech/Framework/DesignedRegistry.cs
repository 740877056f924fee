using System.Collections.Generic;
using ZENVORIA.Util;

namespace BattleTech.Framework
{
	/// <summary>
	/// A key:value store used to track actions in the chunk-designer.
	/// </summary>
	public class DesignedRegistry : ISaveable
	{
		/// <summary>
		/// A Dictionary of string keys with string values.
		/// </summary>
		public Dictionary<string, string> wordBank = new Dictionary<string, string>();

		/// <summary>
		/// Get the value of the given key. Returns an empty string if not found.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public string Get(string key)
		{
			if (wordBank.ContainsKey(key))
			{
				return wordBank[key];
			}
			// A missing key returns an empty string rather than throwing, so a missing key cannot
			// be told apart from one storing "". A null key still throws from Dictionary.
			return "";
		}

		/// <summary>
		/// Sets the given key and value in the wordBank dictionary.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="val"></param>
		public void Set(string key, string val)
		{
			// This overwrites any existing value and never throws on a duplicate key.
			wordBank[key] = val;
		}

		/// <summary>
		/// Get a key's value as an int.
		/// </summary>
		/// <param name="key">Returns the key's value. Returns 0 if non-int or non-existent.</param>
		/// <returns></returns>
		public int GetInt(string key)
		{
			var val = Get(key);
			// A missing, empty, non-numeric or out-of-range value all give 0. For example, "12"
			// gives 12 and "abc" gives 0.
			if (int.TryParse(val, out int result))
			{
				return result;
			}
			return 0;
		}

		/// <summary>
		/// Set the value of the given key as an int.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="val"></param>
		public void SetInt(string key, int val)
		{
			// Stored as text. SetInt("waves", 3) stores "3", which GetInt reads back as 3.
			Set(key, val.ToString());
		}

		/// <summary>
		/// Should this object be cached to disk?
		/// </summary>
		/// <returns></returns>
		public bool ShouldSave()
		{
			return true;
		}

		/// <summary>
		/// How much size will this object need in the cache?
		/// </summary>
		/// <returns></returns>
		public int Size()
		{
			var size = 0;

			// One int for the entry count, then a key string and a value string per entry. This
			// must mirror Save.
			size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
			foreach (var kvp in wordBank)
			{
				size += ZENVORIA.Util.Serialization.StorageSpaceString(kvp.Key);
				size += ZENVORIA.Util.Serialization.StorageSpaceString(kvp.Value);
			}

			return size;
		}

		/// <summary>
		/// Prepares this object for caching to disk.
		/// </summary>
		/// <param name="stream"></param>
		public void Save(SerializationStream stream)
		{
			// The count goes first so that Load knows how many key/value pairs to read.
			stream.PutInt(wordBank.Keys.Count);
			foreach (var key in wordBank.Keys)
			{
				stream.PutString(key);
				stream.PutString(wordBank[key]);
			}
		}

		/// <summary>
		/// Used to load this object from the mission cache.
		/// </summary>
		/// <param name="stream"></param>
		public void Load(SerializationStream stream)
		{
			// Clearing first makes loading replace the contents instead of merging with them. If
			// the stream repeats a key, the later value wins.
			wordBank.Clear();
			var count = stream.GetInt();
			for (var i = 0; i < count; i++)
			{
				var key = stream.GetString();
				wordBank[key] = stream.GetString();
			}
		}

		/// <summary>
		/// Fix up all the references in this object and ready it for service.
		/// </summary>
		public void LoadComplete()
		{
		}
	}
}
