/*
 * Replicates message-center messages between this client and the server and counts them by type.
 * While a combat game exists, every locally published message passes through
 * HandleNetRoutedMessages, which sends the ones flagged IsNetRouted over the connection. Incoming
 * network copies arrive in HandleMessage, are re-flagged so they are not sent back, and are
 * published locally. The receives and sends dictionaries hold per-type counts, which are cleared
 * on combat destruction and printed by the debug console's dump.
 */
using BattleTech.Network;
using BattleTech.Network.Client;
using BattleTech.Network.Models;
using BattleTech.Network.Models.Messages;
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using ZENVORIA;
using ZENVORIA.DebugConsole;

namespace BattleTech.Network.Client
{
    public class MessageCenterMessageHandler : INetworkMessageHandler, IDisposable
    {
        [NonSerialized, fastJSON.JsonIgnore]
        public static readonly ILog gameInfoLogger = Logger.GetLogger("GameInfo", LogLevel.Log);
        static readonly ILog logger = Logger.GetLogger("Network.Client");
        private readonly MessageCenter _messageCenter;
        private readonly ConnectionController _connectionController;

        public MessageCenterMessageHandler(MessageCenter messageCenter, ConnectionController connectionController)
        {
            _messageCenter = messageCenter;
            _connectionController = connectionController;
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnCombatGameCreated, OnCombatGameCreated);
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatGameDestroyed);

            // The dump hook is attached only if the debug console already exists; a console
            // created later does not get it.
            if (LazySingletonBehavior<DebugConsole>.HasInstance)
                LazySingletonBehavior<DebugConsole>.Instance.OnBeforeDump += DebugConsole_OnBeforeDump;
        }

        private void OnCombatGameDestroyed(MessageCenterMessage message)
        {
            // Stops forwarding and starts fresh counters, so the next dump reports only the
            // following combat game.
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.AllMessages, new ReceiveMessageCenterMessage(this.HandleNetRoutedMessages));
            receives = new Dictionary<MessageCenterMessageType, int>();
            sends = new Dictionary<MessageCenterMessageType, int>();
        }

        private void OnCombatGameCreated(MessageCenterMessage message)
        {
            _messageCenter.AddSubscriber(MessageCenterMessageType.AllMessages, new ReceiveMessageCenterMessage(this.HandleNetRoutedMessages));
        }

        public void Dispose()
        {
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnCombatGameCreated, OnCombatGameCreated);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatGameDestroyed);

            if (LazySingletonBehavior<DebugConsole>.HasInstance)
                LazySingletonBehavior<DebugConsole>.Instance.OnBeforeDump -= DebugConsole_OnBeforeDump;
        }

        ///<summary>
        ///Messages marked with the <c>[IsNetworkRoutable(true)]</c> attribute are replicated over the network from here
        ///</summary>
        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            // A pattern match rather than a cast, so a message of the wrong type is logged and
            // dropped instead of throwing.
            if (!(message is NetMessageCenterMessage netMessage))
            {
                logger.LogError("Failed to convert NetworkMessage to NetMessageCenterMessage");
                return;
            }
            MessageCenterMessage mcMessage = netMessage.Message;
            if (mcMessage == null)
            {
                logger.LogError("Invalid MessageCenterMessage");
                return;
            }
            mcMessage.hasBeenPublished = false; // if this has been published once, it needs to be reset in order to be re-published.
            mcMessage.IsNetRouted = false; // set the message to no longer be net routed before publishing it locally.
            // With IsNetRouted cleared, HandleNetRoutedMessages, which sees this publish through
            // its AllMessages subscription, returns early instead of echoing the message to the
            // server. WasNetRouted records that the message came from the network.
            mcMessage.WasNetRouted = true;
            _messageCenter.PublishMessage(mcMessage);

            IncrementKey(receives, mcMessage.MessageType);
        }

        private void HandleNetRoutedMessages(MessageCenterMessage message)
        {
            // Skips null messages, messages not flagged for routing, and any call made without a
            // connection, so offline play stays local.
            if (message == null || !message.IsNetRouted || !_connectionController.IsConnected())
            {
                return;
            }

            NetMessageCenterMessage netMessage = _connectionController.CreateMessage<NetMessageCenterMessage>();
            netMessage.Message = message;
            _connectionController.SendMessage(netMessage);

            IncrementKey(sends, message.MessageType);
        }

        private Dictionary<MessageCenterMessageType, int> receives = new Dictionary<MessageCenterMessageType, int>();
        private Dictionary<MessageCenterMessageType, int> sends = new Dictionary<MessageCenterMessageType, int>();
        /// <summary>
        /// Adds one to the count for key, starting from zero when the key is absent. For example,
        /// the first send of a type stores 1 and the next stores 2.
        /// </summary>
        private void IncrementKey(Dictionary<MessageCenterMessageType, int> dictionary, MessageCenterMessageType key)
        {
            if (!dictionary.TryGetValue(key, out int i))
            {
                i = 0;
            }
            dictionary[key] = ++i;
        }

        // The debug console is global, so multiple instances of this object may be registered.
        private void DebugConsole_OnBeforeDump()
        {
            // Prints each type with its count, outgoing first. Both lists are empty right after a
            // combat game ends.
            gameInfoLogger.Log("Outgoing Message Center Messages:");
            foreach (var kvp in sends)
            {
                gameInfoLogger.Log($"    {kvp.Key} : {kvp.Value}");
            }
            gameInfoLogger.Log("Incoming Message Center Messages:");
            foreach (var kvp in receives)
            {
                gameInfoLogger.Log($"    {kvp.Key} : {kvp.Value}");
            }
        }
    }
}
