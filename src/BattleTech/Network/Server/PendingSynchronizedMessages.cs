/*
 * Gathers NetSynchronize requests from clients into groups by message type. Once two distinct
 * clients have reported the same type, it sends a fresh request of that type to every session.
 * HandleMessage feeds each request into the grouping. Update ages every open group and, the first
 * time a group reaches the stale age, asks the shared StatsComparer to run a compare. Per-player
 * counts of requests received, grouped and forwarded are kept only for the report that
 * OnBeforeDump writes to the GameInfo log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fastJSON;
using ZENVORIA.Logging;

namespace BattleTech.Network.Server
{
    public class PendingSynchronizedMessages
    {
        /// <summary>
        /// A separate logger used only for the dump report; the attributes keep it out of
        /// serialization, including fastJSON's.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        public static readonly ZENVORIA.Logging.ILog gameInfoLogger = ZENVORIA.Logging.Logger.GetLogger("GameInfo", ZENVORIA.Logging.LogLevel.Log);

        /// <summary>
        /// Age threshold in the same units as the dt given to Update. With dt in seconds, 180 is
        /// three minutes, for example 360 updates of 0.5.
        /// </summary>
        private const float STALE_AGE = 180f; //3 min


        /// <summary>
        /// Counted once per group that reaches STALE_AGE, and not reset by this class.
        /// </summary>
        public int TimesSynchronizationsWentStale { get; set; }

        /// <summary>
        /// Incremented once per completed group in Relay, not once per recipient.
        /// </summary>
        public int NumSynchronized { get; set; }

        public const string LOGGER_DATE_TIME_FORMAT = "ddd MMM d yyyy HH:mm:ss";

        private readonly Sessions.INetworkSessionManager _sessionManager;

        /// <summary>
        /// Open groups per message type. Each group holds the client tokens that have reported that
        /// type, and it leaves the list once it reaches two.
        /// </summary>
        private readonly Dictionary<MessageCenterMessageType, List<PendingSynchronizedMessage>> _pendingSynchronizedMessageDictionary = new Dictionary<MessageCenterMessageType, List<PendingSynchronizedMessage>>();

        /// <summary>
        /// Per player ID and per message type, a count of every incoming request.
        /// </summary>
        private readonly Dictionary<string, Dictionary<MessageCenterMessageType, int>> clientReceives = new Dictionary<string, Dictionary<MessageCenterMessageType, int>>();
        /// <summary>
        /// Counts incoming requests that joined an open group or started a new one.
        /// </summary>
        private readonly Dictionary<string, Dictionary<MessageCenterMessageType, int>> clientReceivesAdded = new Dictionary<string, Dictionary<MessageCenterMessageType, int>>();
        /// <summary>
        /// Counts relayed requests per recipient player.
        /// </summary>
        private readonly Dictionary<string, Dictionary<MessageCenterMessageType, int>> clientSends = new Dictionary<string, Dictionary<MessageCenterMessageType, int>>();

        private readonly StatsComparer _statsComparer;

        public PendingSynchronizedMessages(Sessions.INetworkSessionManager sessionManager,StatsComparer statsComparer)
        {
            _sessionManager = sessionManager;
            _statsComparer = statsComparer;
        }

        public void OnBeforeDump()
        {
            gameInfoLogger.Log(string.Format("    Num syncs = {0}", this.NumSynchronized));
            gameInfoLogger.Log(string.Format("    Num stale syncs = {0}", this.TimesSynchronizationsWentStale));
            
            foreach (var session in this._sessionManager.GetSessions())
            {
                gameInfoLogger.Log(string.Format("    Server Syncs For PlayerID {0}:",session.PlayerID));

                gameInfoLogger.Log("        Server Sync Types Received:");
                Dictionary<MessageCenterMessageType, int> playerHistory;
                if( clientReceives.TryGetValue(session.PlayerID, out playerHistory))
                {
                    LogDictionaryForPlayer(playerHistory);
                }

                gameInfoLogger.Log("        Server Sync Types Added to system:");
                if (clientReceivesAdded.TryGetValue(session.PlayerID, out playerHistory))
                {
                    LogDictionaryForPlayer(playerHistory);
                }

                gameInfoLogger.Log("        Server System Types Forwarded:");
                if (clientSends.TryGetValue(session.PlayerID, out playerHistory))
                {
                    LogDictionaryForPlayer(playerHistory);
                }
            }
        }

        /// <summary>
        /// Puts the request into the oldest open group of its type that this client has not yet
        /// joined, or else into a new group. Example: A sends X twice, then B sends X. A's first
        /// request creates group [A]. A's second finds that [A] already holds A, so it starts a
        /// second group [A]. B's request joins the first group, which then reaches two, is removed
        /// and is relayed, leaving one group [A] open.
        /// </summary>
        private void AddPendingSynchronizedMessage(Models.Messages.NetSynchronizeMessageRequestNetworkMessage message)
        {
            string clientToken = message.ClientToken;

            // A null or empty token is only logged, and processing goes on with it.
            if (string.IsNullOrEmpty(clientToken))
            {
                log.LogError("NULL OR EMPTY CLIENT TOKEN");
            }

            MessageCenterMessageType messageType = message.MessageCenterMessageType;

            // The player ID is used only as the key for the debug counters.
            string playerID = _sessionManager.GetSession(clientToken).PlayerID;

            RecordReceive(playerID, message);

            List<PendingSynchronizedMessage> currentPendings = null;

            if (!_pendingSynchronizedMessageDictionary.TryGetValue(messageType, out currentPendings))
            {
                currentPendings = new List<PendingSynchronizedMessage>();
                _pendingSynchronizedMessageDictionary.Add(message.MessageCenterMessageType, currentPendings);
            }

            for (int i = 0; i < currentPendings.Count; i++)
            {
                PendingSynchronizedMessage currentPendingMessage = currentPendings[i];

                // Only the first group that lacks this client takes the request. The return below
                // ends the search, so one request joins at most one group.
                if (currentPendingMessage.ContainsClient(clientToken) == false)
                {
                    currentPendingMessage.AddClient(clientToken);
                    RecordAdded(playerID, message);

                    // A group is complete at exactly two distinct tokens. Removing at i is safe
                    // because the method returns right after.
                    if (currentPendingMessage.AllClientsReported(2))
                    {
                        currentPendings.RemoveAt(i);
                        Relay(messageType);
                    }

                    return;
                }
            }
            // Reached when no group exists for this type, or when every open group already holds
            // this client.
            PendingSynchronizedMessage newPendingMessage = new PendingSynchronizedMessage();
            newPendingMessage.AddClient(clientToken);

            currentPendings.Add(newPendingMessage);
            RecordAdded(playerID, message);
        }

        /// <summary>
        /// Adds amount to every open group's age and flags a group stale the first time it reaches
        /// STALE_AGE. Stale groups stay in their lists and can still complete. At most one stats
        /// compare is triggered per call, however many groups went stale in it, and only when a
        /// StatsComparer was supplied.
        /// </summary>
        private void AgePendingSynchronizations(float amount)
        {
            bool stale = false;
            string StaleMessage = "Message Synchronization for Message Center Message Type {0} has gone stale. System syncs {1}. Times Syncs went stale {2}. @ {3}";
            foreach (var kvpMessageType in _pendingSynchronizedMessageDictionary)
            {
                var pendingMessageList = kvpMessageType.Value;
                for (int i = 0; i < pendingMessageList.Count; i++)
                {
                    var pendingMessage = pendingMessageList[i];

                    pendingMessage.Age += amount;

                    // The Stale check stops a group from being counted and logged again on later
                    // updates.
                    if (pendingMessage.Age >= STALE_AGE && pendingMessage.Stale == false)
                    {
                        stale = true;
                        pendingMessage.Stale = true;
                        this.TimesSynchronizationsWentStale++;
                        log.LogError(string.Format(StaleMessage, kvpMessageType.Key, this.NumSynchronized, this.TimesSynchronizationsWentStale, GetDateTimeString()));
                    }
                }
            }

            if (stale && _statsComparer != null)
                _statsComparer.ServerTriggeredStatsCompare();
        }

        public void HandleMessage(Models.Messages.NetSynchronizeMessageRequestNetworkMessage message)
        {
            AddPendingSynchronizedMessage(message);
        }

        public void Update(float dt)
        {
            AgePendingSynchronizations(dt);
        }

        /// <summary>
        /// Each session gets its own message, built through CreateMessage and set to the completed
        /// type. This includes the sessions that sent the original requests.
        /// </summary>
        private void Relay(MessageCenterMessageType messageType)
        {
            NumSynchronized++;
            foreach (var session in _sessionManager.GetSessions())
            {
                var message = session.CreateMessage<Models.Messages.NetSynchronizeMessageRequestNetworkMessage>();
                message.Init(messageType);
                session.SendMessage(message);
                RecordForward(session.PlayerID,message);
            }
        }

        #region Debugging Info
        private void RecordReceive(string playerID, Models.Messages.NetSynchronizeMessageRequestNetworkMessage message)
        {
            var messageType = message.MessageCenterMessageType;

            log.LogDebug(string.Format("Received Sync Message of type {0} from player {1} @ {2}", messageType, playerID,GetDateTimeString()));

            IncrementKeyForID(playerID, messageType, clientReceives);
        }

        private void RecordAdded(string playerID, Models.Messages.NetSynchronizeMessageRequestNetworkMessage message)
        {
            var messageType = message.MessageCenterMessageType;

            log.LogDebug(string.Format("Added Sync Message of type {0} from player {1} @ {2}", messageType, playerID, GetDateTimeString()));


            IncrementKeyForID(playerID, messageType, clientReceivesAdded);
        }

        private void RecordForward(string playerID, Models.Messages.NetSynchronizeMessageRequestNetworkMessage message)
        {
            var messageType = message.MessageCenterMessageType;

            log.LogDebug(string.Format("Forwarding Sync Message of type {0} to player {1} @ {2}", messageType, playerID, GetDateTimeString()));


            IncrementKeyForID(playerID, messageType, clientSends);
        }

        /// <summary>
        /// Creates the player's inner map on first use and bumps the count for key, so a first
        /// record stores 1.
        /// </summary>
        private void IncrementKeyForID(string playerID, MessageCenterMessageType key, Dictionary<string, Dictionary<MessageCenterMessageType, int>> dictionary)
        {
            Dictionary<MessageCenterMessageType, int> playerDictionary = null;

            if (!dictionary.TryGetValue(playerID, out playerDictionary))
            {
                playerDictionary = new Dictionary<MessageCenterMessageType, int>();
                dictionary.Add(playerID, playerDictionary);
            }

            int count = 0;

            if (!playerDictionary.TryGetValue(key, out count))
            {
                count = 0;
            }

            ++count;

            playerDictionary[key] = count;
        }

        /// <summary>
        /// Writes one line per message type in the form type : count.
        /// </summary>
        private void LogDictionaryForPlayer(Dictionary<MessageCenterMessageType, int> dictionary)
        {
            foreach (var kvp in dictionary)
            {
                gameInfoLogger.Log(string.Format("            {0} : {1}", kvp.Key, kvp.Value));
            }
        }

        /// <summary>
        /// UTC timestamp in LOGGER_DATE_TIME_FORMAT, used by the debug and stale log lines.
        /// </summary>
        private string GetDateTimeString()
        {
            return DateTime.UtcNow.ToString(LOGGER_DATE_TIME_FORMAT);
        }
        #endregion

        /// <summary>
        /// One open group: the distinct client tokens that reported a message type, plus its age
        /// and its stale flag.
        /// </summary>
        private class PendingSynchronizedMessage
        {
            public float Age { get; set; }

            public bool Stale { get; set; }

            
            public List<string> ReportedClients { get; set; }

            public PendingSynchronizedMessage()
            {
                Age = 0;
                Stale = false;
                ReportedClients = new List<string>();
            }

            /// <summary>
            /// True only at exactly expectedCount. AddPendingSynchronizedMessage removes a group as
            /// soon as it reaches two, so a group never goes past that.
            /// </summary>
            public bool AllClientsReported(int expectedCount)
            {
                return ReportedClients.Count == expectedCount;
            }

            public bool ContainsClient(string clientToken)
            {
                for (int i = 0; i < ReportedClients.Count; i++)
                {
                    if( string.Compare(ReportedClients[i],clientToken) == 0)
                    {
                        return true;
                    }
                }
                return false;
            }

            public void AddClient(string clientToken)
            {
                ReportedClients.Add(clientToken);
            }
        }

        /// <summary>
        /// Logger for per-message debug lines and errors; the dump report goes to gameInfoLogger
        /// instead.
        /// </summary>
        static ILog log = Logger.GetLogger("PendingSynchronizedMessages");

    }


}
