using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Common.Events;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Messages;
using BattleTech.Common.Models;
using BattleTech.Common.Utility;
using BattleTech.Data;
using BattleTech.Network.Services.Pipeline;
using BattleTech.Network.Services.Types;
using BattleTech.Save;

namespace BattleTech.Network.Services
{
	/// <summary>
	/// Provides access to the BattleTech matchmaking API
	/// </summary>
	public class BattleTechMatchmakingAPI : BaseServiceAPI
	{
		/// <summary>
		/// A shareable callback that will reinterpret all GetGamesAsync results.
		/// </summary>
		protected Callback<GetGamesResponse> m_GetGames;

		/// <summary>
		/// Create a new BattleTechMatchmakingAPI instance.
		/// </summary>
		/// <param name="serverPool">An instance of a ServicesServerPool that will provide server locations to connect to for
		/// each request that is sent from within this service</param>
		public BattleTechMatchmakingAPI(ServicesServerPool serverPool)
			: base(serverPool)
		{
		}

		/// <summary>
		/// Respond to a GetGamesResponse by enhancing it with data retreived from the clients metadata database. This should
		/// be used only when fetching the list of multiplayer battles to join.
		/// </summary>
		private void OnGetGames(GetGamesResponse response)
		{
			// Fake games from GetGames arrive with this flag already set and have had their
			// enhanced list published, so returning here stops a second GetEnhancedGamesResponse
			// going out.
			if (response.AlreadyEnhanced) { return; }

			// Wraps each server game. Map and LanceBudgetDef are then filled by matching on names,
			// and a name with no match leaves that field null.
			var enhancedServerResponses = (from g in response.Games select new EnhancedNetworkGameInfo(g)).ToArray();
			List<MapAndEncounters> maps = MetadataDatabase.Instance.GetReleasedMapsAndEncounters();
			foreach (var engi in enhancedServerResponses)
			{
				engi.MatchNames(maps);
			}
			// The flag is set on the response object itself, so the same response delivered to
			// this callback again is skipped.
			response.AlreadyEnhanced = true;
			GetEnhancedGamesResponse getEnhancedGamesResponse = new GetEnhancedGamesResponse(enhancedServerResponses);
			CallbackDispatcher.Publish(getEnhancedGamesResponse);
		}

		/// <summary>
		/// Tells the server that you'd like to create a new multiplayer game lobby.
		/// </summary>
		/// <param name="gameInfo">GameInfo about the lobby you'd like to create. Send whatever you'd
		/// like the lobby settings to be. It is also safe to update this back to the server before
		/// starting the actual game if your lobby/game options convention changes during play.</param>
		public void CreateLobby(NetworkGameInfo gameInfo)
		{
			var request = new CreateLobbyAsync
			{
				GameInfo = gameInfo
			};
			Request<CreateLobbyAsync, CreateLobbyResponse>(request, reliable: true);
		}

		/// <summary>
		/// Updates the <see cref="NetworkGameInfo">GameInfo</see> (Game options) for an existing lobby.
		/// <para>
		/// This should be done as early and as frequently as possible so that other players
		/// browsing for lobbies / games will get accurate and current information about your lobby
		/// when making their decision about joining your game.
		/// </para>
		/// <para>
		/// <b>Important:</b> You should only update information your are authoritative for. If you are
		/// not the server for the game, do not change the map, lance budget, or enemy lance budget
		/// options. They should be populated by the host and reflect what they host intends to
		/// use as settings when the game begins.
		/// </para>
		/// </summary>
		/// <param name="gameInfo">GameInfo that defines the lobby you'd like to update</param>
		public void UpdateLobby(NetworkGameInfo gameInfo)
		{
			// LobbyId is taken from gameInfo, so gameInfo must already carry the id of the lobby
			// it updates.
			var request = new UpdateLobbyInfoAsync
			{
				GameInfo = gameInfo,
				LobbyId = gameInfo.LobbyId
			};
			Request<UpdateLobbyInfoAsync, UpdateLobbyInfoResponse>(request, reliable: false);
		}

		/// <summary>
		/// Get the list of multiplayer games which are available to the caller.
		/// </summary>
		public void GetGames()
		{
			var request = new GetGamesAsync();

			// With no profile manager or no login, no ban list is attached and the request still
			// goes to the server.
			var profileManager = UnityGameInstance.BattleTechGame.ProfileManager;

			// if we're logged in, retrieve the ban list
			if (profileManager != null && profileManager.IsLoggedIn())
			{
				request.BanList = profileManager.ActiveSession.BanList
					.Select(bl => bl.PlayerId)
					.ToList();

				// local (non-tos compliant) profiles don't connect to the matchmaking server
				if (profileManager.ActiveSession.ProfileType == Save.Profiles.ProfileType.Local)
				{
					// Local profiles return before the fake-game branch, so no games response of
					// any kind is published for them.
					return;
				}
			}

			// Fake games need test tools enabled and a non-null GenerateFakeGames whose value is
			// true; otherwise the real request below is sent.
			if (DebugBridge.TestToolsEnabled && DebugBridge.GenerateFakeGames != null)
			{
				if (DebugBridge.GenerateFakeGames.Value)
				{
					Random r = new Random();
					// The upper bound is exclusive, so this makes 100 to 199 games.
					int generatedGameCount = r.Next(100, 200);
					// Only countries with a region code are used. uint.Parse throws if any region
					// code is not numeric.
					List<uint> channelIds = CountryInfo.GetCountryInfo().Where(c => !string.IsNullOrEmpty(c.RegionCode)).Select(c => uint.Parse(c.RegionCode)).ToList();
					List<EnhancedNetworkGameInfo> randomGames = new List<EnhancedNetworkGameInfo>();
					var allMaps = MetadataDatabase.Instance.GetReleasedMapsAndEncounters();
					var currentTime = DateTime.UtcNow;
					for (int i = 0; i < generatedGameCount; i++)
					{
						// Ordering by a fresh Guid and taking the first item is a random pick.
						// First throws if channelIds is empty, and likewise for allMaps below.
						var channelId = channelIds.OrderBy(g => Guid.NewGuid()).First();
						var ld = MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions.OrderBy(g => Guid.NewGuid()).FirstOrDefault();
						var map = allMaps.OrderBy(g => Guid.NewGuid()).First();
						// Hours run 1-5 and minutes and seconds 1-59, so each game was created
						// between 1h01m01s and 5h59m59s ago. PlayerCount is 1 or 2 out of a
						// maximum of 2.
						EnhancedNetworkGameInfo nwg = new EnhancedNetworkGameInfo()
						{
							Name = $"RGame #{i}, C#{channelId}",
							Channels = new List<uint>()
							{
								channelId,
								0
							},
							HostPlayerId = $"FK#{r.Next(0, 10000)}",
							HostPlayerName = $"CMDR{r.Next(0, 10000)}",
							MapName = map.Map.FriendlyName,
							Map = map,
							LanceBudget = ld.DisplayName,
							LanceBudgetDef = ld,
							CreationTime = currentTime.AddHours(r.Next(1, 6) * -1).AddMinutes(r.Next(1, 60) * -1).AddSeconds(r.Next(1, 60) * -1),
							LobbyId = new BTLobbyID() { },
							IsOnline = true,
							PhaseTimeLimit = (short)MultiplayerMenuOptions.PhaseTimeLimits.Select(ptl => (int)ptl.data).OrderBy(ptl => Guid.NewGuid()).First(),
							StockMechsOnly = r.Next(0, 2) > 0,
							RequiresFullLance = r.Next(0, 2) > 0,
							PasswordLocked = r.Next(0, 2) > 0,
							MaxPlayerCount = 2,
							PlayerCount = (byte)r.Next(1, 3),
						};
						randomGames.Add(nwg);
					}

					// The raw list is published marked AlreadyEnhanced so OnGetGames ignores it,
					// and the enhanced list is then published directly.
					var publishGames = new GetGamesResponse()
					{
						Games = randomGames.Select(g => (NetworkGameInfo)g).ToList(),
						ResponseCode = ResponseCode.Success,
						AlreadyEnhanced = true
					};
					CallbackDispatcher.Publish(publishGames);

					var publishEnhancedGames = new GetEnhancedGamesResponse()
					{
						Games = randomGames,
						ResponseCode = ResponseCode.Success,
					};
					CallbackDispatcher.Publish(publishEnhancedGames);

					return;
				}
			}

			// The server's GetGamesResponse reaches OnGetGames through m_GetGames, which publishes
			// the enhanced list.
			Request<GetGamesAsync, GetGamesResponse>(request, reliable: false);
		}

		/// <summary>
		/// Get the list of channels more or less limiting the list of games that the API
		/// considers for you. While the countries are roughty correct, and an indicator
		/// of where your packets or being routed to the nearest server for the channel
		/// is actually taking place across a regional grouping of BattleTech game servers.
		/// </summary>
		public void GetLobbyChannels()
		{
			// LAN sessions are answered locally with one fixed channel, and no request reaches the
			// server.
			if (ProfileManager.Instance.IsLoggedIn() && ProfileManager.Instance.ActiveSession.ProfileType == Save.Profiles.ProfileType.Local)
			{
				// hardcode reporting the local region for LAN play
				CallbackDispatcher.Publish(new GetLobbyChannelsResponse()
				{
					Channels = new List<LobbyChannelInfo>()
						{
							new LobbyChannelInfo(64u) { Name = "Local Network" }
						},
					ResponseCode = ResponseCode.Success
				});
				return;
			}

			var request = new GetLobbyChannelsAsync();
			Request<GetLobbyChannelsAsync, GetLobbyChannelsResponse>(request, reliable: false);
		}


		public void LobbyKeepalive(BTLobbyID lobbyId)
		{
			var request = new HostGameKeepaliveAsync()
			{
				LobbyId = lobbyId
			};
			Request<HostGameKeepaliveAsync, HostGameKeepaliveResponse>(request, reliable: true);
		}

		public void SetLobbyType(BTLobbyID lobbyId, GameLobbyType lobbyType)
		{
			var request = new SetLobbyTypeAsync()
			{
				LobbyId = lobbyId,
				LobbyType = lobbyType
			};
			Request<SetLobbyTypeAsync, SetLobbyTypeResponse>(request, reliable: false);
		}

		protected override void ConfigurePipeline(IPipeline pipeline)
		{
			// The callback is kept in a field and created when the pipeline is configured, before
			// any GetGames request is sent.
			m_GetGames = Callback<GetGamesResponse>.Create(OnGetGames);

			// Messages sent to the server are signed to ensure they are not tampered with
			BattleTechAuth.Enable(pipeline);

			// Messages recieved from the server are checked for signatures and security
			SHA256HMACValidation.Enable(pipeline);

			// Do all the stuff needed for standard BattleTech service responses
			BattleTechErrorEscalation.Enable(pipeline);
		}
	}
}
