/*
 * Mutable per-game state shared between the server and the session manager: host ID, lobby
 * settings, online flag and creation time.
 */
using BattleTech.Network.Models;
using System;

namespace BattleTech.Network.Server
{
    public class GameSessionState
    {
        public string HostPlayerID;
        public MultiplayerLobbySettings LobbySettings { get; set; }

        public DateTime CreatedOn { get; set; }
        public bool IsOnline { get; set; }

        public GameSessionState()
        {
            CreatedOn = DateTime.UtcNow;
        }
    }
}
