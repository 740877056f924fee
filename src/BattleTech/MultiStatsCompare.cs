/*
 * Groups several StatsCompare entries, keyed by each entry's dataGUID, into one unit that
 * multiplayer verification can compare. GenerateHash combines the children's hashes into dataHash,
 * and Compare treats equal hashes as a match. For sending, IncludeData flattens the dictionary
 * into two parallel serialized lists. After deserialization, PostDeserialize rebuilds the
 * dictionary from those lists, so the lists and the dictionary must be kept in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("MultiStatsCompare")]
    public class MultiStatsCompare : BaseStatsCompare
    {
        /// <summary>
        /// Runs parallel to serializedDataValues: the key at index i belongs to the value at index
        /// i. Both stay null until IncludeData runs or a message is deserialized.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking)]
        private List<string> serializedDataKeys;

        [SerializableMember(SerializationTarget.Networking)]
        private List<StatsCompare> serializedDataValues;

        public Dictionary<string, StatsCompare> data = new Dictionary<string, StatsCompare>();

        /// <summary>
        /// Reads the serialized list, not the dictionary, so IncludeData without includeNothing, or
        /// deserialization, must have filled that list first.
        /// </summary>
        public StatsCompare GetFirstValue()
        {
            return serializedDataValues[0];
        }

        public MultiStatsCompare() : base()
        {
            this.dataGUID = "MSC_" + id.ToString();
        }

        [PostDeserialization]
        private void PostDeserialize()
        {
            // Entries are added with Add, so a duplicate key in the received list throws instead
            // of overwriting.
            if (serializedDataKeys != null && serializedDataValues != null)
            {
                for (int i = 0; i < this.serializedDataKeys.Count; i++)
                {
                    data.Add(this.serializedDataKeys[i], this.serializedDataValues[i]);
                }
            }
        }

        public override CompareResult Compare(BaseStatsCompare rightBase)
        {
            MultiStatsCompare right = rightBase as MultiStatsCompare;
            // A right side of another BaseStatsCompare type cannot be compared and yields
            // COMPARISON_ERROR.
            if (right == null)
            {
                return CompareResult.COMPARISON_ERROR;
            }

            CompareResult result = CompareResult.OK;
            // Quick O(1) compare
            if (string.Compare(this.dataHash, right.dataHash) == 0)
            {
                if (this.IsDebugEnabled)
                {
                    this.Debug(string.Format("Data correct\nHashes {0} and {1}", this.dataHash, right.dataHash));
                }
                return result;

            }

            // Data is wrong
            result |= CompareResult.DATA_MISMATCH;

            // We don't the data, we should ask for more
            if (!this.HasData)
            {
                // The result is a set of flags, so a mismatch on a side with no data returns both
                // DATA_MISMATCH and NEEDS_DATA in one value.
                result |= CompareResult.NEEDS_DATA;
            }

            if (this.IsDebugEnabled)
            {
                this.Debug(string.Format("Data  doesn't match\nHashes {0} and {1}", this.dataHash, right.dataHash));
            }

            return result;
        }

        /// <summary>
        /// Keeps the first entry for a given dataGUID; a later entry with the same GUID is ignored
        /// rather than replacing it.
        /// </summary>
        public void AddData(StatsCompare stats)
        {
            if (this.data.ContainsKey(stats.dataGUID))
            {
                return;
            }
            this.data[stats.dataGUID] = stats;
        }

        protected override void _Test_CorruptData(CorruptionOption option)
        {
            // Add new StatsCompare
            if (option == CorruptionOption.ADD)
            {
                StatsCompare newStats = new StatsCompare();
                newStats.SetData("AddedStatsCompare " + Guid.NewGuid().ToString(), "AddedStatsCompareData " + Guid.NewGuid().ToString());
                data.Add(newStats.dataGUID, newStats);
            }
            // Remove a random StatsCompare
            else if (option == CorruptionOption.REMOVE)
            {

                int count = 0;
                // Random.Range with int bounds excludes the upper bound, so rand is a position
                // from 0 to Count-1, and the loop walks the dictionary to that position. With
                // Count 3 and rand 2, the third enumerated entry is chosen.
                int rand = UnityEngine.Random.Range(0, this.data.Count);
                string guid = string.Empty;
                foreach (KeyValuePair<string, StatsCompare> kv in data)
                {
                    if (count == rand)
                    {
                        guid = kv.Key;
                        break;
                    }
                    count += 1;
                }
                data.Remove(guid);
            }
            // Modify a random StatsCompare
            else if (option == CorruptionOption.MODIFY)
            {
                int count = 0;
                int rand = UnityEngine.Random.Range(0, this.data.Count);
                foreach (KeyValuePair<string, StatsCompare> kv in data)
                {
                    if (count == rand)
                    {
                        kv.Value.Test_CorruptData(1);
                        break;
                    }
                    count += 1;
                }
            }
        }

        public override string GenerateHash()
        {
            StringBuilder sb = new StringBuilder();
            // Child hashes are joined in dictionary enumeration order before hashing. Two sides
            // holding the same entries must therefore enumerate them in the same order to produce
            // the same dataHash.
            foreach (KeyValuePair<string, StatsCompare> kv in this.data)
            {
                sb.Append(kv.Value.GenerateHash());
            }

            // The result is also stored in dataHash, which Compare reads, so GenerateHash must run
            // before Compare.
            this.dataHash = HashFunction(sb.ToString());
            return this.dataHash;
        }

        public override void IncludeData(bool includeNothing)
        {
            // The lists are rebuilt on every call. With includeNothing they stay empty while each
            // child still receives the flag, and HasData is set in both cases.
            this.serializedDataKeys = new List<string>(this.data.Count);
            this.serializedDataValues = new List<StatsCompare>(this.data.Count);

            foreach (KeyValuePair<string, StatsCompare> kv in data)
            {
                kv.Value.IncludeData(includeNothing);
                if (!includeNothing)
                {
                    this.serializedDataKeys.Add(kv.Key);
                    this.serializedDataValues.Add(kv.Value);
                }
            }

            this.HasData = true;
        }

        public override string GetStringForOutput()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("#####MSC######");
            sb.AppendLine(this.id.ToString());
            sb.AppendLine(this.dataGUID);
            sb.AppendLine(this.dataHash);
            sb.AppendLine(this.currentRound.ToString());
            sb.AppendLine(this.currnetPhase.ToString());
            sb.AppendLine(this.HasData.ToString());
            // Iterates the serialized lists, so IncludeData must have run first; entries left out
            // by includeNothing do not appear.
            for (int i = 0; i < this.serializedDataKeys.Count; i++)
            {
                AppendKeyPair(serializedDataKeys[i], serializedDataValues[i].GetStringForOutput(), null, sb);
            }
            sb.AppendLine("#####END_MSC######");

            return sb.ToString();
        }

        public override byte[] GetBytesForOutput()
        {
            // The binary form uses SerializationTarget.All with HAS_ANY, so it covers members
            // marked for any target, not only Networking.
            return Serializer.Serialize<MultiStatsCompare>(this, SerializationTarget.All, TargetMaskOperation.HAS_ANY);
        }
    }
}
