using System;
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.Common.Models
{
    public enum SessionStartType
    {
        Normal,
        External
    }

    public enum SessionEndType
    {
        Normal,
        Crash
    }

    /// <summary>
    /// One analytics event: its name and values, plus who, where and when it was raised. A
    /// session start or end event is marked by StartType or EndType instead of a name.
    /// </summary>
    public class AnalyticsEventInfo
    {
        public string EventName { get; set; }
        public Dictionary<string, string> values { get; set; } = new Dictionary<string, string>();
        public SessionStartType? StartType { get; set; }
        public SessionEndType? EndType { get; set; }
        public float? FloatValue { get; set; }

        public DateTime ClientTime { get; set; }
        /// <summary>
        /// ClientTime as ticks, kept while the event is saved so the time survives serialization.
        /// </summary>
        public long CachedClientTime { get; set; }

        public string ApplicationVersion { get; set; }
        public int SessionNum { get; set; }
        public Guid SessionID { get; set; }
        public string UserId { get; set; }
        public string PRILALIOId { get; set; }
        public string Universe { get; set; }
        public int Platform { get; set; }
        public int DeviceType { get; set; }
        public string DeviceName { get; set; }
        public string OperatingSystem { get; set; }
        public string IP { get; set; }

        public bool SessionIDValid
        {
            get { return SessionID != Guid.Empty; }
        }

        public string SessionIDString
        {
            get { return SessionID.ToString(); }
        }

        public void CacheClientTime()
        {
            CachedClientTime = ClientTime.ToUniversalTime().Ticks;
        }

        public void UnCacheClientTime()
        {
            if (CachedClientTime != 0)
                ClientTime = new DateTime(CachedClientTime, DateTimeKind.Utc);
        }

        public override string ToString()
        {
            return string.Format("{0} [{1}] session {2} at {3:o}: {4}", EventName, StartType.HasValue ? "start" : EndType.HasValue ? "end" : "event",
                SessionID, ClientTime, string.Join(", ", values.Select(kv => kv.Key + "=" + kv.Value).ToArray()));
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// The text with its first letter in lower case.
        /// </summary>
        public static string LowercaseFirst(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : char.ToLower(text[0]) + text.Substring(1);
        }
    }
}
