using ZENVORIA;

namespace BattleTech.UI
{
    /// <summary>
    /// Registration notice: accounts are created outside the game, after which the player logs
    /// in. "Login" moves on to the login popup.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_profileRegistration_V2")]
    public class ProfileRegistrationPopup : UIModule
    {
        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            if (button == "Login")
            {
                Pool(false);
                LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<ProfileLoginPopup>();
            }
            else if (button == "Close")
            {
                Pool(false);
            }
        }

        public override bool HandleEscapeKeypress()
        {
            ReceiveButtonPress("Close");
            return true;
        }
    }
}
