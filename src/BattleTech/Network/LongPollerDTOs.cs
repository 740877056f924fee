/*
 * Plain data holders for long polling. A listener carries callbacks for delivered message caches
 * and for errors, along with its socket, server token, lobby and last message index. An error
 * wraps one message string, and the statistics hold message counts and consecutive failure
 * counters.
 */
using System;
using BattleTech.Common.Events;
using BattleTech.Common.Events.Types;

namespace BattleTech.Network
{
    public class LongPollerListener
    {
        public Action<PlayByPostReadResponse.SocketMessageCache> Callback { get; set; }
        public Action<LongPollerError> ErrorCallback { get; set; }
        public string SocketID { get; set; }
        public string ServerToken { get; set; }
        public long LastMessageIndex { get; set; }
        public BTLobbyID LobbyId { get; set; }
    }

    public class LongPollerError
    {
        public string Error { get; set; }
    }

    public class LongPollingStatistics
    {
        public long MessagesSent { get; set; }
        public long MessagesReceived { get; set; }
        public int ConsecutiveConnectionFailures { get; set; }
        public int ConsecutivePostFailures { get; set; }
    }
}
