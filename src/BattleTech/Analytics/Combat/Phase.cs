/*
 * Tracks one numbered phase of a round as a list of activations, timed with Unity's real-time
 * clock from construction until End. Each AddActivation call starts a new Activation, and
 * CurrentActivation is simply the newest one. Outcomes therefore land on the right activation only
 * if they are added through it before the next activation starts. Enumeration yields activations
 * in creation order.
 */
using fastJSON;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleTech.Analytics.Combat
{
    internal class Phase : IEnumerable<Activation>
    {
        [JsonSerialized]
        private List<Activation> activations = new List<Activation>();

        private float? realtimeStart;

        private float? realtimeEnd;

        public int PhaseNumber { get; private set; }

        [JsonIgnore]
        public Activation CurrentActivation
        {
            get
            {
                // Returns null before any activation has been added.
                return this.activations.LastOrDefault();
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

                // Stays zero until End has been called.
                return realtimeEnd.Value - realtimeStart.Value;
            }
        }

        public Phase(int number)
        {
            this.PhaseNumber = number;
            this.realtimeStart = Time.realtimeSinceStartup;
        }

        public void End()
        {
            this.realtimeEnd = Time.realtimeSinceStartup;
        }

        public void AddActivation(InvocationMessage activationMessage)
        {
            this.activations.Add(new Activation(activationMessage));
        }

        public IEnumerator<Activation> GetEnumerator()
        {
            return activations.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return activations.GetEnumerator();
        }
    }
}
