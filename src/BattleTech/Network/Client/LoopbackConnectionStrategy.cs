/*
 * Connects a client to a game server hosted by the same NetworkGameInstance, through a loopback
 * socket endpoint. Server info and token come straight from that instance's GameServer rather than
 * from the network. DoConnect dials the first local address in the game info on the game's port,
 * and viability depends only on the instance being in Server state.
 */
#region

using System.Linq;

#endregion

namespace BattleTech.Network.Client
{
    public class LoopbackConnectionStrategy : AbstractSocketConnectionStrategy
    {
        /// <summary>
        /// The same endpoint is handed to the base constructor; it is kept here as well so
        /// DoConnect can call Connect on it.
        /// </summary>
        private readonly ISocketEndpoint _loopbackSocket;
        private readonly NetworkGameInstance _networkGameInstance;


        public override string Name => LoopbackConnectionStrategyName;


        public LoopbackConnectionStrategy(NetworkGameInstance networkGameInstance, ISocketEndpoint loopbackSocket,
            NetworkMessageResolver messageResolver) : base(loopbackSocket, messageResolver)
        {
            _networkGameInstance = networkGameInstance;
            _loopbackSocket = loopbackSocket;
        }


        public override BattleTech.Common.Models.NetworkGameInfo GetServerInfo()
        {
            // Game server will return the game info
            return _networkGameInstance.GameServer.GetGameInfo();
        }

        public override string GetServerToken()
        {
            // Reads the token from the hosted server's lobby id rather than from any game info.
            return _networkGameInstance.GameServer.LobbyId.ServerToken;
        }


        protected override SocketConnection DoConnect(BattleTech.Common.Models.NetworkGameInfo gameInfo,
            BattleTech.Network.Models.ConnectionHandshake handshake, System.Action<byte[]> remoteHail)
        {
            // Connect to the first local address that was supplied
            var endpoint = NetworkUtilities.GetHostAddress(gameInfo.LocalAddresses.FirstOrDefault(), gameInfo.Port);
            return _loopbackSocket.Connect(endpoint, gameInfo, handshake, remoteHail);
        }
        
        public override bool IsViable(BattleTech.Common.Models.NetworkGameInfo networkGameInfo)
        {
            // The game info argument is ignored: this strategy is viable exactly when this process
            // is currently acting as the server.
            return _networkGameInstance.State == NetworkGameInstanceState.Server;
        }
    }
}
