/*
 * Tells the remaining players when someone leaves. It handles two sources: network disconnect
 * events, received through the MessageCenter subscription made in the constructor, and LeaveGame
 * messages sent by a client and routed to HandleMessage. Both paths remove the leaving session and
 * send LeaveGame messages carrying its handle, slot and player ID. Dispose removes the
 * subscription.
 */
using System;
using System.Linq;
using BattleTech.Network.Models;
using BattleTech.Network.Models.Messages;
using BattleTech.Network.Server.Sessions;
using BattleTech.Network.Services;
using ZENVORIA.Logging;

namespace BattleTech.Network.Server
{
    public class DisconnectMessageHandler : INetworkMessageHandler, IDisposable
    {
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("Network.Server");

        private readonly MessageCenter _messageCenter;
        private readonly INetworkSessionManager _sessionManager;

        public DisconnectMessageHandler(MessageCenter messageCenter, INetworkSessionManager sessionManager)
        {
            _messageCenter = messageCenter;
            _sessionManager = sessionManager;

            _messageCenter.AddSubscriber(MessageCenterMessageType.NetworkEvent, OnNetworkEvent);
        }

        private void OnNetworkEvent(MessageCenterMessage message)
        {
            NetworkEventMessage nem = (NetworkEventMessage) message;

            switch (nem.EventType)
            {
                case NetworkEventType.ClientDisconnected:
                case NetworkEventType.Disconnected:
                    NetworkSession session = _sessionManager.GetSession(nem.Connection);
                    logger.Log(string.Format("Player [{0}] disconnected from server", session != null ? session.PlayerID : "anomalous"));

                    // A connection with no session is only logged, because there is nothing to
                    // remove or announce.
                    if (session == null)
                        return;

                    // The session is removed first and the recipient list is fetched afterwards. A
                    // Disconnected event goes to every session, and a ClientDisconnected event
                    // only to the other sessions.
                    _sessionManager.RemoveSession(session);
                    var sessions = nem.EventType == NetworkEventType.Disconnected
                        ? _sessionManager.GetSessions()
                        : _sessionManager.GetOtherSessions(session);
                    foreach (NetworkSession pingCheckSession in sessions)
                    {
                        // Each recipient gets its own message, created from its own session, with
                        // the reason taken from the network event.
                        LeaveGameNetworkMessage leaveGame = pingCheckSession.CreateMessage<LeaveGameNetworkMessage>();
                        leaveGame.PlayerHandle = session.PlayerInfo.Handle;
                        leaveGame.PlayerSlot = session.PlayerInfo.PlayerSlot;
                        leaveGame.PlayerID = session.PlayerID;
                        leaveGame.Reason = nem.Message;
                        pingCheckSession.SendMessage(leaveGame);
                    }
                    break;
            }
        }

        public void Dispose()
        {
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.NetworkEvent, OnNetworkEvent);
        }

        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            NetworkSession session = _sessionManager.GetSession(sender);
            LeaveGameNetworkMessage leaveGame = (LeaveGameNetworkMessage) message;

            logger.Log(string.Format("Player [{0}] disconnected from server: {1}", session != null ? session.PlayerID : "anomalous", leaveGame.Reason));

            var sessions = _sessionManager.GetOtherSessions(session);
            foreach (NetworkSession pingCheckSession in sessions)
            {
                // The received message object is reused. Its identity fields are overwritten from
                // the server's session, so the client cannot set them, but the client's Reason is
                // kept.
                leaveGame.PlayerHandle = session.PlayerInfo.Handle;
                leaveGame.PlayerID = session.PlayerID;
                leaveGame.PlayerSlot = session.PlayerInfo.PlayerSlot;
                pingCheckSession.SendMessage(leaveGame);
            }
            // Here removal comes after the broadcast, the reverse of the order in the event path.
            _sessionManager.RemoveSession(session);
        }
    }
}
