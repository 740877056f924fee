/*
 * Runs invocation messages, the game commands carried over the message center, against the combat
 * game state. GenericInvoke skips non-invocation messages and repeated IDs, seeds the network
 * random generator for routed messages, runs the invocation and reports failures for multiplayer
 * verification. In a network game, a message that arrives while the stack sequence of the last
 * invocation is still running is queued instead. Update then releases queued messages one at a
 * time once no order is active.
 */
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using UnityEngine;
using BattleTech.Network.Client;
using fastJSON;

namespace BattleTech
{
    public class InvocationHandler
    {
        /// <summary>
        /// One logger shared by all handlers, excluded from serialization and JSON.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = Logger.GetLogger("CombatLog.InvocationHandler");

        private CombatGameState combatGameState;

        private MessageCenter messageCenter;

        private NetworkGameInstance networkGameInstance;

        private InvocationStackSequenceCreated lastRunningInvocation;

        /// <summary>
        /// Maps the local team GUID to a machine ID; only the two GUIDs listed are recognised, and
        /// any other team logs an error and yields "INVALID".
        /// </summary>
        public string GetMachineID()
        {
            string localTeamGuid = this.combatGameState.LocalPlayerTeamGuid;
            if (localTeamGuid == "bf40fd39-ccf9-47c4-94a6-061809681140")
            {
                return "P1TDG";
            }
            else if (localTeamGuid == "757173dd-b4e1-4bb5-9bee-d78e623cc867")
            {
                return "P2TDG";
            }
            else
            {
                logger.LogError("UNEXPECTED TEAM GUID!");
                return "INVALID";
            }
        }

        /// <summary>
        /// Invocations held back while another invocation's order runs, kept in arrival order;
        /// Update takes from the front.
        /// </summary>
        private List<InvocationMessage> queuedInvocationMessages = new List<InvocationMessage>(4);

        // Cache all previous invocations to avoid processing the same invocation twice.
        private HashSet<String> previousInvocations = new HashSet<System.String>();

        /// <summary>
        /// Subscribes at construction, so the handler receives messages at once;
        /// OnCombatGameDestroyed is what unsubscribes it.
        /// </summary>
        public InvocationHandler(CombatGameState combatGameState)
        {
            this.combatGameState = combatGameState;
            this.messageCenter = combatGameState.MessageCenter;
            networkGameInstance = combatGameState.BattleTechGame.NetworkGameInstance;
            AddInvocationSubscribers();
            InvocationMessage.Intialize(this);
        }

        public void OnCombatGameDestroyed()
        {
            RemoveInvocationSubscribers();
        }

        /// <summary>
        /// Releases at most one queued invocation per call, and only when no order is active, so
        /// queued commands start only between orders.
        /// </summary>
        public void Update()
        {
            if (this.queuedInvocationMessages.Count == 0 || combatGameState.StackManager.IsAnyOrderActive)
            {
                return;
            }

            logger.Log($"Attempting to dequeue invocation. Current queue count {queuedInvocationMessages.Count}.");
            int previousCount = this.queuedInvocationMessages.Count;
            InvocationMessage invocation = this.queuedInvocationMessages[0];
            this.queuedInvocationMessages.RemoveAt(0);
            this.GenericInvoke(invocation);

            // If GenericInvoke had re-added the message, the count would be back at its previous
            // value; that case is logged as an error.
            if (queuedInvocationMessages.Count == previousCount)
            {
                logger.LogError("Attempted to dequeue message but the queue count didn't change!");
            }
        }

        private void AddInvocationSubscribers()
        {
            // AllMessages delivers every message type, and GenericInvoke filters out everything
            // that is not an InvocationMessage.
            this.messageCenter.AddSubscriber(MessageCenterMessageType.AllMessages, new ReceiveMessageCenterMessage(this.GenericInvoke));
            this.messageCenter.AddSubscriber(MessageCenterMessageType.InvocationStackSequenceCreated,
                new ReceiveMessageCenterMessage(this.InvocationStackSequenceCreated));
        }

        private void RemoveInvocationSubscribers()
        {
            // Removal uses delegates built the same way as in AddInvocationSubscribers.
            this.messageCenter.RemoveSubscriber(MessageCenterMessageType.AllMessages, new ReceiveMessageCenterMessage(this.GenericInvoke));
            this.messageCenter.RemoveSubscriber(MessageCenterMessageType.InvocationStackSequenceCreated,
                new ReceiveMessageCenterMessage(this.InvocationStackSequenceCreated));
        }

        private void GenericInvoke(MessageCenterMessage message)
        {
            InvocationMessage invocationMessage = message as InvocationMessage;
            if (invocationMessage == null)
            {
                return;
            }
            logger.LogDebug("[GenericInvoke]");

            // SP flow can bypass IsNetRouted checks; must check for WasNetRouted as well
            bool isOrWasActuallyNetRouted = invocationMessage.IsNetRouted || invocationMessage.WasNetRouted;
            // Local-only messages still run, but they skip the seeding and verification recording
            // below.
            if (!isOrWasActuallyNetRouted)
            {
                logger.LogWarning($"Bypassing IsNetRouted for invocation {GetInvocationString(invocationMessage)}");
            }

            bool networkGameActive = networkGameInstance.IsNetworkGameActive();
            if (networkGameActive)
            {
                StackManager stackManager = combatGameState.StackManager;
                // If another order is running and it belongs to the last invocation's stack
                // sequence, which is not yet complete, this message waits in the queue. Otherwise
                // it runs alongside the active order, with a warning.
                if (stackManager.IsAnyOrderActive)
                {
                    // We set the lastRunningInvocation before any activation string that results in an AuraSequence
                    // Which avoids us having to parse the entire invocationMessage to figure out where it was going.
                    int sequenceGUID = -1;
                    // Stays -1 when no invocation sequence has been recorded yet.
                    if (lastRunningInvocation != null)
                    {
                        sequenceGUID = lastRunningInvocation.StackSequence.SequenceGUID;
                        if (logger.IsDebugEnabled)
                        {
                            logger.LogDebug($"grabbed sequenceGUID ({sequenceGUID}) from lastRunningInvocation");
                        }
                    }
                    else
                    {
                        logger.LogDebug("lastRunningInvocation not set.");
                    }

                    IStackSequence stackSequence = stackManager.FindStackSequence(sequenceGUID);

                    if (stackSequence != null && stackSequence.IsComplete == false)
                    {
                        logger.LogWarning($"An active order from an invocation ({GetInvocationString(lastRunningInvocation.InvocationMessage)}) is running. Queueing up {GetInvocationString(invocationMessage)}!");

                        // The ID has not been added to previousInvocations yet, so the duplicate
                        // check lets this message through when Update releases it.
                        this.queuedInvocationMessages.Add(invocationMessage);
                        return;
                    }
                    else
                    {
                        logger.LogWarning("An active order is running and an invocation is going to be fired!");
                    }
                }
            }

            if (logger.IsLogEnabled)
            {
                logger.Log($"Invoking {GetInvocationString(invocationMessage)} @ {DateTime.UtcNow.ToString("ddd MMM d yyyy HH:mm:ss")}");
            }

            // Duplicate check by InvocationID; the ID is recorded before Invoke runs, so an
            // invocation that throws is never retried either. With test tools on, this logger
            // first gets a file appender.
            if (previousInvocations.Contains(invocationMessage.InvocationID))
            {
                if (DebugBridge.TestToolsEnabled)
                    DebugBridge.AddFileAppender(logger.Name);

                logger.LogError($"Blocked invocation {invocationMessage.GetType().Name} with ID {invocationMessage.InvocationID} because an invocation with that ID was already processed");
                return;
            }
            previousInvocations.Add(invocationMessage.InvocationID);

            if (isOrWasActuallyNetRouted)
            {
                // Routed invocations set the shared network random generator to the seed the
                // message carries before running, and they are recorded for multiplayer
                // verification.
                combatGameState.NetworkRandom.seed = invocationMessage.RandomSeed;
                combatGameState.MultiplayerGameVerification.RecordInvocation(invocationMessage);
            }

            // Exceptions from Invoke are caught and logged so one failing command does not stop
            // the handler; in a network game, a failed routed invocation is also reported to
            // verification.
            bool invokedSuccessfully = false;
            try
            {
                invocationMessage.Invoke(combatGameState);
                invokedSuccessfully = true;
            }
            catch (Exception e)
            {
                logger.LogError("An invocation threw an exception!\n" + e.ToString());
            }

            if (!invokedSuccessfully && networkGameActive && isOrWasActuallyNetRouted)
            {
                combatGameState.MultiplayerGameVerification.LastInvocationFailed();
            }
        }

        /// <summary>
        /// Keeps only the latest sequence-created message, which GenericInvoke reads when deciding
        /// whether to queue.
        /// </summary>
        private void InvocationStackSequenceCreated(MessageCenterMessage message)
        {
            logger.LogDebug("[InvocationStackSequenceCreated]");
            lastRunningInvocation = (InvocationStackSequenceCreated)message;
        }

        /// <summary>
        /// Returns a fixed marker for null because the result goes straight into log lines.
        /// </summary>
        private string GetInvocationString(InvocationMessage message)
        {
            if (message == null)
            {
                return "INVOCATION: INVALID";
            }
            else
            {
                return $"INVOCATION: ID = {message.InvocationID}, type = {message.MessageType}, seed = {message.RandomSeed}, netRouted = {message.IsNetRouted}, wasNetRouted = {message.WasNetRouted}";
            }
        }
    }
}
