/*
 * Collects statistics into one string-keyed dictionary of strings, storing each value's ToString.
 * Every Add overload ends in the object overload, so a duplicate key logs an error and keeps the
 * first value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
	public class StatsGatherer
	{
		private Dictionary<string, string> output = new Dictionary<string, string>();

		public void Add(string key, object value)
		{
			if (this.output.ContainsKey(key))
			{
				Debug.LogError(string.Format("Key {0} already exists in StatsGatherer", key));
			}
			else
			{
				this.output.Add(key, value.ToString());
			}
		}

		public void Add(string key, StatsGatherer statsGatherer)
		{
			foreach (KeyValuePair<string, string> item in statsGatherer.output)
			{
				// Nested entries are flattened under a prefix: key "Mech" and entry "Armor" become
				// "Mech Armor".
				this.Add(string.Format("{0} {1}", key, item.Key), item.Value);
			}
		}

		public void Add(Dictionary<string, object> values)
		{
			foreach (KeyValuePair<string, object> value in values)
			{
				this.Add(value.Key, value.Value);
			}
		}

		public void Add(Dictionary<string, string> values)
		{
			foreach (KeyValuePair<string, string> value in values)
			{
				this.Add(value.Key, value.Value);
			}
		}

		public Dictionary<string, string> GetDictionary()
		{
			// An empty gatherer gets a placeholder entry, so the live dictionary returned is never
			// empty.
			if (this.output.Count == 0)
			{
				this.output.Add("NO DATA SET", "NO DATA SET");
			}
			return this.output;
		}

		public void Clear()
		{
			this.output.Clear();
		}
	}
}
