/*
 * Chooses the address to dial from a game listing and opens the connection through the injected
 * socket endpoint. IsViable screens a listing: it needs a lobby id, a nonzero port and at least
 * one non-empty address.
 */
using System.Linq;
using BattleTech.Common.Models;
using BattleTech.Network.Models;

namespace BattleTech.Network.Client
{
    /// <summary>
    /// Connects straight to the host's socket at one of the local addresses it advertises (a game
    /// on this machine or the local network).
    /// </summary>
    public class DirectConnectionStrategy : AbstractSocketConnectionStrategy
    {
        private readonly ISocketEndpoint _socket;

        public DirectConnectionStrategy(ISocketEndpoint socket, NetworkMessageResolver messageResolver)
            : base(socket, messageResolver)
        {
            _socket = socket;
        }

        public override string Name => DirectConnectionStrategyName;

        protected override SocketConnection DoConnect(NetworkGameInfo gameInfo, ConnectionHandshake handshake, System.Action<byte[]> remoteHail)
        {
            // When the local list is non-empty, only its first entry is dialed, so with two local
            // addresses the second is never tried. The remote address is used only when the local
            // list is null or empty.
            string host = gameInfo.LocalAddresses != null && gameInfo.LocalAddresses.Length > 0 ? gameInfo.LocalAddresses[0] : gameInfo.RemoteAddress;
            var endpoint = NetworkUtilities.GetHostAddress(host, gameInfo.Port);
            return _socket.Connect(endpoint, gameInfo, handshake, remoteHail);
        }

        public override bool IsViable(NetworkGameInfo networkGameInfo)
        {
            if (networkGameInfo == null || networkGameInfo.LobbyId == null || networkGameInfo.Port == 0)
                return false;
            // A listing passes if any local address is non-empty or, failing that, if the remote
            // address is non-empty.
            return (networkGameInfo.LocalAddresses != null && networkGameInfo.LocalAddresses.Any(a => !string.IsNullOrEmpty(a)))
                || !string.IsNullOrEmpty(networkGameInfo.RemoteAddress);
        }
    }
}
