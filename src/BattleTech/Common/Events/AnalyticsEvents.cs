/*
 * Request and response shapes for posting batches of analytics events through ServiceStack: one
 * metadata block describing the session and application, plus an array of timestamped, named
 * entries.
 */
using System;
using System.Collections.Generic;
using ServiceStack;

namespace BattleTech.Common.Events
{
    /// <summary>
    /// ServiceStack routes this request to /events and accepts it only as a POST.
    /// </summary>
    [Route("/events", "POST")]
    public class ReportParadoxAnalyticsAsync
    {
        public ParadoxAnalyticsMetaData meta { get; set; }
        public ParadoxAnalyticsDataEntry[] data { get; set; }
    }

    public class ParadoxAnalyticsMetaData
    {
        public string paradoxAccountId { get; set; }
        public string universe { get; set; }
        public string userId { get; set; }
        public string applicationSessionId { get; set; }
        public string applicationVersion { get; set; }
        public string platformType { get; set; }
    }

    public class ParadoxAnalyticsDataEntry
    {
        public DateTime timestamp { get; set; }
        public string eventName { get; set; }
        /// <summary>
        /// Each entry carries an array of key-value maps, whose values can be of any type.
        /// </summary>
        public Dictionary<string, object>[] keyValues { get; set; }
    }

    public class ReportParadoxAnalyticsResponse : ParadoxResponseBase
    {
        public string Result { get; set; }

        /// <summary>
        /// Combines the result with the error code and message from the base response into one
        /// line.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Analytics response {0}: {1} {2}", Result, ErrorCode, ErrorMessage);
        }
    }
}
