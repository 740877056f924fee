/*
 * Disposable network listener contract with Start and Stop, a relay connection by host, port,
 * player id and server token, disconnection by connection id, and a message buffer reached through
 * GetMessages and ClearMessages.
 */
using System;
using BattleTech.Network.Models.Messages;

namespace BattleTech.Network
{
    public interface INetworkListener : IDisposable
    {
        NetworkConnectionStatus Status { get; }
        /// <summary>
        /// Settable here, unlike the read-only IsRunning on ISocketEndpoint.
        /// </summary>
        bool IsRunning { get; set; }

        void ConnectRelay(string host, int port, string playerID, string serverToken);

        void Start();

        void Stop();

        void DisconnectConnection(long connectionID);

        NetworkMessage[] GetMessages();

        void ClearMessages();
    }
}
