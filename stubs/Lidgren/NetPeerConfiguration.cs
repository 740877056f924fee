// Stand-in for the UDP networking library Lidgren.Network: NetPeerConfiguration, only the members that src calls.
namespace Lidgren.Network
{
    public class NetPeerConfiguration
    {
        private NetIncomingMessageType _enabled = NetIncomingMessageType.Error | NetIncomingMessageType.StatusChanged
            | NetIncomingMessageType.Data | NetIncomingMessageType.ErrorMessage | NetIncomingMessageType.WarningMessage;

        public string AppIdentifier { get; private set; }
        public int Port { get; set; }
        public bool AcceptIncomingConnections { get; set; }
        public int MaximumConnections { get; set; } = 32;

        /// <summary>
        /// The identifier is stored unchecked here, unlike Lidgren, which rejects an empty one.
        /// </summary>
        public NetPeerConfiguration(string appIdentifier)
        {
            AppIdentifier = appIdentifier;
        }

        public void EnableMessageType(NetIncomingMessageType type)
        {
            _enabled |= type;
        }

        public void DisableMessageType(NetIncomingMessageType type)
        {
            _enabled &= ~type;
        }

        public bool IsMessageTypeEnabled(NetIncomingMessageType type)
        {
            return (_enabled & type) == type;
        }
    }
}
