/*
 * Decides whether a connecting client may join the lobby, returning a handshake response that
 * carries either an error text or acceptance details. The checks run in a fixed order and the
 * first failure is returned: capacity, server token, duplicate player id, password hash, file CRC,
 * ban list, then game version. Only when all pass does it fetch or create a session through the
 * session manager. The acceptance response returns that session's client token, host flag and
 * slot, and JoinGameMessageHandler later expects this session to exist on ClientConnected.
 */
using System.Linq;
using System;
using BattleTech.Network.Models;
using BattleTech.Network.Server.Sessions;
using JetBrains.Annotations;

namespace BattleTech.Network.Server
{
    public class NetworkServerAuthentication : IAuthenticationHandler
    {
        private readonly INetworkSessionManager _sessionManager;
        private readonly IGameServer _gameServer;
        
        /// <summary>
        /// The texts below are returned to the client as the handshake Error.
        /// </summary>
        private string lobbyNoLongerExists = "Oh no! It looks like this lobby no longer exists.";
        private string userAlreadyJoined = "A user with the same user ID has already joined this lobby.";
        private string passwordAuthFailed = "Password authentication failed.";
        private string youBannedSon = "You are currently banned from this lobby.";
        private string fileMismatch = "File mismatch detected! Are one of the clients modded?";

        public NetworkServerAuthentication(INetworkSessionManager sessionManager, IGameServer gameServer)
        {
            _sessionManager = sessionManager;
            _gameServer = gameServer;
        }

        public ConnectionHandshakeResponse HandleApprovalRequest(ConnectionHandshake handshake, ISocketEndpoint socket, SocketConnection connection)
        {
            // Capacity is two sessions. A third connection is refused before any other check, even
            // a player who could otherwise rejoin, while two sessions remain.
            if (_sessionManager.GetSessions().Length >= 2)
            {
                var fullResponse = new ConnectionHandshakeResponse();
                fullResponse.Error = "This lobby is full.";
                return fullResponse;
            }
            
            // A server token that does not match this lobby's LobbyId is reported as the lobby no
            // longer existing.
            if (_gameServer.LobbyId.ServerToken != handshake.ServerToken)
            {
                var serverResponse = new ConnectionHandshakeResponse();
                serverResponse.Error = lobbyNoLongerExists;
                return serverResponse;
            }
            
            // One PlayerID may hold only one session, so a second connection from the same player
            // is refused while the first remains.
            if (_sessionManager.GetSessions().Any(s => handshake.PlayerID == s.PlayerID))
            {
                var playerIdResponse = new ConnectionHandshakeResponse();
                playerIdResponse.Error = userAlreadyJoined;
                return playerIdResponse;
            }

            // When both hashes are null or empty, the check passes. When either side has a hash,
            // the two must be equal: a server hash "h" with a client hash "h" passes, and a server
            // hash "h" with no client hash fails.
            if ((!string.IsNullOrEmpty(handshake.PasswordHash) ||
                 !string.IsNullOrEmpty(_gameServer.Configuration.PasswordHash)) &&
                _gameServer.Configuration.PasswordHash != handshake.PasswordHash)
            {
                var authResponse = new ConnectionHandshakeResponse();
                authResponse.Error = passwordAuthFailed;
                return authResponse;
            }

            // The client must send a CRC and it must equal the server's; a missing client CRC
            // always fails.
            if (string.IsNullOrEmpty(handshake.CRC) || _gameServer.Configuration.CRC != handshake.CRC)
            {
                var crcResponse = new ConnectionHandshakeResponse();
                crcResponse.Error = fileMismatch;
                return crcResponse;
            }

            // BanList entries come from the Block command in GameCommandMessageHandler.
            if (_gameServer.Configuration.BanList.Any(bl => bl.Equals(handshake.PlayerID)))
            {
                var banResponse = new ConnectionHandshakeResponse();
                banResponse.Error = youBannedSon;
                return banResponse;
            }

            // The client's version must match one entry of CompatibleVersions, compared
            // case-insensitively.
            if (!_gameServer.Configuration.CompatibleVersions.Any(v =>
                string.Equals(v, handshake.Version, StringComparison.InvariantCultureIgnoreCase)))
            {
                var versionError =
                    string.Format("Game Version Mismatch" + Environment.NewLine + "Expected Version: " + handshake.Version + Environment.NewLine + "Server Version: " +
                                  _gameServer.Configuration.Version);

                var errResponse = new ConnectionHandshakeResponse();
                errResponse.Error = versionError;
                return errResponse;
            }

            // The session is only fetched or created after every check passes, so a refused
            // handshake leaves the session manager unchanged.
            var session = _sessionManager.GetOrCreateSession(connection, handshake.PlayerHandle, handshake.PlayerID,
                handshake.ServerToken, handshake.HeraldryJson, handshake.MPUnlockJson);

            var response = new ConnectionHandshakeResponse();
            response.IsAccepted = true;
            response.ClientToken = session.ClientToken;
            response.IsHost = session.PlayerInfo.IsHost;
            response.PlayerSlot = session.PlayerInfo.PlayerSlot;
            
            return response;
        }
    }
}
