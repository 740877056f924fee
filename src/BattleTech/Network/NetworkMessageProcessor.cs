/*
 * Routes incoming socket messages to handlers registered for each message type. The constructor
 * creates an empty handler list for every NetworkMessageType value, so registration and lookup
 * always find a key until Clear runs. ProcessMessage decodes the payload through the resolver and
 * drops the message if decoding yields null. Otherwise it calls each handler for that type in
 * registration order.
 */
using BattleTech.Network.Models.Messages;
using ZENVORIA.Logging;
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.Network
{
    public class NetworkMessageProcessor
    {
        private static readonly ILog logger = Logger.GetLogger("Network.Client");

        private readonly NetworkMessageResolver _messageResolver;

        private readonly Dictionary<NetworkMessageType, List<INetworkMessageHandler>> _messageHandlers = new Dictionary<NetworkMessageType, List<INetworkMessageHandler>>();

        public NetworkMessageProcessor(NetworkMessageResolver messageResolver)
        {
            _messageResolver = messageResolver;

            foreach (NetworkMessageType msgTypeEnum in System.Enum.GetValues(typeof(NetworkMessageType)).Cast<NetworkMessageType>())
            {
                _messageHandlers.Add(msgTypeEnum, new List<INetworkMessageHandler>());
            }
        }

        public void RegisterHandler<THandler>(NetworkMessageType messageType, THandler handler) where THandler : INetworkMessageHandler
        {
            // A handler registered twice for one type is called twice per message and disposed
            // twice by Clear.
            _messageHandlers[messageType].Add(handler);
        }

        public void Clear()
        {
            // After disposing every handler, all type entries are removed. Later RegisterHandler
            // or GetMessageHandlers calls then throw KeyNotFoundException, and ProcessMessage logs
            // a missing binding.
            foreach (var handler in _messageHandlers.SelectMany(kvp => kvp.Value))
            {
                handler.Dispose();
            }

            _messageHandlers.Clear();
        }

        public virtual void ProcessMessage(SocketConnection sender, SocketMessage socketMessage)
        {
            NetworkMessage networkMessage = ParseMessage(socketMessage);
            if (networkMessage == null)
            {
                return;
            }

            // A null sender is only logged; handlers still receive the message with a null sender.
            if (sender == null)
            {
                logger.LogWarning($"Message of type {networkMessage.MessageType} received with no sender.");
            }

            if (!_messageHandlers.ContainsKey(networkMessage.MessageType))
            {
                logger.LogError("Message Processor is lacking binding for message type: " + networkMessage.MessageType);
                return;
            }

            foreach (var handler in _messageHandlers[networkMessage.MessageType])
            {
                handler.HandleMessage(sender, networkMessage);
            }
        }

        public INetworkMessageHandler[] GetMessageHandlers(NetworkMessageType messageType)
        {
            // Returns a copy, so changes to the result do not affect registration.
            return _messageHandlers[messageType].ToArray();
        }

        public virtual NetworkMessage ParseMessage(SocketMessage socketMessage)
        {
            // Virtual so subclasses can change parsing; a null result makes ProcessMessage skip
            // the message.
            return _messageResolver.DeserializeMessage(socketMessage.Payload);
        }
    }
}
