namespace BattleTech.Common.Messages
{
    /// <summary>
    /// Kind of a play-by-post packet.
    /// </summary>
    public enum PBPMessageType
    {
        DATA,
        CONNECT,
        HANDSHAKE_RESPONSE,
        DISCONNECT,
        REMOVE_LISTENER
    }

    /// <summary>
    /// One message posted to a play-by-post lobby.
    /// </summary>
    public class PBPPacket
    {
        public PBPMessageType MessageType { get; set; }
        public byte[] Data { get; set; }
        public string SenderSocketID { get; set; }
    }
}
