/*
 * Keeps a per-owner record of which message handlers are tracked and which are currently
 * subscribed to the message center, so subscriptions can be saved and restored. Owners call
 * Initialize, register each handler with TrackMethod, then switch handlers on and off with
 * Subscribe, AddSubscription or RemoveSubscription. These only touch the message center when the
 * subscribed list actually changes. PrepareForSave flattens the subscribed handlers into three
 * lists of types, counts and method names. UpdateAfterLoad rebuilds subscriptions by looking those
 * names up among the tracked handlers, then clears the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using Newtonsoft.Json;

using BattleTech.Serialization;
using BattleTech.Data;
using UnityEngine;


namespace BattleTech.Framework.Save
{

    [SerializableContract("MessageMemory")]
    public class MessageMemory
    {
        /// <summary>
        /// Every handler the owner has tracked, keyed by message type. This is the table
        /// UpdateAfterLoad searches by name.
        /// </summary>
        private Dictionary<MessageCenterMessageType, List<ReceiveMessageCenterMessage>> trackedMessages;
        /// <summary>
        /// The handlers currently registered with the message center. Only this map is written out
        /// by PrepareForSave.
        /// </summary>
        private Dictionary<MessageCenterMessageType, List<ReceiveMessageCenterMessage>> subscribedMessages;

        private MessageCenter messageCenter;

        [SerializableMember(SerializationTarget.All)]
        private string ownerID;

        /// <summary>
        /// Parallel save lists: one entry per message type, the number of handlers for that type,
        /// and all handlers' method names laid end to end.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        private List<int> sMessageTypes;

        [SerializableMember(SerializationTarget.All)]
        private List<int> sNumMessageTypes;

        [SerializableMember(SerializationTarget.All)]
        private List<string> sMessageNames;

        /// <summary>
        /// All three lists are set by PrepareForSave or by deserialization, and ClearSerializedData
        /// nulls them again.
        /// </summary>
        public bool HasSerializationData { get { return sMessageTypes != null && sNumMessageTypes != null && sMessageNames != null; } }

        public void Initialize(MessageCenter messageCenter, string ownerID)
        {
            this.messageCenter = messageCenter;
            this.ownerID = ownerID;
            // Both maps start empty, so saved subscriptions come back only through UpdateAfterLoad
            // after the owner has tracked its handlers again.
            this.trackedMessages = new Dictionary<MessageCenterMessageType, List<ReceiveMessageCenterMessage>>();
            this.subscribedMessages = new Dictionary<MessageCenterMessageType, List<ReceiveMessageCenterMessage>>();
        }

        public void TrackMethod(MessageCenterMessageType messageType, ReceiveMessageCenterMessage callback)
        {
            if (trackedMessages == null || subscribedMessages == null)
            {
                Debug.LogError("NOT INITIALIZED YET");
            }
            AddTo(trackedMessages, messageType, callback);
        }

        public void AddSubscription(MessageCenterMessageType messageType, ReceiveMessageCenterMessage callback)
        {

            if (trackedMessages == null || subscribedMessages == null)
            {
                Debug.LogError("NOT INITIALIZED YET");
            }

            // A callback that was never tracked is logged and then tracked here, so it can still
            // be restored by name after a load.
            if (!Contains(trackedMessages, messageType, callback))
            {
                Debug.LogError("ADDING SOMETHING NOT TRACKED YET");
                TrackMethod(messageType, callback);
            }


            // AddTo returns false when the callback is already subscribed for this type, which
            // keeps the message center from getting the same handler twice.
            if (!AddTo(subscribedMessages, messageType, callback))
            {
                return;
            }

            messageCenter.AddSubscriber(messageType, callback);    
        }

        public void RemoveSubscription(MessageCenterMessageType messageType, ReceiveMessageCenterMessage callback)
        {
            if (trackedMessages == null || subscribedMessages == null)
            {
                Debug.LogError("NOT INITIALIZED YET");
            }

            if (!Contains(trackedMessages, messageType, callback))
            {
                Debug.LogError("REMOVING SOMETHING NOT TRACKED YET");
            }

            // The message center is only called when the callback was actually in the subscribed
            // list, so removing an unsubscribed handler changes nothing beyond any log. Tracked
            // entries are left in place.
            if (!RemoveFrom(subscribedMessages, messageType, callback))
            {
                return;
            }

            messageCenter.RemoveSubscriber(messageType, callback);                            
        }

        public void Subscribe(MessageCenterMessageType messageType, ReceiveMessageCenterMessage callback, bool add)
        {
            if (add)
            {
                AddSubscription(messageType, callback);
            }
            else
            {
                RemoveSubscription(messageType, callback);
            }
        }

        public void PrepareForSave()
        {
            // An empty owner ID throws before any list is built.
            if (string.IsNullOrEmpty(ownerID))
            {
                throw new System.Exception("Owner GUID is null or empty!");
            }

            ClearSerializedData();

            sMessageTypes = new List<int>();
            sNumMessageTypes = new List<int>();
            sMessageNames = new List<string>();


            // For subscriptions {OnRegionEntered: A, B; OnActorDestroyed: C} this yields types
            // [OnRegionEntered, OnActorDestroyed], counts [2, 1] and names [A, B, C]. A type whose
            // list was emptied by removals still appears, with a count of 0.
            foreach (var keyValue in subscribedMessages)
            {
                MessageCenterMessageType messageType = keyValue.Key;
                List<ReceiveMessageCenterMessage> callbacks = keyValue.Value;

                sMessageTypes.Add((int)messageType);

                int numCallbacks = callbacks.Count;
                sNumMessageTypes.Add(numCallbacks);

                for (int i = 0; i < numCallbacks; ++i)
                {
                    // Only the method name is kept, so on load the first tracked handler with this
                    // name under the message type is the one resubscribed.
                    string callbackName = callbacks[i].Method.Name;
                    sMessageNames.Add(callbackName);
                }
            }
        }

        public void UpdateAfterLoad()
        {
            if (string.IsNullOrEmpty(ownerID))
            {
                Debug.LogError("Not initialized yet");
            }

            if (!HasSerializationData)
            {
                Debug.LogError("No MessageMemory for OwnerID " + ownerID);
                return;
            }

            // index is the running offset into sMessageNames. With counts [2, 1], the first type
            // reads names 0 and 1 and the second reads name 2.
            int index = 0;
            for (int i = 0; i < sMessageTypes.Count; ++i)
            {
                MessageCenterMessageType messageType = (MessageCenterMessageType)sMessageTypes[i];
                int numCallbacks = sNumMessageTypes[i];

                for (int j = 0; j < numCallbacks; ++j)
                {
                    string callbackName = sMessageNames[j + index];
                    // The lookup runs against trackedMessages, so the owner must call TrackMethod
                    // for every saved handler before this runs.
                    ReceiveMessageCenterMessage callback = GetCallbackFromTypeAndName(trackedMessages, messageType, callbackName);

                    if (callback == null)
                    {                        
                        // A saved handler name with no tracked match aborts the restore with an
                        // exception naming the owner, the message type and the method.
                        throw new System.Exception(string.Format("Encounter object GUID {0} Attempted to subscribe message {1} for message type {2} but the callback is not tracked", ownerID, messageType, callbackName));
                    }
                    AddSubscription(messageType, callback);
                }
                index += numCallbacks;
            }
            // Clearing afterward makes HasSerializationData false, so a second call logs and
            // returns without subscribing again.
            ClearSerializedData();

        }

        /// <summary>
        /// Returns false only when the callback is already in the list. A missing type gets a new
        /// list first.
        /// </summary>
        private bool AddTo(Dictionary<MessageCenterMessageType, List<ReceiveMessageCenterMessage>> dictionary, MessageCenterMessageType messageType, ReceiveMessageCenterMessage callback)
        {
            List<ReceiveMessageCenterMessage> messages = null;
            if (!dictionary.TryGetValue(messageType, out messages))
            {
                messages = new List<ReceiveMessageCenterMessage>();
                dictionary.Add(messageType, messages);
            }
            else
            {
                if (messages.Contains(callback))
                {
                    return false;
                }
            }

            messages.Add(callback);
            return true;
        }

        /// <summary>
        /// Removes the first matching entry. Returns false when the type or callback is absent. An
        /// emptied list stays in the dictionary.
        /// </summary>
        private bool RemoveFrom(Dictionary<MessageCenterMessageType, List<ReceiveMessageCenterMessage>> dictionary, MessageCenterMessageType messageType, ReceiveMessageCenterMessage callback)
        {
            List<ReceiveMessageCenterMessage> messages = null;
            if (!dictionary.TryGetValue(messageType, out messages))
            {
                return false;
            }

            int idx = messages.IndexOf(callback);
            if (idx < 0)
            {
                return false;
            }
            messages.RemoveAt(idx);

            return true;
        }

        private bool Contains(Dictionary<MessageCenterMessageType, List<ReceiveMessageCenterMessage>> dictionary, MessageCenterMessageType messageType, ReceiveMessageCenterMessage callback)
        {
            List<ReceiveMessageCenterMessage> messages = null;
            if (!dictionary.TryGetValue(messageType, out messages))
            {
                return false;
            }

            int idx = messages.IndexOf(callback);
            if (idx < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Matches by delegate method name and returns the first hit, or null when the type or name
        /// is not tracked.
        /// </summary>
        private ReceiveMessageCenterMessage GetCallbackFromTypeAndName(Dictionary<MessageCenterMessageType, List<ReceiveMessageCenterMessage>> dictionary, MessageCenterMessageType messageType, string methodName)
        {
            List<ReceiveMessageCenterMessage> messages = null;
            if (!dictionary.TryGetValue(messageType, out messages))
            {
                return null;
            }

            for (int i = 0; i < messages.Count; ++i)
            {
                ReceiveMessageCenterMessage callback = messages[i];
                if (callback.Method.Name == methodName)
                {
                    return callback;
                }
            }

            return null;
        }

        /// <summary>
        /// The lists are set to null rather than emptied, because null is what HasSerializationData
        /// checks.
        /// </summary>
        private void ClearSerializedData()
        {
            sMessageTypes = null;
            sNumMessageTypes = null;
            sMessageNames = null;
        }
    }

}
