// Stand-in for the UDP networking library Lidgren.Network: its enums, as src uses them.
namespace Lidgren.Network
{
    public enum NetIncomingMessageType
    {
        Error = 0,
        StatusChanged = 1,
        UnconnectedData = 2,
        ConnectionApproval = 4,
        Data = 8,
        Receipt = 16,
        DiscoveryRequest = 32,
        DiscoveryResponse = 64,
        VerboseDebugMessage = 128,
        DebugMessage = 256,
        WarningMessage = 512,
        ErrorMessage = 1024,
        NatIntroductionSuccess = 2048,
        ConnectionLatencyUpdated = 4096
    }

    public enum NetConnectionStatus : byte
    {
        None,
        InitiatedConnect,
        ReceivedInitiation,
        RespondedAwaitingApproval,
        RespondedConnect,
        Connected,
        Disconnecting,
        Disconnected
    }

    public enum NetDeliveryMethod : byte
    {
        Unknown,
        Unreliable,
        UnreliableSequenced,
        /// <summary>
        /// Lidgren numbers these three 34, 35 and 67; here they are 3, 4 and 5.
        /// </summary>
        ReliableUnordered,
        ReliableSequenced,
        ReliableOrdered
    }

    public class NetException : System.Exception
    {
        public NetException(string message) : base(message)
        {
        }
    }
}
