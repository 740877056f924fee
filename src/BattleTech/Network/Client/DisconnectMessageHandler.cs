/*
 * Reacts to a player leaving a network game. If the leaving player's ID matches the local profile
 * session's ID, it only publishes a disconnect for the local player. Otherwise it logs the
 * departure, moves that player from the session's remote list to its disconnected list, and
 * publishes a disconnect for them.
 */
using System;
using System.Linq;
using BattleTech.Network.Models.Messages;
using BattleTech.Save;
using ZENVORIA.Logging;

namespace BattleTech.Network.Client
{
	public class DisconnectMessageHandler : INetworkMessageHandler, IDisposable
	{
		private static readonly ILog logger = Logger.GetLogger("Network.Client");

		private readonly MessageCenter _messageCenter;

		private readonly NetworkGameInstance _networkGameInstance;

		private readonly ProfileManager _profileManager;

		public DisconnectMessageHandler(MessageCenter messageCenter, NetworkGameInstance networkGameInstance, ProfileManager profileManager)
		{
			this._messageCenter = messageCenter;
			this._networkGameInstance = networkGameInstance;
			this._profileManager = profileManager;
		}

		public void HandleMessage(SocketConnection sender, Models.Messages.NetworkMessage message)
		{
			LeaveGameNetworkMessage disconnectMessage = (LeaveGameNetworkMessage)message;
			// A leave message carrying the local player's own ID stops here, so the remote and
			// disconnected lists stay unchanged.
			if (disconnectMessage.PlayerID == this._profileManager.ActiveSession.ID)
			{
				this._messageCenter.PublishMessage(new PlayerDisconnectedMessage
				{
					DisconnectReason = disconnectMessage.Reason,
					Player = this._networkGameInstance.ActiveSession.Player
				});
				return;
			}
			DisconnectMessageHandler.logger.Log(string.Format("{0} (Player ID: {1}) has left the game!", disconnectMessage.PlayerHandle, disconnectMessage.PlayerID));
			Common.Models.NetworkPlayerInfo networkPlayerInfo = this._networkGameInstance.ActiveSession.RemotePlayers.FirstOrDefault((Common.Models.NetworkPlayerInfo p) => p.PlayerID == disconnectMessage.PlayerID);
			// Remove followed by Add moves the same entry, so the player stays on record as
			// disconnected instead of vanishing from the session.
			this._networkGameInstance.ActiveSession.RemotePlayers.Remove(networkPlayerInfo);
			this._networkGameInstance.ActiveSession.DisconnectedPlayers.Add(networkPlayerInfo);
			this._messageCenter.PublishMessage(new PlayerDisconnectedMessage
			{
				DisconnectReason = disconnectMessage.Reason,
				Player = networkPlayerInfo
			});
		}

		/// <summary>
		/// There is nothing to release, since the constructor subscribes to nothing.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
