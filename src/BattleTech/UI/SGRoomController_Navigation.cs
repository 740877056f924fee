/*
 * Controls the navigation room, whose nav screen opens the starmap. Clicking the nav screen
 * subscribes OnSimCameraStateChange and starts a camera move. When the move completes, the handler
 * unsubscribes itself, shows the screen and starmap, and hides all other UI except the options
 * menu. ExitNavScreen and LeaveRoom undo this, and EnterRoom rebuilds the dropdowns and reselects
 * the current system on each entry.
 */
using UnityEngine;

using BattleTech;
using BattleTech.Data;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using ZENVORIA;
using Localize;

namespace BattleTech.UI
{
	public class SGRoomController_Navigation : SGRoomControllerBase
	{
		public SGNavigationScreen navigationScreen;

		public override void InitWidgets()
		{
			this.navigationScreen = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGNavigationScreen>("", true);
			this.navigationScreen.Init(this.simState, null);
			this.navigationScreen.Visible = false;
		}

		public override void NullWidgets()
		{
			this.navigationScreen.Pool(false);
			this.navigationScreen = null;
			this.roomActive = false;
		}

		public override void RefreshData()
		{
			// Refreshes the nav screen; OnSimCameraStateChange also calls this each time the
			// screen opens.
			this.navigationScreen.RefreshWidget();
		}

		public override bool EnterRoom()
		{
			if (!this.simState.CompanyStats.ContainsStatistic("COMPANY_HasVisitedRoom_Navigation"))
			{
				this.simState.CompanyStats.AddStatistic<bool>("COMPANY_HasVisitedRoom_Navigation", false);
			}
			this.navigationScreen.BuildBiomeDropdown();
			this.navigationScreen.BuildStoreDropdown();
			// Passes the already selected system through SetSelectedSystem again; with no
			// selection nothing changes.
			if (this.simState.Starmap.CurSelected != null)
			{
				this.simState.Starmap.SetSelectedSystem(this.simState.Starmap.CurSelected);
			}
			switch(this.roomManager.QueuedUIActivationID)
			{
				case DropshipMenuType.Navigation:
					this.CharacterClickedOn(SimGameState.SimGameCharacterType.NAVSCREEN);
					this.roomActive = true;
					return true;
				case DropshipMenuType.Sumire:
					this.CharacterClickedOn(SimGameState.SimGameCharacterType.SUMIRE);
					this.roomActive = true;
					return true;
				default:
					// The bark plays before roomActive and the visited flag are set, so
					// PlayEnterVO can still pick the first-visit line.
					this.PlayEnterVO();
					if (this.simState.CurDropship == DropshipType.Argo && !this.simState.CompanyStats.GetValue<bool>("COMPANY_HasVisitedRoom_Navigation"))
					{
						this.simState.CompanyStats.Set<bool>("COMPANY_HasVisitedRoom_Navigation", true);
					}
					this.roomActive = true;
					return false;
			}
		}

		public override void PlayEnterVO()
		{
			if (this.roomActive)
			{
				return;
			}
			string str = "sumire";
			bool isFirstVisit = this.simState.CurDropship == DropshipType.Argo && !this.simState.CompanyStats.GetValue<bool>("COMPANY_HasVisitedRoom_Navigation");
			bool hasNews = false;
			string suffix = (!isFirstVisit) ? ((hasNews ? "_news" : "")) : "_first";
			string vo = string.Format("enterroom_{0}{1}", str, suffix);
			AudioEventManager.PlayAudioEvent("audioeventdef_simgame_vo_barks", vo, WwiseManager.GlobalAudioObject, null);
		}

		public override void LeaveRoom(bool ignoreFader = false)
		{
			this.curMenuType = DropshipMenuType.INVALID_UNSET;
			// The popup check runs before the screen is hidden and all UI is restored.
			this.navigationScreen.LeaveRoomPopupCheck();
			this.navigationScreen.Visible = false;
			this.roomManager.SetAllUIVisibility(true);
			this.simState.Starmap.Screen.StarmapVisible = false;
			this.roomActive = false;
		}

		public override bool CanUseDiageticElements()
		{
			// Blocked while the starmap is shown or the camera is still moving.
			return !this.simState.Starmap.Screen.StarmapVisible && !this.simState.CameraController.CameraMoving;
		}

		public override void CharacterClickedOn(SimGameState.SimGameCharacterType characterClicked)
		{
			if (this.simState.CurRoomState == DropshipLocation.NAVIGATION)
			{
				if (characterClicked == SimGameState.SimGameCharacterType.SUMIRE)
				{
					this.simState.ConversationManager.BeginCharacterConversation(SimGameState.SimGameCharacterType.SUMIRE);
				}
				else if (characterClicked == SimGameState.SimGameCharacterType.NAVSCREEN)
				{
					this.curMenuType = DropshipMenuType.Navigation;
					// The subscription is added before the camera move starts, so the completion
					// message is not missed; only the handler shows the screen.
					this.simState.MessageCenter.AddSubscriber(MessageCenterMessageType.OnSimGameCameraChangeComplete, new ReceiveMessageCenterMessage(this.OnSimCameraStateChange));
					this.simState.CameraController.TransitionCamera(CameraController.CameraSimState.NAVIGATION, false, false);
				}
			}
		}

		public override bool IsDiegeticInThisRoom(SimGameState.SimGameCharacterType diegetic)
		{
			SimGameState.SimGameCharacterType simGameCharacterType = diegetic;
			if (simGameCharacterType != SimGameState.SimGameCharacterType.SUMIRE)
			{
				if (simGameCharacterType == SimGameState.SimGameCharacterType.NAVSCREEN)
				{
					return true;
				}
			}
			else
			{
				return true;
			}
			return false;
		}

		public void ExitNavScreen()
		{
			this.curMenuType = DropshipMenuType.INVALID_UNSET;
			// Unlike LeaveRoom, this restores all UI except the options menu widget and also
			// clears any tooltip.
			this.simState.CameraController.TransitionCamera(CameraController.CameraSimState.SHIP, false, false);
			this.navigationScreen.ResetDropdowns();
			this.navigationScreen.Visible = false;
			this.roomManager.SetAllUIButOptionsMenuWidgetVisibility(true);
			this.simState.Starmap.Screen.StarmapVisible = false;
			LazySingletonBehavior<TooltipManager>.Instance.ClearTooltip();
		}

		private void OnSimCameraStateChange(MessageCenterMessage message)
		{
			// Removing with a new delegate works because delegates for the same method on the same
			// instance compare equal, so the handler runs once per opening.
			this.simState.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnSimGameCameraChangeComplete, new ReceiveMessageCenterMessage(this.OnSimCameraStateChange));
			this.RefreshData();
			this.navigationScreen.Visible = true;
			this.roomManager.SetAllUIButOptionsMenuWidgetVisibility(false);
			this.simState.Starmap.Screen.StarmapVisible = true;
			this.simState.CheckForNewStarmapTechNotification();
		}

		public bool CheckReady()
		{
			// True once InitWidgets has created the nav screen and NullWidgets has not yet cleared
			// it.
			return this.navigationScreen != null;
		}

		/// <summary>
		/// Accepts its arguments and does nothing.
		/// </summary>
		public void SetNotification(bool isActive, string message = "", string systemID = "")
		{
		}

		public override DropshipMenuType GetCurrentMenu()
		{
			return this.curMenuType;
		}
	}
}
