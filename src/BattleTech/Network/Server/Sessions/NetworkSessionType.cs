/*
 * Session kinds: Player (0, the default) or Spectator (1).
 */
namespace BattleTech.Network.Server.Sessions {
    public enum NetworkSessionType {
        Player,
        Spectator
    }
}
