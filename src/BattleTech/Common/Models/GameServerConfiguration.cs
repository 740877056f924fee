using System.Collections.Generic;
using BattleTech.Common.Events.Types;

namespace BattleTech.Common.Models
{
    /// <summary>
    /// How a game server is started: its lobby, port, password, data hash and who may join.
    /// </summary>
    public class GameServerConfiguration
    {
        public string Version { get; set; }
        public string Name { get; set; }
        public BTLobbyID LobbyId { get; set; }
        public ushort Port { get; set; }
        public string PasswordHash { get; set; }
        public string CRC { get; set; }
        public bool LocalOnly { get; set; }
        public List<string> BanList { get; set; } = new List<string>();
        public List<string> CompatibleVersions { get; set; } = new List<string>();

        public GameServerConfiguration()
        {
        }

        public GameServerConfiguration(string version)
        {
            Version = version;
        }
    }
}
