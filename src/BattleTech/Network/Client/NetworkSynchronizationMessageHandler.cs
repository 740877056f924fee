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
    /// <summary>
    /// Holds back synchronized messages until the server echoes a request for them, then publishes
    /// them locally. Each message type has its own first-in, first-out queue.
    /// </summary>
    public class NetworkSynchronizationMessageHandler : INetworkMessageHandler, IDisposable
    {
        [NonSerialized, fastJSON.JsonIgnore]
        public static readonly ILog gameInfoLogger = Logger.GetLogger("GameInfo", LogLevel.Log);
        [fastJSON.JsonIgnore]
        static readonly ILog logger = Logger.GetLogger("Network.Client", LogLevel.Debug);
        private readonly MessageCenter _messageCenter;
        private readonly ConnectionController _connectionController;

        //first parameter is the MessageCenterMessageType
        //second paramter is a queue of MessageCenterMessages (there may be multiple messages of the same type pending)
        private readonly Dictionary<MessageCenterMessageType, Queue<MessageCenterMessage>> messagesPendingSynchronization = 
            new Dictionary<MessageCenterMessageType, Queue<MessageCenterMessage>>();

        public NetworkSynchronizationMessageHandler(MessageCenter messageCenter, ConnectionController connectionController)
        {
            logger.Log("[NetworkSynchronizationMessageHandler] Creating!");
            _messageCenter = messageCenter;
            _connectionController = connectionController;
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnCombatGameCreated, OnCombatGameCreated);
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatGameDestroyed);

            // The hook is attached only if the console exists at construction.
            if (LazySingletonBehavior<DebugConsole>.HasInstance)
                LazySingletonBehavior<DebugConsole>.Instance.OnBeforeDump += DebugConsole_OnBeforeDump;
        }

        private void OnCombatGameDestroyed(MessageCenterMessage message)
        {
            logger.Log("[NetworkSynchronizationMessageHandler.OnCombatGameDestroyed]");
            // A fresh delegate is passed, so removal relies on delegate equality by target and
            // method.
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.NetSynchronizeMessageRequest, new ReceiveMessageCenterMessage(this.HandleNetSynchronizeMessageRequest));
            Reset();
        }

        private void OnCombatGameCreated(MessageCenterMessage message)
        {
            logger.Log("[NetworkSynchronizationMessageHandler.OnCombatGameCreated]");
            _messageCenter.AddSubscriber(MessageCenterMessageType.NetSynchronizeMessageRequest, new ReceiveMessageCenterMessage(this.HandleNetSynchronizeMessageRequest));
            // Reset runs on both create and destroy, so each match starts with empty queues and
            // zeroed counters.
            Reset();
        }

        private void Reset()
        {
            logger.Log("[NetworkSynchronizationMessageHandler.Reset]");
            syncReceive = 0;
            syncSend = 0;
            syncQueueEnter = 0;
            syncQueueExit = 0;
            // Queues are cleared but left in the dictionary, so later messages of the same type
            // reuse them.
            if (messagesPendingSynchronization == null || messagesPendingSynchronization.Count <= 0) return;
            foreach (var kvp in messagesPendingSynchronization)
            {
                Queue<MessageCenterMessage> q = kvp.Value;
                if (q == null) continue;
                if (q.Count > 0)
                {
                    // Leftover messages were never released by the server and are dropped with a
                    // warning.
                    logger.LogWarning(string.Format("[NetworkSynchronizationMessageHandler] Message of type {0} remained in queue", kvp.Key.ToString()));
                }
                q.Clear();
            }
        }

        public void Dispose()
        {
            logger.Log("[NetworkSynchronizationMessageHandler.Dispose]");
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnCombatGameCreated, OnCombatGameCreated);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatGameDestroyed);

            if (LazySingletonBehavior<DebugConsole>.HasInstance)
                LazySingletonBehavior<DebugConsole>.Instance.OnBeforeDump -= DebugConsole_OnBeforeDump;
        }

        ///<summary>
        ///When we receive a message from the server, it will be a synchronization message, signalling that
        ///this client is to publish the next queued MessageCenterMessage of the type indicated in the
        ///NetSynchronizedMSMNetworkMessage.MessageCenterMessageType variable
        ///</summary>
        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            // The direct cast throws on a wrong type, so the null check below only catches a null
            // message.
            NetSynchronizeMessageRequestNetworkMessage netMessage = (NetSynchronizeMessageRequestNetworkMessage)message;
            if (netMessage == null)
            {
                logger.LogError("Failed to convert NetworkMessage to NetSynchronizedMSMNetworkMessage");
                return;
            }
            MessageCenterMessageType messageCenterMessageType = netMessage.MessageCenterMessageType;
            Queue<MessageCenterMessage> messageTypeQ = null;
            // A request for a type with no queue, or with an empty queue, is logged and dropped,
            // and no counter changes.
            if (messagesPendingSynchronization.TryGetValue(messageCenterMessageType, out messageTypeQ) == false)
            {
                logger.LogError(string.Format("No queue found for message type {0}", messageCenterMessageType));
                return;
            }
            if (messageTypeQ.Count < 1)
            {
                logger.LogError(string.Format("Queue exists but there's nothing queued for message type {0}", messageCenterMessageType));
                return;
            }
            syncReceive++;
            // Requests match by order, not identity. If A then B of one type are queued, the first
            // request publishes A and the second publishes B.
            MessageCenterMessage messageToPublish = messageTypeQ.Dequeue();
            logger.LogDebug(string.Format("Dequeued MessageCenterMessage of type {0} and publishing", messageToPublish.MessageType));
            ++syncQueueExit;
            _messageCenter.PublishMessage(messageToPublish);

        }

        ///<summary>
        ///Messages marked with the <c>[NetworkSynchronization]</c> attribute are replicated over the network from here
        ///</summary>
        ///<remarks>
        ///<p>Note: this message is NOT marked with the <c>[IsNetRoutable(false)]</c> attribute; this is so this function
        ///will be triggered when the message center pump is running.</p>
        ///<p>Note: We currently do *NOT* specify a priority for the <c>NetSynchronizeMessageRequest</c> message.</p>
        ///</remarks>
        private void HandleNetSynchronizeMessageRequest(MessageCenterMessage message)
        {
            if (message == null) return;
            // The cast throws for any other message type; the check below only guards null.
            NetSynchronizeMessageRequest netSyncMessage = (NetSynchronizeMessageRequest)message;
            if (netSyncMessage == null) return;
            MessageCenterMessage messageToSynchronize = netSyncMessage.MessageToSynchronize;
            // Without a connection nothing is queued or sent.
            if (_connectionController.IsConnected() == false)
            {
                // If this game instance is NOT in a connection - a LAN game - pump the inner message from here
                _messageCenter.PublishMessage(netSyncMessage.MessageToSynchronize);
                return;
            }
            // Get the corresponding message queue for this message type
            Queue<MessageCenterMessage> messageCenterMessageQ = null;
            // A queue is created the first time a message type is synchronized.
            if (messagesPendingSynchronization.TryGetValue(messageToSynchronize.MessageType, out messageCenterMessageQ) == false )
            {
                messageCenterMessageQ = new Queue<MessageCenterMessage>();
                messagesPendingSynchronization[messageToSynchronize.MessageType] = messageCenterMessageQ;
            } 
            logger.LogDebug(string.Format("Queuing message of type {0} and requesting server to synchronize it.", message.MessageType));
            // The message is queued before the request is sent, so the queue already holds it when
            // the server's reply is handled.
            messageCenterMessageQ.Enqueue(messageToSynchronize);
            ++syncQueueEnter;
            NetSynchronizeMessageRequestNetworkMessage networkMessage = _connectionController.CreateMessage<NetSynchronizeMessageRequestNetworkMessage>();
            networkMessage.Init(messageToSynchronize);
            _connectionController.SendMessage(networkMessage);
            ++syncSend;
        }

        private int syncReceive = 0;
        private int syncSend = 0;
        private int syncQueueEnter = 0;
        private int syncQueueExit = 0;

        // The debug console is global, so multiple instances of this object may be registered.
        private void DebugConsole_OnBeforeDump()
        {
            // syncSend always moves with syncQueueEnter, and syncReceive with syncQueueExit. Enter
            // minus exit is the number still waiting: 5 entered and 3 exited leaves 2 queued.
            gameInfoLogger.Log($"CLIENT SyncMessages: syncSend = {syncSend} | syncQueueEnter = {syncQueueEnter} | syncReceive = {syncReceive} | syncQueueExit = {syncQueueExit}");
        }

    }
}
