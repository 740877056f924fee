/*
 * Session states from LobbyReady (0, the default) through Playing (4).
 */
namespace BattleTech.Network.Server.Sessions {
    public enum NetworkSessionStatus {
        LobbyReady,
        LobbyNotReady,
        MatchLoading,
        MatchLoaded,
        Playing
    }
}
