/*
 * Holds the state of a multiplayer lobby: the host and opponent players, lobby settings, times and
 * the host's player ID.
 */
using System;
using BattleTech.Common.Models;
using BattleTech.Network.Models;
using BattleTech.Save;
using BattleTech;

public class MultiplayerLobbyState
{
    public MultiplayerLobbyState(ProfileManager profileManager)
    {
        this._profileManager = profileManager;
    }

    public NetworkPlayerInfo Host { get; set; }

    public NetworkPlayerInfo Opponent { get; set; }

    /// <summary>
    /// The local player is the host when the profile manager's active session ID equals
    /// HostPlayerId.
    /// </summary>
    public bool IsHost()
    {
        return this._profileManager.ActiveSession.ID == this.HostPlayerId;
    }

    /// <summary>
    /// Reads the session from the global game instance rather than from the stored profile manager.
    /// </summary>
    public NetworkGameSession GetSession()
    {
        return UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession;
    }

    public MultiplayerLobbySettings LobbySettings { get; set; }

    public DateTime PlayersReadiedOn { get; set; }

    public string HostPlayerId { get; set; }

    public DateTime? LobbyCreationTime { get; set; }

    private readonly ProfileManager _profileManager;
}
