/*
 * Introduces players to each other when a client connects. The work is driven by the MessageCenter
 * NetworkEvent subscription made in the constructor, not by HandleMessage. On ClientConnected, the
 * newcomer's details go to every existing session, and each existing player's details and lobby
 * ready state go to the newcomer. A newcomer who is not the host also receives the current lobby
 * settings. Dispose removes the subscription; until then, events keep reaching OnNetworkEvent.
 */
using System;
using System.Linq;
using BattleTech.Network.Models;
using BattleTech.Network.Models.Messages;
using BattleTech.Network.Server.Sessions;

namespace BattleTech.Network.Server
{
    public class JoinGameMessageHandler : INetworkMessageHandler, IDisposable
    {
        private readonly MessageCenter _messageCenter;
        private readonly INetworkSessionManager _sessionManager;
        private readonly IGameServer _gameServer;
        
        public JoinGameMessageHandler(MessageCenter messageCenter, INetworkSessionManager sessionManager, IGameServer gameServer)
        {
            _gameServer = gameServer;
            _messageCenter = messageCenter;
            _sessionManager = sessionManager;
            
            // Events are handled from construction onward, so the handler must be built before
            // clients connect if they are to be introduced.
            messageCenter.AddSubscriber(MessageCenterMessageType.NetworkEvent, OnNetworkEvent);
        }

        private void OnNetworkEvent(MessageCenterMessage message)
        {
            var networkEvent = (NetworkEventMessage) message;
            
            // Every other network event type is ignored.
            if (networkEvent.EventType == NetworkEventType.ClientConnected)
            {
                // The session must already exist for the connection; NetworkServerAuthentication
                // creates it through GetOrCreateSession when it approves the handshake.
                var playerSession = _sessionManager.GetSession(networkEvent.Connection);

                var joinRequest = new JoinGameNetworkMessage
                {
                    ConnectionID = playerSession.Connection.ID, 
                    PlayerID = playerSession.PlayerID, 
                    PlayerHandle = playerSession.PlayerInfo.Handle,
                    PlayerSlot = playerSession.PlayerInfo.PlayerSlot,
                    HeraldryDefJson = playerSession.PlayerInfo.HeraldryDefJson,
                    MPUnlockJson = playerSession.PlayerInfo.MPUnlockJson,
                    IsHost = playerSession.PlayerInfo.IsHost
                };
                
                // Comparing by ClientToken leaves out the newcomer, so the newcomer is never sent
                // its own join message.
                var arr = _sessionManager.GetSessions().Where(s => s.ClientToken != playerSession.ClientToken);
                foreach (var session in arr)
                {
                    session.SendMessage(joinRequest); // notify the player who is already in the game

                    var joinResponse = new JoinGameNetworkMessage
                    {
                        ConnectionID = session.Connection.ID,
                        PlayerID = session.PlayerID,
                        PlayerHandle = session.PlayerInfo.Handle,
                        PlayerSlot = session.PlayerInfo.PlayerSlot,
                        HeraldryDefJson = session.PlayerInfo.HeraldryDefJson,
                        MPUnlockJson = session.PlayerInfo.MPUnlockJson,
                        IsHost = session.PlayerInfo.IsHost
                    };
                    
                    playerSession.SendMessage(joinResponse); // notify the player who is joining what is already in the game

                    // The existing player's status is turned back into a LobbyReady or
                    // LobbyNotReady command so the newcomer's lobby shows it. The message is built
                    // from the existing player's session and sent to the newcomer.
                    var from = session.ClientGameStatus == NetworkSessionStatus.LobbyReady ? NetworkCommand.LobbyReady : NetworkCommand.LobbyNotReady;
                    var updateMessage = session.CreateMessage<GameCommandNetworkMessage>();
                    updateMessage.CommandRequest = from;
                    playerSession.SendMessage(updateMessage);
                }
                // The host is skipped because the host is the source of lobby settings; it sends
                // them through a GameUpdate contract in GameContractMessageHandler.
                if (!playerSession.PlayerInfo.IsHost)
                {
                    var startUpdateMessage = playerSession.CreateMessage<GameContractNetworkMessage>();
                    startUpdateMessage.ContractType = ContractMessageType.GameUpdate;
                    startUpdateMessage.Settings = _gameServer.SessionState.LobbySettings;
                    playerSession.SendMessage(startUpdateMessage);
                }
            }
        }
        
        public void Dispose()
        {
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.NetworkEvent, OnNetworkEvent);
        }

        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            
        }
    }
}
