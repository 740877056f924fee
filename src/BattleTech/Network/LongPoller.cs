/*
 * Multiplexes message reading and sending for several listeners over one polling channel, driven
 * by a per-frame Update state machine. Each listener gets a generated socket ID and, once a
 * create-lobby response names its server token, a lobby ID; only listeners with a lobby are
 * included in reads and may send. Update checks that there are listeners, a server and a profile
 * with a session ticket, then starts the next queued send and, when no read is outstanding, issues
 * one read covering all lobby-bound listeners. Read, send, create-lobby and error responses return
 * through callbacks registered in the constructor, which advance the state, hand messages to
 * listeners and count consecutive failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Network.Services;
using BattleTech.Network.Services.Types;
using BattleTech.Common.Events;
using BattleTech.Common.Messages;
using ZENVORIA.Logging;
using BattleTech.Save;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Models;

namespace BattleTech.Network
{
	/// <summary>
	/// Owns the server pool passed to it: Dispose disposes that pool along with the four response
	/// callbacks.
	/// </summary>
	public class LongPoller : IDisposable
	{
		private static readonly ILog logger = Logger.GetLogger("Network.Core");
		private static readonly ILog trafficLogger = Logger.GetLogger("Network.Traffic");
		/// <summary>
		/// Threshold for both failure counters: read failures are reported on reaching it (the
		/// third in a row), send failures only after exceeding it (the fourth in a row).
		/// </summary>
		private static readonly int MAX_FAILURES = 3;

		/// <summary>
		/// The send in flight; while it is non-null no other send starts. It is queuedPosts[0] and
		/// stays at the head of the queue until the server confirms it.
		/// </summary>
		private PlayByPostSendAsync currentPost = null;
		/// <summary>
		/// Pending sends in order; the head is removed only on success, so a failed send is retried
		/// by the next Post.
		/// </summary>
		private List<PlayByPostSendAsync> queuedPosts = new List<PlayByPostSendAsync>();
		private readonly List<LongPollerListener> _listeners = new List<LongPollerListener>();
		/// <summary>
		/// Socket IDs of removed listeners, kept so that late read results for them are dropped
		/// silently instead of being logged as errors.
		/// </summary>
		private readonly List<string> _disconnectedListeners = new List<string>();

		private ServicesServerInfo activeServer = null;
		private PlayerProfile activeProfile = null;

		private readonly ServicesServerPool _serverPool;
		private readonly ProfileManager _profileManager;

		private Callback<PlayByPostReadResponse> m_ReadResponse;
		private Callback<PlayByPostSendResponse> m_SendResponse;
		private Callback<CreateLobbyResponse> m_CreateLobby;
		private Callback<ErrorResponse> m_ErrorResponse;

		private LongPollerState _state;

		public LongPollingStatistics Statistics { get; private set; }

		public LongPoller( ServicesServerPool serverPool, ProfileManager profileManager )
		{
			_serverPool = serverPool;
			_profileManager = profileManager;

			Statistics = new LongPollingStatistics();

			// Registered once per instance; Dispose destroys them, after which no responses reach
			// this object.
			m_ReadResponse = Callback<PlayByPostReadResponse>.Create( OnReadResponse );
			m_SendResponse = Callback<PlayByPostSendResponse>.Create( OnSendResponse );
			m_CreateLobby = Callback<CreateLobbyResponse>.Create( OnCreateLobby );
			m_ErrorResponse = Callback<ErrorResponse>.Create( OnErrorResponse );
		}

		private void OnErrorResponse(ErrorResponse response)
		{
			// Only an authorization failure (401) on a read or send request is handled here; other
			// errors are left to the other response handlers.
			if (response.HttpStatusCode != 401)
			{
				return;
			}

			if (response.RequestType != typeof(PlayByPostReadAsync) && response.RequestType != typeof(PlayByPostSendAsync))
			{
				return;
			}

			logger.LogError("Re-authorization attempts failed /w PlayByPost. Shutting Down.");
			foreach (LongPollerListener listener in _listeners)
			{
				// Only the listener that sent the in-flight post is told; if no post is in flight,
				// no listener is notified.
				if (currentPost != null && listener.SocketID == currentPost.SenderSocketToken && listener.ErrorCallback != null)
				{
					listener.ErrorCallback.Invoke(new LongPollerError { Error = response.Message });
				}
			}
		}

		private void OnCreateLobby(CreateLobbyResponse response)
		{
			if (response == null || response.LobbyId == null || string.IsNullOrEmpty(response.LobbyId.ServerToken))
			{
				logger.LogError("LobbyID for was null on create lobby.");
				return;
			}

			// Lobby responses are matched to a listener by server token; if several listeners
			// share a token, only the first one gets the lobby.
			LongPollerListener listener = _listeners.FirstOrDefault( l => l.ServerToken == response.LobbyId.ServerToken );
			if ( listener == null )
			{
				return;
			}

			// From here on the listener is included in reads and may send packets.
			listener.LobbyId = response.LobbyId;
		}

		private void OnSendResponse(PlayByPostSendResponse response)
		{
			if ( response.Success )
			{
				// On success the head of the queue is dropped; on failure it stays queued and is
				// retried.
				HandlePostResult();
				return;
			}

			if ( response == null || response.Errors == null )
			{
				HandlePostError( "Errors is null" );
				return;
			}

			// Only the first reported error is passed on.
			HandlePostError( response.Errors.FirstOrDefault() );
		}

		public LongPollerListener AddListener( string serverToken, Action<PlayByPostReadResponse.SocketMessageCache> responseCallback, Action<LongPollerError> errorCallback = null )
		{
			// The new listener has no lobby yet, so it neither reads nor sends until OnCreateLobby
			// assigns one.
			LongPollerListener l = new LongPollerListener()
			{
				Callback = responseCallback,
				ErrorCallback = errorCallback,
				ServerToken = serverToken,

				SocketID = CreateSocketID(),
			};

			logger.Log( "Added new LongPolling listener under SocketID: " + l.SocketID + " for server token: " + l.ServerToken );

			_listeners.Add( l );

			return l;
		}

		private void UpdateState( LongPollerState newState )
		{
			if ( newState == _state )
			{
				return;
			}

			// Transitions into or out of WaitingToPoll happen after every read and are not logged;
			// only the other transitions are.
			if ( newState != LongPollerState.WaitingToPoll && _state != LongPollerState.WaitingToPoll )
			{
				logger.Log( string.Format( "LongPolling system switching from state {0} to {1}.", _state, newState ) );
			}

			_state = newState;
		}

		public void Update( float deltaTime )
		{
			// Called once per frame; deltaTime is not used. Each waiting state re-checks only its
			// own condition and then returns to WaitingToPoll, which re-checks all of them in
			// order.
			switch ( _state )
			{
				case LongPollerState.WaitingForListeners:
					if ( _listeners.Count > 0 )
					{
						UpdateState( LongPollerState.WaitingToPoll );
					}
					break;

				case LongPollerState.WaitingForServer:
					activeServer = _serverPool.GetServer();
					if ( activeServer != null )
					{
						UpdateState( LongPollerState.WaitingToPoll );
					}
					break;

				case LongPollerState.WaitingForPlayerSession:
					activeProfile = _profileManager.ActiveSession;
					if ( activeProfile != null && !string.IsNullOrEmpty( activeProfile.BattleTechSessionTicket ) )
					{
						UpdateState( LongPollerState.WaitingToPoll );
					}
					break;

				case LongPollerState.WaitingToPoll:
				case LongPollerState.Polling:
					// Example: with listeners present but no server, the state goes from
					// WaitingToPoll to WaitingForServer; once GetServer returns one it goes back
					// to WaitingToPoll, and the profile check runs on the next frame.
					if ( _listeners.Count == 0 )
					{
						UpdateState( LongPollerState.WaitingForListeners );
						return;
					}

					activeServer = _serverPool.GetServer();
					if ( activeServer == null )
					{
						UpdateState( LongPollerState.WaitingForServer );
						return;
					}

					activeProfile = _profileManager.ActiveSession;
					if ( activeProfile == null || string.IsNullOrEmpty( activeProfile.BattleTechSessionTicket ) )
					{
						UpdateState( LongPollerState.WaitingForPlayerSession );
						return;
					}

					if ( _state == LongPollerState.WaitingToPoll || _state == LongPollerState.Polling )
					{
						// Sends are pumped every frame, even while a read is outstanding; Post
						// does nothing if a send is in flight or the queue is empty.
						Post( activeServer, activeProfile );
					}

					if ( _state == LongPollerState.WaitingToPoll )
					{
						// Only one read is outstanding at a time: Poll moves the state to Polling,
						// and OnReadResponse moves it back to WaitingToPoll.
						Poll( activeServer, activeProfile );
					}
					break;
			}
		}

		private void Poll(ServicesServerInfo server, PlayerProfile profile)
		{
			UpdateState( LongPollerState.Polling );

			// One batched request covers all lobby-bound listeners, each asking for messages after
			// its last seen index. If no listener has a lobby, the array is empty but is still
			// sent.
			PlayByPostReadAsync.ReadRequest[] readRequests = _listeners.Where(l => l.LobbyId != null).Select( l => new PlayByPostReadAsync.ReadRequest( l.LobbyId, l.SocketID)
			{
				LastMessageID = l.LastMessageIndex,
			} ).ToArray();

			BattleTechAPI.PlayByPost.Read(readRequests);
		}

		private void OnReadResponse( PlayByPostReadResponse response )
		{
			if ( !response.Success )
			{
				// Example: three failed reads in a row notify every listener's error callback on
				// the third failure, then reset the count; any successful read in between resets
				// the count to 0.
				if ( ++Statistics.ConsecutiveConnectionFailures >= MAX_FAILURES )
				{
					logger.LogError( "Max Poll failure reached" );

					// Copied first so that error callbacks calling RemoveListener do not change
					// the list being iterated.
					var listeners = _listeners.ToArray();
					for ( int i = 0; i < listeners.Length; i++ )
					{
						LongPollerListener listener = listeners[i];
						if ( listener.ErrorCallback != null )
						{
							listener.ErrorCallback.Invoke( new LongPollerError() { Error = response.Errors != null ? response.Errors.FirstOrDefault() : "Errors is null" } );
						}
					}

					Statistics.ConsecutiveConnectionFailures = 0;
				}

				// A failed read is retried on the next Update.
				UpdateState( LongPollerState.WaitingToPoll );
				return;
			}

			foreach ( PlayByPostReadResponse.SocketMessageCache messageCache in response.Messages )
			{
				if ( DebugBridge.TestToolsEnabled && trafficLogger.IsDebugEnabled )
				{
					trafficLogger.LogDebug(
						$"Long Polling Service Received {messageCache.Messages.Count} messages for socket {messageCache.SocketToken} and server {messageCache.LobbyId}"
						);
				}

				LongPollerListener listener = _listeners.FirstOrDefault( l => l.SocketID == messageCache.SocketToken );
				// Messages for a socket removed through RemoveListener are dropped silently;
				// messages for unknown sockets are logged.
				if ( listener == null && !_disconnectedListeners.Any( id => id == messageCache.SocketToken ) )
				{
					logger.LogError( string.Format( "Attempted to get messages for ServerToken {0} but no listener was found!", messageCache.LobbyId ) );
				}
				else if ( listener != null )
				{
					// Example: keys 5, 6 and 9 give 9; if the listener's last index is already 9
					// or higher, the whole batch is treated as stale and is not delivered. Max
					// throws on an empty message set.
					long latestMessageIndex = messageCache.Messages.Max( kvp => kvp.Key );
					if ( latestMessageIndex > listener.LastMessageIndex )
					{
						// Updated before the callback, so the next read asks only for newer
						// messages.
						listener.LastMessageIndex = latestMessageIndex;
						if ( listener.Callback != null )
						{ 
							listener.Callback( messageCache );
						}
					}
					else
					{
						logger.LogError( "Long Poller recieved a stale message" );
					}
				}
			}

			Statistics.ConsecutiveConnectionFailures = 0;

			UpdateState( LongPollerState.WaitingToPoll );
		}

		public void RemoveListener( string socketId )
		{
			LongPollerListener listener = _listeners.FirstOrDefault( l => l.SocketID == socketId );
			if ( listener == null )
			{
				return;
			}

			logger.LogDebug( "Long Poller has been instructed to disconnect socket ID: " + socketId );
			// The socket ID is remembered so that in-flight read results for it are ignored, and
			// the server is sent a REMOVE_LISTENER packet with an empty payload; without a lobby,
			// SendPacket only logs.
			_listeners.Remove( listener );

			_disconnectedListeners.Add( listener.SocketID );
			SendPacket( listener, PBPMessageType.REMOVE_LISTENER, new byte[0] );
		}

		private string CreateSocketID()
		{
			try
			{
				// The result takes the form machine name, colon, new GUID; if reading the machine
				// name throws, the GUID alone is used.
				string machineName = Environment.MachineName;
				string guid = Guid.NewGuid().ToString();

				return $"{machineName}:{guid}";
			}
			catch
			{
				return Guid.NewGuid().ToString();
			}
		}

		public void SendPacket( LongPollerListener listener, PBPMessageType messageType, byte[] data, string destinationSocketId = null )
		{
			// Packets for a listener without a lobby are dropped, not queued.
			if ( listener.LobbyId == null )
			{
				logger.LogError( "Received request to send playbypost message to listener that has not yet registered its lobby with BTSS." );
				return;
			}

			PlayByPostSendAsync sendRequest = new PlayByPostSendAsync()
			{
				LobbyId = listener.LobbyId,
				DestinationSocketToken = destinationSocketId,
				SenderSocketToken = listener.SocketID,
			};
			sendRequest.Messages.Add(new PBPPacket()
			{
				MessageType = messageType,
				Data = data,
				SenderSocketID = listener.SocketID,
			});

			// Queued before any other check, so that if no server or session is ready now, Update
			// sends it later.
			queuedPosts.Add(sendRequest);

			// A send is already in flight; this one waits behind the sends queued before it.
			if (currentPost != null)
			{
				return;
			}

			ServicesServerInfo server = _serverPool.GetServer();
			if (server == null)
			{
				logger.LogError("Unable to send LongPoll message. No connected servers available.");
				return;
			}

			PlayerProfile profile = _profileManager.ActiveSession;
			if (profile == null || string.IsNullOrEmpty(profile.BattleTechSessionTicket))
			{
				logger.LogError("Unable to send LongPoll message. No online profiles available.");
				return;
			}

			Post(server, profile);
		}

		private void Post(ServicesServerInfo server, PlayerProfile profile)
		{
			if (currentPost != null)
			{
				return;
			}

			if (queuedPosts.Count <= 0)
			{
				return;
			}

			// Peeked, not dequeued; HandlePostResult removes it on success.
			currentPost = queuedPosts[0];
			BattleTechAPI.PlayByPost.Send(currentPost.SenderSocketToken, currentPost.LobbyId, currentPost.Messages, currentPost.DestinationSocketToken);
		}

		private void HandlePostError( string errorMsg )
		{
			// Example: the fourth consecutive failure notifies the sender's error callback and
			// resets the count; the post stays queued and is retried by the next Update.
			if ( ++Statistics.ConsecutivePostFailures > MAX_FAILURES )
			{
				logger.LogError( "Max POST failure reached" );

				foreach ( LongPollerListener listener in _listeners )
				{
					if ( listener.SocketID == currentPost.SenderSocketToken && listener.ErrorCallback != null )
					{
						listener.ErrorCallback.Invoke( new LongPollerError() { Error = errorMsg } );
					}
				}

				Statistics.ConsecutivePostFailures = 0;
			}

			// Clearing this lets Post resend the same head of the queue.
			currentPost = null;
		}

		private void HandlePostResult()
		{
			logger.LogDebug( "Post success!" );

			Statistics.ConsecutivePostFailures = 0;

			queuedPosts.RemoveAt( 0 );

			currentPost = null;
		}

		public void Dispose()
		{
			// The injected pool is disposed here as well.
			if ( _serverPool != null )
			{
				_serverPool.Dispose();
			}

			if ( m_ErrorResponse != null )
			{
				m_ErrorResponse.Destroy();
				m_ErrorResponse = null;
			}

			if ( m_CreateLobby != null )
			{
				m_CreateLobby.Destroy();
				m_CreateLobby = null;
			}

			if ( m_ReadResponse != null )
			{
				m_ReadResponse.Destroy();
				m_ReadResponse = null;
			}

			if ( m_SendResponse != null )
			{
				m_SendResponse.Destroy();
				m_SendResponse = null;
			}
		}
	}
}
