/*
 * Plain holder that groups a session's authentication status, its profile and two token strings,
 * with no logic of its own.
 */
namespace BattleTech.Save.Profiles
{
    public class SessionHandle
    {
        public SessionHandleStatus AuthenticationStatus { get; set; }
        public PlayerProfile Profile { get; set; }
        public string ParadoxToken { get; set; }
        public string BattleTechToken { get; set; }
    }
}
