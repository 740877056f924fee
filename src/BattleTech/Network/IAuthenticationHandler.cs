/*
 * Turns a ConnectionHandshake on a given socket and connection into a ConnectionHandshakeResponse;
 * ISocketEndpoint.SetAuthenticationHandler accepts it.
 */
using BattleTech.Network.Models;

namespace BattleTech.Network {
    public interface IAuthenticationHandler {
        ConnectionHandshakeResponse HandleApprovalRequest(ConnectionHandshake handshake, ISocketEndpoint socket, SocketConnection connection);
    }
}
