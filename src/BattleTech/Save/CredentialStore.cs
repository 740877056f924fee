/*
 * Mutable holder for login inputs. Of these, ParadoxCredentialLoginStrategy reads only Email and
 * Password.
 */
using System;

namespace BattleTech.Save
{
    public class CredentialStore
    {
        public string Password { get; set; }
        public string Pepper { get; set; }
        public string Email { get; set; }
        public DateTime? AccountCreationDate { get; set; }
        public string SteamAppId { get; set; }
        public string SteamTicket { get; set; }
    }
}
