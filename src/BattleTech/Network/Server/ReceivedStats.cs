/*
 * Collects one stats-compare snapshot per client token for a single stats type and id. It decides
 * when enough reports are in and compares every report against the one picked as the source of
 * truth. RunComparison's result can switch the instance into a data-request phase. In that phase,
 * stored entries without data may be replaced, and completion means every stored entry has data.
 */
using System.Collections.Generic;
using fastJSON;
using UnityEngine;

namespace BattleTech.Network.Server
{
    public class ReceivedStats
    {
        public float Age { get; private set; }
        public int CommonID { get { return commonID; } }
        public StatsType StatsType { get; private set; }

        /// <summary>
        /// These three tokens form the priority list for SourceOfTruthToken; an empty value means
        /// not set.
        /// </summary>
        public string SERVER_TOKEN = "";
        public string HOST_CLIENT_TOKEN = "";
        public string FIRST_CLIENT_TOKEN = "";

        /// <summary>
        /// Expected client count. A set server token, or any entry count other than this, makes
        /// completion need one more report.
        /// </summary>
        public int NUM_CLIENTS = 2;

        public bool WarnTimeOut { get; set; }

        public bool TimedOut { get; set; }

        public bool WasFromTrigger { get; private set; }

        /// <summary>
        /// Stays -1 until the first AddStatsCompare fixes the id that every later compare must
        /// match.
        /// </summary>
        private int commonID = -1;

        public Dictionary<string, BaseStatsCompare> receivedStatCompares = new Dictionary<string, BaseStatsCompare>();

        public ReceivedStats(StatsType statsType)
        {
            this.StatsType = statsType;
        }

        /// <summary>
        /// Picks the server token, then the host client token, then the first client token,
        /// skipping empty ones. It returns FIRST_CLIENT_TOKEN even when that is empty.
        /// </summary>
        public string SourceOfTruthToken
        {
            get
            {
                if (string.IsNullOrEmpty(SERVER_TOKEN) == false)
                {
                    return SERVER_TOKEN;
                }

                if (string.IsNullOrEmpty(HOST_CLIENT_TOKEN) == false)
                {
                    return HOST_CLIENT_TOKEN;
                }

                return FIRST_CLIENT_TOKEN;
            }
        }

        /// <summary>
        /// Outside a data request, with NUM_CLIENTS at 2: no server token and 2 entries gives true.
        /// A server token with 2 entries gives false, and with 3 gives true. 3 entries without a
        /// server token also gives true. During a data request, it is true when every entry has
        /// data, and also when there are no entries.
        /// </summary>
        public bool AllClientsReported
        {
            get
            {
                if (RequestingData == true)
                {
                    foreach (var kvp in receivedStatCompares)
                    {
                        if (kvp.Value.HasData == false) return false;
                    }
                    return true;
                }

                if (string.IsNullOrEmpty(SERVER_TOKEN) == false || receivedStatCompares.Count != NUM_CLIENTS)
                {
                    return receivedStatCompares.Count == NUM_CLIENTS + 1;
                }

                return true;
            }
        }

        public bool RequestingData
        {
            get; private set;
        }

        public bool DataMatches{ get { return false; } }

        #region Debug Helpers
        public bool HasClientReported(string clientToken)
        {
            return receivedStatCompares.ContainsKey(clientToken);
        }
        #endregion

        public void IncreaseAge(float deltaTime)
        {
            Age += deltaTime;
        }

        public BaseStatsCompare GetSourceOfTruth()
        {
            if (string.IsNullOrEmpty(this.SourceOfTruthToken)) return null;

            BaseStatsCompare sourceOfTruth = null;
            receivedStatCompares.TryGetValue(this.SourceOfTruthToken, out sourceOfTruth);
            return sourceOfTruth;
        }

        public bool ContainsStatsCompare(string clientToken, BaseStatsCompare statsCompare)
        {
            BaseStatsCompare existingCompare = null;
            if (receivedStatCompares.TryGetValue(clientToken, out existingCompare) == false)
            {
                return false;
            }

            return existingCompare.id == statsCompare.id;
        }

        /// <summary>
        /// Logs an error and rejects a compare whose id differs from the first one. It also rejects
        /// a repeated token, unless a data request is open and the stored entry has no data yet.
        /// </summary>
        public void AddStatsCompare(string clientToken, BaseStatsCompare statsCompare, bool wasFromTrigger)
        {
            if (commonID < 0)
            {
                commonID = statsCompare.id;
            }
            else if (commonID != statsCompare.id)
            {
                Debug.LogError("Tried to add stats compare with non matching ID");
                return;
            }
            if (!RequestingData && receivedStatCompares.Count > 0 && WasFromTrigger != wasFromTrigger)
            {
                Debug.LogError("Inconsistent was from trigger!");
            }
            // Sticky: once any added compare came from a trigger, WasFromTrigger stays true.
            WasFromTrigger |= wasFromTrigger;

            BaseStatsCompare existingCompare = null;
            if (receivedStatCompares.TryGetValue(clientToken, out existingCompare))
            {
                if (RequestingData)
                {
                    if (existingCompare.HasData)
                    {
                        Debug.LogError("Requested data but already got data from this client");
                        return;
                    }
                }
                else
                {
                    Debug.LogError("Already tracking this client");
                    return;
                }
            }
            receivedStatCompares[clientToken] = statsCompare;
        }

        public CompareResult RunComparison()
        {
            CompareResult result = CompareResult.OK;

            // The source of truth must already be stored, because the dictionary indexer throws
            // KeyNotFoundException otherwise.
            BaseStatsCompare sourceOfTruth = receivedStatCompares[SourceOfTruthToken];
            foreach (var kvp in receivedStatCompares)
            {
                if (kvp.Key == SourceOfTruthToken) continue;

                var compare = kvp.Value;

                var compareResult = sourceOfTruth.Compare(compare);
                // Each comparison against the source of truth is OR-ed in, so flags from any
                // client survive into the result.
                result |= compareResult;
            }

            // Sets or clears the data-request phase that AllClientsReported and AddStatsCompare
            // check.
            RequestingData = (result & CompareResult.NEEDS_DATA) == CompareResult.NEEDS_DATA;

            return result;
        }

        public override string ToString()
        {
            string th = string.Empty;
            // The Keys text ends with a trailing comma and space.
            foreach (var kvp in receivedStatCompares)
            {
                th += kvp.Key + ", ";
            }

            return string.Format("Type = {0}, CommonID = {1}, Age = {2}, AllCientsReported = {3}, RequestingData = {4}, Keys = {5}",
                                    StatsType,
                                    CommonID,
                                    this.Age,
                                    AllClientsReported,
                                    RequestingData,
                                    th
                                );
        }

    }
}
