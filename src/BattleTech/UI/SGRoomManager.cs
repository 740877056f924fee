/*
 * Coordinates the simulation-game dropship UI: one controller per room, the shared navigation,
 * header, currency, options and timeline widgets, and an ambient voice-over loop. The current room
 * is held in currRoomDropshipLocation, and GetCurrentRoom maps it to a controller. Room changes
 * happen in two steps: ChangeRoom leaves the old room and records the new location, and
 * RoomChangeComplete, run when the camera-change-complete message arrives, enters the room and
 * clears the queued menu. SetLeftNavWidget must be called before OnSimGameReady, because its
 * RefreshDisplay uses that widget. OnSimGameHidden tears down the widgets, subscriptions and
 * escape handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BattleTech.UI.Tooltips;
using FogOfWar;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;
using Localize;
using Random = UnityEngine.Random;

namespace BattleTech.UI
{
	public class SGRoomManager
	{
		/// <summary>
		/// Holds the single source of truth for which room is active; UNKNOWN, or any value without
		/// a case in GetCurrentRoom, means no current room.
		/// </summary>
		private DropshipLocation currRoomDropshipLocation;
		private SimGameState simState;

		public SGRoomController_Ship ShipRoom;

		public SGRoomController_Navigation NavRoom;

		public SGRoomController_CmdCenter CmdCenterRoom;

		public SGRoomController_MechBay MechBayRoom;

		public SGRoomController_Barracks BarracksRoom;

		public SGRoomController_CptQuarters CptQuartersRoom;

		public SGRoomController_Engineering EngineeringRoom;

		public SGRoomController_Hiring HiringRoom;

		public SGRoomController_Shop ShopRoom;

		public SGRoomController_Conference ConferenceRoom;

		/// <summary>
		/// Menu to open once the pending room change completes. ChangeRoom treats a non-zero value
		/// as a request to re-enter the current room, and RoomChangeComplete resets it.
		/// </summary>
		public DropshipMenuType QueuedUIActivationID { get; private set; }

		/// <summary>
		/// Not created here; SetLeftNavWidget supplies it, and most refresh and room-change paths
		/// use it without a null check.
		/// </summary>
		private SGNavigationWidgetLeft LeftNavWidget;

		private SGLeftNavDrawer LeftDrawerWidget;

		private SGCurrencyDisplay CurrencyWidget;

		private SGOptionsMenuWidget OptionsMenuWidget;

		private SGHeaderWidget HeaderWidget;

		private TaskTimelineWidget timelineWidget;

		private SGSaveToast SaveToast;

		/// <summary>
		/// Guards against starting a second ambient VO coroutine. The coroutine sets it true, and
		/// clearing it ends the loop.
		/// </summary>
		private bool VOTimerRunning = false;

		/// <summary>
		/// True from the moment ChangeRoom switches to a different room until RoomChangeComplete.
		/// While it is set, the escape key does not open the options menu.
		/// </summary>
		private bool roomChanging = false;

		public SGRoomManager(SimGameState sim)
		{
			this.simState = sim;
			this.ShipRoom = new SGRoomController_Ship();
			this.NavRoom = new SGRoomController_Navigation();
			this.CmdCenterRoom = new SGRoomController_CmdCenter();
			this.MechBayRoom = new SGRoomController_MechBay();
			this.BarracksRoom = new SGRoomController_Barracks();
			this.CptQuartersRoom = new SGRoomController_CptQuarters();
			this.EngineeringRoom = new SGRoomController_Engineering();
			this.HiringRoom = new SGRoomController_Hiring();
			this.ShopRoom = new SGRoomController_Shop();
			this.ConferenceRoom = new SGRoomController_Conference();
			// Starts on SHIP; OnSimGameReady later sets it to UNKNOWN until the first room change.
			this.currRoomDropshipLocation = DropshipLocation.SHIP;
			this.VOTimerRunning = false;
		}

		/// <summary>
		/// Returns false without creating anything else if the left drawer module cannot be
		/// obtained. Otherwise it sets up the shared widgets, initialises every room controller
		/// (each runs its own InitWidgets), subscribes to sim messages and pushes the escape
		/// handler.
		/// </summary>
		public bool OnSimGameInitialize()
		{
			this.LeftDrawerWidget = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGLeftNavDrawer>("", true);

			if (LeftDrawerWidget == null)
			{
				Debug.LogError("SGRoomManager.OnSimGameInitialize skipped!");
				return false;
			}

			this.LeftDrawerWidget.Init(this.simState, this);
			this.HeaderWidget = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGHeaderWidget>("", true);
			this.HeaderWidget.Init(this.simState);
			this.CurrencyWidget = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGCurrencyDisplay>("", true);
			this.CurrencyWidget.Init(this.simState);
			// LockedTop sorting is set on the currency and options widgets only.
			this.CurrencyWidget.SortBehavior = UIModule.SortingBehavior.LockedTop;
			this.OptionsMenuWidget = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGOptionsMenuWidget>("", true);
			this.OptionsMenuWidget.Init();
			this.OptionsMenuWidget.SortBehavior = UIModule.SortingBehavior.LockedTop;
			this.SaveToast = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGSaveToast>("", true);
			this.SaveToast.Init();
			this.timelineWidget = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<TaskTimelineWidget>("", true);
			this.timelineWidget.Init(this.simState, Localize.Strings.T("Timeline"));
			this.timelineWidget.RegenerateEntries();
			this.ShipRoom.Init(this.simState, this);
			this.NavRoom.Init(this.simState, this);
			this.CmdCenterRoom.Init(this.simState, this);
			this.MechBayRoom.Init(this.simState, this);
			this.BarracksRoom.Init(this.simState, this);
			this.CptQuartersRoom.Init(this.simState, this);
			this.EngineeringRoom.Init(this.simState, this);
			this.HiringRoom.Init(this.simState, this);
			this.ShopRoom.Init(this.simState, this);
			this.ConferenceRoom.Init(this.simState, this);
			this.simState.MessageCenter.AddSubscriber(MessageCenterMessageType.OnSimRoomStateChanged, new ReceiveMessageCenterMessage(this.OnSimRoomStateChange));
			this.simState.MessageCenter.AddSubscriber(MessageCenterMessageType.OnSimGameCameraChangeComplete, new ReceiveMessageCenterMessage(this.OnSimRoomCameraStateChange));
			this.simState.MessageCenter.AddSubscriber(MessageCenterMessageType.OnSimStarSystemChanged, new ReceiveMessageCenterMessage(this.OnSimStarSystemChanged));
			this.simState.MessageCenter.AddSubscriber(MessageCenterMessageType.OnSimGameCharacterClicked, new ReceiveMessageCenterMessage(this.OnSimGameCharacterClicked));
			this.simState.MessageCenter.AddSubscriber(MessageCenterMessageType.OnSimGameFlashpointModified, new ReceiveMessageCenterMessage(this.OnSimGameFlashpoinModified));
			// Paired with ResetEscapeKeyFallback in OnSimGameHidden.
			this.AssignMyEscapeKeyFallback();
			return true;
		}

		public void OnSimGameReady()
		{
			this.LeftDrawerWidget.SetCollapsed(false);
			// UNKNOWN makes GetCurrentRoom return null, so RefreshDisplay below refreshes no room
			// and the next ChangeRoom leaves nothing.
			this.currRoomDropshipLocation = DropshipLocation.UNKNOWN;
			// Leaves all ten rooms without driving the screen fader, so each starts closed.
			this.ClearRooms(true);
			this.RefreshDisplay();
			AudioBankList bankEnum = AudioBankList.ambience_sim;
			SceneSingletonBehavior<WwiseManager>.Instance.LoadBank(bankEnum);
			SceneSingletonBehavior<WwiseManager>.Instance.audioEventBanks.Add(bankEnum.ToString());
			AudioEventManager.LoadAudioEventDef("audioeventdef_uiinteractions");
			AudioEventManager.LoadAudioEventDef("audioeventdef_musictriggers_simgame");
			AudioEventManager.LoadAudioEventDef("audioeventdef_simgame_vo_barks");
			AudioEventManager.LoadAudioEventDef("audioeventdef_simgame_vo_ambient");
			AudioEventManager.LoadAudioEventDef("audioeventdef_simgame_argo");
			AudioEventManager.SetMusicState(AudioState_Music_State.menu_main, AudioSwitch_Mission_Status.in_menus, AudioState_Player_State.None);

			// A timer that is already running is reused instead of starting a duplicate loop.
			if (!this.VOTimerRunning)
			{
				LazySingletonBehavior<UIManager>.Instance.StartCoroutine(this.AmbientVOTimer());
			}
		}

		public void OnSimGameHidden()
		{
			// The current room is left before its widgets are nulled below, because LeaveRoom
			// still uses them.
			var room = this.GetCurrentRoom();

			if (room != null)
			{
				room.LeaveRoom();
			}

			this.LeftDrawerWidget.Pool(false);
			this.CurrencyWidget.Pool(false);
			this.HeaderWidget.Pool(false);
			this.timelineWidget.Pool(false);
			this.ShipRoom.NullWidgets();
			this.NavRoom.NullWidgets();
			this.CmdCenterRoom.NullWidgets();
			this.MechBayRoom.NullWidgets();
			this.BarracksRoom.NullWidgets();
			this.CptQuartersRoom.NullWidgets();
			this.EngineeringRoom.NullWidgets();
			this.HiringRoom.NullWidgets();
			this.ShopRoom.NullWidgets();
			this.ConferenceRoom.NullWidgets();
			// These four references become null. RefreshTimeline and SortTimeline check for this,
			// but most other members use the widgets directly.
			this.LeftDrawerWidget = null;
			this.CurrencyWidget = null;
			this.HeaderWidget = null;
			this.timelineWidget = null;
			this.simState.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnSimRoomStateChanged, new ReceiveMessageCenterMessage(this.OnSimRoomStateChange));
			this.simState.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnSimGameCameraChangeComplete, new ReceiveMessageCenterMessage(this.OnSimRoomCameraStateChange));
			this.simState.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnSimStarSystemChanged, new ReceiveMessageCenterMessage(this.OnSimStarSystemChanged));
			this.simState.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnSimGameCharacterClicked, new ReceiveMessageCenterMessage(this.OnSimGameCharacterClicked));
			this.simState.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnSimGameFlashpointModified, new ReceiveMessageCenterMessage(this.OnSimGameFlashpoinModified));
			LazySingletonBehavior<UIManager>.Instance.StopCoroutine("AmbientVOTimer");
			// Clearing the flag also makes the AmbientVOTimer loop exit at its next condition
			// check.
			this.VOTimerRunning = false;
			AudioEventManager.UnloadAudioEventDefs();
			this.ResetEscapeKeyFallback();
		}

		public void SetLeftNavWidget(SGNavigationWidgetLeft leftNav)
		{
			this.LeftNavWidget = leftNav;
		}

		/// <summary>
		/// Maps the current location to its room controller. It returns null for UNKNOWN or any
		/// location without a case, and callers check for that.
		/// </summary>
		private SGRoomControllerBase GetCurrentRoom()
		{
			SGRoomControllerBase currRoomController = null;

			switch (this.currRoomDropshipLocation)
			{
				case DropshipLocation.SHIP:
					currRoomController = this.ShipRoom;
					break;
				case DropshipLocation.NAVIGATION:
					currRoomController = this.NavRoom;
					break;
				case DropshipLocation.CMD_CENTER:
					currRoomController = this.CmdCenterRoom;
					break;
				case DropshipLocation.MECH_BAY:
					currRoomController = this.MechBayRoom;
					break;
				case DropshipLocation.BARRACKS:
					currRoomController = this.BarracksRoom;
					break;
				case DropshipLocation.CPT_QUARTER:
					currRoomController = this.CptQuartersRoom;
					break;
				case DropshipLocation.ENGINEERING:
					currRoomController = this.EngineeringRoom;
					break;
				case DropshipLocation.HIRING:
					currRoomController = this.HiringRoom;
					break;
				case DropshipLocation.SHOP:
					currRoomController = this.ShopRoom;
					break;
				case DropshipLocation.CONFERENCE:
					currRoomController = this.ConferenceRoom;
					break;
			}

			return currRoomController;
		}

		/// <summary>
		/// Calls LeaveRoom on all ten controllers regardless of which room is active. The flag is
		/// passed through so a caller can skip the fader.
		/// </summary>
		public void ClearRooms(bool bIgnoreScreenFader = false)
		{
			this.ShipRoom.LeaveRoom(bIgnoreScreenFader);
			this.NavRoom.LeaveRoom(bIgnoreScreenFader);
			this.CmdCenterRoom.LeaveRoom(bIgnoreScreenFader);
			this.MechBayRoom.LeaveRoom(bIgnoreScreenFader);
			this.BarracksRoom.LeaveRoom(bIgnoreScreenFader);
			this.CptQuartersRoom.LeaveRoom(bIgnoreScreenFader);
			this.EngineeringRoom.LeaveRoom(bIgnoreScreenFader);
			this.HiringRoom.LeaveRoom(bIgnoreScreenFader);
			this.ShopRoom.LeaveRoom(bIgnoreScreenFader);
			this.ConferenceRoom.LeaveRoom(bIgnoreScreenFader);
		}

		/// <summary>
		/// With no current room, diegetic elements are allowed; otherwise the active room decides.
		/// </summary>
		public bool CanDiagetic()
		{
			var room = this.GetCurrentRoom();

			return room == null || room.CanUseDiageticElements();
		}

		public void RefreshDisplay()
		{
			this.CurrencyWidget.UpdateMoney();
			this.LeftNavWidget.UpdateData();
			// Passes the current time-moving value back into SetTimeMoving, applying that state
			// again unchanged.
			this.simState.SetTimeMoving(this.simState.TimeMoving);
			this.RefreshTimeline();
			var room = this.GetCurrentRoom();

			if (room != null)
			{
				room.RefreshData();
			}
		}

		public void RefreshLeftNavFromShipScreen()
		{
			this.LeftNavWidget.UpdateData();
		}

		/// <summary>
		/// Same-room requests are handled first. If a menu is queued, the room is left and
		/// immediately re-entered through RoomChangeComplete, because no camera move will follow.
		/// On SHIP only the money and navigation are refreshed. In MECH_BAY the mech bay is also
		/// closed. Any other same-room request falls through and leaves the room without
		/// re-entering it here.
		/// </summary>
		public void ChangeRoom(DropshipLocation newRoom)
		{
			var room = this.GetCurrentRoom();
			LazySingletonBehavior<TooltipManager>.Instance.ClearTooltip();

			if (newRoom == this.currRoomDropshipLocation)
			{
				if (this.QueuedUIActivationID != 0)
				{
					if (room != null)
					{
						room.LeaveRoom();
					}

					this.RoomChangeComplete();
					return;
				}

				if (this.currRoomDropshipLocation == DropshipLocation.SHIP)
				{
					this.CurrencyWidget.UpdateMoney();
					this.LeftNavWidget.UpdateData();
					return;
				}

				if (this.currRoomDropshipLocation == DropshipLocation.MECH_BAY)
				{
					this.CurrencyWidget.UpdateMoney();
					this.LeftNavWidget.UpdateData();

					if (this.MechBayRoom != null)
					{
						this.MechBayRoom.CloseMechBay();
					}

					return;
				}
			}
			else
			{
				// Only a real change of room sets this. RoomChangeComplete, reached through the
				// camera-change message, clears it.
				this.roomChanging = true;
			}

			this.CurrencyWidget.UpdateMoney();
			this.LeftNavWidget.UpdateData();

			if (room != null)
			{
				room.LeaveRoom();
			}

			this.LeftNavWidget.ShipLocationChanged(newRoom);
			// The new room is recorded but not entered. EnterRoom runs later, in
			// RoomChangeComplete.
			this.currRoomDropshipLocation = newRoom;
		}

		/// <summary>
		/// Enters whatever room the location now names, then clears the queued menu and updates the
		/// navigation buttons to match.
		/// </summary>
		private void RoomChangeComplete()
		{
			var room = this.GetCurrentRoom();

			if (room != null)
			{
				room.EnterRoom();
			}

			this.QueuedUIActivationID = DropshipMenuType.INVALID_UNSET;
			this.LeftNavWidget.RoomChangedCheckButton(this.currRoomDropshipLocation);
			this.roomChanging = false;
		}

		public void SetAllUIVisibility(bool isVisible)
		{
			this.CurrencyWidget.Visible = isVisible;
			this.LeftNavWidget.Visible = isVisible;
			this.HeaderWidget.Visible = isVisible;
			this.LeftDrawerWidget.Visible = isVisible;
			this.OptionsMenuWidget.Visible = isVisible;
		}

		public void SetAllUIButCurrencyWidgetVisibility(bool isVisible)
		{
			this.LeftNavWidget.Visible = isVisible;
			this.HeaderWidget.Visible = isVisible;
			this.LeftDrawerWidget.Visible = isVisible;
		}

		public void SetAllUIButOptionsMenuWidgetVisibility(bool isVisible)
		{
			this.CurrencyWidget.Visible = isVisible;
			this.LeftNavWidget.Visible = isVisible;
			this.HeaderWidget.Visible = isVisible;
			this.LeftDrawerWidget.Visible = isVisible;
		}

		/// <summary>
		/// Maps a menu to the room that hosts it; for example Farah and ShipUpgrade both resolve to
		/// ENGINEERING. Any menu without a case returns UNKNOWN.
		/// </summary>
		public DropshipLocation DropShipMenuTypeToLocation(DropshipMenuType id)
		{
			DropshipLocation result;

			switch (id)
			{
				case DropshipMenuType.Breakdown:
				case DropshipMenuType.CharCustomization:
				case DropshipMenuType.Reputation:
				{
					result = DropshipLocation.CPT_QUARTER;
					break;
				}

				case DropshipMenuType.Contract:
				case DropshipMenuType.Darius:
				case DropshipMenuType.Kamea:
				case DropshipMenuType.Alexander:
				{
					result = DropshipLocation.CMD_CENTER;
					break;
				}

				case DropshipMenuType.ShipUpgrade:
				case DropshipMenuType.Farah:
				{
					result = DropshipLocation.ENGINEERING;
					break;
				}

				case DropshipMenuType.Shop:
				{
					result = DropshipLocation.SHOP;
					break;
				}

				case DropshipMenuType.HiringHall:
				{
					result = DropshipLocation.HIRING;
					break;
				}

				case DropshipMenuType.MechBay:
				case DropshipMenuType.Yang:
				{
					result = DropshipLocation.MECH_BAY;
					break;
				}

				case DropshipMenuType.Navigation:
				case DropshipMenuType.Sumire:
				{
					result = DropshipLocation.NAVIGATION;
					break;
				}

				case DropshipMenuType.Mechwarrior:
				case DropshipMenuType.MedTech:
				case DropshipMenuType.MechTech:
				{
					result = DropshipLocation.BARRACKS;
					break;
				}

				case DropshipMenuType.Conference:
				{
					result = DropshipLocation.CONFERENCE;
					break;
				}

				case DropshipMenuType.Ship:
				{
					result = DropshipLocation.SHIP;
					break;
				}

				default:
				{
					result = DropshipLocation.UNKNOWN;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// A menu can be queued for a different room, or for the current room when that room is not
		/// already showing it. For example, while in SHOP with the shop open, curMenuType is Shop,
		/// so queuing Shop again returns false.
		/// </summary>
		public bool CanDropshipMenuBeQueued(DropshipMenuType id, DropshipLocation loc = DropshipLocation.UNKNOWN)
		{
			// Callers may pass only the menu, in which case the room is derived from it.
			if (loc == DropshipLocation.UNKNOWN)
			{
				loc = this.DropShipMenuTypeToLocation(id);
			}

			if (this.currRoomDropshipLocation != loc)
			{
				return true;
			}

			if (id != this.GetCurrentRoom().GetCurrentMenu())
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// With force set to true, the duplicate check is skipped and the menu is always queued.
		/// </summary>
		public bool SetQueuedUIActivationID(DropshipMenuType id, DropshipLocation location = DropshipLocation.UNKNOWN, bool force = false)
		{
			if (force || this.CanDropshipMenuBeQueued(id, location))
			{
				this.QueuedUIActivationID = id;
				return true;
			}

			return false;
		}

		public void SetNavDrawerCollapsed(bool collapse)
		{
			this.LeftDrawerWidget.SetCollapsed(collapse);
		}

		public void SetSubRoom(DropshipLocation loc, DropshipMenuType subLoc)
		{
			// The result is not checked, so the sim room state is set even when the menu was
			// refused as a duplicate.
			this.SetQueuedUIActivationID(subLoc, loc);
			this.simState.SetSimRoomState(loc);
		}

		private void OnSimRoomStateChange(MessageCenterMessage message)
		{
		}

		/// <summary>
		/// Entering the new room waits for the camera to finish moving; this handler completes the
		/// change that ChangeRoom started.
		/// </summary>
		private void OnSimRoomCameraStateChange(MessageCenterMessage message)
		{
			this.RoomChangeComplete();
		}

		private void OnSimStarSystemChanged(MessageCenterMessage message)
		{
		}

		/// <summary>
		/// Passes a click to a room controller only if that character's room is active. For
		/// example, YANG reaches the mech bay controller only while in MECH_BAY. Clicks in other
		/// rooms, and unlisted characters, are ignored.
		/// </summary>
		private void OnSimGameCharacterClicked(MessageCenterMessage message)
		{
			SimGameState.SimGameCharacterType characterClicked = ((SimGameCharacterClickedMessage)message).simGameCharacter;

			switch (characterClicked)
			{
				default:
					break;

				case SimGameState.SimGameCharacterType.ALEXANDER:
					if (this.currRoomDropshipLocation == DropshipLocation.CMD_CENTER)
					{
						this.CmdCenterRoom.CharacterClickedOn(characterClicked);
					}

					break;

				case SimGameState.SimGameCharacterType.DARIUS:
					if (this.currRoomDropshipLocation == DropshipLocation.CMD_CENTER)
					{
						this.CmdCenterRoom.CharacterClickedOn(characterClicked);
					}

					break;

				case SimGameState.SimGameCharacterType.KAMEA:
					if (this.currRoomDropshipLocation == DropshipLocation.CMD_CENTER)
					{
						this.CmdCenterRoom.CharacterClickedOn(characterClicked);
					}

					break;

				case SimGameState.SimGameCharacterType.YANG:
					if (this.currRoomDropshipLocation == DropshipLocation.MECH_BAY)
					{
						this.MechBayRoom.CharacterClickedOn(characterClicked);
					}

					break;

				case SimGameState.SimGameCharacterType.FARAH:
					if (this.currRoomDropshipLocation == DropshipLocation.ENGINEERING)
					{
						this.EngineeringRoom.CharacterClickedOn(characterClicked);
					}

					break;

				case SimGameState.SimGameCharacterType.SUMIRE:
					if (this.currRoomDropshipLocation == DropshipLocation.NAVIGATION)
					{
						this.NavRoom.CharacterClickedOn(characterClicked);
					}

					break;

				case SimGameState.SimGameCharacterType.CONTRACTS:
					if (this.currRoomDropshipLocation == DropshipLocation.CMD_CENTER)
					{
						this.CmdCenterRoom.CharacterClickedOn(characterClicked);
					}

					break;

				case SimGameState.SimGameCharacterType.MECHWARRIORS:
				case SimGameState.SimGameCharacterType.MEMORIAL:
					if (this.currRoomDropshipLocation == DropshipLocation.BARRACKS)
					{
						this.BarracksRoom.CharacterClickedOn(characterClicked);
					}

					break;

				case SimGameState.SimGameCharacterType.NAVSCREEN:
					if (this.currRoomDropshipLocation == DropshipLocation.NAVIGATION)
					{
						this.NavRoom.CharacterClickedOn(characterClicked);
					}

					break;

				case SimGameState.SimGameCharacterType.MECHLAB:
					if (this.currRoomDropshipLocation == DropshipLocation.MECH_BAY)
					{
						this.MechBayRoom.CharacterClickedOn(characterClicked);
					}

					break;

				case SimGameState.SimGameCharacterType.ARGOUPGRADE:
					if (this.currRoomDropshipLocation == DropshipLocation.ENGINEERING)
					{
						this.EngineeringRoom.CharacterClickedOn(characterClicked);
					}

					break;

				case SimGameState.SimGameCharacterType.BREAKDOWN:
				case SimGameState.SimGameCharacterType.COMMANDER:
				case SimGameState.SimGameCharacterType.HERALDRY:
					if (this.currRoomDropshipLocation == DropshipLocation.CPT_QUARTER)
					{
						this.CptQuartersRoom.CharacterClickedOn(characterClicked);
					}

					break;
			}
		}

		public void OnSimGameFlashpoinModified(MessageCenterMessage message)
		{
			SimGameFlashpointAddedMessage msg = (SimGameFlashpointAddedMessage)message;

			if (msg != null)
			{
				// Timed-out or removed flashpoints get a removal toast, and every other status
				// gets a new-flashpoint toast. Both toasts show only while on the ship.
				if (msg.flashpoint.CurStatus == Flashpoint.Status.TIMED_OUT || msg.flashpoint.CurStatus == Flashpoint.Status.REMOVED)
				{
					this.AddRemovedFlashpointToast(msg.flashpoint);
				}
				else
				{
					this.AddNewFlashpointToast(msg.flashpoint);
				}
			}
		}

		public void RefreshDay()
		{
			// The career countdown header is turned on only in career mode; otherwise it is left
			// as it is.
			this.ShipRoom.SetDay(this.simState.DaysPassed);

			if (this.simState.IsCareerMode())
			{
				this.HeaderWidget.SetCareerModeDisplayActive(true);
				this.HeaderWidget.RefreshCountdown();
			}
		}

		/// <summary>
		/// Only the ship room tracks elapsed time, and only while it is the current room.
		/// </summary>
		public void UpdateTimePassed(float elapsedTime)
		{
			if (this.currRoomDropshipLocation == DropshipLocation.SHIP)
			{
				this.ShipRoom.UpdateTimePassed(elapsedTime);
			}
		}

		public void ForceShipRoomChangeOfRoom(DropshipLocation newRoom)
		{
			this.LeftNavWidget.ForceShipRoomChangeOfRoom(newRoom);
		}

		/// <summary>
		/// Needs the ship and navigation rooms to report ready and both the left navigation and
		/// currency widgets to exist.
		/// </summary>
		public bool CheckReady()
		{
			return this.ShipRoom.CheckReady() && this.NavRoom.CheckReady() && this.LeftNavWidget != null && this.CurrencyWidget != null;
		}

		public bool TimeMoving()
		{
			return this.ShipRoom.TimeMoving();
		}

		public void SetHeaderCompanyName(string nameForCompany)
		{
			this.HeaderWidget.SetCompanyName(nameForCompany);
		}

		public void SetHeaderCompanyCrest(string crestId)
		{
			this.HeaderWidget.SetCompanyCrest(crestId);
		}

		public void SetCareerModeDisplayActive(bool active)
		{
			this.HeaderWidget.SetCareerModeDisplayActive(active);
		}

		public void RefreshCareerCountdown()
		{
			this.HeaderWidget.RefreshCountdown();
		}

		public void ShowCareerModeTracker()
		{
			SG_CareerModeInGameTracker tracker = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SG_CareerModeInGameTracker>("", true);
			tracker.SetData(this.simState);
			// Stops time while the popup is shown.
			this.simState.SetTimeMoving(false, true);
		}

		public void ShowCareerModeEndGame(UnityAction onClose)
		{
			SG_CareerModeEndScoreDisplay tracker = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SG_CareerModeEndScoreDisplay>("", true);
			tracker.SetData(this.simState, onClose);
			this.simState.SetTimeMoving(false, true);
		}

		public void SetWorkQueueVisible(bool vis)
		{
			this.timelineWidget.Visible = vis;

			// Hiding the queue also closes any open task management panels.
			if (!vis)
			{
				this.timelineWidget.CloseTaskManagementPanels();
			}
		}

		public TaskManagementElement AddWorkQueueEntry(WorkOrderEntry entry)
		{
			return this.timelineWidget.AddEntry(entry);
		}

		public void RemoveWorkQueueEntry(WorkOrderEntry entry)
		{
			// A toast appears only while on the ship, never for the financial report entry, and
			// only for descriptions longer than one character. The entry is removed from the
			// timeline in every case.
			if (this.currRoomDropshipLocation == DropshipLocation.SHIP && entry != this.simState.FinancialReportNotification && entry.ToastDescription.Length > 1)
			{
				string toastDesc = entry.ToastDescription;
				this.ShipRoom.AddEventToast(new Text(toastDesc));
			}

			this.timelineWidget.RemoveEntry(entry);
		}

		public void AddNewFlashpointToast(Flashpoint flashpoint)
		{
			if (this.currRoomDropshipLocation == DropshipLocation.SHIP && flashpoint != null)
			{
				string toastDesc = Strings.T("New Flashpoint Added in {0} System", flashpoint.CurSystem.Name);
				this.ShipRoom.AddEventToast(new Text(toastDesc));
			}
		}

		public void AddRemovedFlashpointToast(Flashpoint flashpoint)
		{
			if (this.currRoomDropshipLocation == DropshipLocation.SHIP && flashpoint != null)
			{
				string toastDesc = Strings.T("Flashpoint is no longer available in {0} System", flashpoint.CurSystem.Name);
				this.ShipRoom.AddEventToast(new Text(toastDesc));
			}
		}

		public void RefreshTimeline()
		{
			// The timeline widget is null after OnSimGameHidden, so this refresh becomes a no-op
			// then.
			if (this.timelineWidget != null)
			{
				this.timelineWidget.RefreshEntries();
			}
		}

		/// <summary>
		/// A coroutine the caller must start. Unlike RefreshTimeline it has no null check, and
		/// after the delay it forces an immediate refresh.
		/// </summary>
		public IEnumerator DelayedRefreshTimeline(float delay)
		{
			yield return new WaitForSeconds(delay);
			this.timelineWidget.ForceRefreshImmediate();
		}

		public void SortTimeline()
		{
			if (this.timelineWidget != null)
			{
				this.timelineWidget.SortEntries();
			}
		}

		public void ClearAllWorkQueue()
		{
			this.timelineWidget.ClearEntries();
		}

		public TaskManagementElement GetWorkQueueEntry(WorkOrderEntry entry)
		{
			return this.timelineWidget.GetEntry(entry);
		}

		public void SetOptionsHamburgerButtonActive(bool active)
		{
			this.OptionsMenuWidget.gameObject.SetActive(active);
		}

		/// <summary>
		/// Loops while VOTimerRunning is true. Each pass waits ambientVODelay seconds, then plays a
		/// random ambient line with probability ambientVOChance; a chance of 0.25 plays on about
		/// one roll in four. The debug flag forces every roll to play. Played lines go to the
		/// discard pile so they are not repeated until the pile is recycled.
		/// </summary>
		private IEnumerator AmbientVOTimer()
		{
			// This runs as soon as StartCoroutine is called, so OnSimGameReady cannot start a
			// second timer.
			this.VOTimerRunning = true;

			while (this.VOTimerRunning)
			{
				yield return new WaitForSeconds(AudioEventManager.AudioConstants.ambientVODelay);

				if (UnityEngine.Random.Range(0f, 1f) <= AudioEventManager.AudioConstants.ambientVOChance || AudioEventManager.AudioConstants.DEBUG_Always_Play_VO)
				{
					string eventName = GetRandomAmbientVO();

					// An empty name means GetRandomAmbientVO found nothing suitable, so this cycle
					// stays silent.
					if (!string.IsNullOrEmpty(eventName))
					{
						AudioEventManager.PlayAudioEvent("audioeventdef_simgame_vo_ambient", eventName, WwiseManager.GlobalAudioObject);
						AudioEventManager.ambientVODiscardPile.Add(eventName);
					}
				}

				// Waits one extra frame before the next delay starts.
				yield return null;
			}
		}

		/// <summary>
		/// Returns name fragments of characters present in the given room, so their ambient lines
		/// are not played while the player stands with them. Rooms without a case return an empty
		/// list.
		/// </summary>
		public List<string> GetUnavailableVOStringsForRoom(DropshipLocation currentRoom)
		{
			var result = new List<string>();

			if (currentRoom == DropshipLocation.CMD_CENTER)
			{
				result.Add("darius");
			}

			if (currentRoom == DropshipLocation.NAVIGATION)
			{
				result.Add("sumire");
			}

			if (currentRoom == DropshipLocation.ENGINEERING)
			{
				result.Add("farah");
			}

			if (currentRoom == DropshipLocation.MECH_BAY)
			{
				result.Add("yang");
			}

			return result;
		}

		/// <summary>
		/// Returns an empty string when there is no VO definition, the dropship is not the Argo, no
		/// day has passed, the player is in the conference room, travel is ordered or the lance
		/// configuration screen is visible. Otherwise it picks a random event key that is not in
		/// the discard pile and does not name a character present in the room.
		/// </summary>
		public string GetRandomAmbientVO()
		{
			AudioEventDef voEventDef = AudioEventManager.GetAudioEventDef("audioeventdef_simgame_vo_ambient");

			if (voEventDef == null || this.simState.CurDropship != DropshipType.Argo || this.simState.DaysPassed < 1 || this.currRoomDropshipLocation == DropshipLocation.CONFERENCE)
			{
				return "";
			}

			if (this.simState.TravelOrder != null)
			{
				return "";
			}

			if (this.CmdCenterRoom != null && this.CmdCenterRoom.lanceConfigBG != null && this.CmdCenterRoom.lanceConfigBG.Visible)
			{
				return "";
			}

			var unavailableVO = this.GetUnavailableVOStringsForRoom(this.currRoomDropshipLocation);
			var availableKeys = new List<string>(voEventDef.audioEvents.Keys);
			availableKeys = availableKeys.Except(AudioEventManager.ambientVODiscardPile).ToList();

			// When every line has been played, the discard pile is moved back into the pool and
			// cleared, starting a new cycle.
			if (availableKeys.Count < 1)
			{
				availableKeys.AddRange(AudioEventManager.ambientVODiscardPile);
				AudioEventManager.ambientVODiscardPile.Clear();
			}

			int i;

			// Walks backwards so RemoveAt does not shift entries that are still to be checked. For
			// example, in MECH_BAY any key containing "yang" is removed.
			for (i = availableKeys.Count - 1; i >= 0; i--)
			{
				var voEventStr = availableKeys[i];

				foreach (var s in unavailableVO)
				{
					if (voEventStr.Contains(s))
					{
						availableKeys.RemoveAt(i);
						break;
					}
				}
			}

			// The room filter can empty the list even after a refill, so this still returns an
			// empty string.
			if (availableKeys.Count < 1)
			{
				return "";
			}

			// The integer Range excludes its upper bound, so the index always falls inside the
			// list.
			int iRandom = UnityEngine.Random.Range(0, availableKeys.Count);
			return availableKeys[iRandom];
		}

		public void AssignMyEscapeKeyFallback()
		{
			LazySingletonBehavior<UIManager>.Instance.PushEscKeyHandler(this.EscapeKeyFallback);
		}

		/// <summary>
		/// Pops the escape handler from UIManager, undoing AssignMyEscapeKeyFallback.
		/// </summary>
		public void ResetEscapeKeyFallback()
		{
			LazySingletonBehavior<UIManager>.Instance.PopEscKeyHandler();
		}

		public void EscapeKeyFallback()
		{
			// During a room change, escape is ignored instead of opening the options menu.
			if (this.OptionsMenuWidget != null && !this.roomChanging)
			{
				this.OptionsMenuWidget.ShowOptionsMenu();
			}
		}

		public bool IsThisDiegeticInTheRoom(SimGameState.SimGameCharacterType diegetic)
		{
			// Returns false when there is no current room; otherwise the active room decides.
			return this.GetCurrentRoom() != null && this.GetCurrentRoom().IsDiegeticInThisRoom(diegetic);
		}
	}
}
