/*
 * Fans server lifecycle calls out to a fixed set of endpoints and gathers their incoming traffic
 * into one queue. Start, AddServer, RemoveServer and Shutdown are forwarded to each endpoint, but
 * AddServer skips online-only endpoints when the game is offline. Incoming messages are pulled in
 * two steps. HasMessages polls every endpoint once and pools whatever it reads, then GetMessages
 * drains that pool, so callers must call HasMessages first.
 */
using System.Collections.Generic;
using System.Linq;
using BattleTech.Common.Models;

namespace BattleTech.Network.Server
{
    public class ServerConnectionController
    {
        private readonly IServerEndpoint[] _endpoints;
        /// <summary>
        /// Holds messages read by HasMessages until GetMessages drains them; Shutdown discards
        /// anything still pending.
        /// </summary>
        private readonly Queue<SocketMessage> _pooledMessages = new Queue<SocketMessage>();

        public ServerConnectionController(IServerEndpoint[] endpoints)
        {
            _endpoints = endpoints;
        }

        public void Start()
        {
            foreach (IServerEndpoint endpoint in _endpoints)
            {
                endpoint.Start();
            }
        }

        public void AddServer(IGameServer gameServer)
        {
            NetworkGameInfo gameInfo = gameServer.GetGameInfo();
            // An endpoint is used when the game is online or the endpoint is not online-only, so
            // an offline game never reaches an online-only endpoint.
            foreach (IServerEndpoint endpoint in _endpoints.Where(e => gameInfo.IsOnline || !e.IsOnlineOnly))
            {
                endpoint.AddServer(gameServer);
            }
        }

        public void RemoveServer(IGameServer gameServer)
        {
            foreach (IServerEndpoint endpoint in _endpoints)
            {
                endpoint.RemoveServer(gameServer);
            }
        }

        public void Shutdown()
        {
            _pooledMessages.Clear();
            foreach (IServerEndpoint endpoint in _endpoints)
            {
                endpoint.Shutdown();
            }
        }

        public ISocketEndpoint[] GetSockets()
        {
            return _endpoints.Select(e => e.Socket).Where(s => s != null).ToArray();
        }

        public bool HasMessages()
        {
            foreach (IServerEndpoint endpoint in _endpoints)
            {
                SocketMessage msg = endpoint.ReadMessage();
                if (msg != null)
                {
                    _pooledMessages.Enqueue(msg);
                }
            }
            return _pooledMessages.Any();
        }

        public SocketMessage[] GetMessages()
        {
            SocketMessage[] messages = new SocketMessage[_pooledMessages.Count];
            for (int i = 0; i < messages.Length; i++)
            {
                messages[i] = _pooledMessages.Dequeue();
            }

            return messages;
        }

        public IServerEndpoint GetEndpoint(string name)
        {
            return _endpoints.FirstOrDefault(e => e.Name == name);
        }
    }
}
