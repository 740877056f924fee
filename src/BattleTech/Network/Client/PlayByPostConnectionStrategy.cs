/*
 * Connects through the play-by-post endpoint, passing a null address instead of one built from
 * host and port, so Connect gets only the game info, handshake and hail callback. The strategy is
 * viable only when the game is online, the profile's active session is online, and the game has a
 * lobby id.
 */
namespace BattleTech.Network.Client
{
    public class PlayByPostConnectionStrategy : AbstractSocketConnectionStrategy
    {
        private readonly ISocketEndpoint _playByPostSocket;
        private readonly BattleTech.Save.ProfileManager _profileManager;
        

        public override string Name => PlayByPostConnectionStrategyName;


        public PlayByPostConnectionStrategy(ISocketEndpoint playByPostEndpoint,
            NetworkMessageResolver messageResolver, BattleTech.Save.ProfileManager profileManager) : base(playByPostEndpoint,
            messageResolver)
        {
            _playByPostSocket = playByPostEndpoint;
            _profileManager = profileManager;
        }


        protected override SocketConnection DoConnect(BattleTech.Common.Models.NetworkGameInfo gameInfo,
            BattleTech.Network.Models.ConnectionHandshake handshake, System.Action<byte[]> remoteHail)
        {
            return _playByPostSocket.Connect(null, gameInfo, handshake, remoteHail);
        }

        public override bool IsViable(BattleTech.Common.Models.NetworkGameInfo networkGameInfo)
        {
            if (!networkGameInfo.IsOnline) return false;

            // Both the game and the player's session must be online; an online game alone does not
            // make this strategy viable.
            if (!_profileManager.ActiveSession.IsOnline()) return false;

            if (networkGameInfo.LobbyId == null) return false;

            return true;
        }
    }
}
