/*
 * Connects through the SSE endpoint with a null address instead of one built from host and port,
 * passing the game info, handshake and hail callback to the endpoint as they are. It counts as
 * viable only for an online game that has a lobby id, while the profile's active session is also
 * online.
 */
namespace BattleTech.Network.Client
{
    public class SSEConnectionStrategy : AbstractSocketConnectionStrategy
    {
        private readonly ISocketEndpoint _sseSocket;
        private readonly BattleTech.Save.ProfileManager _profileManager;
        

        public override string Name => SSEConnectionStrategyName;


        public SSEConnectionStrategy(ISocketEndpoint sseEndpoint,
            NetworkMessageResolver messageResolver, BattleTech.Save.ProfileManager profileManager) : base(sseEndpoint,
            messageResolver)
        {
            _sseSocket = sseEndpoint;
            _profileManager = profileManager;
        }


        protected override SocketConnection DoConnect(BattleTech.Common.Models.NetworkGameInfo gameInfo,
            BattleTech.Network.Models.ConnectionHandshake handshake, System.Action<byte[]> remoteHail)
        {
            return _sseSocket.Connect(null, gameInfo, handshake, remoteHail);
        }

        public override bool IsViable(BattleTech.Common.Models.NetworkGameInfo networkGameInfo)
        {
            if (!networkGameInfo.IsOnline) return false;

            if (!_profileManager.ActiveSession.IsOnline()) return false;

            // Checked last, after both online flags; a null LobbyId alone is enough to reject the
            // game.
            if (networkGameInfo.LobbyId == null) return false;
            
            return true;
        }
    }
}
