/*
 * Logs in with email and password. Login returns false and changes nothing if either is null or
 * empty. Otherwise it clears _currentLoginStatus, sets _isLoggingIn, passes the
 * LoginCrypto.ParadoxSHA256 result to Paradox.CreateHAWKSession, and returns true without checking
 * that call's outcome.
 */
using static BattleTech.Network.Services.BattleTechAPI;
using BattleTech.Save.Profiles;

namespace BattleTech.Save
{
    public class ParadoxCredentialLoginStrategy : ParadoxCryptoLoginStrategy
    {
        public override bool Login(CredentialStore authenticationDetails)
        {
            if (string.IsNullOrEmpty(authenticationDetails.Email) || string.IsNullOrEmpty(authenticationDetails.Password))
                return false;
            _currentLoginStatus = null;
            _isLoggingIn = true;
            var response = LoginCrypto.ParadoxSHA256(authenticationDetails.Password);
            Paradox.CreateHAWKSession(authenticationDetails.Email, response);

            return true;
        }
    }
}
