/*
 * Runs the shop room. InitWidgets gets the shop screen once and keeps it hidden. EnterRoom starts
 * the shop and shows it over a half-black fade, and LeaveRoom hides it, resets the fader and
 * completes the shop session. The shop has no diegetic characters, click handling or entry
 * voice-over, so those overrides do nothing or return false. NullWidgets pools the screen and
 * drops the reference, so InitWidgets must run again before the room is entered or left.
 */
using ZENVORIA;
namespace BattleTech.UI
{
    public class SGRoomController_Shop : SGRoomControllerBase
    {
        private SG_Shop_Screen Shop;

        public override bool EnterRoom()
        {
            // Creates the visited flag as false on first entry, so the GetValue check below always
            // finds it.
            if (!this.simState.CompanyStats.ContainsStatistic("COMPANY_HasVisitedRoom_Shop"))
            {
                this.simState.CompanyStats.AddStatistic<bool>("COMPANY_HasVisitedRoom_Shop", false);
            }
            // GetCurrentMenu returns this value, which lets the room manager refuse to queue the
            // shop menu again while it is open.
            this.curMenuType = DropshipMenuType.Shop;
            this.Shop.BeginShop();
            LazySingletonBehavior<UIManager>.Instance.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToHalfBlack, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.UIRoot, true);
            this.Shop.Visible = true;
            this.PlayEnterVO();
            // The flag only becomes true when the shop is entered aboard the Argo; on any other
            // dropship it stays false.
            if (this.simState.CurDropship == DropshipType.Argo && !this.simState.CompanyStats.GetValue<bool>("COMPANY_HasVisitedRoom_Shop"))
            {
                this.simState.CompanyStats.Set<bool>("COMPANY_HasVisitedRoom_Shop", true);
            }
            this.roomActive = true;

            return true;
        }

        public override void PlayEnterVO()
        {
        }

        public override void InitWidgets()
        {
            this.Shop = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SG_Shop_Screen>("", true);
            this.Shop.InitData(this.simState);
            this.Shop.Visible = false;
        }

        public override void LeaveRoom(bool ignoreFader = false)
        {
            // Resetting the menu type means a later Shop request is no longer treated as a
            // duplicate of the open menu.
            this.curMenuType = DropshipMenuType.INVALID_UNSET;
            this.Shop.Visible = false;
            LazySingletonBehavior<UIManager>.Instance.ResetFader(UIManagerRootType.UIRoot);
            this.Shop.OnCompleted();
            this.roomActive = false;
        }

        /// <summary>
        /// Separate from LeaveRoom, which only hides the screen and calls OnCompleted; this asks
        /// the screen itself to leave the shop room.
        /// </summary>
        public void ClearShopProperly()
        {
            this.Shop.LeaveShopRoom();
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
            // After this the Shop field is null, so any call that uses it needs InitWidgets to run
            // first.
            this.Shop.Pool(false);
            this.Shop = null;

            this.roomActive = false;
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
