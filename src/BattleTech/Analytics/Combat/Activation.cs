/*
 * Records one unit activation for combat analytics. It stamps Unity's real-time clock when
 * created, when an action begins and when the activation ends. It also collects the outcomes and
 * reserved actor IDs that follow. A phase creates it from an invocation message. Callers then
 * append outcomes and mark the action and the end in turn. Each duration reads zero until both of
 * its stamps exist, and enumerating yields outcomes in the order added.
 */
using BattleTech.Save.SaveGameStructure;
using fastJSON;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace BattleTech.Analytics.Combat
{
    internal class Activation : IEnumerable<Outcome>
    {
        [JsonSerialized]
        public List<Outcome> outcomes = new List<Outcome>();

        /// <summary>
        /// Null until stamped; Time.realtimeSinceStartup counts seconds since the application
        /// started and keeps running while the game is paused.
        /// </summary>
        private float? realtimeStart;

        private float? realtimeAction;

        private float? realtimeEnd;

        /// <summary>
        /// Created on the first AddReserveActor call, so it stays null for activations that reserve
        /// nobody.
        /// </summary>
        [JsonSerialized]
        private List<string> reservedActors;

        public MessageCenterMessageType MessageType { get; private set; }

        public InvocationMessage Message { get; private set; }

        [JsonIgnore]
        public bool IsReserve
        {
            get
            {
                return this.MessageType == MessageCenterMessageType.ReserveActorInvocation;
            }
        }

        [JsonIgnore]
        public ReserveActorInvocation Reserve
        {
            get
            {
                // Null when the message is not a ReserveActorInvocation, so check IsReserve or
                // test for null before use.
                return Message as ReserveActorInvocation;
            }
        }

        public string PlayerID { get { return "TODO"; } }

        public bool IsComplete
        {
            get
            {
                // Only EndActivation sets this stamp, so an activation counts as complete exactly
                // once that has been called.
                return this.realtimeEnd.HasValue;
            }
        }

        public float RealTimePlayed
        {
            get
            {
                if (!realtimeStart.HasValue || !realtimeEnd.HasValue)
                {
                    return 0;
                }

                // Example: a start at 12.5 s and an end at 20.0 s gives 7.5 s.
                return realtimeEnd.Value - realtimeStart.Value;
            }
        }

        public float RealTimeToAction
        {
            get
            {
                if (!realtimeStart.HasValue || !realtimeAction.HasValue)
                {
                    return 0;
                }

                // Measured from construction to ActionBegun; calling ActionBegun again overwrites
                // the earlier stamp, so the latest call wins.
                return realtimeAction.Value - realtimeStart.Value;
            }
        }

        public Activation(InvocationMessage message)
        {
            this.realtimeStart = Time.realtimeSinceStartup;
            this.Message = message;
            this.MessageType = message.MessageType;
        }

        public void ActionBegun()
        {
            this.realtimeAction = Time.realtimeSinceStartup;
        }

        public void EndActivation()
        {
            this.realtimeEnd = Time.realtimeSinceStartup;
        }

        public void AddReserveActor(string actorGUID)
        {
            if (this.reservedActors == null)
            {
                this.reservedActors = new List<string>();
            }

            // Duplicate GUIDs are kept; the list is not checked for them.
            this.reservedActors.Add(actorGUID);
        }

        public void AddOutcome(Outcome outcome)
        {
            this.outcomes.Add(outcome);
        }

        private MethodInfo GetPlayerID<T>() where T : InvocationMessage
        {
            return null;
        }

        public IEnumerator<Outcome> GetEnumerator()
        {
            return outcomes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return outcomes.GetEnumerator();
        }
    }
}
