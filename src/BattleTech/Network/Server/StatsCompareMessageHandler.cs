/*
 * Casts each incoming message to StatsCompareNetworkMessage and hands it to the shared
 * StatsComparer. The handler keeps no state of its own, and Dispose does nothing.
 */
using System;
using BattleTech.Network.Models.Messages;

namespace BattleTech.Network.Server
{
    public class StatsCompareMessageHandler : INetworkMessageHandler, IDisposable
    {
        private readonly StatsComparer _statsComparer;

        public StatsCompareMessageHandler(StatsComparer statsComparer)
        {
            _statsComparer = statsComparer;
        }

        public void Dispose()
        {
            
        }

        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            // A message of any other type throws InvalidCastException here.
            var statsCompare = (StatsCompareNetworkMessage) message;
            _statsComparer.HandleMessage(statsCompare);
        }
    }
}
