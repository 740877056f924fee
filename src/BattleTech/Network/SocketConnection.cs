/*
 * Mutable record of one socket connection with its id, endpoints, socket, last message index and
 * client flag; Status begins as Disconnected.
 */
using System.Net;

namespace BattleTech.Network
{
    public class SocketConnection
    {
        public long ID { get; set; }
        public string EndPoint { get; set; }
        public IPEndPoint IPEndPoint { get; set; }
        public SocketConnectionStatus Status { get; set; } = SocketConnectionStatus.Disconnected;
        public ISocketEndpoint Socket { get; set; }
        public long LastMessageIndex { get; set; }
        public bool IsClient { get; set; }
    }
}
