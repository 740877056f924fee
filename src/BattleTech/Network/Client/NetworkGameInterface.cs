/*
 * Turns lobby and match actions into typed network messages and sends them to the server through
 * the ConnectionController of the owning NetworkGameInstance. Each message is created by the
 * controller, which fills in the routing tokens, and is then given a command or contract type and
 * a payload before sending. The private SendMessage writes a debug line to the traffic log when
 * test tools and debug logging are on. BlockPlayer, Surrender and SendLance call the controller
 * directly and so never reach that log. DiscoverGames is the only member that uses the socket
 * passed in at construction.
 */
using BattleTech.Common.Models;
using BattleTech.Network.Models.Messages;
using BattleTech.Network.Models;
using ZENVORIA.Logging;
using Newtonsoft.Json;
using System;

namespace BattleTech.Network.Client
{
    public class NetworkGameInterface
    {
        private static readonly ILog trafficLogger = Logger.GetLogger("Network.Traffic");

        private readonly NetworkGameInstance _networkGameInstance;
        private readonly ISocketEndpoint _socket;

        public NetworkGameInterface(NetworkGameInstance networkGameInstance, ISocketEndpoint socket)
        {
            _socket = socket;
            _networkGameInstance = networkGameInstance;
        }
        
        /// <summary>
        /// NetworkGameInstance.Start builds this object before it builds the controller, so the
        /// controller is looked up on each call rather than stored.
        /// </summary>
        public ConnectionController GetConnectionController()
        {
            return _networkGameInstance.ConnectionController;
        }
        
        private TMessage CreateMessage<TMessage>() where TMessage : NetworkMessage, new()
        {
            return GetConnectionController().CreateMessage<TMessage>();
        }

        private void SendMessage(NetworkMessage message)
        {
            // Logging is skipped unless test tools and debug logging are both on. Contract
            // messages add their type and their settings as JSON, and command messages add their
            // command.
            if (DebugBridge.TestToolsEnabled && message != null && trafficLogger.IsDebugEnabled)
            {
                if (message is GameContractNetworkMessage contractMessage)
                {
                    trafficLogger.LogDebug($"Client Sending Network Message ({message.MessageType}) to Server '{message.DestinationServerToken}'. Contract type: {contractMessage.ContractType}. Settings Output: {(contractMessage.Settings != null ? JsonConvert.SerializeObject(contractMessage.Settings) : "No settings available")}");
                }
                else if (message is GameCommandNetworkMessage commandMessage)
                {
                    trafficLogger.LogDebug($"Client Sending Network Message ({message.MessageType}) to Server '{message.DestinationServerToken}'. Command type: {commandMessage.CommandRequest}");
                }
                else
                {
                    trafficLogger.LogDebug($"Client Sending Network Message ({message.MessageType}) to Server '{message.DestinationServerToken}'.");
                }
            }
            
            GetConnectionController().SendMessage(message);
        }
        public void BlockPlayer(NetworkPlayerInfo playerToBlock)
        {
            ConnectionController controller = GetConnectionController();
            GameCommandNetworkMessage message = controller.CreateMessage<GameCommandNetworkMessage>();
            message.CommandRequest = NetworkCommand.Block;
            // Only the blocked player's ID travels as the payload.
            message.Payload = (playerToBlock.PlayerID);
            controller.SendMessage(message);
        }
        public void Surrender(string message)
        {
            ConnectionController controller = GetConnectionController();
            LeaveGameNetworkMessage leaveMsg = controller.CreateMessage<LeaveGameNetworkMessage>();

            NetworkPlayerInfo player = _networkGameInstance.ActiveSession.Player;
            leaveMsg.PlayerHandle = player.Handle;
            leaveMsg.PlayerID = player.PlayerID;
            // The reason is built from the handle, "surrenders:", two line breaks and the quoted
            // text. For handle Ace and message gg, it reads "Ace surrenders:", then a blank line,
            // then "gg" in quotes.
            leaveMsg.Reason = string.Format("{0} surrenders:{1}"
                                            + "{1}\"{2}\"",
                                            player.Handle, Environment.NewLine, message);
            controller.SendMessage(leaveMsg);
        }

        public void SendLance(LanceConfiguration configuration)
        {
            string teamGuid = _networkGameInstance.ActiveSession.TeamGUID;

            // This throws, and nothing is sent, unless LanceCount is non-zero both for the empty
            // key and for the local session's team GUID.
            if (configuration.LanceCount("") == 0
                || configuration.LanceCount(teamGuid) == 0)
            {
                throw new InvalidOperationException("Invalid Argument: Lance Configuration contained no units.");
            }

            ConnectionController controller = _networkGameInstance.ConnectionController;
            GameContractNetworkMessage message = controller.CreateMessage<GameContractNetworkMessage>();
            message.LanceConfiguration = configuration;
            message.ContractType = ContractMessageType.LanceUpdate;
            controller.SendMessage(message);
        }

        public void SendGameSettings(MultiplayerLobbySettings gameSettings)
        {
            // A null settings object is ignored and nothing is sent.
            if (gameSettings == null)
                return;

            GameContractNetworkMessage message = CreateMessage<GameContractNetworkMessage>();
            message.Settings = gameSettings;
            message.ContractType = ContractMessageType.GameUpdate;
            SendMessage(message);
        }

        public void SendMatchLoaded()
        {
            GameCommandNetworkMessage message = CreateMessage<GameCommandNetworkMessage>();
            message.CommandRequest = NetworkCommand.MatchLoaded;
            SendMessage(message);
        }
        public void SendMatchEnding()
        {
            GameCommandNetworkMessage message = CreateMessage<GameCommandNetworkMessage>();
            message.CommandRequest = NetworkCommand.MissionEnding;
            SendMessage(message);
        }

        public void RequestGameSettings()
        {
            GameCommandNetworkMessage message = CreateMessage<GameCommandNetworkMessage>();
            message.CommandRequest = NetworkCommand.RequestSettings;
            SendMessage(message);
        }
        public void SendLobbyReadyStatus(bool isReady)
        {
            GameCommandNetworkMessage message = CreateMessage<GameCommandNetworkMessage>();
            // The local player's ready flag is set before sending and is not rolled back here,
            // whatever the send does.
            _networkGameInstance.ActiveSession.Player.IsReady = isReady;
            message.CommandRequest = isReady
                ? NetworkCommand.LobbyReady
                : NetworkCommand.LobbyNotReady;

            SendMessage(message);
        }

        public void DiscoverGames()
        {
            // This uses the socket passed in at construction, which NetworkGameInstance.Start
            // supplies as ClientSocket.
            _socket.DiscoverGames();
        }
    }
}  
