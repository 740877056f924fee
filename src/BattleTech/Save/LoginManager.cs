/*
 * Drives a login attempt for the active profile through an ordered list of login strategies, then
 * two follow-up server calls. AuthenticateCurrentProfile builds credentials from the profile and
 * starts at the first strategy. A strategy that cannot dispatch, or later reports failure, hands
 * control to the next one, and running out of strategies fails the login and unloads the profile.
 * On success the token and player id go onto the profile, a game profile request follows, and its
 * response triggers the client login whose response marks the profile online. Initialize must run
 * first, since it fills the strategy list.
 */
using BattleTech.Common;
using BattleTech.Common.Events;
using BattleTech.Network.Services;
using BattleTech.Network.Services.Types;
using BattleTech.Save.Profiles;
using ZENVORIA.Logging;
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.Save
{
    public class LoginManager
    {
        private static readonly ILog logger = Logger.GetLogger(nameof(LoginManager));

        private readonly ProfileManager _profileManager;
        private readonly MessageCenter _messageCenter;

        /// <summary>
        /// Set from the moment credentials are built until a terminal callback resets it; while
        /// set, AuthenticateCurrentProfile ignores further calls.
        /// </summary>
        private bool _currentlyAttemptingLogin = false;
        private CredentialStore _currentLoginDetails = null;
        
        /// <summary>
        /// Tried strictly in list order, so the crypto strategy added first by Initialize is always
        /// attempted before the credential strategy.
        /// </summary>
        private List<ILoginStrategy> _paradoxLoginStrategies = new List<ILoginStrategy>();
        /// <summary>
        /// Index of the last strategy called; -1 means none yet, so the next attempt starts at
        /// index 0.
        /// </summary>
        private int _lastAttemptedLoginStrategy = -1;

        public LoginManager(ProfileManager profileManager, MessageCenter messageCenter)
        {
            this._profileManager = profileManager;
            this._messageCenter = messageCenter;

            // These handlers receive the answers to the requests issued in OnLoginStrategySuccess
            // and OnGetParadoxGameProfile, the stages after a strategy succeeds.
            Callback<GetParadoxGameProfileResponse>.Create(OnGetParadoxGameProfile);
            Callback<LoginResponse>.Create(OnLoginResponse);
        }

        public void Initialize()
        {
            // AttemptNextLoginStrategy walks this list by index, so calling Initialize twice would
            // append duplicates that also get tried.
            this._paradoxLoginStrategies.Add(new ParadoxCryptoLoginStrategy());
            this._paradoxLoginStrategies.Add(new ParadoxCredentialLoginStrategy());

            foreach(ILoginStrategy loginStrategy in this._paradoxLoginStrategies)
            {
                // Failure moves on to the next strategy, while fault, success and pyrrhic each end
                // the attempt.
                loginStrategy.RegisterFailureCallback(OnLoginStrategyFailure);
                loginStrategy.RegisterFaultCallback(OnLoginStrategyFault);
                loginStrategy.RegisterSuccessCallback(OnLoginStrategySuccess);
                loginStrategy.RegisterPyrrhicCallback(OnLoginStrategyPyrrhic);
            }
        }

        /// <summary>
        /// Entrypoint for authenticating the current active profile.
        /// </summary>
        public void AuthenticateCurrentProfile()
        {
            PlayerProfile currentProfile = this._profileManager.ActiveSession;
            if (currentProfile == null)
            {
                return;
            }

            // We're currently attempting a login, do nothing.
            if (this._currentlyAttemptingLogin)
            {
                return;
            }

            // Credentials are copied from the profile's stored fields; no typed password is
            // involved at this point.
            var credentials = new CredentialStore
            {
                Email = currentProfile.Email,
                Pepper = currentProfile.Pepper,
                AccountCreationDate = currentProfile.CreationDate,
            };

            this._currentLoginDetails = credentials;
            this._currentlyAttemptingLogin = true;

            this.AttemptNextLoginStrategy();
        }

        private void AttemptNextLoginStrategy()
        {
            // Resumes one past the last tried index, so a failed strategy is never retried: after
            // index 0 fails the loop starts at 1, and a failure at 1 with two strategies falls
            // straight through to the error path.
            for (int i = this._lastAttemptedLoginStrategy + 1; i < this._paradoxLoginStrategies.Count; i++)
            {
                bool loginAttemptDispatched = this._paradoxLoginStrategies[i].Login(this._currentLoginDetails);
                // Recorded before the check so that a later failure callback continues after this
                // strategy, not at it.
                this._lastAttemptedLoginStrategy = i;

                //this means we attempted the login already
                //if login returned false we will attempt the next login
                if (loginAttemptDispatched)
                {
                    return;
                }
            }

            //if this point was reached that means all the login strategies returned
            //false and we should inform user of login failure
            logger.LogError("Complete login failure. No login strategies to Paradox were successful.");
            // The failure message is built while ActiveSession is still set, so it names the
            // profile before UnloadProfile clears it.
            this._messageCenter.PublishMessage(ProfileLoginUpdateMessage.CreateAuthFailMessage(this._profileManager.ActiveSession, "Unable to establish ComStar connection."));
            this._profileManager.UnloadProfile();
            this.ResetLoginAttempt();
        }

        private void ResetLoginAttempt()
        {
            this._lastAttemptedLoginStrategy = -1;
            this._currentlyAttemptingLogin = false;
            this._currentLoginDetails = null;
        }

        public bool IsLoggingIn()
        {
            return this._currentlyAttemptingLogin;
        }

        #region LoginStrategyCallbacks

        /// <summary>
        /// Reset runs first, so IsLoggingIn already returns false during the game profile and
        /// client login stages, and state is cleared even if the profile was unloaded meanwhile.
        /// </summary>
        protected void OnLoginStrategySuccess(LoginResult responseObject)
        {
            //we have successfully completed paradox stage so reset the login attempt counters
            this.ResetLoginAttempt();

            PlayerProfile currentProfile = this._profileManager.ActiveSession;
            if (currentProfile == null)
            {
                return;
            }

            currentProfile.ParadoxTicket = responseObject.AuthorizationToken;
            currentProfile.ID = responseObject.PlayerId;
            // The answer arrives in OnGetParadoxGameProfile.
            BattleTechAPI.Paradox.GetGameProfile(currentProfile.ID);
        }

        private void OnGetParadoxGameProfile(GetParadoxGameProfileResponse response)
        {
            if (response.IsError)
            {
                // Only these two codes are treated as bad credentials; any other error publishes
                // ProfileUpdateRequired instead, and neither path unloads the profile.
                if (response.ErrorCode == "not-authorized" || response.ErrorCode == "bad-input")
                {
                    logger.LogError("Unable to get OPS game profile: " + response.ErrorCode);
                    this._messageCenter.PublishMessage(ProfileLoginUpdateMessage.CreateAuthFailMessage(this._profileManager.ActiveSession, "Invalid credentials provided. Please re-check email and password."));
                    this.ResetLoginAttempt();
                }
                else
                {
                    this._messageCenter.PublishMessage(new ProfileUpdateRequired());
                    this.ResetLoginAttempt();
                }

                return;
            }

            PlayerProfile currentProfile = this._profileManager.ActiveSession;
            // Requires ActiveSession to still be non-null here; the callsign is taken from the
            // game profile response.
            currentProfile.Callsign = response.Username;
            currentProfile.LoadFromParadoxData(UnityGameInstance.BattleTechGame.MessageCenter);

            logger.Log("Successfully authenticated with OPS. Moving onto ComStar connection proper.");

            BattleTechAPI.Client.Login(currentProfile.ID, currentProfile.Email, response.Username, currentProfile.ParadoxTicket);
        }

        private void OnLoginResponse(LoginResponse response)
        {
            if (!response.Success)
            {
                // Logs the first error, or a fallback text when the error list is null or empty.
                logger.LogError("ComStar authentication failed: " + (response?.Errors?.FirstOrDefault() ?? "Unspecified error"));
                this._messageCenter.PublishMessage(ProfileLoginUpdateMessage.CreateAuthFailMessage(this._profileManager.ActiveSession, "Unable to establish ComStar connection."));
                this.ResetLoginAttempt();
                this._profileManager.UnloadProfile();
                return;
            }

            PlayerProfile currentProfile = this._profileManager.ActiveSession;
            // The session ticket and Online status are set before the messages go out, since
            // ProfileManager saves the profile when it sees the success message.
            currentProfile.BattleTechSessionTicket = response.BattleTechSessionTicket;
            currentProfile.Status = ProfileStatus.Online;

            this._messageCenter.PublishMessage(ProfileLoginUpdateMessage.CreateAuthSuccessMessage(currentProfile));
            this._messageCenter.PublishMessage(ProfileSwitchedMessage.CreateLoginMessage(currentProfile));
        }
        
        protected void OnLoginStrategyFailure(string errorMessage)
        {
            logger.LogError("Login Strategy Failed: " + errorMessage);
            // No reset here: the attempt stays active while the next strategy is tried, and the
            // error path in AttemptNextLoginStrategy resets it if none is left.
            this.AttemptNextLoginStrategy();
        }

        protected void OnLoginStrategyFault(string errorMessage)
        {
            logger.LogError("LOGIN FAULT: " + errorMessage);
            // A fault ends the attempt without publishing a failure message and without trying the
            // remaining strategies.
            this.ResetLoginAttempt();
            this._profileManager.UnloadProfile();
        }

        protected void OnLoginStrategyPyrrhic(string message, bool showResendConfirmation = false)
        {
            // Ends the attempt but keeps the profile loaded, forwarding the message and the
            // resend-confirmation flag to subscribers.
            this.ResetLoginAttempt();
            this._messageCenter.PublishMessage(ProfileLoginUpdateMessage.CreateAuthFailMessage(this._profileManager.ActiveSession, message, showResendConfirmation));
        }

        #endregion

        public void Stop()
        {
            // Only clears the attempt state; requests already sent are not cancelled here.
            this.ResetLoginAttempt();
        }
    }
}
