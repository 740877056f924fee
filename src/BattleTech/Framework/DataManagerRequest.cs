#pragma warning disable CS0114
#pragma warning disable CS0108

namespace BattleTech.Framework
{
    /// <summary>
    /// Record of one load request; loaded stays false until something sets it.
    /// </summary>
    public class DataManagerRequest
    {
        public bool loaded;
        public string resourceId;
    }
}
