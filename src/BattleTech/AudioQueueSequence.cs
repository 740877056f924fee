/*
 * Plays queued voice entries one at a time, with a fixed pause between them, as a stack sequence
 * that finishes once the queue runs dry. When the delay runs out, Delaying moves to Playing, and
 * entering Playing takes the next entry through PlayNextAudio. An end-of-event callback from the
 * audio engine sends the state back to Delaying. If the queue is empty when Playing is entered,
 * the state becomes Finished; IsComplete reports that, and OnComplete then clears the shared
 * HasAudio flag.
 */
using System;
using System.Collections.Generic;

namespace BattleTech
{
    public class AudioQueueSequence : MultiSequence
    {
        protected enum AudioQueueState
        {
            None,
            Delaying,
            Playing,
            Finished,
        }

        /// <summary>
        /// Entries are taken from the front (index 0), one for each entry into Playing.
        /// </summary>
        public List<string> audioQueue = new List<string>();

        public int CurrentPriority = -1;
        /// <summary>
        /// Static, so every instance shares it: AddAudioToQueue sets it and OnComplete of any
        /// instance clears it.
        /// </summary>
        public static bool HasAudio;
        public bool PlayingAudio;

        protected AudioQueueState state { get; set; }
        protected float timeInCurrentState { get; set; }
        public bool useCamera { get; protected set; }
        public float audioDelayTimer;
        
        public AudioQueueSequence(CombatGameState combat, bool useCamera) : base(combat)
        {
            // The pause between entries is read once, here, from the game's audio constants.
            audioDelayTimer = combat.BattleTechGame.AudioConstants.QueuedAudioDelay;
            state = AudioQueueState.None;
            PlayingAudio = false;
            this.useCamera = useCamera;
        }

        public static void AddAudioToQueue(string voEvent)
        {
            HasAudio = true;
        }

        /// <summary>
        /// Only Delaying reacts to time, and the test is strict. With a delay of 0.5 s, Playing
        /// begins on the first update where more than 0.5 s has built up since the end-of-event
        /// callback.
        /// </summary>
        private void update(float deltaTime)
        {
            timeInCurrentState += deltaTime;

            switch (state)
            {
                case AudioQueueState.Delaying:
                    if (timeInCurrentState > audioDelayTimer)
                    {
                        setState(AudioQueueState.Playing);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A call with the current state returns early, so the timer is not reset. The state is
        /// stored before the switch so that the nested move to Finished inside PlayNextAudio is the
        /// last write and wins over Playing.
        /// </summary>
        private void setState(AudioQueueState newState)
        {
            if (state == newState)
            {
                return;
            }

            state = newState;
            timeInCurrentState = 0f;

            switch (newState)
            {
                case AudioQueueState.Playing:
                    PlayNextAudio();
                    break;
                default:
                    break;
            }
        }

        public void PlayNextAudio()
        {
            if (audioQueue.Count < 1)
            {
                setState(AudioQueueState.Finished);
                return;
            }

            audioQueue.RemoveAt(0);
            PlayingAudio = true;
        }

        /// <summary>
        /// Only AK_EndOfEvent counts. It starts the pause even when the queue is already empty; the
        /// next move to Playing then finishes the sequence.
        /// </summary>
        public void AudioCallback(object in_cookie, AkCallbackType in_type, object in_info)
        {
            if (in_type == AkCallbackType.AK_EndOfEvent)
            {
                PlayingAudio = false;
                setState(AudioQueueState.Delaying);
            }
        }

        public override void OnChildSequenceAdded(IStackSequence childSequence)
        {
            base.OnChildSequenceAdded(childSequence);
        }

        #region ISequence
        public override bool IsComplete
        {
            get
            {
                return this.state == AudioQueueState.Finished;
            }
        }

        public override bool IsValidMultiSequenceChild { get { return false; } }
        public override bool AutoCombineSameType { get { return true; } }
        public override bool IsParallelInterruptable { get { return false; } }
        public override bool IsCancelable { get { return false; } } // We dont want to stop audio if the user presses cancel
        public override void OnComplete() { base.OnComplete(); HasAudio = false; }
        public override void OnCanceled() { }
        public override void OnSuspend() { base.OnSuspend(); }
        public override void OnResume() { base.OnResume(); }
        public override void OnUndo() { }
        #endregion

        #region IStackSequence
        /// <summary>
        /// Time comes from the stack manager's deltaTime, not from Unity's frame time.
        /// </summary>
        public override void OnUpdate() { base.OnUpdate(); update(Combat.StackManager.deltaTime); }
        public override void Load(ZENVORIA.Util.SerializationStream stream) { }
        public override void LoadComplete() { }
        public override void Save(ZENVORIA.Util.SerializationStream stream) { }
        public override bool ShouldSave() { return true; }
        public override int Size() { return 0; }
        #endregion
    }
}
