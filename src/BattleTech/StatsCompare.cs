/*
 * Keeps one named set of stat values, hashes it, and lets two sides compare hashes before
 * exchanging the full data. SetData replaces the items and rehashes. IncludeData copies the
 * dictionary into three parallel lists for sending, and PostDeserialize rebuilds the dictionary
 * from those lists on the receiving side. Sorting keys ordinally in every pass makes the hash, the
 * sent lists and the text output independent of dictionary order and culture.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BattleTech.Serialization;

namespace BattleTech
{
    /// <summary>
    /// One named set of key/value stats that two machines compare to check they play the same game. The hash covers
    /// every item that is not marked to be ignored, in key order. The dictionaries travel as parallel lists.
    /// </summary>
    [SerializableContract("StatsCompare")]
    public class StatsCompare : BaseStatsCompare
    {
        /// <summary>One value; an ignored one is shown but not compared.</summary>
        public class CompareItem
        {
            public string String;
            public bool IgnoreComparison;

            public CompareItem(string value, bool ignoreComparison)
            {
                String = value;
                IgnoreComparison = ignoreComparison;
            }
        }

        [SerializableMember(SerializationTarget.Networking)]
        private List<string> serializedKeys;
        [SerializableMember(SerializationTarget.Networking)]
        private List<string> serializedValues;
        [SerializableMember(SerializationTarget.Networking)]
        private List<bool> serializedIgnores;

        public Dictionary<string, CompareItem> data = new Dictionary<string, CompareItem>();
        public Dictionary<string, CompareItem> metaData = new Dictionary<string, CompareItem>();

        public void SetData(string dataGUID, Dictionary<string, string> values)
        {
            this.dataGUID = dataGUID;
            data.Clear();
            foreach (KeyValuePair<string, string> pair in values)
            {
                // A null value is stored as an empty string, so the hash and the output never
                // append null; every item set this way takes part in the comparison.
                data[pair.Key] = new CompareItem(pair.Value ?? string.Empty, false);
            }
            GenerateHash();
        }

        public void SetData(string dataGUID, string value)
        {
            // The set's GUID doubles as the single key, so SetData("TurnDirector", text) yields
            // one item named TurnDirector.
            SetData(dataGUID, new Dictionary<string, string> { { dataGUID, value } });
        }

        [PostDeserialization]
        private void PostDeserialize()
        {
            // No lists means the sender did not include data, so the dictionary is left as it is.
            if (serializedKeys == null)
            {
                return;
            }
            // Relies on the three lists having equal length and matching positions, as IncludeData
            // builds them.
            for (int i = 0; i < serializedKeys.Count; i++)
            {
                data[serializedKeys[i]] = new CompareItem(serializedValues[i], serializedIgnores[i]);
            }
        }

        private List<string> SortedKeys()
        {
            List<string> keys = new List<string>(data.Keys);
            keys.Sort(StringComparer.Ordinal);
            return keys;
        }

        public override string GenerateHash()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string key in SortedKeys())
            {
                if (!data[key].IgnoreComparison)
                {
                    // Example: items b=2 and a=1, neither ignored, give the string "a=1;b=2;"
                    // before hashing; an ignored item adds nothing.
                    sb.Append(key).Append('=').Append(data[key].String).Append(';');
                }
            }
            dataHash = HashFunction(sb.ToString());
            return dataHash;
        }

        public override CompareResult Compare(BaseStatsCompare other)
        {
            StatsCompare right = other as StatsCompare;
            if (right == null)
            {
                return CompareResult.COMPARISON_ERROR;
            }
            // Only the stored hashes are compared, so both sides must have called GenerateHash,
            // directly or through SetData, after their last change.
            if (string.CompareOrdinal(dataHash, right.dataHash) == 0)
            {
                return CompareResult.OK;
            }
            // NEEDS_DATA is added only while this side's HasData is false; IncludeData is what
            // sets it.
            return HasData ? CompareResult.DATA_MISMATCH : CompareResult.DATA_MISMATCH | CompareResult.NEEDS_DATA;
        }

        public override void IncludeData(bool includeNothing)
        {
            serializedKeys = new List<string>();
            serializedValues = new List<string>();
            serializedIgnores = new List<bool>();
            // With includeNothing the lists are sent empty, yet HasData still becomes true, so the
            // set counts as carrying data.
            if (!includeNothing)
            {
                foreach (string key in SortedKeys())
                {
                    serializedKeys.Add(key);
                    serializedValues.Add(data[key].String);
                    serializedIgnores.Add(data[key].IgnoreComparison);
                }
            }
            HasData = true;
        }

        public override string GetStringForOutput()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("#####SC######");
            sb.AppendLine(dataGUID);
            sb.AppendLine(dataHash);
            foreach (string key in SortedKeys())
            {
                AppendKeyPair(key, data[key].String, data[key].IgnoreComparison, sb);
            }
            sb.AppendLine("#####END_SC######");
            return sb.ToString();
        }

        public override byte[] GetBytesForOutput()
        {
            return Serializer.Serialize<StatsCompare>(this, SerializationTarget.All, TargetMaskOperation.HAS_ANY);
        }

        /// <summary>Test helper: changes, adds or removes one item so the hash no longer matches.</summary>
        protected override void _Test_CorruptData(CorruptionOption corruptionOption)
        {
            List<string> keys = SortedKeys();
            // An empty set can only be corrupted by adding, since there is nothing to remove or
            // change.
            if (corruptionOption == CorruptionOption.ADD || keys.Count == 0)
            {
                data["Corrupted " + Guid.NewGuid()] = new CompareItem(Guid.NewGuid().ToString(), false);
            }
            else if (corruptionOption == CorruptionOption.REMOVE)
            {
                // UnityEngine.Random.Range with ints excludes its upper bound, so the index stays
                // within keys.
                data.Remove(keys[UnityEngine.Random.Range(0, keys.Count)]);
            }
            else
            {
                data[keys[UnityEngine.Random.Range(0, keys.Count)]].String += "*";
            }
            GenerateHash();
        }
    }
}
