/*
 * Serializable enum of game commands with implicit values from LobbyReady = 0 to Shutdown = 9; the
 * name given to the attribute is "Game Status Enum", not the type name.
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages
{
    [SerializableEnum("Game Status Enum")]
    public enum NetworkCommand
    {
        LobbyReady,
        LobbyNotReady,
        MatchLaunchReady,
        MatchLoaded,
        RequestSettings,
        Block,
        MissionEnding,
        ForceTurnDelay,
        BeginGame,
        Shutdown
    }
}
