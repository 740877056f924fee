/*
 * Passes synchronization requests from clients to a shared PendingSynchronizedMessages instance
 * and counts how many arrived. On a DebugConsole dump it logs that count, and the count modulo the
 * instance's NumSynchronized. It then lets PendingSynchronizedMessages write its own dump output
 * between blank separator lines. The dump hook is attached only if a console exists at
 * construction, and Dispose removes it.
 */
using System;
using BattleTech.Network.Models.Messages;
using ZENVORIA.DebugConsole;
using ZENVORIA.Logging;

namespace BattleTech.Network.Server
{
    public class NetworkSynchronizationMessageHandler : INetworkMessageHandler, IDisposable
    {
        [NonSerialized, fastJSON.JsonIgnore]
        public static readonly ILog gameInfoLogger = Logger.GetLogger("GameInfo", LogLevel.Log);
        
        private readonly PendingSynchronizedMessages _pendingSynchronizedMessages;
        /// <summary>
        /// The count only rises for the handler's lifetime and is never reset, so each dump shows
        /// the total since construction.
        /// </summary>
        private int numReceivedMessages = 0;

        public NetworkSynchronizationMessageHandler(PendingSynchronizedMessages pendingSynchronizedMessages)
        {
            _pendingSynchronizedMessages = pendingSynchronizedMessages;
            if (DebugConsole.HasInstance)
            {
                DebugConsole.Instance.OnBeforeDump += DebugConsoleOnBeforeDump;
            }
        }

        public void Dispose()
        {
            if (DebugConsole.HasInstance)
            {
                DebugConsole.Instance.OnBeforeDump -= DebugConsoleOnBeforeDump;
            }
        }

        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            // The cast expects only NetSynchronizeMessageRequestNetworkMessage here; another type
            // throws InvalidCastException before the count is raised.
            var synchronize = (NetSynchronizeMessageRequestNetworkMessage)message;
            ++numReceivedMessages;
            _pendingSynchronizedMessages.HandleMessage(synchronize);
        }

        private void DebugConsoleOnBeforeDump()
        {
            gameInfoLogger.Log(string.Empty);
            gameInfoLogger.Log(string.Empty);
            gameInfoLogger.Log("SERVER NetSynchronizeMessageRequestNetworkMessage receives = " + numReceivedMessages);
            // The modulo line is written only once at least one request has arrived.
            if (numReceivedMessages > 0)
            {
                gameInfoLogger.Log("SERVER NetSynchronizeMessageRequestNetworkMessage receives % " +
                    " _pendingSynchronizedMessages.NumSyncs == " + (numReceivedMessages % _pendingSynchronizedMessages.NumSynchronized));
            }
            gameInfoLogger.Log(string.Empty);
            _pendingSynchronizedMessages.OnBeforeDump();
            gameInfoLogger.Log(string.Empty);
            gameInfoLogger.Log(string.Empty);
        }
    }
}
