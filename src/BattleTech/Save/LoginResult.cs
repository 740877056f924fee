/*
 * Plain data handed to every registered success callback when a strategy reports Success.
 */
using System;

namespace BattleTech.Save
{
    public class LoginResult
    {
        public string Callsign { get; set; }
        public string PlayerId { get; set; }
        public string AuthorizationToken { get; set; }
        public DateTime TokenTimestamp { get; set; }
    }
}
