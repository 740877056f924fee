/*
 * Holds one client's view of a network game: the local player, the remote and disconnected
 * players, the active contract and the lobby settings. IsHost and PlayerSlot read and write
 * through Player, and the readiness checks search AllPlayers.
 */
using System.Collections.Generic;
using System.Linq;
using BattleTech.Common.Models;

namespace BattleTech.Network.Models
{
	public class NetworkGameSession
	{
		/// <summary>
		/// IsHost and PlayerSlot dereference Player, which the constructor leaves unset, so Player
		/// must be assigned before either one is used.
		/// </summary>
		public bool IsHost
		{
			get
			{
				return this.Player.IsHost;
			}
			set
			{
				this.Player.IsHost = value;
			}
		}

		public int PlayerSlot
		{
			get
			{
				return this.Player.PlayerSlot;
			}
			set
			{
				this.Player.PlayerSlot = value;
			}
		}

		public NetworkPlayerInfo Player { get; set; }

		public List<NetworkPlayerInfo> RemotePlayers { get; set; }

		public List<NetworkPlayerInfo> DisconnectedPlayers { get; set; }

		public NetworkPlayerInfo[] AllPlayers
		{
			get
			{
				// Builds a new array on each call, with remote players first and the local player
				// last.
				return this.RemotePlayers.Concat(new NetworkPlayerInfo[]
				{
					this.Player
				}).ToArray<NetworkPlayerInfo>();
			}
		}

		public Contract ActiveContract { get; set; }

		public bool InitializationComplete { get; set; }

		public MultiplayerLobbySettings Settings { get; set; }

		public string TeamGUID
		{
			get
			{
				// Slot 0 yields an empty string. Slot 1 gets one fixed team GUID and every other
				// slot gets the other.
				if (this.PlayerSlot == INVALID_PLAYER_SLOT)
				{
					return string.Empty;
				}
				return (this.PlayerSlot != 1) ? "757173dd-b4e1-4bb5-9bee-d78e623cc867" : "bf40fd39-ccf9-47c4-94a6-061809681140";
			}
		}

		public NetworkGameSession()
		{
			this.RemotePlayers = new List<NetworkPlayerInfo>();
			this.DisconnectedPlayers = new List<NetworkPlayerInfo>();
		}

		public bool IsHostReady()
		{
			NetworkPlayerInfo host = Enumerable.FirstOrDefault<NetworkPlayerInfo>(this.AllPlayers, (NetworkPlayerInfo p) => p.IsHost);
			return host != null && host.IsReady;
		}

		public bool IsGuestReady(int? index = 0)
		{
			NetworkPlayerInfo guest = null;
			// Guests are all players not flagged as host, in AllPlayers order. An index past the
			// end returns false: with one guest, index 1 fails because 1 > 0. A null index takes
			// the first guest, or returns false when there is none.
			NetworkPlayerInfo[] guests = Enumerable.ToArray<NetworkPlayerInfo>(Enumerable.Where<NetworkPlayerInfo>(this.AllPlayers, (NetworkPlayerInfo p) => !p.IsHost));
			if (index != null)
			{
				if (index.Value > guests.Length - 1)
				{
					return false;
				}
				guest = guests[index.Value];
			}
			else
			{
				guest = guests.FirstOrDefault<NetworkPlayerInfo>();
			}
			return guest != null && guest.IsReady;
		}

		public const int INVALID_PLAYER_SLOT = 0;
	}
}
