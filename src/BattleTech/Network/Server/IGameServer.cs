using System.Collections.Generic;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Models;
using BattleTech.Network.Client;
using BattleTech.Network.Models;

namespace BattleTech.Network.Server
{
    /// <summary>
    /// Represents the API for a game server isntance.
    /// One hosted game session, set up through Initialize before anything else uses it.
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
        /// The initial lobby settings are optional and default to null.
        /// </summary>
        /// <param name="configuration">The server configuration.</param>
        /// <param name="initialSettings">Optional initial settings to assign to the server.</param>
        void Initialize(GameServerConfiguration configuration, MultiplayerLobbySettings initialSettings = null);

        /// <summary>
        /// Handles a collection of messages from the specified session connection.
        /// A whole batch of messages from one sender is handled in a single call.
        /// </summary>
        void HandleMessages(SocketConnection sender, List<SocketMessage> messages);

        void Update(float deltaTime);

        void SetHostPlayer(string playerId);

        /// <summary>
        /// Shuts down the server and any open sessions.
        /// Without an argument, peers receive the default shutdown text.
        /// </summary>
        /// <param name="message">A message that can be displayed to all connected clients in the session.</param>
        void Shutdown(string message = "Server is shutting down NOW!!");

        /// <summary>
        /// Gets the game information for this server instance. This can be queried for an updated status on the server.
        /// </summary>
        NetworkGameInfo GetGameInfo();
    }
}
