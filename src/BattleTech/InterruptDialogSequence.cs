/*
 * Plays one dialogue, found by GUID in the combat item registry, as an interrupt sequence. OnAdded
 * sets the state to Talking, which copies the conversation's entries into pendingMessages and
 * shows them one at a time through the dialog widget. The widget's continue callback advances to
 * the next entry. When no entries remain, the state becomes Finished, which hides the widget,
 * restores the UI nodes and makes IsComplete true. OnComplete then publishes DialogComplete
 * carrying the GUID, whose dialogGuid InterruptDialogQueueSequence compares with the dialogue it
 * is playing.
 */
using System;
using System.Collections.Generic;
using fastJSON;

using ZENVORIA.Logging;
using BattleTech.Data;
using BattleTech.UI;
using ZENVORIA;

namespace BattleTech {
    public class InterruptDialogSequence : InterruptSequence {
        [NonSerialized]
        [JsonIgnore]
        private static ILog logger = Logger.GetLogger("EncounterLogic.Dialogue");

        /// <summary>
        /// Used for the registry lookup, for every DialogueContinueMessage and for DialogComplete.
        /// </summary>
        private string dialogueGuid;

        private ConversationContent convo = null;
        private SGDialogWidget dialogWidget;

        /// <summary>
        /// Entries not yet shown, in conversation order; index 0 plays next.
        /// </summary>
        public List<DialogueContent> pendingMessages = new List<DialogueContent>();
        /// <summary>
        /// The entry currently on screen. It is kept so that OnResume can show it again, and is
        /// cleared on cancel.
        /// </summary>
        private DialogueContent activeMessage;

        /// <summary>
        /// Read only by the IsParallelInterruptable and IsCancelable getters.
        /// </summary>
        private bool isInterruptable;
        private bool isCancelable;

        private DialogState state;

        private const float focusCameraRepositionTime = 1.5f;

        public InterruptDialogSequence(CombatGameState Combat, SGDialogWidget dialogWidget, string diologueGuid, bool isInterruptable = false, bool isCancelable = false)
            : base(Combat) {
            this.dialogWidget = dialogWidget;
            this.isInterruptable = isInterruptable;
            this.isCancelable = isCancelable;
            this.state = DialogState.None;
            this.dialogueGuid = diologueGuid;
            this.activeMessage = null;
        }

        /// <summary>
        /// Setting the current state again does nothing, so Talking cannot load the messages twice.
        /// Only Talking and Finished have side effects.
        /// </summary>
        public void SetState(DialogState newState) {
            if (state == newState)
                return;
            state = newState;
            switch (state) {
                case DialogState.Talking:
                    PublishDialogMessages();
                    break;
                case DialogState.Finished:
                    HideDialogWidget();
                    break;
            }
        }

        public override void OnUpdate() {
            base.OnUpdate();
        }

        private void PublishDialogMessages() {
            DialogueGameLogic itemByGuid = Combat.ItemRegistry.GetItemByGUID<DialogueGameLogic>(dialogueGuid);
            AudioEventManager.DialogSequencePlaying = true;
            // A missing item or empty contents logs a warning and finishes at once.
            // DialogSequencePlaying was already set above and is cleared only in OnComplete.
            if (itemByGuid == null || itemByGuid.conversationContent.contents.Length < 1) {
                logger.LogWarning("Interrupt Conversation " + dialogueGuid + " had no content! skipping");
                SetState(DialogState.Finished);
                return;
            }

            // Marked shown before any entry plays, including when playback is later canceled.
            itemByGuid.dialogueShownStatus = DialogueShownStatus.Shown;

            convo = itemByGuid.conversationContent;
            for (int i = 0; i < convo.contents.Length; ++i) {
                this.pendingMessages.Add(convo.contents[i]);
                // Writes each entry's position into the shared content objects, so a three-entry
                // conversation reports indices 0, 1 and 2 in DialogueContinueMessage.
                convo.contents[i].conversationIdx = i;
            }




            this.PlayNextMessage();
        }

        /// <summary>
        /// Cuts off the local team's pilot voice-over and any mission voice-over before every
        /// entry, and also before finishing.
        /// </summary>
        public void PlayNextMessage() {
            AudioEventManager.InterruptPilotVOForTeam(Combat.LocalPlayerTeam);
            WwiseManager.PostEvent<AudioEventList_vo>(AudioEventList_vo.vo_stop_missions, WwiseManager.GlobalAudioObject);

            logger.Log("PlayNextMessage: message count " + pendingMessages.Count);
            // With nothing left, this moves to Finished, which hides the widget.
            if (this.pendingMessages.Count > 0) {
                this.activeMessage = this.pendingMessages[0];
                this.pendingMessages.RemoveAt(0);
                this.Play(this.activeMessage);
            } else
                this.SetState(DialogState.Finished);
        }

        /// <summary>
        /// If an entry has both a camera-focus GUID and an actor GUID, both focus calls run, with
        /// the actor focus last.
        /// </summary>
        private void Play(DialogueContent msg) {
            if (msg.cameraFocus.HasGuid)
                FocusCamera(msg, dialogueGuid);
            if (!string.IsNullOrEmpty(msg.actorGuid))
                FocusCamera(Combat.FindActorByGUID(msg.actorGuid), msg.cameraDistance, msg.cameraHeight, msg.revealRadius);
            
            logger.Log(msg.ToString());
            this.dialogWidget.HideAllDialogEntries();

            // Checked after the entry was removed from the list, so this is true for the final
            // entry.
            bool isLastEntry = this.pendingMessages.Count <= 0;
            // AfterDialogHide is the continue callback, so each continue from the widget plays the
            // next entry.
            this.dialogWidget.Show(msg.words, UnityGameInstance.BattleTechGame.GetActiveContext(), msg.CastDef, msg.emote, new SGDialogWidget.OnContinueCallback(AfterDialogHide), null, null, isLastEntry, false);
            // The UI and in-world nodes stay hidden while the dialog shows and are restored only
            // in HideDialogWidget.
            UIManager.Instance.ToggleUINode = false;
            UIManager.Instance.ToggleInWorldNode = false;

            if (msg.HasAudioEvent()) {
                AudioEventManager.DialogSequencePlaying = true;
                DialogueAudioEvent.Play(Combat, msg);
            }

            // Published for every showing, including a replay on resume.
            Combat.MessageCenter.PublishMessage(new DialogueContinueMessage(dialogueGuid, msg.conversationIdx));
        }

        /// <summary>
        /// The next entry is started before NODE is returned.
        /// </summary>
        public SimGameConversationManager.ConversationState AfterDialogHide() {
            this.PlayNextMessage();
            return SimGameConversationManager.ConversationState.NODE;
        }

        public void UserRequestHide() {
            this.HideDialogWidget();
        }

        /// <summary>
        /// Changes only the widget and UI nodes, never the state, so a suspended dialogue is not
        /// complete.
        /// </summary>
        private void HideDialogWidget() {
            this.dialogWidget.Hide();
            UIManager.Instance.ToggleUINode = true;
            UIManager.Instance.ToggleInWorldNode = true;
        }

        // Adding the new item to the top of stack -- called by owning CombatGameState when we are added.
        public override void OnAdded() {
            base.OnAdded();

            // Starts playback as soon as the sequence is added.
            SetState(DialogState.Talking);
        }

        // called automatically when this sequence has finished executing
        public override void OnComplete() {
            base.OnComplete();
            // The audio flag is cleared here rather than when the state becomes Finished.
            AudioEventManager.DialogSequencePlaying = false;

            Combat.MessageCenter.PublishMessage(new DialogComplete(dialogueGuid));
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
            get { return this.isCancelable; }
        }

        // This sequence item has competed and can be cleaned up.
        public override bool IsComplete {
            get { return state == DialogState.Finished; }
        }

        public override void OnSuspend() {
            base.OnSuspend();
            // Hides the widget but keeps activeMessage and pendingMessages so playback can
            // continue.
            this.UserRequestHide();
        }

        public override void OnResume() {
            base.OnResume();
            // Replays the interrupted entry from its start: words, camera focus, audio and
            // continue message.
            if (this.activeMessage != null)
                this.Play(this.activeMessage);
            else
                this.PlayNextMessage();
        }

        public override void OnCanceled() {
            base.OnCanceled();
            this.UserRequestHide();
            this.pendingMessages.Clear();
            this.activeMessage = null;
            // Finished hides the widget again and makes IsComplete true.
            SetState(DialogState.Finished);
        }
    }
}
