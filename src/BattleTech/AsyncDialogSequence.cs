/*
 * Plays a conversation from the item registry, line by line, in the combat HUD side stack. OnAdded
 * switches to Talking, which loads the DialogueGameLogic by GUID, marks it shown, queues every
 * line and plays the first. Each line optionally focuses the camera, shows portrait and text, may
 * start its audio, and publishes DialogueContinueMessage. When the dialog item hides, the next
 * line plays until the queue empties and the state becomes Finished. Completion also waits for any
 * camera sequence to finish. Suspending hides the stack; resuming replays the active line or moves
 * on; cancelling empties the queue and finishes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BattleTech.UI;
using fastJSON;
using ZENVORIA.Logging;

namespace BattleTech
{
	public class AsyncDialogSequence : MultiSequence
	{
		public AsyncDialogSequence(CombatGameState Combat, CombatHUDDialogSideStack sideStack, string dialogueGuid, bool isCancelable = true) : base(Combat)
		{
			this.isCancelable = isCancelable;
			this.sideStack = sideStack;
			this.state = DialogState.None;
			this.dialogueGuid = dialogueGuid;
			this.activeMessage = null;
			this.activeDialog = null;
		}
		
		/// <summary>
		/// Only entering Talking does work, so setting Talking twice does not replay the
		/// conversation.
		/// </summary>
		public void SetState(DialogState newState)
		{
			if (this.state != newState)
			{
				this.state = newState;
				DialogState state = this.state;
				if (state == DialogState.Talking)
				{
					this.PublishDialogMessages();
				}
			}
		}
		
		public override void OnUpdate()
		{
			base.OnUpdate();
		}
		
		private void PublishDialogMessages()
		{
			DialogueGameLogic itemByGUID = this.Combat.ItemRegistry.GetItemByGUID<DialogueGameLogic>(this.dialogueGuid);
			AudioEventManager.DialogSequencePlaying = true;
			// A missing or empty conversation is logged and finishes at once, with no line shown.
			if (itemByGUID == null || itemByGUID.conversationContent.contents.Length < 1)
			{
				logger.LogWarning("Async Conversation " + this.dialogueGuid + " had no content! skipping");
				this.SetState(DialogState.Finished);
			}
			else
			{
				itemByGUID.dialogueShownStatus = DialogueShownStatus.Shown;
				this.convo = itemByGUID.conversationContent;
				for (int i = 0; i < this.convo.contents.Length; i++)
				{
					this.pendingMessages.Add(this.convo.contents[i]);
					// The index is written onto the registry's own content objects and later sent
					// in DialogueContinueMessage.
					this.convo.contents[i].conversationIdx = i;
				}
				this.PlayNextMessage();
			}
		}
		
		public void PlayNextMessage()
		{
			// Pilot voice and mission voice are stopped before each line, so voices do not
			// overlap.
			AudioEventManager.InterruptPilotVOForTeam(this.Combat.LocalPlayerTeam, null);
			WwiseManager.PostEvent<AudioEventList_vo>(AudioEventList_vo.vo_stop_missions, WwiseManager.GlobalAudioObject, null, null);
			logger.Log("PlayNextMessage: message count " + this.pendingMessages.Count);
			if (this.pendingMessages.Count > 0)
			{
				this.activeMessage = this.pendingMessages[0];
				this.pendingMessages.RemoveAt(0);
				this.Play(this.activeMessage);
				return;
			}
			this.SetState(DialogState.Finished);
		}
		
		private void Play(DialogueContent msg)
		{
			logger.Log(msg.ToString());
			if (msg.cameraFocus.HasGuid)
			{
				this.FocusCamera(msg, this.dialogueGuid);
			}
			this.sideStack.PanelFrame.gameObject.SetActive(true);
			this.sideStack.ShowPortrait(msg.GetPortraitSprite());
			float displayTime = msg.GetDialogueTime();
			if (msg.HasAudioEvent())
			{
				AudioEventManager.DialogSequencePlaying = true;
				DialogueAudioEvent.Play(this.Combat, msg, new AkCallbackManager.EventCallback(this.AudioCallback));
				// With audio, the text is held for 30 seconds; AudioCallback's fade then ends the
				// line, which leads on to AfterDialogHide and the next line.
				displayTime = 30f;
			}
			this.activeDialog = this.sideStack.GetNextItem();
			this.activeDialog.Init(displayTime, true, new Action(this.AfterDialogShow), new Action(this.AfterDialogHide));
			this.activeDialog.Show(msg.words, msg.wordsColor, msg.SpeakerName);
			this.Combat.MessageCenter.PublishMessage(new DialogueContinueMessage(this.dialogueGuid, msg.conversationIdx));
		}
		
		public void AudioCallback(object in_cookie, AkCallbackType in_type, object in_info)
		{
			if (this.activeDialog != null)
			{
				this.activeDialog.FadeOut(0.5f);
			}
			this.activeDialog = null;
			// Clearing both references makes OnResume advance to the next line instead of
			// replaying this one.
			this.activeMessage = null;
		}
		
		public void AfterDialogShow()
		{
			this.sideStack.AfterDialogShow();
		}
		
		public void AfterDialogHide()
		{
			this.sideStack.AfterDialogHide();
			this.PlayNextMessage();
		}
		
		public void UserRequestHide()
		{
			this.sideStack.HideAll();
		}
		
		public override void OnAdded()
		{
			base.OnAdded();
			this.SetState(DialogState.Talking);
		}
		
		public override void OnComplete()
		{
			base.OnComplete();
			AudioEventManager.DialogSequencePlaying = false;
			this.SendCompleteMessage();
		}
		
		public void SendCompleteMessage()
		{
			this.Combat.MessageCenter.PublishMessage(new DialogComplete(this.dialogueGuid));
		}
		
		public void SetIsCancelable(bool isCancelable)
		{
			this.isCancelable = isCancelable;
		}
		
		public override bool IsParallelInterruptable
		{
			get
			{
				return true;
			}
		}
		
		public override bool IsCancelable
		{
			get
			{
				return this.isCancelable;
			}
		}
		
		public override bool IsComplete
		{
			get
			{
				return this.state == DialogState.Finished && this.IsCameraFinished;
			}
		}
		
		public bool IsCameraFinished
		{
			get
			{
				return this.cameraSequence == null || this.cameraSequence.IsFinished;
			}
		}
		
		public override void OnSuspend()
		{
			base.OnSuspend();
			this.UserRequestHide();
		}
		
		public override void OnResume()
		{
			base.OnResume();
			// An active item with a known message is replayed from the start. With no active item,
			// playback continues with the next queued line.
			if (this.activeDialog != null)
			{
				if (this.activeMessage != null)
				{
					this.Play(this.activeMessage);
				}
			}
			else
			{
				this.PlayNextMessage();
			}
		}
		
		public override void OnCanceled()
		{
			base.OnCanceled();
			this.UserRequestHide();
			// Emptying the queue first prevents a hide callback from starting another line after
			// cancellation.
			this.pendingMessages.Clear();
			this.activeDialog = null;
			this.activeMessage = null;
			this.SetState(DialogState.Finished);
			this.SendCompleteMessage();
		}
		
		private bool isCancelable;
		
		private DialogState state;
		
		[NonSerialized]
		[JsonIgnore]
		private static ILog logger = Logger.GetLogger("EncounterLogic.Dialogue");
		
		public List<DialogueContent> pendingMessages = new List<DialogueContent>();
		
		private string dialogueGuid;
		
		private ConversationContent convo;
		
		private CombatHUDDialogSideStack sideStack;
		
		private DialogueContent activeMessage;
		
		private CombatHUDDialogItem activeDialog;
	}
}
