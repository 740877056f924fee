/*
 * Connects through the SignalR endpoint with a null address, leaving Connect only the game info,
 * handshake and hail callback to work with. The strategy is viable only for an online game that
 * has a lobby id, and only while the profile's active session is online too.
 */
namespace BattleTech.Network.Client
{
    public class SignalRConnectionStrategy : AbstractSocketConnectionStrategy
    {
        private readonly ISocketEndpoint _signalRSocket;
        private readonly BattleTech.Save.ProfileManager _profileManager;
        

        public override string Name => SignalRConnectionStrategyName;


        public SignalRConnectionStrategy(ISocketEndpoint playByPostEndpoint,
            NetworkMessageResolver messageResolver, BattleTech.Save.ProfileManager profileManager) : base(playByPostEndpoint,
            messageResolver)
        {
            // The one endpoint serves both the base class and DoConnect here.
            _signalRSocket = playByPostEndpoint;
            _profileManager = profileManager;
        }


        protected override SocketConnection DoConnect(BattleTech.Common.Models.NetworkGameInfo gameInfo,
            BattleTech.Network.Models.ConnectionHandshake handshake, System.Action<byte[]> remoteHail)
        {
            return _signalRSocket.Connect(null, gameInfo, handshake, remoteHail);
        }

        public override bool IsViable(BattleTech.Common.Models.NetworkGameInfo networkGameInfo)
        {
            if (!networkGameInfo.IsOnline) return false;

            // An online game is not enough on its own; the player's active session must also
            // report online.
            if (!_profileManager.ActiveSession.IsOnline()) return false;

            if (networkGameInfo.LobbyId == null) return false;
            
            return true;
        }
    }
}
