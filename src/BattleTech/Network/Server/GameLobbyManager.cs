/*
 * Tracks the lobbies this process has asked matchmaking to create and keeps them alive.
 * RegisterLobby records a pending entry keyed by server token and sends the create request. The
 * CreateLobbyResponse callback matches the reply by that token, stores the assigned BTLobbyID and
 * publishes a ComStarLobbyChangedMessage, which BattleTechServerInstance uses to finish
 * initializing. Update sends keepalives for confirmed lobbies and drops pending ones that got no
 * ID in time.
 */
using BattleTech.Common.Events;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Models;
using BattleTech.Network.Services;
using BattleTech.Network.Services.Types;
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.Network.Server
{
    public class GameLobbyManager : IDisposable
    {
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("Network.Core");

        /// <summary>
        /// Used both as the keepalive interval and as the timeout for pending lobbies, in seconds.
        /// </summary>
        private const int HeartbeatSeconds = 30;

        private readonly List<RegisteredGameLobby> _lobbies = new List<RegisteredGameLobby>();
        private readonly MessageCenter _messageCenter;
        private Callback<CreateLobbyResponse> m_CreateLobbyResponse;

        public GameLobbyManager(MessageCenter messageCenter)
        {
            _messageCenter = messageCenter;

            m_CreateLobbyResponse = Callback<CreateLobbyResponse>.Create(OnCreateLobby);
        }

        public void RegisterLobby(NetworkGameInfo gameInfo)
        {
            RegisteredGameLobby lobby = new RegisteredGameLobby
            {
                ServerToken = gameInfo.LobbyId.ServerToken,
                LastHeartbeat = DateTime.UtcNow,
                CreatedOn = DateTime.UtcNow
            };

            // The entry is added without a LobbyID and stays pending until OnCreateLobby fills one
            // in.
            _lobbies.Add(lobby);

            BattleTechAPI.Matchmaking.CreateLobby(gameInfo);
        }

        /// <summary>
        /// Deregisters a lobby. Should be done when it's being disposed of or our program closes.
        /// </summary>
        public void EndLobby(BTLobbyID lobbyId)
        {
            // Entries are matched by assigned ID, so pending entries are never found here and are
            // left for Update to expire.
            RegisteredGameLobby lobby = _lobbies.FirstOrDefault(l => l.LobbyID == lobbyId);
            if (lobby == null)
                return;

            BattleTechAPI.Matchmaking.SetLobbyType(lobbyId, GameLobbyType.Closed);
            _lobbies.Remove(lobby);
        }

        /// <summary>
        /// Sets the type of the lobby.
        /// </summary>
        public void SetLobbyType(BTLobbyID lobbyId, GameLobbyType lobbyType)
        {
            RegisteredGameLobby lobby = _lobbies.FirstOrDefault(l => l.LobbyID == lobbyId);
            if (lobby == null)
                return;

            BattleTechAPI.Matchmaking.SetLobbyType(lobbyId, lobbyType);
        }

        public void Update(float deltaTime)
        {
            // Example: a lobby registered at t=0 and confirmed soon after gets its first keepalive
            // at the first Update on or after t=30, because LastHeartbeat starts at registration
            // time.
            foreach (RegisteredGameLobby lobby in _lobbies.Where(l => l.LobbyID != null))
            {
                if ((DateTime.UtcNow - lobby.LastHeartbeat).TotalSeconds >= HeartbeatSeconds)
                {
                    lobby.LastHeartbeat = DateTime.UtcNow;
                    BattleTechAPI.Matchmaking.LobbyKeepalive(lobby.LobbyID);
                }
            }

            // ToList takes a snapshot because the loop removes entries from _lobbies, and removing
            // from a List while enumerating it throws InvalidOperationException.
            foreach (RegisteredGameLobby lobby in _lobbies.Where(l => l.LobbyID == null).ToList())
            {
                // Failed registrations also end here: OnCreateLobby leaves the ID null on error,
                // so the entry is dropped and logged once 30 seconds have passed since creation.
                if ((DateTime.UtcNow - lobby.CreatedOn).TotalSeconds >= HeartbeatSeconds)
                {
                    _lobbies.Remove(lobby);
                    logger.LogError("Lobby " + lobby.ServerToken + " timed out with no response from server. ");
                }
            }
        }

        private void OnCreateLobby(CreateLobbyResponse response)
        {
            RegisteredGameLobby lobby = _lobbies.FirstOrDefault(l => l.ServerToken == response.LobbyId.ServerToken);
            if (lobby == null)
            {
                logger.LogError("Received invalid BTLobbyID token; could not find matching local lobby for token: " + response.LobbyId.ServerToken);
                return;
            }

            // On failure only the first error text is forwarded, and
            // BattleTechServerInstance.OnLobbyChanged ignores the Error operation.
            if (!response.Success)
            {
                _messageCenter.PublishMessage(new ComStarLobbyChangedMessage(LobbyOperation.Error)
                {
                    Message = response.Errors.FirstOrDefault(),
                    LobbyId = response.LobbyId
                });

                return;
            }

            logger.LogDebug("BTSS Successfully registered lobby: " + response.LobbyId);
            lobby.LobbyID = response.LobbyId;
            _messageCenter.PublishMessage(new ComStarLobbyChangedMessage(LobbyOperation.Created)
            {
                LobbyId = response.LobbyId
            });
        }

        public void Dispose()
        {
            // A second call returns here because the callback was set to null.
            if (m_CreateLobbyResponse == null)
                return;

            m_CreateLobbyResponse.Destroy();
            m_CreateLobbyResponse = null;
        }

        private class RegisteredGameLobby
        {
            public string ServerToken { get; set; }
            public BTLobbyID LobbyID { get; set; }
            public DateTime LastHeartbeat { get; set; }
            public DateTime CreatedOn { get; set; }
        }
    }
}
