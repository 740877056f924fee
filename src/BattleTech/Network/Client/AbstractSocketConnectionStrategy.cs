/*
 * Holds the client side of one connection to a game server over an ISocketEndpoint.
 * InitiateConnection starts the socket if needed and hands a handshake to the subclass's
 * DoConnect, and OnRemoteHail receives the server's reply and stores the client token. Update
 * moves at most one incoming SocketMessage per call from the socket into a locked queue, which
 * GetMessages drains and HasMessages inspects. CreateMessage stamps outgoing messages with the
 * stored client and server tokens, and SendMessage serializes them through the
 * NetworkMessageResolver to the stored connection. Disconnect clears all three pieces of
 * connection state and shuts the socket down.
 */
using BattleTech.Common.Models;
using BattleTech.Data;
using BattleTech.Network.Models;
using BattleTech.Network.Models.Messages;
using BattleTech.Save;
using BattleTech.Serialization;
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.Network.Client
{
    public abstract class AbstractSocketConnectionStrategy : IConnectionStrategy
    {
        /// <summary>
        /// NetworkGameInstance.Start matches each strategy's Name against the first four of these
        /// names to apply the DebugBridge toggles.
        /// </summary>
        public const string LoopbackConnectionStrategyName = "Local Loopback";
        public const string DirectConnectionStrategyName = "Direct";
        public const string OnlineDirectConnectionStrategyName = "Online Direct";
        public const string PlayByPostConnectionStrategyName = "Play by Post";
        public const string SignalRConnectionStrategyName = "SignalR";
        public const string SSEConnectionStrategyName = "SSE";

        private static readonly ILog logger = Logger.GetLogger("Network.Client");

        private readonly NetworkMessageResolver _messageResolver;
        private readonly ISocketEndpoint _socket;
        /// <summary>
        /// Update fills this queue while GetMessages and HasMessages read it, and every access
        /// locks on the queue itself.
        /// </summary>
        private readonly Queue<SocketMessage> _messagesQueue = new Queue<SocketMessage>();

        private SocketConnection _serverConnection;
        private NetworkGameInfo _lastServer;
        private string _clientToken;

        protected AbstractSocketConnectionStrategy(ISocketEndpoint socket, NetworkMessageResolver messageResolver)
        {
            _socket = socket;
            _messageResolver = messageResolver;
        }

        public abstract string Name { get; }

        public virtual TMessage CreateMessage<TMessage>() where TMessage : NetworkMessage, new()
        {
            // Before OnRemoteHail has run, the client token is null, and with no last server the
            // server token is an empty string.
            TMessage returnMessage = new TMessage {ClientToken = GetClientToken(), DestinationServerToken = GetServerToken()};

            return returnMessage;
        }

        public virtual void InitiateConnection(NetworkGameInfo networkGameInfo, PlayerProfile activeProfile, string passwordHash = null)
        {
            // The server is stored before connecting, so GetServerToken and GetServerInfo already
            // report it while the handshake reply is outstanding.
            _lastServer = networkGameInfo;

            ConnectionHandshake handshake = new ConnectionHandshake
            {
                ServerToken = networkGameInfo.LobbyId.ServerToken,

                PasswordHash = passwordHash,
                PlayerHandle = activeProfile.Callsign,
                PlayerID = activeProfile.ID,
                HeraldryJson = activeProfile.MultiplayerHeraldry == null ? "" : activeProfile.MultiplayerHeraldry.ToJSON(),
                MPUnlockJson = activeProfile.BackerUnlock == null ? "" : activeProfile.BackerUnlock.ToJSON(),

                Version = VersionInfo.ProductVersion,
                CRC = DataManager.GetMPDefHash()
            };

            // Disconnect shuts the socket down, so a reconnect after it restarts the socket here.
            if (!_socket.IsRunning)
            {
                _socket.Start();
            }

            // OnRemoteHail is passed as the callback for the server's handshake reply, and the
            // subclass decides when it is invoked.
            _serverConnection = DoConnect(_lastServer, handshake, OnRemoteHail);
        }

        protected abstract SocketConnection DoConnect(NetworkGameInfo gameInfo, ConnectionHandshake handshake, Action<byte[]> remoteHail);

        public void OnRemoteHail(byte[] data)
        {
            var response = Serializer.Deserialize<ConnectionHandshakeResponse>(data, SerializationTarget.All, TargetMaskOperation.HAS_ANY);

            // From here on, CreateMessage stamps this token on every outgoing message.
            _clientToken = response.ClientToken;

            // The reply is written into the ActiveSession of the game's NetworkGameInstance, so
            // that session must exist before the reply arrives.
            NetworkGameSession session = UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession;
            session.PlayerSlot = response.PlayerSlot;
            session.IsHost = response.IsHost;

            logger.Log($"Handshake Success! Assigned Slot {session.PlayerSlot} and Token {_clientToken}");
        }
        
        public abstract bool IsViable(NetworkGameInfo networkGameInfo);

        public virtual void Disconnect()
        {
            // After this, IsConnected returns false and CreateMessage stamps a null client token
            // and an empty server token.
            _clientToken = null;
            _serverConnection = null;
            _lastServer = null;
            _socket.ObliterateConnections();
            _socket.Shutdown();
        }

        public virtual SocketMessage[] GetMessages(SocketMessageType messageType)
        {
            lock (_messagesQueue)
            {
                // All drains the whole queue in order. Any other type drains everything, puts the
                // non-matching messages back in their original order and returns the matching
                // ones; with no match it falls through to the empty array. Example: a queue of
                // [A1, B1, A2] with A requested returns [A1, A2] and leaves [B1].
                switch (messageType)
                {
                    case SocketMessageType.All:
                        var tempArray = new SocketMessage[_messagesQueue.Count];

                        for (var i = 0; i < tempArray.Length; i++)
                        {
                            tempArray[i] = _messagesQueue.Dequeue();
                        }

                        return tempArray;

                    default:
                        var tempList = new List<SocketMessage>();
                        while (_messagesQueue.Count != 0)
                            tempList.Add(_messagesQueue.Dequeue());

                        foreach (SocketMessage message in tempList.Where(q => q.MessageType != messageType))
                            _messagesQueue.Enqueue(message);

                        if (tempList.Any(q => q.MessageType == messageType))
                            return tempList.Where(q => q.MessageType == messageType).ToArray();

                        break;
                }
            }

            return new SocketMessage[0];
        }

        public virtual bool HasMessages()
        {
            lock (_messagesQueue)
            {
                return _messagesQueue.Count > 0;
            }
        }

        public virtual string GetClientToken()
        {
            return _clientToken;
        }

        public virtual NetworkGameInfo GetServerInfo()
        {
            return _lastServer;
        }

        public virtual string GetServerToken()
        {
            return _lastServer == null ? string.Empty : _lastServer.LobbyId.ServerToken;
        }

        public virtual void Update(float deltaTime)
        {
            // Only one message is read per call, so a burst of incoming messages takes several
            // updates to reach the queue.
            SocketMessage message = _socket.ReadMessage();

            if (message == null)
                return;

            lock (_messagesQueue)
            {
                // A message with no connection is still queued, and only a warning is logged.
                if (message.AssociatedConnection == null)
                {
                    logger.LogWarning("Received message without an associated connection! This is somewhat unusual.");
                }

                _messagesQueue.Enqueue(message);
            }
        }

        public virtual bool SendMessage(NetworkMessage message)
        {
            // Any exception from serialization or from the socket send is logged and reported as
            // false instead of being thrown.
            try
            {
                byte[] serializedMessage = _messageResolver.SerializeMessage(message);
                _socket.SendMessage(_serverConnection, serializedMessage);
                return true;
            }
            catch (Exception e)
            {
                logger.LogError($"Failed sending message by {Name}: ", e);
                return false;
            }
        }

        public virtual bool IsConnected()
        {
            // Both a stored connection and the socket's own view of that connection as connected
            // are required.
            return _serverConnection != null && _socket.IsConnected(_serverConnection);
        }
    }
}  
