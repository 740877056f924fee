/*
 * Applies contract updates from clients: lobby settings changes from the host, and lance
 * submissions from any player. A GameUpdate is accepted only from the host. It replaces the
 * server's stored lobby settings, is published on the local MessageCenter, is pushed to
 * matchmaking unless the server is local only, and is relayed to every other session. A
 * LanceUpdate is checked for units under the lance id tied to the sender's slot; a valid one
 * replaces the session's PlayerLance, and an invalid one prompts a resend request.
 */
using System;
using System.Linq;
using BattleTech.Network.Models.Messages;
using BattleTech.Network.Models.Messages.Responses;
using BattleTech.Network.Server.Sessions;
using static BattleTech.Network.Services.BattleTechAPI;
using ZENVORIA.Logging;

namespace BattleTech.Network.Server
{
    public class GameContractMessageHandler : INetworkMessageHandler, IDisposable
    {
        private static readonly ILog logger = Logger.GetLogger("Network.Server");

        private readonly INetworkSessionManager _sessionManager;
        private readonly IGameServer _gameServer;
        private readonly MessageCenter _messageCenter;

        public GameContractMessageHandler(INetworkSessionManager sessionManager, IGameServer gameServer, MessageCenter messageCenter)
        {
            _sessionManager = sessionManager;
            _gameServer = gameServer;
            _messageCenter = messageCenter;
        }

        public void Dispose()
        {
            
        }

        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            var senderSession = _sessionManager.GetSession(sender);
            // The cast expects only GameContractNetworkMessage here; another type throws
            // InvalidCastException.
            var m = (GameContractNetworkMessage) message;

            logger.Log($"Contract update from player {senderSession.PlayerInfo.PlayerSlot} " +
                                $"of type {m.ContractType}...");
            switch (m.ContractType)
            {
                case ContractMessageType.GameUpdate:
                    // Settings sent by a non-host are logged and dropped without a reply, so only
                    // the host decides lobby settings.
                    if (!senderSession.PlayerInfo.IsHost)
                    {
                        logger.Log($"Received contract from {senderSession.PlayerInfo.Handle + ":" + senderSession.PlayerID}, but they're not the host!");
                        return;
                    }
                    // The settings are stored before the relay below, because the relayed messages
                    // read them back from SessionState.
                    _gameServer.SessionState.LobbySettings = m.Settings;
                    _messageCenter.PublishMessage(new LobbySettingsUpdateMessage {Settings = m.Settings});

                    // When LocalOnly is set, the matchmaking lobby record is not updated; only the
                    // connected sessions learn of the change.
                    if (!_gameServer.Configuration.LocalOnly)
                    {
                        Matchmaking.UpdateLobby(_gameServer.GetGameInfo());
                    }

                    // Filtering by PlayerID keeps the host from receiving its own settings back.
                    // These messages are built directly, not through CreateMessage.
                    var others = _sessionManager.GetSessions().Where(s => s.PlayerID != senderSession.PlayerID);
                    foreach (var otherSession in others)
                    {
                        otherSession.SendMessage(new GameContractNetworkMessage
                        {
                            Settings = _gameServer.SessionState.LobbySettings,
                            ContractType = ContractMessageType.GameUpdate
                        });
                    }
                    
                    break;
                case ContractMessageType.LanceUpdate:
                    // Slot 1 reads its units from one fixed lance id and every other slot from the
                    // second, so a client must put its units under the id that matches its slot.
                    var lanceId = senderSession.PlayerInfo.PlayerSlot == 1
                        ? "bf40fd39-ccf9-47c4-94a6-061809681140"
                        : "757173dd-b4e1-4bb5-9bee-d78e623cc867";

                    // A null configuration, or one with no units under the slot's id, is answered
                    // with a ResendMessage response carrying the original MessageID, and the
                    // stored lance is left as it was.
                    if (m.LanceConfiguration == null || m.LanceConfiguration.LanceCount(lanceId) == 0)
                    {
                        var lanceText = m.LanceConfiguration == null ? "NULL" : m.LanceConfiguration.ToFormattedString();
                        logger.LogError($"Player {senderSession.PlayerInfo.PlayerSlot} submitted invalid lance{Environment.NewLine}Lance: {lanceText}");
                        senderSession.SendMessage(new NetworkResponseMessage
                        {
                            Payload = message.MessageID.ToString(),
                            ResponseType = NetworkResponseMessageType.ResendMessage
                        });
                        return;
                    }

                    var mechDefIds = m.LanceConfiguration.GetLanceUnits(lanceId).Select(u => u.UnitId).ToArray();
                    logger.Log($"Lance Update from Player {senderSession.PlayerInfo.PlayerSlot}. Using MechDefs: [{string.Join(", ", mechDefIds)}]...");

                    // Clearing first makes each valid update replace the lance instead of adding
                    // to it, so a second submission overwrites the first.
                    senderSession.PlayerLance.Clear();
                    foreach (var unit in m.LanceConfiguration.GetLanceUnits(lanceId))
                    {
                        senderSession.PlayerLance.Add(unit);
                    }
                    break;
            }
        }
    }
}
