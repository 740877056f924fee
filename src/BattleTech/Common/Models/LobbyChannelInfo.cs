using System.Collections.Generic;

namespace BattleTech.Common.Models
{
    /// <summary>
    /// A matchmaking channel (region) that lobbies are listed in.
    /// </summary>
    public class LobbyChannelInfo
    {
        public uint Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The games listed in this channel, as last fetched.
        /// </summary>
        public List<NetworkGameInfo> Lobbies { get; set; } = new List<NetworkGameInfo>();

        public LobbyChannelInfo()
        {
        }

        public LobbyChannelInfo(uint id)
        {
            Id = id;
        }
    }
}
