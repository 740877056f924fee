/*
 * Drives the hiring hall room, which has no clickable characters and no entry bark. Entering
 * always fills the hiring hall screen and shows it over a half-black fader, then returns true;
 * leaving hides the screen and resets the fader. InitWidgets creates the screen hidden and
 * NullWidgets returns it to the pool, so EnterRoom needs InitWidgets to have run first.
 */
using UnityEngine;
using BattleTech;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.StringInterpolation;
using BattleTech.UI;
using ZENVORIA;

namespace BattleTech.UI
{
	public class SGRoomController_Hiring : SGRoomControllerBase
	{

		private SG_HiringHall_Screen HiringHall;

		public override bool EnterRoom()
		{
			if (!this.simState.CompanyStats.ContainsStatistic("COMPANY_HasVisitedRoom_HiringHall"))
			{
				this.simState.CompanyStats.AddStatistic<bool>("COMPANY_HasVisitedRoom_HiringHall", false);
			}
			this.curMenuType = DropshipMenuType.HiringHall;
			// AddPeople runs on every entry, before the screen is made visible.
			this.HiringHall.AddPeople();
			this.PlayEnterVO();
			LazySingletonBehavior<UIManager>.Instance.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToHalfBlack, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.UIRoot, true);
			this.HiringHall.Visible = true;
			// The first visit is marked only on the Argo dropship; on other dropships the flag
			// stays false.
			if (this.simState.CurDropship == DropshipType.Argo && !this.simState.CompanyStats.GetValue<bool>("COMPANY_HasVisitedRoom_HiringHall"))
			{
				this.simState.CompanyStats.Set<bool>("COMPANY_HasVisitedRoom_HiringHall", true);
			}
			this.roomActive = true;
			return true;
		}

		public override void PlayEnterVO()
		{
		}

		public override void InitWidgets()
		{
			this.HiringHall = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SG_HiringHall_Screen>("", true);
			this.HiringHall.InitData(this.simState);
			this.HiringHall.Visible = false;
		}

		public override void LeaveRoom(bool ignoreFader = false)
		{
			this.curMenuType = DropshipMenuType.INVALID_UNSET;
			this.HiringHall.Visible = false;
			// The fader is reset even when ignoreFader is true.
			LazySingletonBehavior<UIManager>.Instance.ResetFader(UIManagerRootType.UIRoot);
			this.roomActive = false;
		}

		public override bool CanUseDiageticElements()
		{
			return false;
		}

		public override void CharacterClickedOn(SimGameState.SimGameCharacterType characterClicked)
		{
		}

		public override bool IsDiegeticInThisRoom(SimGameState.SimGameCharacterType diegetic)
		{
			return false;
		}

		public override void NullWidgets()
		{
			this.roomActive = false;
			this.HiringHall.Pool(false);
			this.HiringHall = null;
		}

		public override void RefreshData()
		{
		}

		public override DropshipMenuType GetCurrentMenu()
		{
			return this.curMenuType;
		}
	}
}
