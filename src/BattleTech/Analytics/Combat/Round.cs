/*
 * Tracks one numbered combat round. It holds the round's phases in the order begun, any
 * morale-change messages received during it, whether it ran interleaved, and its real-time span
 * from construction to End. PhaseBegun opens a new phase that becomes CurrentPhase, and PhaseEnded
 * closes whichever phase is newest. Begin and end calls must therefore alternate for each phase to
 * get its own end time.
 */
using fastJSON;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleTech.Analytics.Combat
{
    internal class Round : IEnumerable<Phase>
    {
        [JsonSerialized]
        private List<Phase> phases = new List<Phase>();

        private float? realtimeStart;

        private float? realtimeEnd;

        [JsonSerialized]
        private List<MoraleChangedMessage> morale = new List<MoraleChangedMessage>();

        public int RoundNumber { get; private set; }

        public bool Interleaved { get; private set; }

        public float RealTimePlayed
        {
            get
            {
                if (!realtimeStart.HasValue || !realtimeEnd.HasValue)
                {
                    return 0;
                }

                return realtimeEnd.Value - realtimeStart.Value;
            }
        }

        [JsonIgnore]
        public Phase CurrentPhase
        {
            get
            {
                // Null while no phase has begun.
                return this.phases.LastOrDefault();
            }
        }

        public Round(bool interleaved, int number)
        {
            this.Interleaved = interleaved;
            this.RoundNumber = number;

            this.realtimeStart = Time.realtimeSinceStartup;
        }

        public void End()
        {
            this.realtimeEnd = Time.realtimeSinceStartup;
        }

        public void PhaseBegun(int number)
        {
            phases.Add(new Phase(number));
        }

        public void PhaseEnded()
        {
            // Ending when no phase exists is ignored rather than throwing.
            if (phases.Count > 0)
            {
                // A second call without a new phase overwrites the newest phase's end stamp with
                // the later time.
                phases[phases.Count - 1].End();
            }
        }

        public void MoraleChanged(MoraleChangedMessage message)
        {
            morale.Add(message);
        }

        public IEnumerator<Phase> GetEnumerator()
        {
            return phases.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return phases.GetEnumerator();
        }
    }
}
