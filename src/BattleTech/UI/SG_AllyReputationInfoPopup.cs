/*
 * Drives the popup that shows the player's alliance status with one faction and lets them form or
 * break that alliance. SetData stores the sim, the faction and up to three callbacks, looks up the
 * faction definition, raises the popup backdrop and calls Refresh. Refresh switches the header
 * text, buttons and description between an already-allied layout and a make-alliance layout.
 * Button presses and the Enter and Escape keys lead into OnConfirm or OnCancel, or, after a nested
 * confirmation popup, into OnBreakAlliance. Each of these runs its stored callback if one was
 * given, then hides and pools the popup and clears the backdrop.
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
	[UIModule.PrefabNameAttr("uixPrfPanl_ReputationAllyInfo-Popup")]
	public class SG_AllyReputationInfoPopup : UIModule
	{
		#region Reference Variables
		[Header("===== Upper Area =====")]
		[SerializeField]
		private GameObject alreadyAllyTextObject;

		[SerializeField]
		private GameObject makeAllianaceTextObject;

		[SerializeField]
		private Image factionIcon;

		[SerializeField]
		private LocalizableText factionShortNameText;

		[SerializeField]
		private LocalizableText factionLongNameText;

		[Header("===== Separate Parts =====")]
		[SerializeField]
		private SGFactionRelationshipDisplay enemiesDisplay;

		[Header("===== Lower Area =====")]
		[SerializeField]
		private LocalizableText descriptionText;

		[Header("===== Buttons =====")]
		[SerializeField]
		private GameObject makeAllianceButtonObj;

		[SerializeField]
		private HBSDOTweenButton cancelButton;

		[SerializeField]
		private HBSDOTweenButton confirmButton;

		[SerializeField]
		private GameObject alreadyAllyButtonObj;

		[SerializeField]
		private GameObject breakAllianceObj;

		[SerializeField]
		private HBSDOTweenButton breakAllianceButton;

		[Header("===== Tooltip / Overlays =====")]
		[SerializeField]
		private GameObject cannotBreakAllianceOverlay;

		[SerializeField]
		private ZENVORIATooltip cannotBreakAllianceTooltip;

		[SerializeField]
		private ZENVORIATooltipZENVORIAButton breakAllianceTooltip;
		#endregion


		#region Data
		// Sim Game Reference
		protected SimGameState simState;

		// cached data
		private FactionValue theFaction;
		/// <summary>
		/// Looked up in SetData by the faction's name; supplies the icon and both names for the
		/// header in Refresh.
		/// </summary>
		private FactionDef theFactionDef;
		private bool HasFactionDef;

		// Callbacks
		private UnityAction OnConfirmCB;
		/// <summary>
		/// OnConfirmCB, OnCancelCB and BreakAllianceCB may each be null, in which case the matching
		/// handler only closes the popup.
		/// </summary>
		private UnityAction OnCancelCB;
		/// <summary>
		/// Runs only after the player accepts the nested confirmation popup that the BreakAlliance
		/// button opens.
		/// </summary>
		private UnityAction BreakAllianceCB;
		#endregion

		#region Function
		// called from SimGame when wanting to set up popup
		public void SetData(SimGameState sim, FactionValue faction, UnityAction OnConfirmCB = null, UnityAction OnCancelCB = null, UnityAction BreakAllianceCB = null)
		{
			// index our values and calculate
			this.simState = sim;
			this.theFaction = faction;
			// The lookup result can be null, and HasFactionDef records which case occurred.
			this.theFactionDef = this.simState.GetFactionDef(faction.Name);
			this.HasFactionDef = (this.theFactionDef != null);
			this.OnConfirmCB = OnConfirmCB;
			this.OnCancelCB = OnCancelCB;
			this.BreakAllianceCB = BreakAllianceCB;

			// set data for children items
			this.enemiesDisplay.Init(sim);

			// show the popup background
			ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(
				ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupOnPopupBackfill,
				UIManagerFader.FadePosition.FadeInBack,
				UIManagerRootType.PopupRoot,
				true);

			// set up tooltip
			if (this.cannotBreakAllianceTooltip != null)
			{
				// The tooltip text is set once here; Refresh decides whether the overlay carrying
				// the locked state is shown.
				Localize.Text text = new Localize.Text("Cannot break Alliance while Flashpoint is active");
				this.cannotBreakAllianceTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(text.ToString(true)));
			}

			// refresh the whole shebang
			Refresh();
		}

		/// <summary>
		/// Rebuilds the popup from the current sim state. In both branches the allied and
		/// make-alliance header texts and button groups are set as a pair, so the outcome of an
		/// earlier call does not linger.
		/// </summary>
		public void Refresh()
		{
			// if we have an alliance with this faction
			if (simState.IsFactionAlly(this.theFaction))
			{
				// update text fields
				this.alreadyAllyTextObject.SetActive(true);
				this.makeAllianaceTextObject.SetActive(false);

				// we can only end an alliance if there are no flashpoints active (and break faction is set correctly)
				bool IsUnBreakable = false;
				if (simState.ActiveFlashpoint != null)
				{
					// An active flashpoint locks the alliance only if it carries a tag naming this
					// faction; for example, a faction whose ToString gives Foo needs the tag
					// alliance_Foo. Any other active flashpoint leaves the button enabled.
					string allyTag = string.Format("alliance_{0}", this.theFaction.ToString());
					if (simState.ActiveFlashpoint.Tags.Contains(allyTag))
					{
						IsUnBreakable = true;
					}
				}

				// enable break/cancel button and activate overlay/button as needed
				this.breakAllianceObj.SetActive(true);
				if (IsUnBreakable == true)
				{
					// The disabled button is shown with the overlay, and the break tooltip is set
					// only in the enabled branch below.
					this.breakAllianceButton.SetState(ButtonState.Disabled,false);
					this.cannotBreakAllianceOverlay.SetActive(true);
				}
				else
				{
					this.cannotBreakAllianceOverlay.SetActive(false);
					this.breakAllianceButton.SetState(ButtonState.Enabled,false);

					if (this.breakAllianceTooltip != null)
					{
						Localize.Text definitionText = new Localize.Text("Break your current Alliance with this Faction, You will not be able to ally with this faction for 365 days after breaking an alliance");
						BaseDescriptionDef lockedReason = new BaseDescriptionDef("","Break Alliance", definitionText.ToString(true),"");
						// The explanation is attached to the Highlighted state, so it appears
						// while the enabled button is hovered.
						this.breakAllianceTooltip.SetStateDataForButtonState(ButtonState.Highlighted, TooltipUtilities.GetStateDataFromObject(lockedReason));
					}
				}

				// set up where we only have the OK button
				this.alreadyAllyButtonObj.SetActive(true);
				this.makeAllianceButtonObj.SetActive(false);

				// the pirates have no quartermaster store
				if (this.theFaction.IsAuriganPirates)
				{
					this.descriptionText.SetText("You are Allied with this faction. \n\nYour Reputation with the faction can no longer fall below 0. However, you are Enemies with all this faction's enemies. As an Enemy, your Reputation with the enemy faction can never rise above 0. You cannot take missions that directly target your Ally.  \n \nYou can choose to break this Alliance, but this will reduce your Reputation with your former Ally by 75 points, and will prevent you from becoming Allied with this faction again for one game year (52 weeks).");
				}
				else
				{
					this.descriptionText.SetText("You are Allied with this faction, and have access to the faction's unique quartermaster store, with rare equipment, 'Mechs, and weapons. This faction's quartermaster shops are located in {0}. \n \nYour Reputation with your Ally can no longer fall below 0. You cannot take missions that directly target your Ally. However, you are also Enemies with all this faction's enemies. Your Reputation with an enemy faction can never rise above 0.  \n \nYou can choose to break this Alliance, but this will reduce your Reputation with your former Ally by 75 points, and will prevent you from becoming Allied with this faction again for one game year (52 weeks).", this.simState.GetFactionStoreLocationsString(this.theFaction));
				}
			}
			else
			{
				// update text fields
				this.alreadyAllyTextObject.SetActive(false);
				this.makeAllianaceTextObject.SetActive(true);

				// disable break/cancel button
				this.breakAllianceObj.SetActive(false);

				// setup where we have the check/cancel buttons
				this.alreadyAllyButtonObj.SetActive(false);
				this.makeAllianceButtonObj.SetActive(true);

				// the pirates have no quartermaster store
				if (this.theFaction.IsAuriganPirates)
				{
					this.descriptionText.SetText("When you choose to Ally with this faction you'll unlock special, difficult faction-only missions with rare rewards. \n \nYour Reputation with your Ally can no longer fall below 0. You cannot take missions that directly target your Ally. However, you are also Enemies with all this faction's enemies. Your Reputation with an enemy faction can never rise above 0.  \n \nYou can choose to break this Alliance, but this will reduce your Reputation with your former Ally by 75 points, and will prevent you from becoming Allied with this faction again for one game year (52 weeks).");
				}
				else
				{
					// Unlike the allied text, this version takes no store-location argument, so
					// the store systems are not named before an alliance exists.
					this.descriptionText.SetText("When you choose to Ally with a faction, you will gain access to that faction's unique quartermaster store, with rare equipment, 'Mechs, and weapons. You'll also unlock special, difficult faction-only missions with rare rewards. \n \nWhen you become Allied, your Reputation with the faction can no longer fall below 0. You will no longer be able to take missions that directly target your Ally. However, you also become Enemies with all this faction's enemies. When you become an Enemy, your Reputation with that faction is lowered to 0 (if above 0) and can never rise above 0. \n \nYou can choose to break an Alliance, but this will drastically reduce your Reputation with your former Ally, and will prevent you from becoming Allied with that faction again for one game year (52 weeks).");
				}
			}

			// update headers
			this.factionIcon.sprite = this.theFactionDef.GetSprite();
			this.factionShortNameText.SetText(this.theFactionDef.CapitalizedShortName);
			this.factionLongNameText.SetText(this.theFactionDef.CapitalizedName);

			// update the enemies
			this.enemiesDisplay.DisplayEnemiesOfFaction(this.theFaction);

			//finally, display
			this.Visible = true;
			this.ForceRefreshImmediate();
		}

		public override void ReceiveButtonPress(string button)
		{
			// Cancel and Done both end in OnCancel, so closing from either layout runs the cancel
			// callback, never the confirm one.
			if (button == "Cancel"){
				this.OnCancel();
			}
			else if (button == "Confirm"){
				this.OnConfirm();
			}
			else if (button == "Done"){
				this.OnCancel();
			}
			else if (button == "BreakAlliance"){
				// Nothing is broken at this point: Cancel in the nested popup only closes it,
				// while its Confirm calls OnBreakAlliance.
				GenericPopupBuilder.Create("Are you sure?","Breaking an Alliance with a Faction can have long lasting consequences.  Are you sure you wish to withdraw from this alliance").AddButton("Cancel", null, true, null).AddButton("Confirm", new System.Action(OnBreakAlliance), true, null).IsNestedPopupWithBuiltInFader().CancelOnEscape().Render();
			}
		}

		/// <summary>
		/// Clears the backdrop first, then runs the confirm callback, then hides and pools;
		/// OnCancel and OnBreakAlliance run the same steps but clear the backdrop last.
		/// </summary>
		public void OnConfirm(){
			// hide the popup background
			ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(
				ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear,
				UIManagerFader.FadePosition.FadeInBack,
				UIManagerRootType.PopupRoot,
				true);

			// do any callbacks to simulation
			if (this.OnConfirmCB != null){
				this.OnConfirmCB();
			}

			// pool self and exit
			this.Visible = false;
			this.Pool(false);
		}

		public void OnCancel(){
			// do any callbacks to simulation
			if (this.OnCancelCB != null){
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

		public void OnBreakAlliance(){
			// do any callbacks to simulation
			if (this.BreakAllianceCB != null){
				this.BreakAllianceCB();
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

		/// <summary>
		/// Escape cancels in every state and is reported as handled.
		/// </summary>
		public override bool HandleEscapeKeypress(){
			this.OnCancel();
			return true;
		}

		public override bool HandleEnterKeypress(){
			// Enter confirms only while the confirm button is active in the hierarchy and cancels
			// otherwise; the key is consumed either way.
			if (this.confirmButton.gameObject.activeInHierarchy){
				this.OnConfirm();
			}
			else{
				this.OnCancel();
			}
			return true;
		}

		#endregion
	}
}
