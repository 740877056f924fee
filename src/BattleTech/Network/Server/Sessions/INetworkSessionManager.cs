/*
 * Manages network sessions: finds them by client token or SocketConnection, lists them all or by
 * NetworkSessionType or as the others besides one, creates them on demand, sets game session
 * state, and ends or removes them.
 */
namespace BattleTech.Network.Server.Sessions
{
    public interface INetworkSessionManager
    {
        NetworkSession GetSession(string clientToken);
        NetworkSession GetSession(SocketConnection connection);
        NetworkSession[] GetSessionsOfType(NetworkSessionType type);
        NetworkSession[] GetSessions();

        NetworkSession[] GetOtherSessions(NetworkSession session);

        /// <summary>
        /// Takes the player handle and id, server token and two JSON strings, and returns a
        /// NetworkSession for the connection.
        /// </summary>
        NetworkSession GetOrCreateSession(SocketConnection connection, string playerHandle, string playerId, string serverToken, string mpHeraldryJson, string mpUnlockJson);

        void SetGameSession(GameSessionState sessionState);

        /// <summary>
        /// reason is optional and defaults to null.
        /// </summary>
        void EndSession(string clientToken, string reason = null);

        void RemoveSession(NetworkSession session);

        string GenerateClientToken();
    }
}
