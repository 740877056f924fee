/*
 * Event data exposing a joined player's NetworkSession, fixed at construction.
 */
using System;

namespace BattleTech.Network.Server.Sessions
{
    public class PlayerJoinedEventArgs : EventArgs
    {
        public NetworkSession Session { get; private set; }

        public PlayerJoinedEventArgs(NetworkSession session)
        {
            this.Session = session;
        }
    }
}
