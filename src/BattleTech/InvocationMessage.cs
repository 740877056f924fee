/*
 * Defines the base for invocation messages, which are flagged for network routing and carry a
 * random seed and an invocation ID; subclasses apply themselves to a CombatGameState through
 * Invoke. The seeded constructor builds each ID from a machine ID and a counter shared by every
 * subclass, so Intialize must run first to set the machine ID and restart the count.
 * PublishStackSequence lets an invocation announce a stack sequence it created and then hand that
 * sequence on for adding to the stack.
 */
using System;
using fastJSON;
using ZENVORIA.Logging;
using BattleTech.Serialization;

namespace BattleTech
{
    // Should be used as the base class for all invocations that get sent
    [SerializableContract("InvocationMessage")]
    public abstract class InvocationMessage : MessageCenterMessage
    {
        [NonSerialized]
        [JsonIgnore]
        protected static readonly ILog logger =
            ZENVORIA.Logging.Logger.GetLogger("CombatLog.Invocations");

        /// <summary>
        /// Shared counter for every InvocationMessage subclass; only the seeded constructor
        /// advances it.
        /// </summary>
        private static int id = 0;
        private static string machineID = null;

        [SerializableMember(SerializationTarget.Networking)]
        public int RandomSeed { get; private set; }
        [SerializableMember(SerializationTarget.Networking)]
        public string InvocationID { get; private set; }

        /// <summary>
        /// Resets numbering, so after this call the next seeded message gets counter 0 again.
        /// </summary>
        public static void Intialize(InvocationHandler invocationHandler)
        {
            id = 0;
            machineID = invocationHandler.GetMachineID();
        }

        public abstract bool Invoke(CombatGameState combatGameState);

        public InvocationMessage(int randomSeed)
        {
            IsNetRouted = true;
            RandomSeed = randomSeed;
            // Post-increment uses the current value first: with machine ID "A", two messages get
            // "A.0" then "A.1".
            InvocationID = string.Format("{0}.{1}",machineID,id++);
            if (logger.IsDebugEnabled)
            {
                logger.LogDebug("Initialized with ID " + InvocationID);
            }
        }

        /// <summary>
        /// Leaves RandomSeed and InvocationID at their defaults and does not touch the shared
        /// counter.
        /// </summary>
        protected InvocationMessage()
        {
            IsNetRouted = true;
        }

        public override void FromJSON(string json)
        {
            throw new NotImplementedException();
        }

        public override string ToJSON()
        {
            throw new NotImplementedException();
        }

        public override string GenerateJSONTemplate()
        {
            throw new NotImplementedException();
        }

        // Call this with the stackItems you use. This allows the UI to know about it.
        protected static void PublishStackSequence(MessageCenter messageCenter, IStackSequence stackSequence, InvocationMessage triggeringInvocationMessage)
        {
            // The created message pairs the sequence with its triggering invocation, so
            // subscribers can tell which invocation produced it.
            var message = new InvocationStackSequenceCreated(stackSequence, triggeringInvocationMessage);
            messageCenter.PublishMessage(message);
            // Runs after the created message is published, so that notice goes out before the
            // add-to-stack message.
            AddSequenceToStackMessage.Publish(messageCenter, stackSequence);
        }
    }

    // Message sent by invocations when they add a stackSequence
    public class InvocationStackSequenceCreated : MessageCenterMessage
    {
        public InvocationMessage InvocationMessage { get; private set; }
        public IStackSequence StackSequence { get; private set; }

        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.InvocationStackSequenceCreated; }
        }

        public InvocationStackSequenceCreated(IStackSequence stackSequence, InvocationMessage invocationMessage)
        {
            StackSequence = stackSequence;
            InvocationMessage = invocationMessage;
        }

        public override void FromJSON(string json)
        {
            throw new NotImplementedException();
        }

        public override string ToJSON()
        {
            throw new NotImplementedException();
        }

        public override string GenerateJSONTemplate()
        {
            throw new NotImplementedException();
        }
    }
}
