namespace BattleTech.Common.Models
{
    /// <summary>
    /// A matchmaking channel (region) that lobbies are listed in.
    /// </summary>
    public class LobbyChannelInfo
    {
        public uint Id { get; set; }
        public string Name { get; set; }

        public LobbyChannelInfo()
        {
        }

        public LobbyChannelInfo(uint id)
        {
            Id = id;
        }
    }
}
