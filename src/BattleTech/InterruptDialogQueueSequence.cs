using BattleTech.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleTech {
    /// <summary>
    /// Plays queued interrupt dialogues one at a time, highest dialoguePriority first. Each one is
    /// pushed onto the stack as its own InterruptDialogSequence. The queue finishes once nothing is
    /// playing and nothing is waiting.
    /// </summary>
    public class InterruptDialogQueueSequence : InterruptSequence {
        private SGDialogWidget dialogWidget;
        private bool isInterruptable;
        private bool isCancelable;
        private DialogueGameLogic activelyPlayingDialogue;
        private const int framesToWait = 3;
        private int waitingFrames = framesToWait;
        private bool needsToSort = false;
        private List<DialogueGameLogic> interruptDialogueQueue = new List<DialogueGameLogic>();

        public InterruptDialogQueueSequence(CombatGameState Combat, SGDialogWidget dialogWidget, DialogueGameLogic dialogue, bool isInterruptable = false, bool isCancelable = false)
            : base(Combat) {
            this.dialogWidget = dialogWidget;
            this.isInterruptable = isInterruptable;
            this.isCancelable = isCancelable;
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnDialogueComplete, new ReceiveMessageCenterMessage(this.OnDialogueComplete));
            AddDialogue(dialogue);
        }

        public override void OnUpdate() {
            base.OnUpdate();

            // Sorting runs before the frame wait, so the queue is already ordered whenever
            // PlayNextDialogue takes its first entry.
            SortDialogueQueue();

            // wait for a couple frames for the assigned started values to be changed
            if (waitingFrames > 0) {
                waitingFrames--;
                return;
            }

            // Only one dialogue plays at a time. The next one starts only after OnDialogueComplete
            // clears activelyPlayingDialogue.
            if (activelyPlayingDialogue == null && interruptDialogueQueue.Count > 0) {
                PlayNextDialogue();
            }
        }

        private void OnDialogueComplete(MessageCenterMessage message) {
            // if the completed dialogue is the one we are actively playing, then clear the reference so we know to play the next dialogue
            if (activelyPlayingDialogue != null) {
                DialogComplete incomingMessage = message as DialogComplete;
                // InterruptDialogSequence publishes DialogComplete with the guid it was built
                // from, which is the encounterObjectGuid passed in PlayNextDialogue.
                if (incomingMessage.dialogGuid == activelyPlayingDialogue.encounterObjectGuid) {
                    activelyPlayingDialogue = null;
                }
            }
        }

        // sort any dialogue we are queueing up to be played
        private void SortDialogueQueue() {
            if (needsToSort) {
                needsToSort = false;

                // OrderByDescending is stable, so dialogues of equal priority keep the order in
                // which they were added.
                IEnumerable<DialogueGameLogic> ordered = interruptDialogueQueue.OrderByDescending(dialogue => dialogue.dialoguePriority);
                interruptDialogueQueue = new List<DialogueGameLogic>(ordered);
            }
        }

        // adding dialogue for us to play later
        public void AddDialogue(DialogueGameLogic dialogueGameLogic) {
            interruptDialogueQueue.Add(dialogueGameLogic);
            needsToSort = true;

            // we need to reset waiting frames in case we suspend this sequence after we add a bunch of sequences
            //    – if it already counted the value down above to zero, then the sequence could start playing before we
            //      finish adding the dialogue values... that is bad if later dialogue is higher priority, it will play later
            waitingFrames = framesToWait;
        }

        // play the next dialogue that is on our queue
        public void PlayNextDialogue() {

            if (interruptDialogueQueue.Count > 0) {
                // get the next dialogue to play
                activelyPlayingDialogue = interruptDialogueQueue[0];
                // Taken off the queue as it starts. From then on only activelyPlayingDialogue
                // keeps IsComplete false until its completion message arrives.
                interruptDialogueQueue.RemoveAt(0);

                Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new InterruptDialogSequence(Combat, dialogWidget, activelyPlayingDialogue.encounterObjectGuid)));
            }
        }

        // Adding the new item to the top of stack -- called by owning CombatGameState when we are added.
        public override void OnAdded() {
            base.OnAdded();
        }

        // called automatically when this sequence has finished executing
        public override void OnComplete() {
            base.OnComplete();

            Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnDialogueComplete, new ReceiveMessageCenterMessage(this.OnDialogueComplete));

            // when we are done, send a message that we are complete!
            Combat.MessageCenter.PublishMessage(new InterruptDialogQueueSequenceComplete(this));
        }

        public void SetIsInterruptable(bool isInterruptable) {
            this.isInterruptable = isInterruptable;
        }

        public void SetIsCancelable(bool isCancelable) {
            this.isCancelable = isCancelable;
        }

        // If the stack is empty, then the next enqueued item will turn into a parallel sequence if it returns true.
        public override bool IsParallelInterruptable {
            get { return this.isInterruptable; }
        }

        // If true when OnMissionObjectiveEnded is called, this sequence will cancel instead of
        //   complete. This allows certain sequences to stop that would otherwise play through
        //   till the end.
        public override bool IsCancelable {
            get { return isCancelable; }
        }

        // This sequence item has competed and can be cleaned up.
        public override bool IsComplete {
            get {
                // Both must be empty, because a dialogue already removed from the queue still
                // counts until its DialogComplete arrives.
                return activelyPlayingDialogue == null && interruptDialogueQueue.Count == 0;
            }
        }

        public override void OnSuspend() {
            base.OnSuspend();
        }

        public override void OnResume() {
            base.OnResume();
        }

        public override void OnCanceled() {
            base.OnCanceled();

            // Drops the queue without publishing anything. An InterruptDialogSequence already
            // pushed onto the stack is not touched here.
            activelyPlayingDialogue = null;
            interruptDialogueQueue.Clear();
        }
    }
}
