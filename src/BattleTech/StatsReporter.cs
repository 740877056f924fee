/*
 * Base for reporters that snapshot one kind of stats on chosen message-center events and send it
 * over the network for comparison. The constructor subscribes TriggerCallback to each type from
 * AutoMessageTriggers. On each trigger, the derived OnTrigger builds a report, which is stamped
 * with the next sequential id, the round, phase and random seed, then hashed and sent. The last
 * five sent reports are kept by id so a STATS_REQUEST can resend one, and TRIGGER_COMPARE forces a
 * report outside the subscribed events.
 */
using BattleTech.Network.Client;
using BattleTech.Network.Models.Messages;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech {
    public abstract class StatsReporter : IDisposable {
        private const int NUM_SENT_REPORTS_TO_KEEP = 5;

        /// <summary>
        /// One-shot: the next generated report is passed to Test_CorruptData with this count, then
        /// the count is reset to zero.
        /// </summary>
        public int DebugNumberOfCorruptions { get; set; }

        protected GameInstance GameInstance { get; private set; }
        protected MessageCenter MessageCenter { get; private set; }
        protected NetworkGameInstance NetworkGameInstance { get { return GameInstance.NetworkGameInstance; } }
        protected abstract MessageCenterMessageType[] AutoMessageTriggers { get; }

        public StatsType HandlerStatsType { get; private set; }



        private Dictionary<int, BaseStatsCompare> sentData = new Dictionary<int, BaseStatsCompare>();
        private Dictionary<MessageCenterMessageType, ReceiveMessageCenterMessage> subscribedMessages = new Dictionary<MessageCenterMessageType, ReceiveMessageCenterMessage>();

        protected StatsReporter(GameInstance gameInstance, StatsType type) {
            GameInstance = gameInstance;
            MessageCenter = gameInstance.MessageCenter;
            HandlerStatsType = type;

            // AutoMessageTriggers is read in the base constructor, before a derived constructor
            // body runs, so it must not depend on fields that body sets.
            MessageCenterMessageType[] messageList = AutoMessageTriggers;
            if (messageList != null && messageList.Length > 0) {
                for (int i = 0; i < messageList.Length; i++) {
                    AddTrigger(messageList[i]);
                }
            }
        }

        public void Dispose() {
            UnSubscribeAll();
        }

        public virtual void OnError() {

        }

        public virtual void OnDataRequest() {

        }

        protected abstract BaseStatsCompare OnTrigger(MessageCenterMessage message);
        protected void AddTrigger(MessageCenterMessageType messageType) { Subscribe(messageType); }
        protected void RemoveTrigger(MessageCenterMessageType messageType) { UnSubscribe(messageType); }

        /// <summary>
        /// Messages for other stats types return early, so several reporters can handle the same
        /// message stream.
        /// </summary>
        public void HandleMessage(StatsCompareNetworkMessage message) {
            if (message.StatsCompareType != HandlerStatsType) {
                return;
            }
            if (message.Payload == StatsCompareNetworkMessage.PayloadType.STATS_REQUEST) {
                BaseStatsCompare stats;
                // Only the five most recent sent ids are kept; a request for an older one is
                // logged and dropped.
                if (!sentData.TryGetValue(message.StatsCompare.id, out stats)) {
                    UnityEngine.Debug.LogError("DIDN'T ACTUALLY RECORD THIS DATA!");
                    return;
                }
                stats.IncludeData(false);
                Send(stats, false);
                return;
            }
            if (message.Payload == StatsCompareNetworkMessage.PayloadType.TRIGGER_COMPARE) {
                if (message.ResetIDs) {
                    SetNextID(message.NewID);
                }
                // OnTrigger receives a null message on this path and must handle it. The flag
                // marks the sent message as WasFromTrigger.
                TriggerCallback(null, true);
            }
        }

        private void Subscribe(MessageCenterMessageType messageType) {
            if (subscribedMessages.ContainsKey(messageType)) {
                UnityEngine.Debug.LogError(string.Format("Handler of type {0} has already subscribed to {1}", HandlerStatsType, messageType));
                return;
            }
            subscribedMessages.Add(messageType, TriggerCallback);
            MessageCenter.AddSubscriber(messageType, TriggerCallback);
        }

        private void UnSubscribe(MessageCenterMessageType messageType) {
            subscribedMessages.Remove(messageType);
            MessageCenter.RemoveSubscriber(messageType, TriggerCallback);
        }

        private void UnSubscribeAll() {
            // The keys are copied first because UnSubscribe removes entries from the dictionary,
            // which would break a direct enumeration.
            List<MessageCenterMessageType> handlerMessageTypeKeys = new List<MessageCenterMessageType>();
            foreach (KeyValuePair<MessageCenterMessageType, ReceiveMessageCenterMessage> pair in subscribedMessages) {
                handlerMessageTypeKeys.Add(pair.Key);
            }
            for (int i = 0; i < handlerMessageTypeKeys.Count; i++) {
                UnSubscribe(handlerMessageTypeKeys[i]);
            }
            subscribedMessages.Clear();
        }

        /// <summary>
        /// This overload matches the subscriber delegate, so message-center events are sent as not
        /// externally triggered.
        /// </summary>
        private void TriggerCallback(MessageCenterMessage message) {
            TriggerCallback(message, false);
        }

        private void TriggerCallback(MessageCenterMessage message, bool externallyTriggered) {
            BaseStatsCompare stats = OnTrigger(message);
            // Returning null from OnTrigger skips sending, and no id is consumed.
            if (stats == null) {
                return;
            }
            stats.AssignID(GetAndIncreaseNextID());
            TurnDirector turnDirector = this.GameInstance.Combat.TurnDirector;
            NetworkRandom networkRandom = this.GameInstance.Combat.NetworkRandom;
            stats.currentRound = turnDirector.CurrentRound;
            stats.currnetPhase = turnDirector.CurrentPhase;
            stats.currentSeed = networkRandom.seed;

            if (DebugNumberOfCorruptions > 0) {
                stats.Test_CorruptData(DebugNumberOfCorruptions);
                DebugNumberOfCorruptions = 0;
            }

            // The hash is generated after the id, round, phase, seed and any test corruption have
            // been set.
            stats.GenerateHash();
            Send(stats, externallyTriggered);
        }

        private int nextID = 0;
        private int GetAndIncreaseNextID() {
            int id = nextID;
            nextID++;
            return id; 
        }
        private void SetNextID(int nextID) {
            this.nextID = nextID; 
        }

        protected StatsCompare NewStatsCompare() {
            return new StatsCompare();
        }

        protected MultiStatsCompare NewMultiStatsCompare() {
            return new MultiStatsCompare(); 
        }

        private void Send(BaseStatsCompare stats, bool wasManuallyTriggered) {
            // Stored before sending so a later STATS_REQUEST for this id can be answered.
            AddSentStats(stats);
            StatsCompareNetworkMessage networkMessage = NetworkGameInstance.ConnectionController.CreateMessage<StatsCompareNetworkMessage>();
            networkMessage.Payload = StatsCompareNetworkMessage.PayloadType.STATS_COMPARE;
            networkMessage.StatsCompare = stats;
            networkMessage.StatsCompareType = HandlerStatsType;
            networkMessage.WasFromTrigger = wasManuallyTriggered;
            NetworkGameInstance.ConnectionController.SendMessage(networkMessage);
        }

        private void AddSentStats(BaseStatsCompare stats) {
            int id = stats.id;
            // Storing an existing id overwrites it. Past five entries the lowest id is dropped;
            // for example, holding ids 0 to 4 and storing 5 removes 0.
            sentData[id] = stats;

            if (sentData.Count > NUM_SENT_REPORTS_TO_KEEP) {
                int lowestKey = int.MaxValue;
                foreach (KeyValuePair<int, BaseStatsCompare> pair in sentData) {
                    int key = pair.Key;
                    if (key < lowestKey) {
                        lowestKey = key;
                    }
                }
                sentData.Remove(lowestKey);
            }
        }
    }
}
