/*
 * Drives the popup that describes one flashpoint and offers to travel to it, begin or continue it,
 * or abort the active one. SetData stores the sim, the flashpoint and two optional callbacks,
 * raises the popup backdrop, initialises the employer and engagement panels, requests the header
 * sprite and calls Refresh. Refresh works out the status bar, the travel or action panel and the
 * confirm button's label and state from the player's system, the travel status, the funds, and
 * whether this flashpoint is the active one. Button presses lead into OnConfirm, OnCancel or the
 * abort paths, where confirmation popups run before any flashpoint is completed.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using BattleTech;

using Harmony;
using ZENVORIA;
using UnityEngine.EventSystems;
using BattleTech.StringInterpolation;
using BattleTech.Data;
using DG.Tweening;
using BattleTech.UI.Tooltips;
using Localize;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_FlashpointInfo-popup")]
	public class SG_FlashpointInfoPopup : UIModule
	{
		#region Reference Variables
		// Upper Area
		[Header("===== Upper Area =====")]
		[SerializeField]
		private LocalizableText TitleText;

		[SerializeField]
		private Image LargeImage;

		/// <summary>
		/// Each Refresh shows exactly one of this bar, the active bar and the campaign bar.
		/// </summary>
		[SerializeField]
		private GameObject FlashpointAvailableBar;

		[SerializeField]
		private LocalizableText ExpirationTimeText;

		[SerializeField]
		private GameObject FlashpointActiveBar;

		[SerializeField]
		private LocalizableText FlashpointIsActiveText;

		[SerializeField]
		private GameObject FlashpointCampaignBar;

		[SerializeField]
		private LocalizableText FlashpointCampaignText;

		// separate parts
		[Header("===== Separate Parts =====")]
		[SerializeField]
		private SGFlashpointEmployerInfoPanel employerInfo;

		[SerializeField]
		private SGFlashpointEngagementInfoPanel enegagementInfo;

		// description area
		[Header("===== Lower Area =====")]
		[SerializeField]
		private Image descriptionCastMemberIcon;

		[SerializeField]
		private LocalizableText FlashpointDescText;

		[SerializeField]
		private ZENVORIATooltip EmployerImageTooltip;

		// Travel to System panel
		[Header("===== Travel to System Parts =====")]
		[SerializeField]
		private GameObject actionAvailableObject;

		/// <summary>
		/// Refresh shows this only when the flashpoint lies in another system that can be travelled
		/// to; ReceiveButtonPress reads its state to decide whether Confirm needs the abandon
		/// prompt.
		/// </summary>
		[SerializeField]
		private GameObject travelNeededObject;

		[SerializeField]
		private LocalizableText travelTimeText;

		[SerializeField]
		private LocalizableText travelCostText;

		[SerializeField]
		private UIColorRefTracker travelCostTextColor;

		/// <summary>
		/// HandleEnterKeypress also reads whether this is active, to block Enter when travel cannot
		/// be afforded.
		/// </summary>
		[SerializeField]
		private GameObject NoFundsTravelButtonOverlay;

		/// <summary>
		/// Shown in place of the action panel while the player is in the flashpoint's system but
		/// not IN_SYSTEM.
		/// </summary>
		[SerializeField]
		private GameObject NoActionAvailableObject;

		[SerializeField]
		private LocalizableText cantTravelText;

		// buttons
		[Header("===== Buttons =====")]
		[SerializeField]
		private HBSDOTweenButton ConfirmButton;

		[SerializeField]
		private HBSDOTweenButton BackButton;

		[SerializeField]
		private GameObject AbortButtonObj;

		[SerializeField]
		private HBSDOTweenButton AbortButton;
		#endregion


		#region Data
		// Sim Game Reference
		protected SimGameState simState;

		// stored flashpoint
		private Flashpoint theFlashpoint;

		// Callbacks
		private UnityAction OnConfirmCB;
		/// <summary>
		/// Both callbacks may be null, in which case the handlers only close the popup.
		/// </summary>
		private UnityAction OnCancelCB;
		#endregion

		#region Function
		// called from SimGame when wanting to set up popup
		public void SetData(SimGameState sim, Flashpoint theFlashpoint, UnityAction OnConfirmCB = null, UnityAction OnCancelCB = null)
		{
			// index our values and calculate
			this.simState = sim;
			this.theFlashpoint = theFlashpoint;
			this.OnConfirmCB = OnConfirmCB;
			this.OnCancelCB = OnCancelCB;

			// show the popup background
			ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(
				ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupOnPopupBackfill,
				UIManagerFader.FadePosition.FadeInBack,
				UIManagerRootType.PopupRoot,
				true);

			// set data for children items
			this.employerInfo.Init(sim, theFlashpoint);
			this.enegagementInfo.Init(sim, theFlashpoint);

			// set image
			string iconID;
			// Falls back to a fixed sprite ID when the definition has no icon.
			if (!string.IsNullOrEmpty(theFlashpoint.Def.Description.Icon))
			{
				iconID = theFlashpoint.Def.Description.Icon;
			}
			else
			{
				iconID = "uixTxrSpot_flashpointContract2";
			}
			// The sprite arrives through OnSpriteRetrieved, so the Refresh below may run before
			// LargeImage changes.
			this.simState.RequestItem<UnityEngine.Sprite>(iconID, new Action<UnityEngine.Sprite>(OnSpriteRetrieved), BattleTechResourceType.Sprite);

			// refresh the whole shebang
			Refresh();
		}

		private void OnSpriteRetrieved(UnityEngine.Sprite sprite)
		{
			LargeImage.sprite = sprite;
		}

		public void Refresh()
		{
			// upper bar
			TitleText.SetText(theFlashpoint.Def.Description.Name);

			// upper right - flashpoint state or timer
			if (theFlashpoint == simState.ActiveFlashpoint)
			{
				// The active check comes first, so an active flashpoint shows the active bar and
				// abort button even if it is a campaign flashpoint.
				this.FlashpointAvailableBar.SetActive(false);
				this.FlashpointActiveBar.SetActive(true);
				this.FlashpointCampaignBar.SetActive(false);
				this.FlashpointIsActiveText.SetText(
					"CURRENTLY ACTIVE FLASHPOINT");

				// show abort button
				this.AbortButtonObj.SetActive(true);
			}
			else if (theFlashpoint.Def.isHeavyMetalCampaign)
			{
				// A campaign flashpoint that is not active shows no expiry countdown and no abort
				// button.
				this.FlashpointCampaignBar.SetActive(true);
				this.FlashpointAvailableBar.SetActive(false);
				this.FlashpointActiveBar.SetActive(false);
				this.FlashpointCampaignText.SetText(
					"FLASHPOINT CAMPAIGN");

				// don't show abort button
				this.AbortButtonObj.SetActive(false);
			}
			else
			{
				this.FlashpointAvailableBar.SetActive(true);
				this.FlashpointActiveBar.SetActive(false);
				this.FlashpointCampaignBar.SetActive(false);
				// For example, GetRemainingTime returning 5 renders as EXPIRES IN 5 DAYS.
				this.ExpirationTimeText.SetText(
					"FLASHPOINT : EXPIRES IN {0} DAYS",
					theFlashpoint.GetRemainingTime());

				// hide abort button if we dont have an active flashpoint
				this.AbortButtonObj.SetActive(false);
			}


			// check if we're in the system or not
			if ((theFlashpoint.CurSystem != simState.CurSystem) || simState.TravelState != SimGameTravelStatus.IN_SYSTEM)
			{
				// Reached when the flashpoint is in another system or the player is not IN_SYSTEM;
				// a flashpoint already selected and en route only needs Continue, and no travel
				// costs are shown.
				if (theFlashpoint.CurStatus == Flashpoint.Status.SELECTED_ENROUTE)
				{
					this.ConfirmButton.SetText("Continue");
					travelNeededObject.SetActive(false);
					NoFundsTravelButtonOverlay.SetActive(false);
					actionAvailableObject.SetActive(true);
					NoActionAvailableObject.SetActive(false);
				}
				else
				{
					// here, but still travelling within the system
					if (theFlashpoint.CurSystem == simState.CurSystem)
					{
						// Same system but not yet IN_SYSTEM: activation is blocked and only the
						// explanation is shown.
						travelNeededObject.SetActive(false);
						NoFundsTravelButtonOverlay.SetActive(false);
						actionAvailableObject.SetActive(false);
						NoActionAvailableObject.SetActive(true);
						this.cantTravelText.SetText("Cannot activate Flashpoint while in transit within that system.");
					}
					else
					{
						this.travelNeededObject.SetActive(true);
						this.actionAvailableObject.SetActive(true);
						this.NoActionAvailableObject.SetActive(false);

						// figure out costs and worthwhile-ness
						int travelCost = this.simState.Starmap.ProjectedTravelCost;
						int travelTime = this.simState.Starmap.ProjectedTravelTime;
						// Travel counts as affordable when the cost is at most the funds. A cost
						// of 40,000 against 40,000 in funds stays enabled, while 50,000 against
						// 40,000 turns the cost red, disables Travel and shows the no-funds
						// overlay.
						if (travelCost <= this.simState.Funds)
						{
							this.travelTimeText.SetText("{0} Days", travelTime);
							this.travelCostText.SetText(SimGameState.GetCBillString(travelCost));
							this.travelCostTextColor.SetUIColor(UIColor.White);
							this.ConfirmButton.SetState(ButtonState.Enabled);
							this.ConfirmButton.SetText("Travel");
							this.NoFundsTravelButtonOverlay.SetActive(false);
						}
						else
						{
							this.travelTimeText.SetText("{0} Days", travelTime);
							this.travelCostText.SetText(SimGameState.GetCBillString(travelCost));
							this.travelCostTextColor.SetUIColor(UIColor.Red);
							this.ConfirmButton.SetState(ButtonState.Disabled);
							this.ConfirmButton.SetText("Travel");
							this.NoFundsTravelButtonOverlay.SetActive(true);
						}
					}
				}
			}
			else
			{
				// setup button as 'begin' or 'continue'
				if (theFlashpoint == simState.ActiveFlashpoint)
				{
					// If the active flashpoint is in neither status, the button keeps whatever
					// label and state it already had.
					if (theFlashpoint.CurStatus == Flashpoint.Status.SELECTED_ENROUTE)
					{
						this.ConfirmButton.SetState(ButtonState.Enabled);
						this.ConfirmButton.SetText("Begin");
					}
					else if (theFlashpoint.CurStatus == Flashpoint.Status.IN_PROGRESS)
					{
						this.ConfirmButton.SetState(ButtonState.Enabled);
						this.ConfirmButton.SetText("Continue");
					}
				}
				else if (theFlashpoint.CurSystem == simState.CurSystem)
				{
					// A flashpoint in the current system that is not active is offered as Begin;
					// confirming it while another is active goes through the abandon prompt.
					this.ConfirmButton.SetState(ButtonState.Enabled);
					this.ConfirmButton.SetText("Begin");
				}

				travelNeededObject.SetActive(false);
				NoFundsTravelButtonOverlay.SetActive(false);
				actionAvailableObject.SetActive(true);
				NoActionAvailableObject.SetActive(false);
			}

			// set up description stuff
			if (this.theFlashpoint.FlashpointDescriberCastDef != null)
			{
				// The portrait and tooltip change only when a describer is defined; otherwise the
				// earlier values remain.
				this.descriptionCastMemberIcon.sprite = this.theFlashpoint.FlashpointDescriberCastDef.defaultEmotePortrait.LoadPortrait(false);

				if (this.EmployerImageTooltip != null)
				{
					string formattedName = Strings.T("{0} {1}", this.theFlashpoint.FlashpointDescriberCastDef.firstName, this.theFlashpoint.FlashpointDescriberCastDef.lastName);
					this.EmployerImageTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(formattedName));
				}
			}

			// Placeholders in the short description are filled from the sim's interpolation
			// context.
			string theDescription = Interpolator.Interpolate(theFlashpoint.Def.FlashpointShortDescription, simState.Context, true);
			this.FlashpointDescText.SetText(theDescription);

			//finally, display
			this.Visible = true;
		}

		/// <summary>
		/// Runs from the Accept button of OnAbort's popup. The active flashpoint is read before
		/// completion, completion gets OnCancel as its finishing action, and the active flashpoint
		/// is cleared afterwards.
		/// </summary>
		public void AbortFlashpoint()
		{
			// store for a second before we nuke it
			Flashpoint storedFlashpoint = simState.ActiveFlashpoint;

			// hide ourselves and complete the flashpoint with correct data
			this.Visible = false;
			this.simState.CompleteFlashpoint(storedFlashpoint, FlashpointEndType.UserAborted, null, null, new Action(this.OnCancel));
			this.simState.ClearActiveFlashpoint();
		}

		/// <summary>
		/// Completes the active flashpoint as user-aborted and passes OnConfirm as its finishing
		/// action, so the new flashpoint's confirm callback runs after the abort, along the same
		/// path as a direct Confirm.
		/// </summary>
		public void AbortFlashpointAndTakeNewOne()
		{
			// store for a second before we nuke it
			Flashpoint storedFlashpoint = simState.ActiveFlashpoint;

			this.simState.CompleteFlashpoint(storedFlashpoint, FlashpointEndType.UserAborted, null, null, new Action(this.OnConfirm));
		}

		public override void ReceiveButtonPress(string button)
		{
			if (button == "Cancel")
			{
				this.OnCancel();
			}
			else if (button == "Confirm")
			{
				// if a flashpoint is active, abandon it and start ours, otherwise just do the stuff
				if ((simState.ActiveFlashpoint != null) && (this.theFlashpoint != simState.ActiveFlashpoint))
				{
					// if this requires travel, just do it
					if (this.travelNeededObject.activeInHierarchy == true)
					{
						// Travel is needed, so the current flashpoint is not abandoned here and
						// the confirm path runs without the prompt.
						this.OnConfirm();
					}
					else
					{
						// Starting a different flashpoint in the same system asks first; only
						// Accept abandons the current one.
						this.OnConfirmDifferentFlashpoint();
					}
				}
				else
				{
					this.OnConfirm();
				}
			}
			else if (button == "Abort")
			{
				this.OnAbort();
			}
		}

		public void OnConfirmDifferentFlashpoint()
		{
			GenericPopupBuilder.Create("Abandon?", "If you begin this flashpoint you will abandon your current Flashpoint.  Are you sure you want to do this? All progress on your current Flashpoint will be lost.")
				  .AddButton("Cancel", null, true, null)
				  .AddButton("Accept", new System.Action(this.AbortFlashpointAndTakeNewOne), true, null)
				  .CancelOnEscape()
				  .IsNestedPopupWithBuiltInFader()
				  .Render();
		}

		/// <summary>
		/// Refuses when this flashpoint is in another system and the player is in
		/// TRANSIT_FROM_JUMP: the popup closes without the confirm callback and the sim shows a
		/// notice. Otherwise it clears the backdrop, runs the confirm callback and pools itself.
		/// </summary>
		public void OnConfirm()
		{
			// if we need to travel, but are in transit, index corner popup
			if ((theFlashpoint.CurSystem != this.simState.CurSystem) && (this.simState.TravelState == SimGameTravelStatus.TRANSIT_FROM_JUMP))
			{
				// exit and message
				this.ForceClose();
				this.simState.ShowChangeDestinationDuringTransitNotification();
				return;
			}


			// hide the popup background
			ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(
				ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear,
				UIManagerFader.FadePosition.FadeInBack,
				UIManagerRootType.PopupRoot,
				true);

			// do any callbacks to simulation
			if (this.OnConfirmCB != null)
			{
				this.OnConfirmCB();
			}

			// pool self and exit
			this.Visible = false;
			this.Pool(false);
		}

		/// <summary>
		/// Runs the cancel callback before hiding and pooling, and clears the backdrop last.
		/// </summary>
		public void OnCancel()
		{
			// do any callbacks to simulation
			if (this.OnCancelCB != null)
			{
				this.OnCancelCB();
			}

			// pool self and exit
			this.Visible = false;
			this.Pool(false);

			// hide the popup background
			ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(
				ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear,
				UIManagerFader.FadePosition.FadeInBack,
				UIManagerRootType.PopupRoot,
				true);
		}

		// purely for clicking the button on the UI
		public void OnAbort()
		{
			// double confirm, a la restore
			GenericPopupBuilder.Create("Abort?", "Are you sure you want to abort this Flashpoint?  All progress will be lost.")
				.AddButton("Cancel")
				.AddButton("Accept", AbortFlashpoint, true)
				.CancelOnEscape()
				.IsNestedPopupWithBuiltInFader()
				.Render();
		}

		/// <summary>
		/// Closes the same way as OnCancel but runs no callback.
		/// </summary>
		public void ForceClose()
		{
			// pool self and exit
			this.Visible = false;
			this.Pool(false);

			// hide the popup background
			ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(
				ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear,
				UIManagerFader.FadePosition.FadeInBack,
				UIManagerRootType.PopupRoot,
				true);
		}

		/// <summary>
		/// Escape cancels in every state and is reported as handled.
		/// </summary>
		public override bool HandleEscapeKeypress()
		{
			this.OnCancel();
			return true;
		}

		/// <summary>
		/// Enter confirms only while the confirm button is active in the hierarchy and travel is
		/// affordable; when inactive it cancels. Enter is always consumed.
		/// </summary>
		public override bool HandleEnterKeypress()
		{
			if (this.ConfirmButton.gameObject.activeInHierarchy)
			{
				if (!this.NoFundsTravelButtonOverlay.activeSelf)
				{
					// Goes through ReceiveButtonPress rather than OnConfirm, so Enter meets the
					// same abandon prompt as a click on Confirm.
					this.ReceiveButtonPress("Confirm");
				}
			}
			else
			{
				this.OnCancel();
			}
			return true;
		}
		#endregion
	}
}
