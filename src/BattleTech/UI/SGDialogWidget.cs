/*
 * Shows conversation lines and response choices in both the sim game and combat. Each Show call
 * either displays one dialog line with a Continue/Done button or a line plus response options,
 * then sizes the scroll area and backing colors for the current mode. Continue presses run the
 * stored callback, either at once or after a 0.4 s close animation. Response clicks arrive from
 * SGDialogOption through ResponseClicked, which closes the container and records the link in the
 * SimGameState. A null Sim means combat mode, as does a Sim without UX attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using BattleTech.StringInterpolation;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using DG.Tweening;
using isogame;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_Dialog-Widget")]
	public class SGDialogWidget : UIModule
	{
		/// <summary>
		/// Return the conversation state the manager moves to. For a response, the int is the
		/// ResponseData index given to the option.
		/// </summary>
		public delegate SimGameConversationManager.ConversationState OnContinueCallback();

		public delegate SimGameConversationManager.ConversationState OnResponseCallback(int response);

		[SerializeField]
		private Image HeaderImage;

		[SerializeField]
		private LocalizableText HeaderJobTitle;

		[SerializeField]
		private LocalizableText HeaderName;

		[SerializeField]
		private DOTweenAnimation containerToAnim;

		[SerializeField]
		private HBSDOTweenButton DialogueContinueButton;

		[SerializeField]
		private Image ContinueButtonHolder;

		[SerializeField]
		private RectTransform ScrollContentTransform;

		[SerializeField]
		private RectTransform ScrollViewportTransform;

		[SerializeField]
		private GameObject ResponsesDivLine;

		[SerializeField]
		private int ScrollAreaWidth;

		[SerializeField]
		private int ScrollAreaDialogHeight;

		[SerializeField]
		private int ScrollAreaCombatDialogHeight;

		[SerializeField]
		private int ScrollAreaResponseHeight;

		[SerializeField]
		private RectTransform BracketContainerTransform;

		[SerializeField]
		private int BracketDialogHeight;

		[SerializeField]
		private int BracketCombatDialogHeight;

		[SerializeField]
		private int BracketResponseHeight;

		[SerializeField]
		private LocalizableText ContinueButtonText;

		[SerializeField]
		private RectTransform DialogContainerLayout;

		[SerializeField]
		private RectTransform DialogLayoutRect;

		[SerializeField]
		private RectTransform ResponseLayoutRect;

		[SerializeField]
		private ScrollRect scrollbarArea;

		[SerializeField]
		private ScrollRect scrollbarAreaResponses;

		[SerializeField]
		private List<ConvDialogEntry> DialogEntries;

		[SerializeField]
		private List<SGDialogOption> ResponseOptions;

		[SerializeField]
		private float combatYOffset;

		[SerializeField]
		private List<Image> backfillImages;

		[SerializeField]
		private UIColorRef SimGameBackingColor;

		[SerializeField]
		private UIColorRef CombatBackingColor;

		[SerializeField]
		private Image BottomAreaBG;

		[SerializeField]
		private Image MiddleAreaBG;

		[SerializeField]
		private Image TopAreaBG;

		/// <summary>
		/// Refilled on each Show with the options actually in use. AutoClickForwardMotion reads it
		/// to pick a response.
		/// </summary>
		public List<SGDialogOption> Responses { get; private set; }

		public bool IsSpeakerPresent { get; private set; }

		private SimGameState Sim;

		private OnContinueCallback onContinueCallBack;

		private ConvDialogEntry currentEntry;

		/// <summary>
		/// HideAllDialogEntries resets this to 0, so each Show writes into the first dialog entry.
		/// </summary>
		private int currentDialogIndex;

		/// <summary>
		/// True once an open animation has started. It stops plain dialog lines from replaying the
		/// appear animation while the widget is already open.
		/// </summary>
		private bool isWidgetOpen = false;

		/// <summary>
		/// Set by Show when the node ends the conversation. A Continue press then closes with the
		/// animation delay and clears it.
		/// </summary>
		private bool closeWidgetForEndOfConvo = false;

		private bool switchFromContinueToResponseNode = false;

		/// <summary>
		/// Blocks button presses during the delayed end-of-conversation close so the callback
		/// cannot run twice.
		/// </summary>
		private bool activelyClosing = false;

		/// <summary>
		/// In combat the widget is offset vertically and Sim is cleared, which makes every mode
		/// check treat it as combat.
		/// </summary>
		public void Init(CombatGameState combat)
		{
			this.CachedTransform.localPosition = new Vector3(0f, this.combatYOffset, 0f);
			foreach (Image item in this.backfillImages)
			{
			}
			this.ForceRefreshImmediate();
			this.SharedInit();
			this.Sim = null;
		}

		/// <summary>
		/// Registers the widget with the sim game so the conversation manager can reach it.
		/// </summary>
		public void Init(SimGameState simGame)
		{
			this.Sim = simGame;
			this.Sim.SetDialogPanel(this);
			this.SharedInit();
		}

		/// <summary>
		/// Resets to a hidden, empty state and gives every pooled response option a back-reference
		/// to this widget.
		/// </summary>
		private void SharedInit()
		{
			base.Init();
			this.Visible = false;
			this.currentEntry = null;
			this.HideAllDialogEntries();
			this.onContinueCallBack = null;
			
			foreach (SGDialogOption option in this.ResponseOptions)
			{
				option.SetDialogWidget(this);
			}
			isWidgetOpen = false;
			closeWidgetForEndOfConvo = false;
			ResponsesDivLine.SetActive(false);
		}

		/// <summary>
		/// Hides immediately without the disappear animation and plays the popup-off sound.
		/// </summary>
		public void Hide()
		{
			this.ClearResponses();
			this.HideAllDialogEntries();
			this.Visible = false;
			this.isWidgetOpen = false;
			WwiseManager.PostEvent(AudioEventList_ui.ui_mission_popup_off, WwiseManager.GlobalAudioObject);
		}

		public override bool HandleEscapeKeypress()
		{
			return true;
		}

		public override bool HandleEnterKeypress()
		{
			base.ClickButtonIfVisible(this.DialogueContinueButton);
			return true;
		}

		private void ClearResponses()
		{
			this.HideAllResponses();
			this.Responses = new List<SGDialogOption>();
		}

		/// <summary>
		/// The job title shows only when some part of the name is shown and a non-empty rank is
		/// shown. Any other mix hides it.
		/// </summary>
		public void SetHeader(CastDef Speaker, CastMemberEmote emotion)
		{
			this.SpeakerDisplay(Speaker, emotion);
			if (!Speaker.showCallsign && !Speaker.showFirstName && !Speaker.showLastName)
			{
				HeaderJobTitle.gameObject.SetActive(false);
			}
			else if (Speaker.showRank && !string.IsNullOrEmpty(Speaker.Rank()))
			{
				HeaderJobTitle.gameObject.SetActive(true);
				this.HeaderJobTitle.SetText(Speaker.Rank(), new object[0]);
			}
			else
			{
				HeaderJobTitle.gameObject.SetActive(false);
			}
			this.HeaderName.SetText(Speaker.DisplayName(), new object[0]);
		}

		/// <summary>
		/// Uses the first portrait matching the emote, falls back to the default, and hides the
		/// image when neither gives a sprite.
		/// </summary>
		public void SpeakerDisplay(CastDef portrait, CastMemberEmote emote)
		{
			Sprite emotePortrait = null;
			if (portrait != null)
			{
				for (int i = 0; i < portrait.emotePotraitList.Count; i++)
				{
					if (portrait.emotePotraitList[i].emote == emote)
					{
						emotePortrait = portrait.emotePotraitList[i].LoadPortrait(false);
						break;
					}
				}
				if (emotePortrait == null && portrait.defaultEmotePortrait != null)
				{
					emotePortrait = portrait.defaultEmotePortrait.LoadPortrait(false);
				}
			}
			this.HeaderImage.gameObject.SetActive(emotePortrait != null);
			this.HeaderImage.sprite = emotePortrait;
		}

		/// <summary>
		/// A null speaker is logged and replaced with a placeholder CastDef so the header still
		/// renders. No responses means a single line with a Continue or Done button. Otherwise the
		/// line and each response are interpolated and the Continue button is hidden.
		/// </summary>
		public void Show(string text, GameContext gameContext, CastDef whoIsTalking, CastMemberEmote emotion, OnContinueCallback onContinueCB, OnResponseCallback onResponseCB, List<SimGameConversationManager.ResponseData> responses, bool endOfConvo = false, bool changeFromContinueToResponse = false)
		{
			if (whoIsTalking == null)
			{
				Debug.LogError("Error in dialog widget: null castDef");
				whoIsTalking                  = new CastDef();
				whoIsTalking.rank             = "null castDef";
				whoIsTalking.firstName        = "Error";
				whoIsTalking.lastName         = "Error";
				whoIsTalking.sgCharType       = SimGameState.SimGameCharacterType.UNSET;
			}
			this.SetBackingColor();
			this.ClearResponses();
			this.onContinueCallBack = onContinueCB;
			WwiseManager.PostEvent(AudioEventList_ui.ui_mission_popup_on, WwiseManager.GlobalAudioObject);
			if (currentEntry != null)
			{
				currentEntry.gameObject.SetActive(false);
				currentEntry = null;
			}

			bool inCombat = false;
			// Combat mode here picks the taller or shorter scroll and bracket heights below.
			if (Sim == null || !Sim.UXAttached)
			{
				inCombat = true;
			}

			switchFromContinueToResponseNode = changeFromContinueToResponse;

			if (responses == null || responses.Count < 1)
			{
				// The appear animation starts after 0.1 s only if the widget is closed. A chain of
				// plain lines keeps the open container.
				if (!isWidgetOpen)
				{
					StartCoroutine(DialogAnimationWait());
				}
				this.SetHeader(whoIsTalking, emotion);
				this.HideAllResponses();
				string cleanDialog = Interpolator.Interpolate(text, gameContext, true);
				this.DialogEntries[currentDialogIndex].SetData(cleanDialog, whoIsTalking, emotion);
				this.DialogEntries[currentDialogIndex].SetActive(true);
				currentEntry = this.DialogEntries[currentDialogIndex];

				if (endOfConvo)
				{
					this.ContinueButtonText.SetText("{0}", new object[] { "Done" });
					closeWidgetForEndOfConvo = true;
				}
				else
				{
					this.ContinueButtonText.SetText("{0}", new object[] { "Continue" });
					closeWidgetForEndOfConvo = false;
				}

				this.ContinueButtonHolder.gameObject.SetActive(true);
				this.ResponseLayoutRect.gameObject.SetActive(false);
				ResponsesDivLine.SetActive(false);

				if (inCombat)
				{
					this.ScrollContentTransform.sizeDelta = new Vector2(this.ScrollContentTransform.sizeDelta.x, this.ScrollAreaCombatDialogHeight);
					this.ScrollViewportTransform.sizeDelta = new Vector2(this.ScrollViewportTransform.sizeDelta.x, this.ScrollAreaCombatDialogHeight);
					BracketContainerTransform.sizeDelta = new Vector2(BracketContainerTransform.sizeDelta.x, this.BracketCombatDialogHeight);
				}
				else
				{
					this.ScrollContentTransform.sizeDelta = new Vector2(this.ScrollContentTransform.sizeDelta.x, this.ScrollAreaDialogHeight);
					this.ScrollViewportTransform.sizeDelta = new Vector2(this.ScrollViewportTransform.sizeDelta.x, this.ScrollAreaDialogHeight);
					BracketContainerTransform.sizeDelta = new Vector2(BracketContainerTransform.sizeDelta.x, this.BracketDialogHeight);
				}
				StartCoroutine(EndOfFrameScrollBarMovement());
			}
			else
			{
				closeWidgetForEndOfConvo = false;
				StartCoroutine(ResponseAnimationWait());
				SetHeader(whoIsTalking, emotion);
				string cleanDialog = Interpolator.Interpolate(text, gameContext, true);
				this.DialogEntries[currentDialogIndex].SetData(cleanDialog, whoIsTalking, emotion);
				this.DialogEntries[currentDialogIndex].SetActive(true);
				currentEntry = this.DialogEntries[currentDialogIndex];
				
				// Responses fill ResponseOptions in order, so there must be at least as many
				// pooled options as responses. Each option keeps rd.index, not its slot, for the
				// callback.
				int i = 0;
				foreach (SimGameConversationManager.ResponseData rd in responses)
				{
					string cleanResponse = Interpolator.Interpolate(rd.link.responseText, gameContext, true);
					this.ResponseOptions[i].Initialize(cleanResponse, rd.index, ButtonState.Enabled, onResponseCB, rd.link.idRef);
					this.ResponseOptions[i].SetActive(true);

					bool hasBeenClicked = false;
					// With a null Sim (combat), no response counts as clicked before.
					if (Sim != null && Sim.AlreadyClickedConversationResponses.Contains(rd.link.idRef.id))
					{
						hasBeenClicked = true;
					}
					ResponseOptions[i].HasBeenSelectedBefore(hasBeenClicked);

					this.Responses.Add(this.ResponseOptions[i]);
					i++;
				}

				this.ContinueButtonHolder.gameObject.SetActive(false);
				this.ResponseLayoutRect.gameObject.SetActive(true);
				ResponsesDivLine.SetActive(true);
				// Response layout uses the same heights in both modes.
				this.ScrollContentTransform.sizeDelta = new Vector2(this.ScrollContentTransform.sizeDelta.x, this.ScrollAreaResponseHeight);
				this.ScrollViewportTransform.sizeDelta = new Vector2(this.ScrollViewportTransform.sizeDelta.x, this.ScrollAreaResponseHeight);
				BracketContainerTransform.sizeDelta = new Vector2(BracketContainerTransform.sizeDelta.x, this.BracketResponseHeight);
				StartCoroutine(EndOfFrameScrollBarMovement());
			}
			this.Visible = true;
		}

		private IEnumerator DialogAnimationWait()
		{
			yield return new WaitForSeconds(0.1f);
			OpenDialogContainer();
		}

		private IEnumerator ResponseAnimationWait()
		{
			yield return new WaitForSeconds(0.4f);
			OpenResponseContainer();
		}

		/// <summary>
		/// The delay gives the DialogDisappear animation that CloseContainer started 0.4 s before
		/// the callback builds the next node.
		/// </summary>
		private IEnumerator WaitForCloseAnimBeforeContinuing()
		{
			yield return new WaitForSeconds(0.4f);
			this.onContinueCallBack();
			activelyClosing = false;
		}

		/// <summary>
		/// Waiting for end of frame lets the new text lay out before both scroll views jump to the
		/// top, which is 1.0 on a vertical ScrollRect.
		/// </summary>
		private IEnumerator EndOfFrameScrollBarMovement()
		{
			yield return new WaitForEndOfFrame();
			this.ForceRefreshImmediate();
			scrollbarArea.verticalNormalizedPosition = 1.0f;
			scrollbarAreaResponses.verticalNormalizedPosition = 1.0f;
		}

		public void SetBackingColor()
		{
			if (Sim != null && Sim.UXAttached)                                  //SIM GAME MODE
			{
				BottomAreaBG.color = SimGameBackingColor.color;
				MiddleAreaBG.color = SimGameBackingColor.color;
				TopAreaBG.color = SimGameBackingColor.color;
			}
			else
			{
				BottomAreaBG.color = CombatBackingColor.color;
				MiddleAreaBG.color = CombatBackingColor.color;
				TopAreaBG.color = CombatBackingColor.color;
			}
		}

		public void HideAllResponses()
		{
			foreach (SGDialogOption option in ResponseOptions)
			{
				option.SetActive(false);
			}
		}

		/// <summary>
		/// Besides hiding entries, this resets the entry slot to 0 for the next Show.
		/// </summary>
		public void HideAllDialogEntries()
		{
			this.currentDialogIndex = 0;
			foreach (ConvDialogEntry dialogEntry in this.DialogEntries)
			{
				dialogEntry.SetActive(false);
			}
		}

		/// <summary>
		/// Records the link id so the same response gets the already-clicked overlay the next time
		/// it appears in the sim game. In combat nothing is recorded.
		/// </summary>
		public void ResponseClicked(SimGameConversationManager.ConversationState nextNodeType, IDRef linkIDRef = null)
		{
			// Clear widget contents
			this.HideAllDialogEntries();
			this.HideAllResponses();

			this.CloseContainer();

			if (linkIDRef != null && Sim != null)
			{
				Sim.AlreadyClickedConversationResponses.Add(linkIDRef.id);
			}
			scrollbarArea.verticalNormalizedPosition = 1.0f;
			scrollbarAreaResponses.verticalNormalizedPosition = 1.0f;
		}

		public override void ReceiveButtonPress(string button)
		{
			// Ignored while an end-of-conversation close is pending.
			if (activelyClosing) return;

			if (button == "ContinueDialog")
			{
				if (onContinueCallBack != null)
				{
					LazySingletonBehavior<TooltipManager>.Instance.ClearTooltip();
					if (closeWidgetForEndOfConvo)
					{
						activelyClosing = true;
						CloseContainer();
						StartCoroutine(WaitForCloseAnimBeforeContinuing());
						//delay final action
						closeWidgetForEndOfConvo = false;
					}
					else
					{
						// When the next node shows responses, the dialog container closes first
						// and the callback runs after the delay. Otherwise the next line replaces
						// the current one at once.
						if (switchFromContinueToResponseNode)
						{
							CloseContainer();
							StartCoroutine(WaitForCloseAnimBeforeContinuing());
						}
						else
						{
							onContinueCallBack();
						}
					}
				}
			}
		}

		public void OpenDialogContainer()
		{
			if (Sim == null || !Sim.UXAttached)                                  //COMBAT MODE
			{
				containerToAnim.DORestartById("CombatDialogAppear");
			}
			else                                                                //SIM GAME MODE
			{
				containerToAnim.DORestartById("DialogAppear");
			}
			this.SetBackingColor();
			isWidgetOpen = true;
		}

		/// <summary>
		/// Always replays the response animation, unlike the dialog path, which skips it when
		/// already open.
		/// </summary>
		public void OpenResponseContainer()
		{
			containerToAnim.DORestartById("ResponseAppear");
			this.SetBackingColor();
			isWidgetOpen = true;
		}

		public void CloseContainer()
		{
			containerToAnim.DORestartById("DialogDisappear");
			this.SetBackingColor();
			isWidgetOpen = false;
			WwiseManager.PostEvent(AudioEventList_ui.ui_mission_popup_off, WwiseManager.GlobalAudioObject);
		}

		/// <summary>
		/// After one second this picks the last visible response or presses Continue. On a final
		/// node with no responses it does nothing.
		/// </summary>
		private IEnumerator AutoClickForwardMotion()
		{
			yield return new WaitForSeconds(1.0f);
			if (Responses.Count > 0)
			{
				Responses[Responses.Count - 1].OnClick();
			}
			else if (!closeWidgetForEndOfConvo)
			{
				ReceiveButtonPress("ContinueDialog");
			}
		}

		/// <summary>
		/// Clears the portrait sprite so a pooled widget does not show the previous speaker.
		/// </summary>
		public override void OnPooled()
		{
			base.OnPooled();
			this.HeaderImage.sprite = null;
		}
	}
}
