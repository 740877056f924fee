/*
 * Runs the engineering room of the dropship UI. InitWidgets creates the engineering screen hidden.
 * EnterRoom either jumps straight to a queued menu or plays the entry bark and records the first
 * visit on the Argo. CharacterClickedOn sends a click on either room character to a conversation
 * or to the upgrade screen. The shared roomActive flag gates the entry bark, and curMenuType
 * tracks the open menu until LeaveRoom clears it.
 */
using BattleTech;
using BattleTech.UI;
using ZENVORIA;

namespace BattleTech.UI
{
	public class SGRoomController_Engineering : SGRoomControllerBase
	{
		private SGEngineeringScreen engineeringScreen;

		public override void InitWidgets()
		{
			this.engineeringScreen = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGEngineeringScreen>("", true);
			this.engineeringScreen.Init(this.simState);
			this.engineeringScreen.Visible = false;
		}

		public override void NullWidgets()
		{
			this.roomActive = false;
		}

		public override void RefreshData()
		{
		}

		public override bool EnterRoom()
		{
			// Creates the visited flag as false on the first entry, so the GetValue reads below
			// and in PlayEnterVO always find it.
			if (!this.simState.CompanyStats.ContainsStatistic("COMPANY_HasVisitedRoom_Engineering"))
			{
				this.simState.CompanyStats.AddStatistic<bool>("COMPANY_HasVisitedRoom_Engineering", false);
			}
			
			// A queued activation opens its menu directly and returns true; otherwise the room is
			// entered normally and false is returned.
			switch(this.roomManager.QueuedUIActivationID)
			{
				case DropshipMenuType.ShipUpgrade:
					this.CharacterClickedOn(SimGameState.SimGameCharacterType.ARGOUPGRADE);
					this.roomActive = true;
					return true;
				case DropshipMenuType.Farah:
					this.CharacterClickedOn(SimGameState.SimGameCharacterType.FARAH);
					this.roomActive = true;
					return true;
				default:
					// The bark plays before roomActive and the visited flag are set, so
					// PlayEnterVO still sees the first-visit state.
					this.PlayEnterVO();
					if (this.simState.CurDropship == DropshipType.Argo && !this.simState.CompanyStats.GetValue<bool>("COMPANY_HasVisitedRoom_Engineering"))
					{
						this.simState.CompanyStats.Set<bool>("COMPANY_HasVisitedRoom_Engineering", true);
					}
					this.roomActive = true;
					return false;
			}
		}

		public override void PlayEnterVO()
		{
			// Skips the bark when the room is already active, as on a repeated EnterRoom.
			if (this.roomActive)
			{
				return;
			}
			string str = "farah";
			bool isFirstVisit = this.simState.CurDropship == DropshipType.Argo && !this.simState.CompanyStats.GetValue<bool>("COMPANY_HasVisitedRoom_Engineering");
			bool hasNews = false;
			// hasNews is always false here, so the suffix is "_first" or empty. First Argo visit:
			// "enterroom_farah_first"; later: "enterroom_farah".
			string suffix = (!isFirstVisit) ? ((hasNews ? "_news" : "")) : "_first";
			string vo = string.Format("enterroom_{0}{1}", str, suffix);
			AudioEventManager.PlayAudioEvent("audioeventdef_simgame_vo_barks", vo, WwiseManager.GlobalAudioObject, null);
		}

		public override void LeaveRoom(bool ignoreFader = false)
		{
			// A caller passing ignoreFader true keeps the current fader state.
			if (!ignoreFader)
			{
				LazySingletonBehavior<UIManager>.Instance.ResetFader(UIManagerRootType.UIRoot);
			}
			this.curMenuType = DropshipMenuType.INVALID_UNSET;
			this.engineeringScreen.Visible = false;
			this.roomActive = false;
		}

		public override bool CanUseDiageticElements()
		{
			// Diegetic clicks are blocked while the engineering screen is shown.
			return !this.engineeringScreen.Visible;
		}

		public override void CharacterClickedOn(SimGameState.SimGameCharacterType characterClicked)
		{
			// Clicks are ignored unless the sim state is in the engineering room.
			if (this.simState.CurRoomState == DropshipLocation.ENGINEERING)
			{
				if (characterClicked == SimGameState.SimGameCharacterType.FARAH)
				{
					this.simState.ConversationManager.BeginCharacterConversation(SimGameState.SimGameCharacterType.FARAH);
				}
				else if (characterClicked == SimGameState.SimGameCharacterType.ARGOUPGRADE)
				{
					this.curMenuType = DropshipMenuType.ShipUpgrade;
					// The upgrade dictionary is rebuilt each time the screen is opened, before it
					// fades in.
					this.engineeringScreen.PopulateUpgradeDictionary();
					this.engineeringScreen.OpenEngineeringScreenFade();
					this.engineeringScreen.Visible = true;
				}
			}
		}

		public override bool IsDiegeticInThisRoom(SimGameState.SimGameCharacterType diegetic)
		{
			SimGameState.SimGameCharacterType simGameCharacterType = diegetic;
			if (simGameCharacterType != SimGameState.SimGameCharacterType.FARAH)
			{
				if (simGameCharacterType == SimGameState.SimGameCharacterType.ARGOUPGRADE)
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

		public override DropshipMenuType GetCurrentMenu()
		{
			return this.curMenuType;
		}
	}
}
