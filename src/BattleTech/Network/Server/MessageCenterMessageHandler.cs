/*
 * Relays MessageCenter messages between players and keeps per-player counters for a debug dump.
 * Each NetMessageCenterMessage from a client is counted as received for its sender. It is then
 * rewrapped in a new message for each other session, sent, and counted as forwarded for that
 * recipient. If a DebugConsole exists at construction, its OnBeforeDump event prints both sets of
 * counters for every current session through the GameInfo logger, and Dispose unhooks that
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Network.Models.Messages;
using BattleTech.Network.Server.Sessions;
using ZENVORIA.DebugConsole;
using ZENVORIA.Logging;
using JetBrains.Annotations;

namespace BattleTech.Network.Server
{
    public class MessageCenterMessageHandler : INetworkMessageHandler, IDisposable
    {
        [NonSerialized, fastJSON.JsonIgnore]
        public static readonly ILog gameInfoLogger = Logger.GetLogger("GameInfo", LogLevel.Log);
        [NonSerialized, fastJSON.JsonIgnore]
        public static readonly ILog logger = Logger.GetLogger("SERVER_MessageCenterMessageHandler", LogLevel.Log);
        
        private readonly INetworkSessionManager _sessionManager;
        /// <summary>
        /// Keyed by the recipient's PlayerID, then by message type, holding how many messages of
        /// that type were forwarded to that player; received below is keyed by the sender's
        /// PlayerID instead.
        /// </summary>
        private Dictionary<string, Dictionary<MessageCenterMessageType, int>> forwarded = new Dictionary<string, Dictionary<MessageCenterMessageType, int>>();
        private Dictionary<string, Dictionary<MessageCenterMessageType, int>> received = new Dictionary<string, Dictionary<MessageCenterMessageType, int>>();
        public MessageCenterMessageHandler(INetworkSessionManager sessionManager)
        {
            _sessionManager = sessionManager;
            // The dump hook is attached only if a console exists now; a console created later
            // never gets it.
            if (DebugConsole.HasInstance)
            {
                DebugConsole.Instance.OnBeforeDump += DebugConsole_OnBeforeDump;
            }
        }
        
        public void Dispose()
        {
            if (DebugConsole.HasInstance)
            {
                DebugConsole.Instance.OnBeforeDump -= DebugConsole_OnBeforeDump;
            }
        }
        
        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            var senderSession = _sessionManager.GetSession(sender);

            // Unlike the casts in the other handlers, a wrong message type here is logged and
            // dropped rather than thrown.
            if (!(message is NetMessageCenterMessage m))
            {
                logger.LogError("MessageCenterMessageHandler is only expected to handle NetMessageCenterMessage");
                return;
            }
            
            RecordReceive(senderSession, m);
            // Excluding the sender by PlayerID means that with a single session nothing is
            // forwarded, but the receive is still counted.
            var relevant = _sessionManager.GetSessions().Where(s => s.PlayerID != senderSession.PlayerID);
            foreach (var session in relevant)
            {
                // Each recipient gets its own wrapper from its own session's CreateMessage, while
                // all wrappers share the same inner Message object.
                var mcm = session.CreateMessage<NetMessageCenterMessage>();
                mcm.Message = m.Message;
                session.SendMessage(mcm);

                RecordForward(session, mcm);
            }
        }
        
        private void RecordReceive(NetworkSession session, NetMessageCenterMessage message)
        {
            var playerID = session.PlayerID;
            var type = message.Message.MessageType;
            IncrementKeyForID(playerID, type, received);
        }
        
        private void RecordForward(NetworkSession session, NetMessageCenterMessage message)
        {
            var playerID = session.PlayerID;
            var type = message.Message.MessageType;
            IncrementKeyForID(playerID, type, forwarded);
        }

        /// <summary>
        /// The player's inner dictionary is created on first use, and a missing type starts at 0
        /// before 1 is added. A player's first message of a type gives a count of 1, and the third
        /// gives 3. Entries are never removed, so counts build up for the handler's whole lifetime.
        /// </summary>
        private void IncrementKeyForID(string playerID, MessageCenterMessageType key, Dictionary<string, Dictionary<MessageCenterMessageType, int>> dictionary)
        {
            if (!dictionary.TryGetValue(playerID, out var sessionDictionary))
            {
                sessionDictionary = new Dictionary<MessageCenterMessageType, int>();
                dictionary.Add(playerID, sessionDictionary);
            }

            if (!sessionDictionary.TryGetValue(key, out var value))
            {
                value = 0;
            }

            value += 1;
            sessionDictionary[key] = value;
        }

        private void DebugConsole_OnBeforeDump()
        {
            // Only sessions that exist at dump time are printed, so counters kept for players who
            // have left are not shown. The header lines print even when a player has no counts.
            foreach (var session in _sessionManager.GetSessions())
            {
                gameInfoLogger.Log($"Server PlayerID {session.PlayerID}:");
                gameInfoLogger.Log($"    Server Messages Received:");
                if (received.TryGetValue(session.PlayerID, out var dictionary))
                {
                    LogDictionaryForPlayer(dictionary);
                }
                
                gameInfoLogger.Log($"    Server Messages Forwarded:");
                if (forwarded.TryGetValue(session.PlayerID, out dictionary))
                {
                    LogDictionaryForPlayer(dictionary);
                }
            }
        }

        private void LogDictionaryForPlayer(Dictionary<MessageCenterMessageType, int> dictionary)
        {
            foreach (var tuple in dictionary)
            {
                gameInfoLogger.Log($"        {tuple.Key} : {tuple.Value}");
            }
        }
    }
}
