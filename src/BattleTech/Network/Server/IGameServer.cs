using BattleTech.Common.Models;
using BattleTech.Network.Models;
using System.Collections.Generic;

namespace BattleTech.Network.Server
{
    /// <summary>
    /// Represents the API for a game server isntance.
    /// </summary>
    public interface IGameServer
    {
        /// <summary>
        /// Becomes true once the server is ready for play. In the shown implementation, a
        /// local-only server sets it during Initialize. An online server sets it only after
        /// matchmaking confirms the lobby and assigns a lobby ID. Callers should wait for this flag
        /// or for ServerInitializedMessage before relying on LobbyId.
        /// </summary>
        bool Initialized { get; }

        /// <summary>
        /// Gets the lobby ID of the current server instance.
        /// </summary>
        BTLobbyID LobbyId { get; }

        /// <summary>
        /// Gets the current game configuration of the server.
        /// </summary>
        GameServerConfiguration Configuration { get; }

        /// <summary>
        /// Gets the current game session state of the server.
        /// </summary>
        GameSessionState SessionState { get; }

        /// <summary>
        /// Initializes the server with the specified game configuration and any initial settings.
        /// </summary>
        /// <param name="configuration">The server configuration.</param>
        /// <param name="initialSettings">Optional initial settings to assign to the server.</param>
        void Initialize(GameServerConfiguration configuration, MultiplayerLobbySettings initialSettings = null);

        /// <summary>
        /// Handles a collection of messages from the specified session connection.
        /// </summary>
        void HandleMessages(SocketConnection sender, List<SocketMessage> messages);

        /// <summary>
        /// Shuts down the server and any open sessions.
        /// </summary>
        /// <param name="message">A message that can be displayed to all connected clients in the session.</param>
        void Shutdown(string message = "Server is shutting down NOW!!");

        /// <summary>
        /// Gets the game information for this server instance. This can be queried for an updated status on the server.
        /// </summary>
        NetworkGameInfo GetGameInfo();
    }
}
