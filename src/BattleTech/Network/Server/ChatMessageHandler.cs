/*
 * Relays chat messages. Each incoming chat text goes through the sift filter, and the filter's
 * callback builds a new message that takes the player ID and handle from the server's session for
 * the sender, not from the incoming message. That new message is then broadcast to every session,
 * the sender's included.
 */
using System;
using BattleTech.Network.Models;
using BattleTech.Network.Models.Messages;
using BattleTech.Network.Server.Sessions;
using BattleTech.Network.Services;

namespace BattleTech.Network.Server
{
    public class ChatMessageHandler : INetworkMessageHandler, IDisposable
    {
        private readonly INetworkSessionManager _sessionManager;

        public ChatMessageHandler(INetworkSessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        public void Dispose()
        {
        }

        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {

            NetworkSession senderSession = _sessionManager.GetSession(sender);
            ChatNetworkMessage chatMessage = (ChatNetworkMessage)message;

            BattleTechAPI.SiftAPI.Sift(chatMessage.Message, 
                delegate (BattleTechSiftAPI.SiftResponse response)
                {
                    ChatNetworkMessage filteredMessage = new ChatNetworkMessage
                    {
                        PlayerID = senderSession.PlayerID,
                        SenderName = senderSession.PlayerInfo.Handle
                    };

                    // When the filter flags the text for review, the whole text is replaced with
                    // [REDACTED]; otherwise the original text is sent unchanged.
                    filteredMessage.Message = (response.Review) ? "[REDACTED]" : chatMessage.Message;

                    foreach (NetworkSession session in _sessionManager.GetSessions())
                    {
                        session.SendMessage(filteredMessage);
                    }
                });
        }
    }
}
