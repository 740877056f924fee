/*
 * Request and response messages for the lobby service, each request bound to a path by
 * ServiceStack's Route attribute and each reply carrying the shared BaseResponse fields. A host
 * creates a lobby from its NetworkGameInfo and gets back a BTLobbyID. It then sends that id with
 * every later update, keepalive and lobby-type change so the service can tell which lobby is
 * meant. Other players list open games and lobby channels without any id.
 */
using System.Collections.Generic;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Messages;
using BattleTech.Common.Models;
using ServiceStack;

namespace BattleTech.Common.Events
{
    [Route("/lobby/create")]
    public class CreateLobbyAsync
    {
        public NetworkGameInfo GameInfo { get; set; }
    }

    public class CreateLobbyResponse : BaseResponse
    {
        /// <summary>
        /// Filled in by the service; the host keeps it for the update, keepalive and lobby-type
        /// requests.
        /// </summary>
        public BTLobbyID LobbyId { get; set; }
    }

    [Route("/lobby/update")]
    public class UpdateLobbyInfoAsync
    {
        public BTLobbyID LobbyId { get; set; }
        public NetworkGameInfo GameInfo { get; set; }
    }

    public class UpdateLobbyInfoResponse : BaseResponse
    {
    }

    [Route("/lobby/keepalive")]
    public class HostGameKeepaliveAsync
    {
        public BTLobbyID LobbyId { get; set; }
    }

    public class HostGameKeepaliveResponse : BaseResponse
    {
    }

    [Route("/lobby/type")]
    public class SetLobbyTypeAsync
    {
        public BTLobbyID LobbyId { get; set; }
        public GameLobbyType LobbyType { get; set; }
    }

    public class SetLobbyTypeResponse : BaseResponse
    {
    }

    [Route("/games")]
    public class GetGamesAsync
    {
        /// <summary>
        /// Starts as an empty list, not null, so a request built without bans still serializes and
        /// iterates as "ban nobody".
        /// </summary>
        public List<string> BanList { get; set; } = new List<string>();
    }

    public class GetGamesResponse : BaseResponse
    {
        /// <summary>
        /// Also starts empty, so a reply with no games can be iterated without a null check.
        /// </summary>
        public List<NetworkGameInfo> Games { get; set; } = new List<NetworkGameInfo>();

        /// <summary>
        /// Set once the games have been turned into their enhanced form, so that is done only once.
        /// </summary>
        public bool AlreadyEnhanced { get; set; }
    }

    [Route("/lobby/channels")]
    public class GetLobbyChannelsAsync
    {
    }

    public class GetLobbyChannelsResponse : BaseResponse
    {
        public List<LobbyChannelInfo> Channels { get; set; } = new List<LobbyChannelInfo>();
    }
}
