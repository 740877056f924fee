using System.Collections.Generic;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Models;
using BattleTech.Network.Client;
using BattleTech.Network.Models;

namespace BattleTech.Network.Server
{
    /// <summary>
    /// One hosted game session, set up through Initialize before anything else uses it.
    /// </summary>
    public interface IGameServer
    {
        GameServerConfiguration Configuration { get; }

        GameSessionState SessionState { get; }

        BTLobbyID LobbyId { get; }

        /// <summary>
        /// The initial lobby settings are optional and default to null.
        /// </summary>
        void Initialize(GameServerConfiguration configuration, MultiplayerLobbySettings initialSettings = null);

        /// <summary>
        /// Without an argument, peers receive the default shutdown text.
        /// </summary>
        void Shutdown(string message = "Server is shutting down NOW!!");

        /// <summary>
        /// A whole batch of messages from one sender is handled in a single call.
        /// </summary>
        void HandleMessages(SocketConnection sender, List<SocketMessage> messages);

        void Update(float deltaTime);

        void SetHostPlayer(string playerId);

        NetworkGameInfo GetGameInfo();

        bool Initialized { get; }
    }
}
