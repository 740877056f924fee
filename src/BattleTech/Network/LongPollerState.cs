/*
 * Long poller states from WaitingForListeners (0, the default) through Polling (4).
 */
namespace BattleTech.Network
{
    public enum LongPollerState
    {
        WaitingForListeners,
        WaitingForServer,
        WaitingForPlayerSession,
        WaitingToPoll,
        Polling
    }
}
