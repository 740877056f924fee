/*
 * Connects straight to a game's remote address and port through the given socket endpoint. It
 * reports itself viable only for games whose IsOnline flag is false, that pass the inherited
 * direct-connection checks, and that carry a remote address.
 */
namespace BattleTech.Network.Client
{
    public class OnlineDirectConnectionStrategy : DirectConnectionStrategy
    {
        private readonly ISocketEndpoint _socket;


        public OnlineDirectConnectionStrategy(ISocketEndpoint socket, NetworkMessageResolver messageResolver) :
            base(socket, messageResolver)
        {
            _socket = socket;
        }


        public override string Name => OnlineDirectConnectionStrategyName;


        protected override SocketConnection DoConnect(BattleTech.Common.Models.NetworkGameInfo gameInfo,
            BattleTech.Network.Models.ConnectionHandshake handshake, System.Action<byte[]> remoteHail)
        {
            var endpoint = NetworkUtilities.GetHostAddress(gameInfo.RemoteAddress, gameInfo.Port);
            return _socket.Connect(endpoint, gameInfo, handshake, remoteHail);
        }

        public override bool IsViable(BattleTech.Common.Models.NetworkGameInfo networkGameInfo)
        {
            // The checks run in order: the base check runs only for games with IsOnline false, and
            // a null or empty RemoteAddress rejects the game even if the base accepts it.
            if (networkGameInfo.IsOnline) return false;
            if (!base.IsViable(networkGameInfo)) return false;
            if (string.IsNullOrEmpty(networkGameInfo.RemoteAddress)) return false;
            return true;
        }
    }
}
