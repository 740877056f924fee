using System;
using System.Collections.Generic;
using BattleTech.Common.Events.Types;

namespace BattleTech.Common.Models
{
    /// <summary>
    /// A hosted game as it is listed: its settings plus where and by whom it is hosted.
    /// </summary>
    public class NetworkGameInfo : NetworkGameSettings
    {
        public BTLobbyID LobbyId { get; set; }
        public string RemoteAddress { get; set; }
        public string[] LocalAddresses { get; set; }
        public ushort Port { get; set; }
        public byte PlayerCount { get; set; }
        public byte MaxPlayerCount { get; set; }
        public string HostPlayerId { get; set; }
        public string HostPlayerName { get; set; }
        public string ServerVersion { get; set; }
        public bool IsOnline { get; set; }
        public DateTime CreationTime { get; set; }
        public List<uint> Channels { get; set; } = new List<uint>();
        public GameLobbyType LobbyType { get; set; }

        /// <summary>
        /// Only a lobby still in its lounge takes new players.
        /// </summary>
        public bool IsJoinable
        {
            get { return LobbyType == GameLobbyType.Lounge; }
        }
    }
}
