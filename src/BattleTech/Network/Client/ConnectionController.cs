using System.Collections.Generic;
using System.Linq;
using System.Text;
using BattleTech.Common.Models;
using BattleTech.Data;
using BattleTech.Network.Models.Messages;
using BattleTech.Save;
using Newtonsoft.Json;
using ZENVORIA.Logging;

namespace BattleTech.Network.Client
{
    /// <summary>
    /// The client side of a game connection. It holds the connection strategies in order of
    /// preference, connects through the first enabled one that can reach the game, and hands the
    /// data it receives to the message processor. While no game is joined, it reads the answers to a LAN discovery.
    /// </summary>
    public class ConnectionController
    {
        private static readonly ILog logger = Logger.GetLogger("Network.Client");

        private readonly MessageCenter _messageCenter;
        private readonly NetworkMessageProcessor _messageProcessor;
        private readonly IConnectionStrategy[] _strategies;
        private readonly HashSet<string> _disabledStrategies = new HashSet<string>();

        public IConnectionStrategy ActiveStrategy { get; private set; }

        public ConnectionController(MessageCenter messageCenter, NetworkMessageProcessor messageProcessor, IConnectionStrategy[] strategies)
        {
            _messageCenter = messageCenter;
            _messageProcessor = messageProcessor;
            _strategies = strategies ?? new IConnectionStrategy[0];
        }

        public IEnumerable<IConnectionStrategy> GetStrategies()
        {
            return _strategies;
        }

        public bool IsStrategyActive(IConnectionStrategy strategy)
        {
            return strategy != null && !_disabledStrategies.Contains(strategy.Name);
        }

        public void EnableConnectionStrategy(string name)
        {
            _disabledStrategies.Remove(name);
        }

        public void DisableConnectionStrategy(string name)
        {
            _disabledStrategies.Add(name);
        }

        /// <summary>
        /// Tries the enabled strategies in order and keeps the first that is viable for the game.
        /// Publishes a connection failure when none is.
        /// </summary>
        public void Connect(NetworkGameInfo gameInfo, string passwordHash = null)
        {
            Disconnect();
            PlayerProfile profile = ProfileManager.Instance != null ? ProfileManager.Instance.ActiveSession : null;
            ActiveStrategy = _strategies.FirstOrDefault(s => IsStrategyActive(s) && s.IsViable(gameInfo));
            if (ActiveStrategy == null || profile == null)
            {
                logger.LogError("No viable connection strategy for game " + (gameInfo == null ? "(none)" : gameInfo.Name));
                ActiveStrategy = null;
                _messageCenter.PublishMessage(new NetworkEventMessage { EventType = NetworkEventType.GameConnectionFailure, Message = "No viable connection strategy." });
                return;
            }
            logger.Log("Connecting by " + ActiveStrategy.Name);
            ActiveStrategy.InitiateConnection(gameInfo, profile, passwordHash);
        }

        public void Disconnect()
        {
            if (ActiveStrategy == null)
                return;
            ActiveStrategy.Disconnect();
            ActiveStrategy = null;
        }

        public bool IsConnected()
        {
            return ActiveStrategy != null && ActiveStrategy.IsConnected();
        }

        public string GetClientToken()
        {
            return ActiveStrategy == null ? null : ActiveStrategy.GetClientToken();
        }

        public string GetServerToken()
        {
            return ActiveStrategy == null ? string.Empty : ActiveStrategy.GetServerToken();
        }

        public NetworkGameInfo GetServerInfo()
        {
            return ActiveStrategy == null ? null : ActiveStrategy.GetServerInfo();
        }

        public TMessage CreateMessage<TMessage>() where TMessage : NetworkMessage, new()
        {
            return ActiveStrategy == null ? new TMessage() : ActiveStrategy.CreateMessage<TMessage>();
        }

        public bool SendMessage(NetworkMessage message)
        {
            if (ActiveStrategy == null)
            {
                logger.LogError("Attempted to send a message with no connection.");
                return false;
            }
            return ActiveStrategy.SendMessage(message);
        }

        /// <summary>
        /// Lets the active strategy read its socket, then processes the data messages it holds.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (ActiveStrategy == null)
            {
                ReadDiscoveredServers(deltaTime);
                return;
            }
            ActiveStrategy.Update(deltaTime);
            // A connection that failed while the strategy read its socket has reset the game instance and this controller.
            if (ActiveStrategy == null || !ActiveStrategy.HasMessages())
                return;
            foreach (SocketMessage message in ActiveStrategy.GetMessages(SocketMessageType.Data))
            {
                _messageProcessor.ProcessMessage(message.AssociatedConnection, message);
            }
        }

        /// <summary>
        /// Each server that answers a discovery sends its game info as JSON; it is published as a discovered server, reached
        /// at the address it answered from, with its map and lance budget looked up by name as the matchmaking games are.
        /// </summary>
        private void ReadDiscoveredServers(float deltaTime)
        {
            List<MapAndEncounters> maps = null;
            foreach (IConnectionStrategy strategy in _strategies.Where(IsStrategyActive))
            {
                strategy.Update(deltaTime);
                foreach (SocketMessage message in strategy.GetMessages(SocketMessageType.DiscoveryResponse))
                {
                    EnhancedNetworkGameInfo gameInfo = new EnhancedNetworkGameInfo(JsonConvert.DeserializeObject<NetworkGameInfo>(Encoding.UTF8.GetString(message.Payload)));
                    gameInfo.RemoteAddress = message.SourceEndpoint.Address.ToString();
                    gameInfo.MatchNames(maps ?? (maps = MetadataDatabase.Instance.GetReleasedMapsAndEncounters()));
                    _messageCenter.PublishMessage(new ServerDiscoveredMessage { GameInfo = gameInfo });
                }
            }
        }
    }
}
