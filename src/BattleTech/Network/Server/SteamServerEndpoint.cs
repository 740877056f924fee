/*
 * Advertises a hosted game as a Steam lobby through Steamworks matchmaking. AddServer keeps the
 * game server, subscribes to lobby settings updates and asks Steam to create a lobby. When the
 * asynchronous result arrives, OnLobbyCreated stores the lobby ID and publishes visibility,
 * address, port and lobby data. Later settings updates copy the lobby name, map, lance size, mood
 * and turn limit into lobby data. RemoveServer undoes the subscription, leaves the lobby and
 * clears the state, and the endpoint reads no messages itself.
 */
using BattleTech.Common.Models;
using BattleTech.Network.Models;
using ZENVORIA.Logging;
using System.Net;
using Steamworks;

namespace BattleTech.Network.Server
{
    public class SteamServerEndpoint : IServerEndpoint
    {
        private static readonly ILog logger = Logger.GetLogger("Network.Server");

        /// <summary>
        /// Routes the completion of the CreateLobby call made in AddServer to OnLobbyCreated.
        /// </summary>
        private CallResult<LobbyCreated_t> OnLobbyCreatedCallResult;

        private readonly MessageCenter _messageCenter;
        private IGameServer _server;

        /// <summary>
        /// Online-only, so the connection controller adds this endpoint only for online games.
        /// </summary>
        public bool IsOnlineOnly => true;

        public string Name => "Steam";

        public ISocketEndpoint Socket { get; private set; }

        /// <summary>
        /// Static, so every instance shares one lobby ID; Nil means no lobby exists.
        /// </summary>
        public static CSteamID LobbyID { get; private set; }

        public SteamServerEndpoint(MessageCenter serverMessageCenter, ISocketEndpoint steamEndpoint)
        {
            OnLobbyCreatedCallResult = CallResult<LobbyCreated_t>.Create(OnLobbyCreated);
            Socket = steamEndpoint;
            _messageCenter = serverMessageCenter;
        }

        public SocketMessage ReadMessage()
        {
            // Always null, so this endpoint contributes nothing when the controller polls for
            // messages.
            return null;
        }

        public void Shutdown()
        {
        }

        public void Start()
        {
        }

        private void OnLobbyCreated(LobbyCreated_t pCallback, bool bIOFailure)
        {
            logger.Log("[" + LobbyCreated_t.k_iCallback + " - LobbyCreated] - " + pCallback.m_eResult 
                       + " -- " + pCallback.m_ulSteamIDLobby);

            LobbyID = (CSteamID)pCallback.m_ulSteamIDLobby;

            // A non-empty password hash in the server's configuration makes the lobby password
            // protected.
            var usePassword = this._server != null && !string.IsNullOrEmpty(this._server.Configuration.PasswordHash);

            bool result;
            // With a password the lobby is made unjoinable and invisible, and the hash is
            // published below; without one it is joinable and public.
            result = SteamMatchmaking.SetLobbyJoinable(LobbyID, !usePassword);
            logger.Log($"SteamMatchmaking.SetLobbyJoinable({LobbyID}, {true}) : {result}");

            result = SteamMatchmaking.SetLobbyType(LobbyID, usePassword ? ELobbyType.k_ELobbyTypeInvisible : ELobbyType.k_ELobbyTypePublic);
            logger.Log($"SteamMatchmaking.SetLobbyType({LobbyID}, {(usePassword ? ELobbyType.k_ELobbyTypeInvisible : ELobbyType.k_ELobbyTypePublic)}) : {result}");

            CSteamID ownerID = SteamMatchmaking.GetLobbyOwner(LobbyID);
            logger.Log($"SteamMatchmaking.GetLobbyOwner({LobbyID}) : {ownerID}");

            // Raises the member limit from the 2 requested in CreateLobby to int.MaxValue.
            SteamMatchmaking.SetLobbyMemberLimit(LobbyID, int.MaxValue);

            if (_server != null)
            {
                IPAddress address = NetworkUtilities.GetExternalAddress();
                // Without an external address nothing is published, not even the password hash.
                if (address == null)
                {
                    return;
                }
                SetLobbyData("Address", address.ToString());
                SetLobbyData("Port", _server.Configuration.Port.ToString());
                SetLobbyData("BTLobbyID", _server.LobbyId.ToString());
                if(usePassword)
                {
                    SetLobbyData("PasswordHash", _server.Configuration.PasswordHash);
                }
            }
            else
            {
                logger.LogError("Tried to set lobby data but no server was available.");
            }
        }

        private void SetLobbyData(string key, string data)
        {
            // Writes are skipped while no lobby exists, for example before OnLobbyCreated or after
            // RemoveServer.
            if(LobbyID == CSteamID.Nil)
            {
                return;
            }

            if(!SteamMatchmaking.SetLobbyData(LobbyID, key, data))
            {
                logger.LogError($"Failed to set SteamLobbyData {key}.");
            }
        }

        private void OnLobbySettingsUpdate(MessageCenterMessage message)
        {
            LobbySettingsUpdateMessage msg = (LobbySettingsUpdateMessage)message;
            UpdateLobbyInfo(msg.Settings);
        }

        private void UpdateLobbyInfo(MultiplayerLobbySettings settings)
        {
            // Updates that arrive before the lobby exists, or with null settings, are ignored.
            if (CSteamID.Nil == LobbyID || settings == null)
            {
                return;
            }

            // Each field is written only when present and non-empty, so missing values leave
            // earlier lobby data in place.
            if (!string.IsNullOrEmpty(settings.LobbyName))
            {
                SetLobbyData("Name", settings.LobbyName);
            }

            if (settings.Map != null && settings.Map.Map != null && !string.IsNullOrEmpty(settings.Map.Map.FriendlyName))
            {
                SetLobbyData("Map", settings.Map.Map.FriendlyName);
            }

            if (settings.MaxLanceSize != null && !string.IsNullOrEmpty(settings.MaxLanceSize.DisplayName))
            {
                SetLobbyData("Max Lance Size", settings.MaxLanceSize.DisplayName);
            }

            if (settings.Mood != null && !string.IsNullOrEmpty(settings.Mood.FriendlyName))
            {
                SetLobbyData("Mood", settings.Mood.FriendlyName);
            }

            if (!string.IsNullOrEmpty(settings.TurnLimitText))
            {
                SetLobbyData("Turn Limit", settings.TurnLimitText);
            }
        }

        public void AddServer(IGameServer gameServer)
        {
            _server = gameServer;
            // The subscription comes first so settings updates flow to UpdateLobbyInfo; the lobby
            // itself is created asynchronously and is ready only once OnLobbyCreated has set
            // LobbyID.
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnLobbySettingsUpdate, OnLobbySettingsUpdate);

            SteamAPICall_t handle = SteamMatchmaking.CreateLobby(ELobbyType.k_ELobbyTypePublic, 2);
            OnLobbyCreatedCallResult.Set(handle);
        }

        public void RemoveServer(IGameServer gameServer)
        {
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnLobbySettingsUpdate, OnLobbySettingsUpdate);
            if (LobbyID != CSteamID.Nil)
            {
                SteamMatchmaking.LeaveLobby(LobbyID);
            }
          
            // Cleared so SetLobbyData and UpdateLobbyInfo stop writing and a later AddServer
            // starts fresh.
            LobbyID = CSteamID.Nil;
            _server = null;
        }
    }
}
