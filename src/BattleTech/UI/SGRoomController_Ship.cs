/*
 * Controls the main ship view and the widgets it owns: the time play/pause bar, the location
 * drawer, the event popup and the quarterly report. InitWidgets creates them hidden or inactive,
 * and EnterRoom stops time and shows the bar and drawer. The public methods pass on day, toast,
 * time, event and report calls. The location widget comes from SetLocationWidget and must be set
 * before RefreshData or EnterRoom, which use it; CheckReady tests for it.
 */
using Newtonsoft.Json;

using BattleTech.Framework;
using BattleTech.Save;
using BattleTech.UI.Tooltips;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
	public class SGRoomController_Ship : SGRoomControllerBase
	{
		private SGTimePlayPause TimePlayPause;

		private SGLocationDrawer LocationDrawer;

		private SGSaveToast SaveToast;

		private SGLocationWidget LocationWidget;

		private SGCaptainsQuartersStatusScreen QuarterlyReport;

		private SGEventPanel eventPopup;

		public bool CanSave
		{
			get
			{
				// Saving is allowed when no event popup exists or the popup is hidden.
				return this.eventPopup == null || !this.eventPopup.Visible;
			}
		}

		public override void InitWidgets()
		{
			this.TimePlayPause = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGTimePlayPause>("", true);
			this.TimePlayPause.Init(this.simState);
			this.eventPopup = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGEventPanel>("", true);
			this.eventPopup.Init(this.simState);
			this.LocationDrawer = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGLocationDrawer>("", true);
			this.LocationDrawer.Init(this.simState, this);
			this.QuarterlyReport = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGCaptainsQuartersStatusScreen>("", true);
			this.QuarterlyReport.Init(this.simState);
			this.QuarterlyReport.Visible = false;
			// The popup starts with its GameObject inactive, not just hidden.
			this.eventPopup.gameObject.SetActive(false);
		}

		public override void NullWidgets()
		{
			this.TimePlayPause.Pool(false);
			this.LocationDrawer.Pool(false);
			this.eventPopup.Pool(false);
			this.QuarterlyReport.Pool(false);
			this.TimePlayPause = null;
			this.LocationDrawer = null;
			this.eventPopup = null;
			this.QuarterlyReport = null;
			this.roomActive = false;
		}


		public override void RefreshData()
		{
			this.LocationWidget.RefreshLocation();
			this.roomManager.RefreshLeftNavFromShipScreen();
			this.TimePlayPause.SetDay(this.simState.DaysPassed);
			this.TimePlayPause.UpdateLaunchContractButton();
			this.QuarterlyReport.RefreshData(this.simState.ExpenditureLevel, false);
		}

		public override bool EnterRoom()
		{
			// Time is stopped on every entry.
			this.TimePlayPause.SetTimeMoving(false, true);
			this.TimePlayPause.Visible = true;
			this.LocationDrawer.Visible = true;
			this.QuarterlyReport.Visible = false;
			// The nav drawer is collapsed when travel is pending on entry and expanded otherwise.
			if (this.simState.TravelManager.CheckEnterRoomPendingTravelState())
			{
				this.roomManager.SetNavDrawerCollapsed(true);
			}
			else
			{
				this.roomManager.SetNavDrawerCollapsed(false);
			}
			this.roomManager.SetWorkQueueVisible(true);
			this.RefreshData();
			this.roomActive = true;
			return false;
		}

		public override void PlayEnterVO()
		{
		}

		public override void LeaveRoom(bool ignoreFader = false)
		{
			this.curMenuType = DropshipMenuType.INVALID_UNSET;
			this.TimePlayPause.Visible = false;
			this.LocationDrawer.Visible = false;
			this.QuarterlyReport.Visible = false;
			this.roomManager.SetWorkQueueVisible(false);
			// Time is stopped again on leaving, after the widgets are hidden.
			this.TimePlayPause.SetTimeMoving(false, true);
			this.roomActive = false;
		}

		public override bool CanUseDiageticElements()
		{
			return true;
		}

		public override void CharacterClickedOn(SimGameState.SimGameCharacterType characterClicked)
		{
		}

		public override bool IsDiegeticInThisRoom(SimGameState.SimGameCharacterType diegetic)
		{
			return false;
		}

		public void SetTimeMoving(bool isMoving, bool updateMusic = true)
		{
			this.TimePlayPause.SetTimeMoving(isMoving, updateMusic);
			// After each time change, the launch button's visibility is checked again.
			this.TimePlayPause.CheckForLaunchVisbility();
		}

		public bool CheckReady()
		{
			// Needs both the location widget and the time bar.
			return this.LocationWidget != null && this.TimePlayPause != null;
		}

		public bool TimeMoving()
		{
			return this.TimePlayPause != null && this.TimePlayPause.TimeMoving;
		}

		public void SetPopupEvent(SimGameEventDef evt, EventScope scope, SimGameEventTracker tracker, SimGameInterruptManager.EventPopupEntry entry)
		{
			this.eventPopup.SetEvent(evt, scope, tracker, entry);
			// The popup receives the event before the tracker marks it active.
			tracker.MarkEventActive(evt);
		}

		/// <summary>
		/// Accepts a result and does nothing.
		/// </summary>
		public void SetPopupEventResult(SimGameEventOption opt, SimGameEventResultSet set)
		{
		}

		public void AddEventToast(Localize.Text text)
		{
			this.TimePlayPause.AddEventToast(text);
		}

		public void SetDay(int daysPassed)
		{
			this.TimePlayPause.SetDay(daysPassed);
		}

		public void UpdateTimePassed(float elapsedTime)
		{
			this.TimePlayPause.UpdateAnimation(elapsedTime);
		}

		public void SetLocationWidget(SGLocationWidget theWidget)
		{
			this.LocationWidget = theWidget;
		}

		public void ShowQuarterlyReport(SimGameInterruptManager.FinancialReportEntry entry, bool hideTheRest = false)
		{
			// Fills the report with the current expenditure level before showing it. hideTheRest
			// also hides the time bar and drawer, and the bark plays either way.
			this.QuarterlyReport.SetFinancialReportEntry(entry);
			this.QuarterlyReport.SetScreenMode(SGCaptainsQuartersStatusScreen.ScreenMode.QuarterlyReport);
			this.QuarterlyReport.RefreshData(this.simState.ExpenditureLevel, false);
			this.QuarterlyReport.Visible = true;
			if (hideTheRest)
			{
				this.TimePlayPause.Visible = false;
				this.LocationDrawer.Visible = false;
			}
			AudioEventManager.PlayAudioEvent("audioeventdef_simgame_vo_barks", "simgeneric_quarterlyreport", WwiseManager.GlobalAudioObject, null);
		}

		public void CloseQuarterlyReport()
		{
			// Only re-shows the time bar and drawer; the report's own visibility is not changed
			// here.
			this.TimePlayPause.Visible = true;
			this.LocationDrawer.Visible = true;
		}

		public override DropshipMenuType GetCurrentMenu()
		{
			return this.curMenuType;
		}


	}
}
