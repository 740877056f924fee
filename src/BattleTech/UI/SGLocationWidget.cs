/*
 * Location panel for the sim game. It shows the transit state, planet info and system name, and
 * sets up the store, hiring, flashpoint and stop-navigation buttons. RefreshLocation runs whenever
 * the module is added to the hierarchy. It needs Init to have stored the sim state; without it,
 * placeholder text is shown instead. Button presses are routed by name to room changes, the
 * flashpoint popup, or a course-change prompt whose accept handler cancels travel.
 */
using System;
using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_location-Widget")]
	public class SGLocationWidget : UIModule
	{
		private SimGameState simState;

		[SerializeField]
		private SGShipTransitStatus shipTransit;

		[SerializeField]
		private SGLocationPlanetInfo shipLocation;

		[SerializeField]
		private LocalizableText locationNameField;

		[SerializeField]
		private HBSDOTweenButton hiringButton;

		[SerializeField]
		private GameObject LowRepHiringOverlay;

		[SerializeField]
		private GameObject NothingToBuyHiringOverlay;

		[SerializeField]
		private HBSDOTweenButton storeButton;

		[SerializeField]
		private GameObject LowRepStoreOverlay;

		[SerializeField]
		private GameObject NothingToBuyStoreOverlay;

		[SerializeField]
		private HBSDOTweenButton stopNavigationButton;

		[SerializeField]
		private SGFlashpointButtonController flashpointButtonController;

		public void Init(SimGameState sim)
		{
			base.Init();
			this.simState = sim;
			this.shipLocation.Init(this.simState);
			// The same handler is passed for both flashpoint callbacks, so each opens the
			// in-system flashpoint popup.
			this.flashpointButtonController.Init(sim, new UnityEngine.Events.UnityAction<Flashpoint>(this.FlashpointButtonClicked), new UnityEngine.Events.UnityAction<Flashpoint>(this.FlashpointButtonClicked));
		}

		public override void OnAddedToHierarchy()
		{
			base.OnAddedToHierarchy();
			this.RefreshLocation();
		}

		public void RefreshLocation()
		{
			if (this.simState != null)
			{
				if (this.shipTransit != null)
				{
					this.shipTransit.DisplayTransitState(this.simState);
				}
				if (this.shipLocation != null)
				{
					this.shipLocation.FillInPlanet(this.simState.CurSystem);
				}
				StarSystem curSystem = this.simState.CurSystem;
				// curSystem is used here without a null check, unlike the FillInPlanet call above,
				// which accepts null.
				this.locationNameField.SetText(curSystem.Name, Array.Empty<object>());
				this.ManageShopButtonState(curSystem);
				this.ManageHiringButtonState(curSystem);
				this.RefreshFlashpointButtonState(curSystem);
				// The stop button shows only while at a jump point or warming engines, with a
				// non-empty path whose destination is not the current system. For example,
				// AT_JUMP_POINT with a 3-node path ending elsewhere shows it; IN_SYSTEM always
				// hides it.
				if ((this.simState.TravelState == SimGameTravelStatus.AT_JUMP_POINT || this.simState.TravelState == SimGameTravelStatus.WARMING_ENGINES) && this.simState.Starmap.ActivePath.Count > 0 && !this.DoesMyPathEndHere(curSystem))
				{
					this.stopNavigationButton.gameObject.SetActive(true);
					return;
				}
				this.stopNavigationButton.gameObject.SetActive(false);
				return;
			}
			// Without sim state, the panel shows fixed text, null planet and transit data, and
			// both buttons enabled.
			this.locationNameField.SetText("we shall call it, THIS LAND", Array.Empty<object>());
			this.shipLocation.FillInPlanet(null);
			this.shipTransit.DisplayTransitState(null);
			this.hiringButton.SetState(ButtonState.Enabled, false);
			this.storeButton.SetState(ButtonState.Enabled, false);
		}

		public void RefreshFlashpointButtonState(StarSystem currSystem)
		{
			Flashpoint fpInSystem = null;
			// A flashpoint is looked up only while IN_SYSTEM; in any other travel state the
			// controller receives null.
			if (this.simState.TravelState == SimGameTravelStatus.IN_SYSTEM)
			{
				fpInSystem = this.simState.GetFlashpointInSystem(currSystem);
			}
			this.flashpointButtonController.RefreshFlashpointButtons(fpInSystem, currSystem);
		}

		public void FlashpointButtonClicked(Flashpoint FP)
		{
			this.DisplayFlashpoint();
		}

		public void DisplayFlashpoint()
		{
			Flashpoint flashpointInSystem = this.simState.GetFlashpointInSystem(this.simState.CurSystem);
			if (flashpointInSystem != null)
			{
				ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SG_FlashpointInfoPopup>("", true).SetData(this.simState, flashpointInSystem, new UnityEngine.Events.UnityAction(this.OnFlashpointAccepted), new UnityEngine.Events.UnityAction(this.OnFlashpointCanceled));
			}
			// Play mode is stopped whether or not a popup was opened.
			this.simState.StopPlayMode();
		}

		/// <summary>
		/// Refreshes the buttons before changing any state, then handles three cases. A flashpoint
		/// other than the active one becomes active. The active one already IN_PROGRESS queues the
		/// Contract menu and switches to CMD_CENTER. Otherwise it is set IN_PROGRESS and milestones
		/// are checked.
		/// </summary>
		public void OnFlashpointAccepted()
		{
			Flashpoint flashpointInSystem = this.simState.GetFlashpointInSystem(this.simState.CurSystem);
			this.RefreshFlashpointButtonState(this.simState.CurSystem);
			if (flashpointInSystem != null)
			{
				if (flashpointInSystem != this.simState.ActiveFlashpoint)
				{
					this.simState.SetActiveFlashpoint(flashpointInSystem);
					return;
				}
				if (this.simState.ActiveFlashpoint.CurStatus == Flashpoint.Status.IN_PROGRESS)
				{
					this.simState.RoomManager.SetQueuedUIActivationID(DropshipMenuType.Contract, DropshipLocation.CMD_CENTER, true);
					this.simState.SetSimRoomState(DropshipLocation.CMD_CENTER);
					return;
				}
				this.simState.ActiveFlashpoint.SetStatus(Flashpoint.Status.IN_PROGRESS);
				this.simState.ActiveFlashpoint.MilestoneCheck(false);
			}
		}

		public void OnFlashpointCanceled()
		{
			this.RefreshFlashpointButtonState(this.simState.CurSystem);
		}

		/// <summary>
		/// At or below LOATHED, the store is enabled only if the system has a usable black market;
		/// otherwise the low-rep overlay shows and the button is disabled. Above LOATHED it is
		/// always enabled. The nothing-to-buy overlay is never shown for the store.
		/// </summary>
		public void ManageShopButtonState(StarSystem currSystem)
		{
			FactionValue ownerValue = currSystem.OwnerValue;
			if (this.simState.GetReputation(ownerValue) <= SimGameReputation.LOATHED)
			{
				if (currSystem.HasBlackMarketStore() && currSystem.CanUseBlackMarketStore())
				{
					this.LowRepStoreOverlay.SetActive(false);
					this.NothingToBuyStoreOverlay.SetActive(false);
					this.storeButton.SetState(ButtonState.Enabled, false);
					return;
				}
				this.LowRepStoreOverlay.SetActive(true);
				this.NothingToBuyStoreOverlay.SetActive(false);
				this.storeButton.SetState(ButtonState.Disabled, false);
				return;
			}
			else
			{
				this.LowRepStoreOverlay.SetActive(false);
				this.NothingToBuyStoreOverlay.SetActive(false);
				this.storeButton.SetState(ButtonState.Enabled, false);
			}
		}

		/// <summary>
		/// Low reputation is checked before the pilot count. A LOATHED system with pilots shows the
		/// low-rep overlay; a system with good reputation and 0 pilots shows the nothing-to-buy
		/// overlay. Both disable the button.
		/// </summary>
		public void ManageHiringButtonState(StarSystem currSystem)
		{
			FactionValue ownerValue = currSystem.OwnerValue;
			if (this.simState.GetReputation(ownerValue) <= SimGameReputation.LOATHED)
			{
				this.LowRepHiringOverlay.SetActive(true);
				this.NothingToBuyHiringOverlay.SetActive(false);
				this.hiringButton.SetState(ButtonState.Disabled, false);
				return;
			}
			if (currSystem.AvailablePilots.Count <= 0)
			{
				this.LowRepHiringOverlay.SetActive(false);
				this.NothingToBuyHiringOverlay.SetActive(true);
				this.hiringButton.SetState(ButtonState.Disabled, false);
				return;
			}
			this.LowRepHiringOverlay.SetActive(false);
			this.NothingToBuyHiringOverlay.SetActive(false);
			this.hiringButton.SetState(ButtonState.Enabled, false);
		}

		public void StopNavigationClicked()
		{
			// Time is stopped before either prompt. With an active travel contract, the
			// break-contract warning replaces the course-change prompt, but both use the same
			// accept and cancel handlers.
			this.simState.SetTimeMoving(false, true);
			string text = "";
			if (this.simState.ActiveTravelContract != null)
			{
				this.simState.CreateBreakContractWarning(new Action(this.OnNavigationChangeAccepted), new Action(this.OnNavigationchangeCancel));
				return;
			}
			text = Localize.Strings.T("Do you want to change course and travel to {0}?  Your current travel path will be lost.", this.simState.CurSystem.Def.Description.Name);
			PauseNotification.Show("Navigation Change", text, this.simState.GetCrewPortrait(SimGameCrew.Crew_Sumire), "", true, new Action(this.OnNavigationChangeAccepted), "Change Course", new Action(this.OnNavigationchangeCancel), "Cancel");
		}

		public void OnNavigationChangeAccepted()
		{
			// The contract's breadcrumb is cancelled before the travel itself is cancelled.
			if (this.simState.ActiveTravelContract != null)
			{
				this.simState.OnBreadcrumbCancelledByUser();
			}
			this.simState.Starmap.CancelTravelAndMoveToCurrentSystem();
		}

		/// <summary>
		/// Takes no action, so nothing here restarts the time stopped in StopNavigationClicked.
		/// </summary>
		public void OnNavigationchangeCancel()
		{
		}

		/// <summary>
		/// Returns true when the current system equals the starmap destination's system, compared
		/// with StarSystem's equality operator.
		/// </summary>
		public bool DoesMyPathEndHere(StarSystem current)
		{
			StarSystemNode destination = this.simState.Starmap.Destination;
			return !(current != destination.System);
		}

		/// <summary>
		/// Hiring, Store, StopNavigation and Flashpoint act and return before reaching the base
		/// module. Special, null and unknown names show a popup and then fall through to
		/// base.ReceiveButtonPress.
		/// </summary>
		public override void ReceiveButtonPress(string button)
		{
			string a = button;
			if (a != null)
			{
				if (!(a == "Special"))
				{
					if (!(a == "Hiring"))
					{
						if (!(a == "Store"))
						{
							if (!(a == "StopNavigation"))
							{
								if (!(a == "Flashpoint"))
								{
									GenericPopupBuilder.Create("ERROR", "Unknown Button Name: " + button).Render();
								}
								else
								{
									this.DisplayFlashpoint();
									return;
								}
							}
							else
							{
								this.StopNavigationClicked();
								return;
							}
						}
						else
						{
							this.simState.SetSimRoomState(DropshipLocation.SHOP);
							return;
						}
					}
					else
					{
						this.simState.SetSimRoomState(DropshipLocation.HIRING);
						return;
					}
				}
				else
				{
					GenericPopupBuilder.Create("BUTTON", "You hit: " + button + " button.  Not yet implemented.").Render();
				}
			}
			else
			{
				GenericPopupBuilder.Create("ERROR", "Unknown Button Name: " + button).Render();
			}
			base.ReceiveButtonPress(button);
		}
	}
}
