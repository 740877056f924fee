/*
 * Logs a player in to the Paradox account service. It turns stored credentials into a password,
 * requests a session and reports the result through the base strategy's Success, Failure, Pyrrhic
 * or Fault outcomes. Login saves the credential store as callback state and sends the first
 * request. The callbacks then handle the create-session, query-session and account-information
 * replies. Each handler returns early unless _isLoggingIn is set; Login sets it and Finally clears
 * it.
 */
using BattleTech.Common.Events;
using BattleTech.Network.Services;
using BattleTech.Network.Services.Types;
using BattleTech.Save.Profiles;
using System;

namespace BattleTech.Save
{
    public class ParadoxCryptoLoginStrategy : BaseLoginStrategy, IDisposable
    {
        /// <summary>
        /// Registered in the constructor. Only the query and account-information callbacks get the
        /// credential store as state, so the create-session handler works from the reply alone.
        /// </summary>
        private Callback<CreateParadoxSessionResponse> m_CreateParadoxSession;
        private Callback<QueryParadoxSessionResponse> m_QueryParadoxSession;
        private Callback<GetBasicAccountInformationResponse> m_GetBasicAccountInformationResponse;

        protected LoginResult _currentLoginStatus;
        protected bool _isLoggingIn;

        public ParadoxCryptoLoginStrategy() : base()
        {
            this.m_CreateParadoxSession = Callback<CreateParadoxSessionResponse>.Create(OnCreateParadoxSession);
            this.m_QueryParadoxSession = Callback<QueryParadoxSessionResponse>.Create(OnQueryParadoxSession);
            this.m_GetBasicAccountInformationResponse = Callback<GetBasicAccountInformationResponse>.Create(OnGetBasicAccountInformationResponse);
        }

        private void OnQueryParadoxSession(QueryParadoxSessionResponse response, object state)
        {
            if (!this._isLoggingIn)
            {
                return;
            }

            var credentialStore = state as CredentialStore;
            if (credentialStore == null)
            {
                this.Fault("Unable to retrieve credential store.");
                return;
            }

            // A failed query does not end the login. It falls back to requesting a new session
            // with the same credentials, and OnCreateParadoxSession handles that reply.
            if (response.IsError)
            {
                string password = LoginCrypto.DeobfuscateString(credentialStore.AccountCreationDate.Value, credentialStore.Pepper);
                BattleTechAPI.Paradox.CreateHAWKSession(credentialStore.Email, password);
                return;
            }

            // A valid existing session completes the login, with the numeric user id converted to
            // the string PlayerId.
            this.Success(new LoginResult
            {
                PlayerId = response.Session.UserId.ToString(),
                AuthorizationToken = response.Session.Token,
                TokenTimestamp = response.Session.Timestamp
            });
        }

        public override bool Login(CredentialStore authenticationDetails)
        {
            // If the email, pepper or creation date is missing, Login returns false before
            // changing any state.
            if (string.IsNullOrEmpty(authenticationDetails.Email) ||
                string.IsNullOrEmpty(authenticationDetails.Pepper) ||
                !authenticationDetails.AccountCreationDate.HasValue)
            {
                return false;
            }

            this._currentLoginStatus = null;
            this._isLoggingIn = true;
            // State is set before the request goes out because the handlers read the credentials
            // from it, not from a field.
            this.m_QueryParadoxSession.SetState(authenticationDetails);
            this.m_GetBasicAccountInformationResponse.SetState(authenticationDetails);

            // The password is never stored. It is rebuilt from the creation date and pepper each
            // time a session is requested.
            string password = LoginCrypto.DeobfuscateString(authenticationDetails.AccountCreationDate.Value, authenticationDetails.Pepper);
            BattleTechAPI.Paradox.CreateHAWKSession(authenticationDetails.Email, password);
            return true;
        }

        private void OnGetBasicAccountInformationResponse(GetBasicAccountInformationResponse response, object state)
        {
            if (!this._isLoggingIn)
            {
                return;
            }

            if (response.IsError)
            {
                // A not-authorized code, compared case-insensitively, means a bad email or
                // password and gives a Pyrrhic result. Other errors pass the service message to
                // Failure.
                if (response.ErrorCode.Equals("not-authorized", StringComparison.OrdinalIgnoreCase))
                {
                    this.Pyrrhic("Commander authorization rejected.\nPlease validate email and password.");
                }
                else
                {
                    this.Failure(response.ErrorMessage);
                }
                return;
            }

            // An unverified email stops the attempt here, and no session is requested.
            if (!response.IsEmailVerified)
            {
                this.Pyrrhic("Please confirm your email before proceeding, Commander.\nWould you like to resend your confirmation email?", true);
                return;
            }

            //if email is verified go ahead and create the paradox session
            if (state == null)
            {
                this.Failure("Unable to load login state.");
                return;
            }
            // The cast expects the CredentialStore set by Login; any other type throws here.
            CredentialStore credentials = (CredentialStore)state;
            string password = LoginCrypto.DeobfuscateString(credentials.AccountCreationDate.Value, credentials.Pepper);
            BattleTechAPI.Paradox.CreateHAWKSession(credentials.Email, password);
        }

        private void OnCreateParadoxSession(CreateParadoxSessionResponse response)
        {
            if (!this._isLoggingIn)
            {
                return;
            }

            if (response.IsError)
            {
                if (response.ErrorCode.Equals("not-authorized", StringComparison.OrdinalIgnoreCase))
                {
                    this.Pyrrhic("Commander authorization rejected.\nPlease validate email and password.");
                    return;
                }
                this.Failure(response.ErrorMessage);
                return;
            }

            this.Success(new LoginResult
            {
                PlayerId = response.Session.UserId.ToString(),
                AuthorizationToken = response.Session.Token,
                TokenTimestamp = response.Session.Timestamp
            });
        }

        protected override void Finally()
        {
            // Clearing the gate before the base cleanup makes every handler ignore later replies.
            this._isLoggingIn = false;
            base.Finally();
        }


        public void Dispose()
        {
            // After this, Login would hit the null query callback at SetState.
            this.m_CreateParadoxSession.Destroy();
            this.m_CreateParadoxSession = null;
            this.m_QueryParadoxSession.Destroy();
            this.m_QueryParadoxSession = null;
        }
    }
}
