/*
 * Represents one connected client on the server side and wraps sending to it. Outgoing messages
 * are built with CreateMessage, which stamps the player ID and the owning server token.
 * SendMessage then serializes them through the message resolver and writes them to the session's
 * socket and connection. Disconnect and Kick also go through Socket and Connection, so both must
 * be assigned before these are used.
 */
using BattleTech;
using BattleTech.Common.Models;
using BattleTech.Network.Models.Messages;
using ZENVORIA.Logging;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BattleTech.Network.Server.Sessions
{
    /// <summary>
    /// Utility type describing a player as expressed on the server
    /// </summary>
    public class NetworkSession
    {
        private static readonly ILog logger = Logger.GetLogger("Network.Server");
        private static readonly ILog trafficLogger = Logger.GetLogger("Network.Traffic");

        /// <summary>
        /// PlayerLance hands out this same list, so callers add and remove units on it directly.
        /// </summary>
        private List<SpawnableUnit> playerLance = new List<SpawnableUnit>();
        
        /// <summary>
        /// The token used by the server to identify this player uniquely
        /// </summary>
        public string PlayerID
        {
            get
            {
                return PlayerInfo.PlayerID;
            }

            set
            {
                PlayerInfo.PlayerID = value;
            }
        }

        /// <summary>
        /// The endpoint the player sends messages to
        /// </summary>
        public ISocketEndpoint Socket { get; set; }

        /// <summary>
        /// The client connection info
        /// </summary>
        public SocketConnection Connection { get; set; }

        /// <summary>
        /// Set once at construction; every message from CreateMessage carries it as its
        /// destination, and GetServerToken returns it.
        /// </summary>
        private readonly string _parentServerToken;
        private readonly NetworkMessageResolver _messageResolver;

        public List<SpawnableUnit> PlayerLance
        {
            get { return playerLance; }
        }

        public NetworkSessionStatus ClientGameStatus { get; set; }

        /// <summary>
        /// The type of session this network player has.
        /// If this player is controlling units on the battlefield his type is Player.
        /// If he simply needs to get the game state from the server his type is Observer.
        /// </summary>
        public NetworkSessionType SessionType { get; set; }

        public NetworkPlayerInfo PlayerInfo { get; private set; }

        public string ClientToken { get; set; }
        
        public NetworkSession(string playerID, NetworkSessionType sessionType, string serverToken, string clientToken, NetworkMessageResolver messageResolver)
        {
            this.SessionType = sessionType;
            // New sessions start in the lobby as not ready.
            this.ClientGameStatus = NetworkSessionStatus.LobbyNotReady;
            // Created before the PlayerID assignment below because the PlayerID property reads and
            // writes through PlayerInfo.
            this.PlayerInfo = new NetworkPlayerInfo();
            this.PlayerInfo.PlayerID = playerID;
            this._parentServerToken = serverToken;
            this.ClientToken = clientToken;
            this._messageResolver = messageResolver;
        }


        public virtual TMessage CreateMessage<TMessage>() where TMessage : NetworkMessage, new()
        {
            // The new() constraint lets the message be created here; the caller fills in its
            // payload after these identifying fields are set.
            TMessage message = new TMessage();
            message.PlayerID = PlayerID;
            message.DestinationServerToken = _parentServerToken;
            return message;
        }

        public virtual string GetServerToken()
        {
            return _parentServerToken;
        }

        /// <summary>
        /// Kills the connection between the client and the server gracefully.
        /// </summary>
        public void Disconnect()
        {
            // No null check here: Socket must be set, and Connection is passed as is.
            this.Socket.Disconnect(this.Connection);
        }

        public void SendMessage(NetworkMessage message)
        {
            // Traffic logging happens only when test tools and debug logging on the traffic logger
            // are both on, and never for a null message.
            if (DebugBridge.TestToolsEnabled && message != null && trafficLogger.IsDebugEnabled)
            {
                GameContractNetworkMessage gcMessage = message as GameContractNetworkMessage;
                GameCommandNetworkMessage gcmMessage = message as GameCommandNetworkMessage;

                if (gcMessage != null)
                {
                    // Contract messages log their settings as JSON, or a placeholder text when
                    // Settings is null.
                    trafficLogger.LogDebug(string.Format("Server Sending Network Message ({0}) to Player '{1}'. Contract type: {2}. Settings Output: {3}", message.MessageType, message.PlayerID, gcMessage.ContractType,
                        gcMessage.Settings != null ? JsonConvert.SerializeObject(gcMessage.Settings) : "No settings available"));
                }
                else if (gcmMessage != null)
                {
                    trafficLogger.LogDebug(string.Format("Server Sending Network Message ({0}) to Player '{1}'. Command type: {2}", message.MessageType, message.PlayerID, gcmMessage.CommandRequest));
                }
                else
                {
                    trafficLogger.LogDebug(string.Format("Server Sending Network Message ({0}) to Player '{1}'.", message.MessageType, message.PlayerID));
                }
            }

            // Serialization happens before the socket and connection checks, so a message with no
            // route is still serialized and then dropped with only an error logged.
            byte[] data = _messageResolver.SerializeMessage(message);
            if (this.Socket == null)
            {
                logger.LogError(string.Format("Active Endpoint for {0} is null!", PlayerID));
            }
            else if (this.Connection == null)
            {
                logger.LogError(string.Format("Active connection is null for player {0}", PlayerID));
            }
            else
            {
                this.Socket.SendMessage(Connection, data);
            }
        }

        public void Kick()
        {
            // Like Disconnect, this requires Socket to be assigned.
            this.Socket.Kick(this.Connection);
        }
    }
}
