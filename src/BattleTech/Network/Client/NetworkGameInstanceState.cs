/*
 * Role of a game instance on the network: Passive (0, the default), Client or Server.
 */
namespace BattleTech.Network.Client
{
    public enum NetworkGameInstanceState
    {
        Passive,
        Client,
        Server
    }
}
