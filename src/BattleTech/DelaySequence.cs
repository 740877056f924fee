/*
 * Waits for a fixed number of seconds as a stack sequence. It adds Unity frame time on each
 * OnUpdate and reports complete once the total is strictly greater than TimeToDelay. A delay of 0
 * therefore completes after the first update with a positive deltaTime. Unlike the other sequences
 * here, it accepts being a child of a MultiSequence.
 */
namespace BattleTech
{
    using ZENVORIA.Collections;
    using ZENVORIA.Util;
    using UnityEngine;

    public class DelaySequence : SequenceBase
    {
        // State should only be tracked through simple updates, no need for this to be serialized
        protected float timeSinceBeginning;

        public float TimeToDelay { get; protected set; }

        public DelaySequence(CombatGameState Combat, float timeToDelay) : base(Combat)
        {
            TimeToDelay = timeToDelay;
            this.timeSinceBeginning = 0.0f;
        }

        public override bool IsComplete
        {
            get
            {
                // Time builds up only in OnUpdate, and OnSuspend and OnResume do nothing here.
                return timeSinceBeginning > TimeToDelay;
            }
        }

        public override void OnSuspend()
        {
        }

        public override void OnResume()
        {
        }

        public override void OnUpdate()
        {
            timeSinceBeginning += Time.deltaTime;
        }

        public override void OnComplete()
        {
        }

        public override void OnCanceled()
        {
        }

        public override bool IsValidMultiSequenceChild
        {
            get
            {
                return true;
            }
        }

        public override bool AutoCombineSameType
        {
            get
            {
                return false;
            }
        }

        public override bool IsParallelInterruptable
        {
            get
            {
                return false;
            }
        }

        public override bool IsCancelable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Matches only this instance.
        /// </summary>
        public override bool Contains(IStackSequence sequence)
        {
            return this == sequence;
        }

        public override void OnUndo()
        {
        }

        public override int Size()
        {
            return 0;
        }

        public override bool ShouldSave()
        {
            // Not saved, so a loaded game does not restore a delay in progress.
            return false;
        }

        public override void Save(SerializationStream stream)
        {
        }

        public override void Load(SerializationStream stream)
        {
        }

        public override void LoadComplete()
        {
        }

    }
}
