namespace BattleTech.Common.Models
{
    /// <summary>
    /// Address of one online services server.
    /// </summary>
    public class ServicesServerInfo
    {
        public string Hostname { get; set; }
        public ushort Port { get; set; }
        public bool IsSecure { get; set; }
    }
}
