/*
 * Reacts to game-command messages from the network and ties the local combat lifecycle to network
 * notifications. The constructor subscribes to combat creation and destruction for the handler's
 * whole lifetime. Each combat creation adds subscriptions for contract-initialization completion
 * and mission ending, and each destruction removes them, so those two notifications reach the
 * server only while a combat game exists. HandleMessage dispatches on the command: readiness
 * commands update the matching player's flag and republish it locally, BeginGame starts play from
 * the briefing screen, and Shutdown or Block tear the network game down.
 */
using System;
using System.Linq;
using BattleTech;
using BattleTech.Common.Models;
using BattleTech.Network;
using BattleTech.Network.Client;
using BattleTech.Network.Models;
using BattleTech.Network.Models.Messages;
using BattleTech.UI;
using ZENVORIA.Logging;

namespace BattleTech.Network.Client
{
    public class GameCommandMessageHandler : INetworkMessageHandler, IDisposable
    {
        private static readonly ILog logger = Logger.GetLogger("Network.Client");
        private readonly MessageCenter _messageCenter;
        private readonly NetworkGameInstance _networkGameInstance;

        public GameCommandMessageHandler(MessageCenter messageCenter, NetworkGameInstance networkGameInstance)
        {
            _messageCenter = messageCenter;
            _networkGameInstance = networkGameInstance;
            // These two subscriptions last until Dispose and switch the per-combat subscriptions
            // on and off.
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnCombatGameCreated, OnCombatGameCreated);
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatGameDestroyed);
        }

        /// <summary>
        /// Reached only between combat creation and destruction. It tells the server the match is
        /// ending when a network game is active and does nothing otherwise.
        /// </summary>
        private void OnMissionEnding(MessageCenterMessage message)
        {
            if (!_networkGameInstance.IsNetworkGameActive()) return;
            _networkGameInstance.NetworkAPI.SendMatchEnding();
        }

        private void OnCombatGameDestroyed(MessageCenterMessage message)
        {
            // Pairs with the adds in OnCombatGameCreated, so these handlers stop receiving once
            // the combat game is gone.
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnInitializeContractComplete, OnInitializeContractComplete);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnMissionEnding, OnMissionEnding);
        }

        private void OnCombatGameCreated(MessageCenterMessage message)
        {
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnInitializeContractComplete, OnInitializeContractComplete);
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnMissionEnding, OnMissionEnding);
        }

        /// <summary>
        /// Reached once the contract finishes initializing. It reports to the server that this
        /// client has loaded the match, but only in an active network game.
        /// </summary>
        private void OnInitializeContractComplete(MessageCenterMessage message)
        {
            if (!_networkGameInstance.IsNetworkGameActive()) return;
            _networkGameInstance.NetworkAPI.SendMatchLoaded();
        }

        public void Dispose()
        {
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnCombatGameCreated, OnCombatGameCreated);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatGameDestroyed);
        }

        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            // Direct cast: any other message type throws InvalidCastException, so only
            // GameCommandNetworkMessage may be routed here.
            GameCommandNetworkMessage gameCommandMessage = (GameCommandNetworkMessage)message;
            NetworkPlayerInfo player = null;

            switch (gameCommandMessage.CommandRequest)
            {
                case NetworkCommand.LobbyReady:
                    // The sender's PlayerID is looked up across all session players. An unknown ID
                    // changes nothing and publishes nothing.
                    player = _networkGameInstance.ActiveSession.AllPlayers.FirstOrDefault(p => p.PlayerID == message.PlayerID);
                    if (player == null) break;
                    player.IsReady = true;
                    _messageCenter.PublishMessage(new PlayerLobbyReadyMessage {IsReady = true, Player = player});
                    break;
                case NetworkCommand.LobbyNotReady:
                    player = _networkGameInstance.ActiveSession.AllPlayers.FirstOrDefault(p => p.PlayerID == message.PlayerID);
                    if (player == null) break;
                    player.IsReady = false;
                    _messageCenter.PublishMessage(new PlayerLobbyReadyMessage {IsReady = false, Player = player});
                    break;
                case NetworkCommand.BeginGame:
                    // Starts play through the first Briefing UI module, so this command expects
                    // the briefing screen to be loaded.
                    UIManager.Instance.GetFirstModule<Briefing>().BeginPlaying();
                    break;
                case NetworkCommand.Shutdown:
                    logger.Log("The lobby is shutting down, shutting down all networking interfaces!");
                    // Reset runs before the Disconnected event is published, so subscribers react
                    // after the instance has been reset.
                    _networkGameInstance.Reset();
                    _messageCenter.PublishMessage(new NetworkEventMessage
                    {
                        EventType = NetworkEventType.Disconnected,
                        Connection = sender,
                        Message = "The host has left the game!"
                    });
                    break;
                case NetworkCommand.Block:
                    // if we're in a lobby, send us back to the main menu
                    MultiplayerSkirmishLobby lobby = UIManager.Instance.GetFirstModule<MultiplayerSkirmishLobby>();
                    if (lobby != null)
                    {
                        lobby.LeaveLobby();
                    }
                    else
                    {
                        // State is read before Reset, so the host check reflects the role the game
                        // had when the block arrived.
                        bool wasHost = _networkGameInstance.State == NetworkGameInstanceState.Server;
                        // send the player to the main menu, shutdown game services
                        _networkGameInstance.Reset();
                        // Only a host also stops the servers it was running.
                        if (wasHost) _networkGameInstance.GameInstance.NetworkServerManager.StopAllServers();
                    }
                    break;
                // MissionEnding and ForceTurnDelay are accepted but do nothing on the client.
                // Commands not listed here also fall through with no effect.
                case NetworkCommand.MissionEnding:
                    break;
                case NetworkCommand.ForceTurnDelay:
                    break;
            }
        }
    }
}
