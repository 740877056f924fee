/*
 * Runs one login attempt at a time. TryLogin checks the fields, marks the popup busy, subscribes
 * to profile login updates and asks the profile manager to import the profile. The first update
 * message ends the wait and unsubscribes. A failure shows the status text; a success pools the
 * popup and then runs the login callbacks. Pooling always unsubscribes, drops the callbacks and
 * clears the password, so a reused popup starts with no pending login.
 */
using System;
using BattleTech.Save.Profiles;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;

namespace BattleTech.UI
{
    /// <summary>
    /// Login popup: email and password are handed to the profile manager, which authenticates
    /// them. A successful login runs OnLogin and closes the popup; a failure shows its message.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_profileLogin_V2")]
    public class ProfileLoginPopup : UIModule
    {
        public ZENVORIA_InputField emailField;
        public ZENVORIA_InputField passwordField;
        public LocalizableText statusText;

        public event Action OnLogin;

        /// <summary>
        /// True from subscribing until StopWaiting. It prevents a second subscription and a
        /// duplicate login request.
        /// </summary>
        private bool waitingForLogin;

        private static MessageCenter messageCenter
        {
            get { return UnityGameInstance.BattleTechGame.MessageCenter; }
        }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            SetStatus("");
        }

        private void SetStatus(string status)
        {
            if (statusText != null)
            {
                statusText.SetText(status);
            }
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            if (button == "Login")
            {
                TryLogin();
            }
            else if (button == "Close")
            {
                Pool(false);
            }
        }

        /// <summary>
        /// Both fields must be filled; a second press while a login is running is ignored.
        /// </summary>
        private void TryLogin()
        {
            if (waitingForLogin)
            {
                return;
            }
            string email = emailField != null ? emailField.text : "";
            string password = passwordField != null ? passwordField.text : "";
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
            {
                SetStatus("Please enter your email and password.");
                return;
            }
            waitingForLogin = true;
            SetStatus("Logging in...");
            // Subscribing before the import request means an update raised during ImportProfile is
            // not missed.
            messageCenter.AddSubscriber(MessageCenterMessageType.OnProfileLoginUpdate, OnProfileLoginUpdate);
            UnityGameInstance.BattleTechGame.ProfileManager.ImportProfile(email, password);
        }

        private void OnProfileLoginUpdate(MessageCenterMessage message)
        {
            ProfileLoginUpdateMessage update = message as ProfileLoginUpdateMessage;
            if (update == null)
            {
                return;
            }
            // Unsubscribes before acting on the result, so later messages no longer reach this
            // popup.
            StopWaiting();
            if (!update.LoginSuccessful)
            {
                SetStatus(update.StatusMessage);
                return;
            }
            // The delegate is copied first because pooling clears OnLogin. Invoking it after
            // Pool(false) means the handlers run with the popup already closed.
            Action onLogin = OnLogin;
            Pool(false);
            onLogin?.Invoke();
        }

        private void StopWaiting()
        {
            if (waitingForLogin)
            {
                waitingForLogin = false;
                messageCenter.RemoveSubscriber(MessageCenterMessageType.OnProfileLoginUpdate, OnProfileLoginUpdate);
            }
        }

        public override bool HandleEscapeKeypress()
        {
            ReceiveButtonPress("Close");
            return true;
        }

        public override bool HandleEnterKeypress()
        {
            // Enter submits the same way as the Login button, with the same checks.
            TryLogin();
            return true;
        }

        public override void OnPooled()
        {
            StopWaiting();
            OnLogin = null;
            if (passwordField != null)
            {
                // Only the password is cleared; the email stays for the next use of the pooled
                // popup.
                passwordField.text = "";
            }
            base.OnPooled();
        }
    }
}
