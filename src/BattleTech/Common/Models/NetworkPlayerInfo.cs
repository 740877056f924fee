namespace BattleTech.Common.Models
{
    /// <summary>
    /// A player in a multiplayer session, as the host and the clients know them.
    /// </summary>
    public class NetworkPlayerInfo
    {
        public string PlayerID { get; set; }
        public string Handle { get; set; }
        public bool IsHost { get; set; }
        public int PlayerSlot { get; set; }
        public bool IsReady { get; set; }
        public string HeraldryDefJson { get; set; }
        public string MPUnlockJson { get; set; }
    }
}
