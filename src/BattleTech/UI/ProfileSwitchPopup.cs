/*
 * Popup that offers closing, registering or logging in to a profile, and darkens the popup layer's
 * backdrop while it is open. When the advance-to-multiplayer flag is set before Login is pressed,
 * a successful login on the login popup runs the callback given to SetOnAcceptCallback. Each
 * button closes this popup by pooling it before any next popup opens.
 */
using UnityEngine;
using ZENVORIA;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_profileSwitch_V2")]
    public class ProfileSwitchPopup : UIModule
    {
        private bool advanceToMultiplayer;
        private UnityEngine.Events.UnityAction OnConfirmCB;

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            // Fills the popup layer's back fader with the popup backfill colour; OnPooled sets it
            // back to clear.
            LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(
                LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill,
                UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot);
        }

        public void SetOnAcceptCallback(UnityEngine.Events.UnityAction confirmCallback)
        {
            OnConfirmCB = confirmCallback;
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);

            if (button == "Close")
            {
                // Closing drops the pending multiplayer step, so no later login will fire the
                // callback from this popup.
                advanceToMultiplayer = false;
                Pool(false);
            }
            else if (button == "Register")
            {
                // Registration opens without any login hook, so the callback is not run by this
                // path.
                Pool(false);
                LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<ProfileRegistrationPopup>();
            }
            else if (button == "Login")
            {
                Pool(false);
                ProfileLoginPopup popup = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<ProfileLoginPopup>();

                if (advanceToMultiplayer)
                {
                    // The handler captures this popup, so it can still run the callback after this
                    // popup has been pooled; it clears the flag before invoking the callback.
                    popup.OnLogin += () =>
                    {
                        advanceToMultiplayer = false;
                        OnConfirmCB?.Invoke();
                    };
                }
            }
        }

        /// <summary>
        /// Returns this, so the flag can be set in the same expression that gets the popup.
        /// </summary>
        public ProfileSwitchPopup SetAdvanceToMultiplayer(bool advanceToMultiplayer)
        {
            this.advanceToMultiplayer = advanceToMultiplayer;
            return this;
        }

        public override bool HandleEscapeKeypress()
        {
            // Escape acts like the Close button and reports the key as handled.
            ReceiveButtonPress("Close");
            return true;
        }

        public override void OnPooled()
        {
            base.OnPooled();
            LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(
                                        LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear,
                                        UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot);
        }
    }
}
