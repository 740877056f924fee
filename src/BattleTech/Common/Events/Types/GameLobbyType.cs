namespace BattleTech.Common.Events.Types
{
    /// <summary>
    /// Where a lobby stands on the matchmaking list.
    /// </summary>
    public enum GameLobbyType
    {
        Lounge,
        Active,
        Closed
    }
}
