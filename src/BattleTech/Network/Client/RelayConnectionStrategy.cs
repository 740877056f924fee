/*
 * Relay strategy with no working connection path: IsViable returns false for every game info, and
 * DoConnect returns null without using the endpoint. The endpoint still goes to the base
 * constructor, and the name is the literal "Relay" rather than a shared constant.
 */
namespace BattleTech.Network.Client
{
    public class RelayConnectionStrategy : AbstractSocketConnectionStrategy
    {
        public override string Name => "Relay";


        public RelayConnectionStrategy(ISocketEndpoint socket, NetworkMessageResolver messageResolver) : base(socket,
            messageResolver)
        {
        }


        protected override SocketConnection DoConnect(BattleTech.Common.Models.NetworkGameInfo gameInfo,
            BattleTech.Network.Models.ConnectionHandshake handshake, System.Action<byte[]> remoteHail)
        {
            return null;
        }

        public override bool IsViable(BattleTech.Common.Models.NetworkGameInfo networkGameInfo)
        {
            return false;
        }
    }
}
