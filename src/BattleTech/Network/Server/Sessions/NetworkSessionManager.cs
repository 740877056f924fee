/*
 * Keeps the server's list of player sessions. GetOrCreateSession either rebinds a returning
 * player's session to a new connection or creates a session with a fresh client token, a free slot
 * and a host flag, and then announces it. RemoveSession and EndSession take sessions out and
 * announce that too. Lookups go by client token, connection ID or session type. SetGameSession
 * supplies the state used to decide who hosts; until it is called, the slot 1 player is host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENVORIA.Extensions;
using ZENVORIA.Logging;

namespace BattleTech.Network.Server.Sessions
{
	public class NetworkSessionManager : INetworkSessionManager
	{

		private static readonly ILog logger = Logger.GetLogger("Network.Server");

		public NetworkSessionManager(NetworkMessageResolver messageResolver, MessageCenter messageCenter)
		{
			this._messageResolver = messageResolver;
			this._messageCenter = messageCenter;
		}

		public void SetGameSession(GameSessionState sessionState)
		{
			this._sessionState = sessionState;
		}

		/// <summary>
		/// Returns every session whose client token differs from the given one, as a new array.
		/// </summary>
		public NetworkSession[] GetOtherSessions(NetworkSession session)
		{
			return (from s in this._sessions
					where s.ClientToken != session.ClientToken
					select s).ToArray<NetworkSession>();
		}

		public NetworkSession GetOrCreateSession(SocketConnection connection, string playerHandle, string playerId, string serverToken, string mpHeraldryJson, string mpUnlockJson)
		{
			if (connection == null)
			{
				NetworkSessionManager.logger.LogError("Attempt to get or create a session without a valid SocketConnection entity.");
				return null;
			}
			// Handle, player ID and server token must all be non-empty. Otherwise the call logs an
			// error and returns null without creating anything.
			if (string.IsNullOrEmpty(playerHandle) || string.IsNullOrEmpty(playerId) || string.IsNullOrEmpty(serverToken))
			{
				NetworkSessionManager.logger.LogError("Invalid attempt to get or create a session with incomplete information. Values were:" + Environment.NewLine + "Player Handle: " + playerHandle + Environment.NewLine + "Player ID: " + playerId + Environment.NewLine + "Server Token: " + serverToken);
				return null;
			}
			// A session is reused when it has the same connection or the same player ID, and in
			// both cases the same server token. A player reconnecting on a new connection keeps
			// their session, slot and client token, and only the connection and socket are
			// replaced. No change message is published when a session is reused.
			NetworkSession networkSession = (from s in this._sessions
											 where ((s.Connection == connection || s.PlayerID == playerId) && s.GetServerToken() == serverToken)
											 select s).FirstOrDefault<NetworkSession>();
			if (networkSession != null)
			{
				networkSession.Connection = connection;
				networkSession.Socket = connection.Socket;
				return networkSession;
			}
			// New sessions are always of player type and take their token from
			// GenerateClientToken.
			NetworkSession newSession = new NetworkSession(playerId, NetworkSessionType.Player, serverToken, this.GenerateClientToken(), this._messageResolver);
			this._sessions.Add(newSession);
			// The slot is the lowest free 1-based number: the first session gets slot 1, the
			// second gets slot 2.
			int slot = 1;
			while (this._sessions.Any((NetworkSession s) => s != newSession && s.PlayerInfo.PlayerSlot == slot))
			{
				slot++;
			}
			newSession.PlayerInfo.PlayerSlot = slot;
			newSession.PlayerInfo.HeraldryDefJson = mpHeraldryJson;
			newSession.PlayerInfo.MPUnlockJson = mpUnlockJson;
			newSession.PlayerInfo.Handle = playerHandle;
			newSession.Connection = connection;
			newSession.Socket = connection.Socket;
			// Without game session state, the slot 1 player hosts. With it, the host is whoever's
			// ID matches the state's host player ID, whatever their slot.
			if (this._sessionState == null)
			{
				newSession.PlayerInfo.IsHost = (newSession.PlayerInfo.PlayerSlot == 1);
			}
			else
			{
				newSession.PlayerInfo.IsHost = (this._sessionState.HostPlayerID == playerId);
			}
			NetworkSessionManager.logger.LogDebug(string.Format("Session Manager creating new player session for {0} (ID#{1}) slot #{2} using connection {3}. Is player host: {4}", new object[]
			{
				newSession.PlayerInfo.Handle,
				newSession.PlayerInfo.PlayerID,
				newSession.PlayerInfo.PlayerSlot,
				newSession.Socket.GetType().Name,
				newSession.PlayerInfo.IsHost
			}));
			// Subscribers learn of the new session only after all of its fields are set.
			this._messageCenter.PublishMessage(new NetworkSessionChanged(CRUDOperationType.Added, newSession));
			return newSession;
		}

		public void EndSession(string clientToken, string reason = null)
		{
			// An unknown token is ignored. Otherwise the session is removed, which publishes the
			// change, before its socket disconnects the connection.
			NetworkSession networkSession = (from s in this._sessions
											 where s.ClientToken == clientToken
											 select s).FirstOrDefault<NetworkSession>();
			if (networkSession == null)
			{
				return;
			}
			this.RemoveSession(networkSession);
			networkSession.Socket.Disconnect(networkSession.Connection);
		}

		public NetworkSession GetSession(string clientToken)
		{
			NetworkSession networkSession = (from s in this._sessions
											 where s.ClientToken == clientToken
											 select s).FirstOrDefault<NetworkSession>();
			// A missing token logs an error and returns null, so callers must check the result.
			if (networkSession == null)
			{
				NetworkSessionManager.logger.LogError("Attempt to get session for client token " + clientToken + " failed as no session with that token currently exists.");
			}
			return networkSession;
		}

		public NetworkSession GetSession(SocketConnection connection)
		{
			if (connection == null)
			{
				NetworkSessionManager.logger.LogError("Invalid attempt to get session, null socket connection provided as search parameters.");
				return null;
			}
			// Matches on connection ID, not on the connection object as GetOrCreateSession does.
			NetworkSession networkSession = (from s in this._sessions
											 where s.Connection.ID == connection.ID
											 select s).FirstOrDefault<NetworkSession>();
			if (networkSession == null)
			{
				NetworkSessionManager.logger.LogError("Invalid socket connection provided or session unable to be found for connection with ID: " + connection.ID);
			}
			return networkSession;
		}

		public NetworkSession[] GetSessionsOfType(NetworkSessionType type)
		{
			return (from s in this._sessions
					where s.SessionType == type
					select s).ToArray<NetworkSession>();
		}

		/// <summary>
		/// Returns a new array, so callers cannot change the manager's list through it.
		/// </summary>
		public NetworkSession[] GetSessions()
		{
			return this._sessions.ToArray();
		}

		public void RemoveSession(NetworkSession session)
		{
			NetworkSessionManager.logger.LogDebug(string.Format("Session Manager removing session for player {0} (ID#{1})", session.PlayerInfo.Handle, session.PlayerID));
			this._sessions.Remove(session);
			this._messageCenter.PublishMessage(new NetworkSessionChanged(CRUDOperationType.Removed, session));
		}

		/// <summary>
		/// Being virtual, this can be overridden; by default each call returns a new random GUID
		/// string.
		/// </summary>
		public virtual string GenerateClientToken()
		{
			return Guid.NewGuid().ToString();
		}

		private readonly NetworkMessageResolver _messageResolver;

		private readonly MessageCenter _messageCenter;

		/// <summary>
		/// Null until SetGameSession is called; GetOrCreateSession reads it to choose the host.
		/// </summary>
		private GameSessionState _sessionState;

		/// <summary>
		/// Sessions in the order they were added; the slot search and every lookup scan this list.
		/// </summary>
		private readonly List<NetworkSession> _sessions = new List<NetworkSession>();
	}
}
