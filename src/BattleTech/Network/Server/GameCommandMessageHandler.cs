/*
 * Handles game command messages from clients, covering lobby readiness, settings requests, match
 * loading, blocking and mission end. Each message is matched to its sender's session, cast to
 * GameCommandNetworkMessage and dispatched on CommandRequest. Replies are built through a
 * session's CreateMessage and go either back to the sender or to every session. Shared state lives
 * in the session manager (each session's ClientGameStatus and PlayerLance) and in the game
 * server's session state, configuration and lobby id.
 */
using System;
using System.Linq;
using BattleTech.Common.Events.Types;
using BattleTech.Network.Models;
using BattleTech.Network.Models.Messages;
using BattleTech.Network.Models.Messages.Responses;
using BattleTech.Network.Server.Sessions;
using BattleTech.Network.Services;
using ZENVORIA.Logging;

namespace BattleTech.Network.Server
{
    public class GameCommandMessageHandler : INetworkMessageHandler, IDisposable
    {
        private static readonly ILog logger = Logger.GetLogger("Network.Server");
        
        private readonly INetworkSessionManager _sessionManager;
        private readonly IGameServer _gameServer;
        protected readonly MessageCenter _messageCenter;
        private readonly GameLobbyManager _gameLobbyManager;

        public GameCommandMessageHandler(INetworkSessionManager sessionManager, IGameServer gameServer, MessageCenter messageCenter,
            GameLobbyManager gameLobbyManager)
        {
            _sessionManager = sessionManager;
            _gameServer = gameServer;
            _messageCenter = messageCenter;
            _gameLobbyManager = gameLobbyManager;
        }

        public void Dispose()
        {
            
        }

        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            var session = _sessionManager.GetSession(sender);
            // The cast expects only GameCommandNetworkMessage to be routed here; any other message
            // type throws InvalidCastException.
            var m = (GameCommandNetworkMessage) message;
            
            logger.Log($"Received {m.CommandRequest} command request from {m.ClientToken} / player slot {session.PlayerInfo.PlayerSlot}");

            // A LobbyReady from a player whose lance is still empty first sends that player a
            // LanceUpdate contract. The switch below still marks the player ready and broadcasts
            // it, whether or not a lance has arrived.
            if (m.CommandRequest == NetworkCommand.LobbyReady)
            {
                if (!session.PlayerLance.Any())
                {
                    var updateMessage = session.CreateMessage<GameContractNetworkMessage>();

                    updateMessage.ContractType = ContractMessageType.LanceUpdate;
                    session.SendMessage(updateMessage);
                }
            }
            switch (m.CommandRequest)
            {
                case NetworkCommand.RequestSettings:
                    // The server's current lobby settings go back only to the player who asked, as
                    // a GameUpdate contract.
                    var again = session.CreateMessage<GameContractNetworkMessage>();
                    again.Settings = _gameServer.SessionState.LobbySettings;
                    again.ContractType = ContractMessageType.GameUpdate;
                    session.SendMessage(again);
                    break;

                case NetworkCommand.LobbyReady:
                case NetworkCommand.LobbyNotReady:
                    // Both ready commands share one path. The command maps to the matching session
                    // status, and the echo carries the requester's slot so every client can tell
                    // whose state changed.
                    var status = m.CommandRequest == NetworkCommand.LobbyReady ? NetworkSessionStatus.LobbyReady : NetworkSessionStatus.LobbyNotReady;
                    session.ClientGameStatus = status;
                    var response = session.CreateMessage<GameCommandNetworkMessage>();
                    response.CommandRequest = m.CommandRequest;
                    response.PlayerRequestingSlot = session.PlayerInfo.PlayerSlot;

                    // GetSessions includes the sender, so the requester also receives its own
                    // ready or not-ready echo.
                    foreach (var paired in _sessionManager.GetSessions())
                    {
                        paired.SendMessage(response);
                    }
                    break;
                
                case NetworkCommand.MatchLoaded:
                    session.ClientGameStatus = NetworkSessionStatus.MatchLoaded;
                    // BeginGame goes out only when every connected session reports MatchLoaded.
                    // With two sessions, the first MatchLoaded only updates that session's status,
                    // and the second makes the check true so both players receive BeginGame. The
                    // check runs again on every MatchLoaded, so a repeat after all have loaded
                    // sends BeginGame again.
                    if (_sessionManager.GetSessions().All(s => s.ClientGameStatus == NetworkSessionStatus.MatchLoaded))
                    {
                        foreach (var s in _sessionManager.GetSessions())
                        {
                            // Each BeginGame message is created from its recipient's session, not
                            // from the sender's.
                            var commandRequest = s.CreateMessage<GameCommandNetworkMessage>();
                            commandRequest.CommandRequest = NetworkCommand.BeginGame;
                            s.SendMessage(commandRequest);
                        }
                    }
                    break;
                
                case NetworkCommand.Block:
                    // One message built from the sender's session is sent to every other player.
                    // Each of those players' PlayerID is added to the configuration's BanList,
                    // which NetworkServerAuthentication checks on later handshakes, so the blocked
                    // players are refused if they reconnect.
                    var blockCommand = session.CreateMessage<GameCommandNetworkMessage>();
                    blockCommand.CommandRequest = m.CommandRequest;
                    foreach (var player in _sessionManager.GetOtherSessions(session))
                    {
                        _gameServer.Configuration.BanList.Add(player.PlayerID);
                        player.SendMessage(blockCommand);
                    }

                    break;

                case NetworkCommand.MissionEnding:
                    // Only the host's MissionEnding switches the lobby type to Lounge; the same
                    // command from a guest changes nothing.
                    if (session.PlayerInfo.IsHost)
                    {
                        _gameLobbyManager.SetLobbyType(_gameServer.LobbyId, GameLobbyType.Lounge);
                    }
                    break;

                case NetworkCommand.MatchLaunchReady:
                    break;

                default:
                    break;
            }
        }
    }
}
