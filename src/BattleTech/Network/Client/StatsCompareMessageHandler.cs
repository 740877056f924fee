/*
 * Forwards a stats-comparison message from the server to the current combat's multiplayer game
 * verification; the handler holds only the game instance, and Dispose does nothing.
 */
using System;
using BattleTech.Network;
using BattleTech.Network.Client;
using BattleTech.Network.Models.Messages;
using BattleTech.UI;
using ZENVORIA.Logging;

namespace BattleTech.Network.Client
{
    public class StatsCompareMessageHandler : INetworkMessageHandler, IDisposable
    {
        [NonSerialized, fastJSON.JsonIgnore]
        static readonly ILog logger = Logger.GetLogger("GameVerificationMessage", LogLevel.Log);
        private readonly GameInstance gameInstance;

        public StatsCompareMessageHandler(GameInstance gameInstance)
        {
            this.gameInstance = gameInstance;
        }

        public void Dispose()
        {
            
        }
        
        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            // Without an active combat the message has nowhere to go, so it is logged and dropped.
            if (this.gameInstance.Combat == null)
            {
                logger.LogError("Unable to forward StatsCompareNetwork message.");
                return;
            }

            // Direct cast: any other message type throws InvalidCastException.
            StatsCompareNetworkMessage compareMessage = (StatsCompareNetworkMessage)message;

            this.gameInstance.Combat.MultiplayerGameVerification.HandleMessage(compareMessage);
        }
    }
}
