/*
 * Carries one socket message's type, payload, socket and connection. The constructor attaches a
 * fresh, empty SocketConnection, so an unset SourceEndpoint falls back to that connection's
 * IPEndPoint, which stays null until assigned.
 */
using System.Net;

namespace BattleTech.Network
{
    public class SocketMessage
    {
        IPEndPoint _sourceEndpoint;

        public ISocketEndpoint Socket { get; set; }

        public SocketConnection AssociatedConnection { get; set; }

        public byte[] Payload { get; set; }

        public SocketMessageType MessageType { get; set; }

        public IPEndPoint SourceEndpoint
        {
            get
            {
                // An explicitly set endpoint takes precedence, and setting it back to null
                // restores the fallback to the connection.
                if (this._sourceEndpoint == null)
                {
                    if (this.AssociatedConnection == null)
                        return null;
                    return this.AssociatedConnection.IPEndPoint;
                }

                return this._sourceEndpoint;
            }
            set
            {
                _sourceEndpoint = value;
            }
        }

        public SocketMessage(SocketMessageType type)
        {
            this.MessageType = type;
            this.AssociatedConnection = new SocketConnection();
        }
    }
}
