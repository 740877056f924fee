// Stand-in for the AWS SDK's Amazon namespace (engine flavour): regions, global settings, engine hook-up.
using System.Collections.Generic;

namespace Amazon
{
    public class RegionEndpoint
    {
        private static readonly Dictionary<string, RegionEndpoint> byName = new Dictionary<string, RegionEndpoint>();

        public string SystemName { get; private set; }

        private RegionEndpoint(string systemName) { SystemName = systemName; }

        public static RegionEndpoint GetBySystemName(string systemName)
        {
            lock (byName)
            {
                RegionEndpoint r;
                if (!byName.TryGetValue(systemName, out r))
                    byName[systemName] = r = new RegionEndpoint(systemName);
                return r;
            }
        }

        public override string ToString() { return SystemName; }
    }

    public static class AWSConfigs
    {
        public enum HttpClientOption { UnityWWW, UnityWebRequest }

        public static HttpClientOption HttpClient { get; set; }
    }

    /// <summary>The real SDK dispatches its callbacks through an engine component; here callbacks run at once.</summary>
    public static class UnityInitializer
    {
        public static UnityEngine.GameObject AttachedTo { get; private set; }

        public static void AttachToGameObject(UnityEngine.GameObject gameObject) { AttachedTo = gameObject; }
    }
}
