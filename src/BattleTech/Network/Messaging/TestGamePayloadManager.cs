/*
 * Counts message-center messages that arrive through the network handler, keyed by message type.
 * Update logs running totals, but only for the types that arrived since the previous Update.
 * HandleMessage increments the counts and marks each type as changed. Update drains that changed
 * list, and Dispose empties both collections.
 */
using System.Collections.Generic;
using BattleTech.Network.Client;
using BattleTech.Network.Models.Messages;
using ZENVORIA.Logging;

namespace BattleTech.Network.Messaging
{
    /// <summary>
    /// A test tool: counts the message-center messages that arrive over the network, by type,
    /// and logs the counts that changed once per frame.
    /// </summary>
    public class TestGamePayloadManager : INetworkMessageHandler
    {
        private static readonly ILog logger = Logger.GetLogger("Network.TestPayload");

        private readonly NetworkGameInstance _networkGameInstance;
        /// <summary>
        /// Cumulative totals per type. Only Dispose resets them, and Received exposes this same
        /// dictionary to callers.
        /// </summary>
        private readonly Dictionary<MessageCenterMessageType, int> _received = new Dictionary<MessageCenterMessageType, int>();
        /// <summary>
        /// Types seen since the last Update, each listed at most once because of the Contains
        /// check. They are kept in order of first arrival.
        /// </summary>
        private readonly List<MessageCenterMessageType> _changed = new List<MessageCenterMessageType>();

        public TestGamePayloadManager(NetworkGameInstance networkGameInstance)
        {
            _networkGameInstance = networkGameInstance;
        }

        public IDictionary<MessageCenterMessageType, int> Received
        {
            get { return _received; }
        }

        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            NetMessageCenterMessage netMessage = message as NetMessageCenterMessage;
            if (netMessage == null || netMessage.Message == null)
                return;
            MessageCenterMessageType type = netMessage.Message.MessageType;
            int count;
            // TryGetValue leaves count at zero for a type not seen before, so the first message of
            // a type stores 1.
            _received.TryGetValue(type, out count);
            _received[type] = count + 1;
            if (!_changed.Contains(type))
                _changed.Add(type);
        }

        public void Update()
        {
            if (_changed.Count == 0)
                return;
            foreach (MessageCenterMessageType type in _changed)
                logger.LogDebug(string.Format("[{0}] received {1} x{2}", _networkGameInstance.State, type, _received[type]));
            _changed.Clear();
        }

        public void Dispose()
        {
            _received.Clear();
            _changed.Clear();
        }
    }
}
