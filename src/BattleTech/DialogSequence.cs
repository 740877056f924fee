/*
 * Holds the sequence stack while dialog plays, until an outside caller sets TalkingComplete or 60
 * seconds pass in Talking. If a tracked sequence is given, the timer waits until that exact
 * sequence is on top of the stack. The state enters Talking in the constructor and goes to
 * Finished, which is what IsComplete reports.
 */
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    public class DialogSequence : MultiSequence
    {
        protected enum DialogSequenceState
        {
            None,
            Talking,
            Finished,
        }

        protected DialogSequenceState state;
        protected float timeInCurrentState;
        private bool hasEverStarted;

        public bool TalkingComplete { get; set; }

        private StackManager StackManager { get; set; }
        private IStackSequence trackedSequence { get; set; }

        /// <summary>
        /// A tracked sequence requires a StackManager too, because update reads its TopSequence
        /// until the start condition is met.
        /// </summary>
        public DialogSequence(CombatGameState Combat, IStackSequence trackedSequence = null, StackManager StackManager = null) : base(Combat)
        {
            this.StackManager = StackManager;

            if (trackedSequence != null)
            {
                this.trackedSequence = trackedSequence;
            }
            else
            {
                hasEverStarted = true;
            }

            TalkingComplete = false;

         
            // The state starts at None, so this call always takes effect and resets the timer.
            setState(DialogSequenceState.Talking);
        }

        protected virtual void update()
        {
            if (!hasEverStarted)
            {
                // This is a reference comparison with the stack top, while CameraSequence instead
                // asks whether the top contains the tracked sequence.
                if (this.StackManager.TopSequence == this.trackedSequence)
                {
                    hasEverStarted = true;
                }
                else
                {
                    return;
                }
            }

            // No time builds up before the start, so the 60-second limit counts from the moment
            // the tracked sequence reached the top.
            timeInCurrentState += Time.deltaTime;

            switch (state)
            {
                case DialogSequenceState.Talking:
                    // The timeout keeps the stack from stalling if TalkingComplete is never set.
                    // Either condition finishes the sequence on this update.
                    if (this.timeInCurrentState > 60.0f || TalkingComplete)
                    {
                        setState(DialogSequenceState.Finished);
                    }
                    break;
            }
        }

        /// <summary>
        /// A repeated state is ignored, which keeps the timer running.
        /// </summary>
        protected void setState(DialogSequenceState newState)
        {
            if (state == newState)
            {
                return;
            }

            state = newState;
            timeInCurrentState = 0.0f;
        }

        public override void OnAdded()
        {
            base.OnAdded();
        }


        #region ISequence
        public override void OnUpdate()
        {
            update();
        }

        public override void OnSuspend()
        {
            base.OnSuspend();
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnComplete()
        {
            base.OnComplete();
        }

        public override void OnCanceled()
        {
            base.OnCanceled();
        }

        public override void OnUndo()
        {
        }

        public override bool IsValidMultiSequenceChild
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

        public override bool IsComplete
        {
            get
            {
                return this.state == DialogSequenceState.Finished;
            }
        }
        #endregion

        #region IStackSequence
        public override int Size()
        {
            return 0;
        }
        public override bool ShouldSave()
        {
            // Not saved, and Save, Load and LoadComplete are empty.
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
        #endregion
    }
}
