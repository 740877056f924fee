/*
 * Messages for play-by-post games, where players pass packets through the service. A sender posts
 * a batch of PBPPacket items within a lobby, addressed from one socket token to another. A reader
 * asks, per lobby and socket, for what came after the last message it has. It gets back one
 * SocketMessageCache per socket, with the new packets keyed by their index.
 */
using System.Collections.Generic;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Messages;
using ServiceStack;

namespace BattleTech.Common.Events
{
    /// <summary>
    /// Asks for the messages posted to some sockets since the last one each has seen.
    /// </summary>
    [Route("/playbypost/read")]
    public class PlayByPostReadAsync
    {
        /// <summary>
        /// One read call can cover several lobbies and sockets, one entry each.
        /// </summary>
        public List<ReadRequest> Requests { get; set; } = new List<ReadRequest>();

        public class ReadRequest
        {
            public BTLobbyID LobbyId { get; set; }
            public string SocketToken { get; set; }
            /// <summary>
            /// Zero on a new request from either constructor; the caller sets it to the last index
            /// it already holds so that only later messages are asked for.
            /// </summary>
            public long LastMessageID { get; set; }

            /// <summary>
            /// Parameterless constructor for serializers, which build the object first and set its
            /// properties afterwards.
            /// </summary>
            public ReadRequest()
            {
            }

            public ReadRequest(BTLobbyID lobbyId, string socketToken)
            {
                LobbyId = lobbyId;
                SocketToken = socketToken;
            }
        }
    }

    public class PlayByPostReadResponse : BaseResponse
    {
        public List<SocketMessageCache> Messages { get; set; } = new List<SocketMessageCache>();

        /// <summary>
        /// The messages for one socket, keyed by their index in the lobby.
        /// </summary>
        public class SocketMessageCache
        {
            public BTLobbyID LobbyId { get; set; }
            public string SocketToken { get; set; }
            /// <summary>
            /// Keyed by index, so the largest key is the value to send back as LastMessageID on the
            /// next read.
            /// </summary>
            public Dictionary<long, PBPPacket> Messages { get; set; } = new Dictionary<long, PBPPacket>();
        }
    }

    [Route("/playbypost/send")]
    public class PlayByPostSendAsync
    {
        public BTLobbyID LobbyId { get; set; }
        public string SenderSocketToken { get; set; }
        public string DestinationSocketToken { get; set; }
        /// <summary>
        /// Delivered as one batch from SenderSocketToken to DestinationSocketToken within LobbyId.
        /// </summary>
        public List<PBPPacket> Messages { get; set; } = new List<PBPPacket>();
    }

    public class PlayByPostSendResponse : BaseResponse
    {
    }
}
