/*
 * Disposable handler that is given a NetworkMessage and the SocketConnection that sent it.
 */
using System;
using BattleTech.Network.Models.Messages;

namespace BattleTech.Network {
    public interface INetworkMessageHandler : IDisposable {
        void HandleMessage(SocketConnection sender, NetworkMessage message);
    }
}
