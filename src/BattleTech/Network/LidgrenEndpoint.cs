/*
 * Wraps a Lidgren NetPeer as a socket endpoint that connects out, accepts or denies incoming
 * connections, sends byte payloads, and turns polled Lidgren messages into SocketMessage objects
 * or NetworkEventMessage publications on the MessageCenter. An outgoing connect first sends an
 * unconnected Ping. Only the matching Pong runs the stored _onPong action that opens the real
 * Lidgren connection, while a one-second timer fails the attempt if the pool entry is not
 * Connected in time. ReadMessage is the polling entry point: it drains sends queued by SendMessage
 * and routes one incoming message through HandleMessage. The ConnectionPool holds the
 * SocketConnection records that GetConnection matches incoming messages against.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;
using BattleTech.Common.Models;
using BattleTech.Network.Models;
using BattleTech.Serialization;
using ZENVORIA.Logging;
using Lidgren.Network;
using NGettext;
using Newtonsoft.Json;
using Timer = System.Timers.Timer;

namespace BattleTech.Network
{
  public class LidgrenEndpoint : ISocketEndpoint
  {
    private readonly ConnectionPool _connectionPool;
    private readonly MessageCenter _messageCenter;
    private static readonly ILog logger = Logger.GetLogger("Network.Core");
    /// <summary>
    /// Callbacks waiting for the remote hail data of a connection, keyed by remote endpoint.
    /// OnConnectionStatusChanged runs all of an endpoint's callbacks once when it connects and then
    /// drops the entry; Disconnect and Shutdown drop entries too.
    /// </summary>
    private readonly Dictionary<IPEndPoint, List<Action<byte[]>>> _hailCallbacks = new Dictionary<IPEndPoint, List<Action<byte[]>>>();
    private IAuthenticationHandler _authenticationHandler;
    private NetPeer _peer;
    /// <summary>
    /// Set by Connect and run at most once, by the next Pong handled in HandleMessage, which then
    /// clears it. HandshakeTimerElapsed clears it when the handshake times out, and a newer Connect
    /// overwrites it.
    /// </summary>
    private Action _onPong;
    /// <summary>
    /// Created by each Ping and stopped either by the Connected status change or by its own first
    /// Elapsed event.
    /// </summary>
    private Timer _handshakeTimer;
    /// <summary>
    /// Holds sends that SendMessage could not make because the Lidgren connection was not yet
    /// Connected; ReadMessage drains it in first-in, first-out order.
    /// </summary>
    private ConcurrentQueue<Tuple<NetConnection, NetOutgoingMessage>> _queuedOutgoingMessages = new ConcurrentQueue<Tuple<NetConnection, NetOutgoingMessage>>();

    /// <inheritdoc />
    public NetPeerConfiguration Configuration { get; set; }

    /// <inheritdoc />
    public string UniqueIdentifier { get; private set; }

    /// <inheritdoc />
    public List<SocketConnection> Peers { get; private set; }

    /// <inheritdoc />
    public bool AcceptingConnections { get; private set; }

    /// <inheritdoc />
    public bool IsRunning
    {
      get
      {
        // Running means only that a peer object exists. Start assigns it and Shutdown clears it,
        // while OnAppShutdown shuts the peer down without clearing it.
        if (null == _peer)
          return false;
        return true;
      }
    }


    public LidgrenEndpoint(ConnectionPool connectionPool, MessageCenter messageCenter, bool acceptingConnections = false, int port = 0)
    {
      _connectionPool = connectionPool;
      _messageCenter = messageCenter;

      // Configure settings.
      Configuration = new NetPeerConfiguration("BattleTech");
      Configuration.AcceptIncomingConnections = acceptingConnections;
      // A port of 0 leaves the configuration's own port setting in place.
      if (port != 0)
        Configuration.Port = port;

      AcceptingConnections = acceptingConnections;

      // Lidgren only delivers message types that are enabled. HandleMessage has cases for the
      // first four; ConnectionLatencyUpdated messages fall through it and yield null.
      Configuration.EnableMessageType(NetIncomingMessageType.DiscoveryRequest);
      Configuration.EnableMessageType(NetIncomingMessageType.DiscoveryResponse);
      Configuration.EnableMessageType(NetIncomingMessageType.ConnectionApproval);
      Configuration.EnableMessageType(NetIncomingMessageType.UnconnectedData);
      Configuration.EnableMessageType(NetIncomingMessageType.ConnectionLatencyUpdated);

      // Subscribed for the endpoint's lifetime, so an application shutdown also shuts down the
      // peer.
      _messageCenter.AddSubscriber(MessageCenterMessageType.OnAppShutdown, OnAppShutdown);
    }

    private void OnAppShutdown(MessageCenterMessage message)
    {
      if (_peer == null)
        return;

      _peer.Shutdown("Application shutting down!");
    }

    /// <inheritdoc />
    public void ObliterateConnections()
    {
      NetPeer peer = GetNetPeer();
      if (peer == null)
        return;

      // Pending sends are flushed, and the peer waits up to 500 ms for a message before the
      // disconnects are issued.
      peer.FlushSendQueue();
      peer.WaitMessage(500);
      foreach (SocketConnection connection in _connectionPool.GetConnections(this))
      {
        NetConnection netConnection = peer.GetConnection(connection.IPEndPoint);
        if (netConnection == null || netConnection.Status == NetConnectionStatus.Disconnected)
          continue;

        // This exact reason string is matched in OnConnectionStatusChanged, so the resulting
        // Disconnected status change raises no event.
        netConnection.Disconnect("Obliterating connections!");
      }
      // All pool entries of this endpoint are removed, even where no live Lidgren connection was
      // found; a later status change for them therefore resolves to no SocketConnection.
      _connectionPool.RemoveConnections(this);
    }

    /// <summary>
    /// Virtual so a subclass can supply its own peer; Start is its caller here.
    /// </summary>
    public virtual NetPeer CreateNetPeer(NetPeerConfiguration configuration)
    {
      return new NetPeer(configuration);
    }

    public SocketConnection Connect(IPEndPoint endpoint, NetworkGameInfo targetServer, object outgoingHail = null, Action<byte[]> remoteHailCallback = null)
    {
      // Start must have run before this, since the peer is used with no null check.
      NetPeer peer = GetNetPeer();
      // Only a ConnectionHandshake is written into the hail; any other outgoingHail object leaves
      // the hail message empty.
      ConnectionHandshake handshake = outgoingHail as ConnectionHandshake;
      NetOutgoingMessage hail = peer.CreateMessage();
      if (handshake != null)
      {
        hail.Write(Serializer.Serialize(handshake, SerializationTarget.All));
      }

      // Establish handler for incoming hail.
      if (remoteHailCallback != null)
      {
        SubscribeHailCallback(endpoint, remoteHailCallback);
      }

      // Create our skeleton connection object.
      SocketConnection socketConnection = _connectionPool.CreateConnection(this, endpoint);
      socketConnection.Status = SocketConnectionStatus.Connecting;

      // Stored rather than run, so the Lidgren connect only happens after the remote side has
      // answered the Ping with a Pong in HandleMessage.
      _onPong = () =>
      {
        // Wait for pong to initiate handshake.
        NetConnection nConnection = peer.Connect(endpoint, hail);
        socketConnection.ID = nConnection.RemoteUniqueIdentifier;
      };

      Ping(endpoint);
      return socketConnection;
    }

    private void Ping(IPEndPoint endpoint)
    {
      // Each Ping starts a fresh one-second timer whose Elapsed event checks whether the handshake
      // finished.
      _handshakeTimer = new Timer(1000);
      _handshakeTimer.Elapsed += HandshakeTimerElapsed;
      _handshakeTimer.Start();
      // Let's establish whether or not we've got somebody open at the client info before we send the handshake.
      NetPeer peer = GetNetPeer();
      NetOutgoingMessage message = peer.CreateMessage();
      message.Write((byte)LidgrenUnconnectedData.Ping);
      // The remote peer's HandleMessage answers this byte with a Pong byte, which then runs
      // _onPong here.
      peer.SendUnconnectedMessage(message, endpoint);
    }

    private void HandshakeTimerElapsed(object sender, ElapsedEventArgs e)
    {
      // The handshake is judged by the first entry from GetConnections whose IsClient is false.
      // Entries created by connection approval set IsClient true and are never picked.
      SocketConnection connection = _connectionPool.GetConnections().FirstOrDefault(c => c.IsClient == false);
      if (connection != null && connection.Status != SocketConnectionStatus.Connected)
      {
        logger.LogError("Lidgren DirectConnect socket failed to complete connection handshake in time. Disconnecting");
        _onPong = null;
        _messageCenter.PublishMessage(new NetworkEventMessage()
        {
          Connection = connection,
          EventType = NetworkEventType.ConnectionFailed
        });
        // After ConnectionFailed is published, every connection of this endpoint is torn down.
        ObliterateConnections();
      }

      // Runs whether or not the attempt failed, so the timer fires at most once.
      StopHandshakeTimer();
    }

    private void StopHandshakeTimer()
    {
      if (_handshakeTimer == null)
        return;
      _handshakeTimer.Stop();
      _handshakeTimer.Dispose();
      _handshakeTimer = null;
    }

    /// <inheritdoc />
    public void DiscoverGames()
    {
      // A client's reset shuts the peer down, so discovery starts it again, as a connect does.
      if (!IsRunning)
        Start();
      NetPeer peer = GetNetPeer();
      peer.DiscoverLocalPeers(16052);
    }

    /// <inheritdoc />
    public void SetAuthenticationHandler(IAuthenticationHandler authenticationHandler)
    {
      _authenticationHandler = authenticationHandler;
    }

    private SocketMessage HandleMessage(NetPeer peer, NetIncomingMessage message)
    {
      // Resolved before the switch. For messages without a SenderConnection, such as discovery or
      // unconnected data, it is null.
      SocketConnection socketConnection = GetConnection(message);

      switch (message.MessageType)
      {
         // Requests to connect to our game.
        case NetIncomingMessageType.ConnectionApproval:
          // Handle Connection Approval messages.
          
          if (!AcceptingConnections)
          {
            // When not accepting, every request is denied before any pool entry is made.
            message.SenderConnection.Deny();
            return null;
          }
          logger.LogDebug("ConnectionApproval Request Received.");

          // Create our socket connection and make it available to the auth handler.
          socketConnection = _connectionPool.CreateConnection(this, message.SenderEndPoint, message.SenderConnection.RemoteUniqueIdentifier);
          // IsClient true marks the entry as a remote client of this endpoint;
          // OnConnectionStatusChanged uses it to report ClientDisconnected rather than
          // SuddenDisconnect.
          socketConnection.IsClient = true;


          try
          {
            // If we don't have an auth handler, we just approve the connection without extra data.
            ConnectionHandshake handshake = Serializer.Deserialize<ConnectionHandshake>(message.ReadBytes(message.LengthBytes), SerializationTarget.All);
            NetOutgoingMessage outgoingMessage = peer.CreateMessage();
            if (_authenticationHandler == null)
            {
              message.SenderConnection.Approve();
              socketConnection.Status = SocketConnectionStatus.Connected;

              // The ClientConnected event is handed to ThreadUtility.Synchronize together with a
              // check that the peer already holds a connection for this endpoint.
              ThreadUtility.Synchronize(() =>
              {
                _messageCenter.PublishMessage(new NetworkEventMessage()
                {
                  Connection = socketConnection,
                  EventType = NetworkEventType.ClientConnected
                });
              }, () => GetNetPeer().GetConnection(socketConnection.IPEndPoint) != null, 500f);

              // Approval never yields a SocketMessage; new clients surface only through the
              // published event.
              return null;
            }

            // Otherwise, allow the handler to approve the connection and provide an outgoing response.
            // Allow auth handler to respond to connection approval.
            ConnectionHandshakeResponse response = _authenticationHandler.HandleApprovalRequest(handshake, this, socketConnection);
            outgoingMessage.Write(Serializer.Serialize(response, SerializationTarget.All));
            if (response.IsAccepted)
            {
              message.SenderConnection.Approve(outgoingMessage);
              socketConnection.Status = SocketConnectionStatus.Connected;
              
              ThreadUtility.Synchronize(() =>
              {
                _messageCenter.PublishMessage(new NetworkEventMessage()
                {
                  Connection = socketConnection,
                  EventType = NetworkEventType.ClientConnected
                });
              }, () => GetNetPeer().GetConnection(socketConnection.IPEndPoint) != null, 500f);
            }
            else
            {
              // The handler's error is sent with the denial, and the entry is removed from the
              // pool again.
              message.SenderConnection.Deny(response.Error);
              _connectionPool.RemoveConnection(socketConnection);
              logger.Log("[SERVER] Denied client connection because: " + response.Error);
            }
          }
          catch (NetException e)
          {
            // Only NetException is handled here. Other exceptions reach the catch in ReadMessage,
            // which logs them.
            logger.Log("Access denied for incoming message.");
            message.SenderConnection.Deny("Access denied. Internal server error.");
            _connectionPool.RemoveConnection(socketConnection);
          }

          break;
        case NetIncomingMessageType.Data:
          List<byte> data = new List<byte>();
          // Read out my sourceroute first.
          // We do this to cull off the 3 bytes Lidgren uses internally.
          data.AddRange(message.ReadBytes(3));
          // Next we need to do an alignment, because the payload will mostly likely not fall on an even Byte barrier.
          // We do this because lidgren does not allow us to customize the payload with a source route without totally destroying its own attempts.
          message.SkipPadBits();
          // With the read starting at bit 0, three bytes leave the position byte-aligned. A
          // 10-byte message then reads 10 - 3 = 7 more bytes, and the payload keeps all 10,
          // leading three included.
          data.AddRange(message.ReadBytes(message.LengthBytes - message.PositionInBytes));
          return CreateMessage(message, data.ToArray());
        case NetIncomingMessageType.DiscoveryRequest:
          return CreateMessage(message);
        case NetIncomingMessageType.DiscoveryResponse:
          // The body is the JSON string written by SendDiscoveryResponse; it is passed on as UTF-8
          // bytes.
          string payload = message.ReadString();
          return CreateMessage(message, Encoding.UTF8.GetBytes(payload));
        case NetIncomingMessageType.Error:
        case NetIncomingMessageType.ErrorMessage:
          // Errors and debug output become published events rather than SocketMessages, so these
          // cases return null.
          ThreadUtility.Synchronize(() =>
          {
            _messageCenter.PublishMessage(new NetworkEventMessage()
            {
              EventType = NetworkEventType.ErrorMessage,
              Message = message.ReadString(),
              Connection = socketConnection
            });
          }, null, 500f);
          break;
        case NetIncomingMessageType.StatusChanged:
          OnConnectionStatusChanged(socketConnection, message);
          break;
        case NetIncomingMessageType.UnconnectedData:
          // The first byte selects the unconnected command; undefined values are logged and
          // dropped.
          byte type = message.ReadByte();
          if (!Enum.IsDefined(typeof(LidgrenUnconnectedData), type))
          {
            logger.LogError(message.SenderEndPoint + " attempted to send invalid unconnected data: " + type);
            break;
          }
          switch ((LidgrenUnconnectedData)type)
          {
            case LidgrenUnconnectedData.Ping:
              // Any sender is answered with a Pong, whether or not this endpoint accepts
              // connections.
              if (message.SenderEndPoint != null)
              {
                NetOutgoingMessage response = peer.CreateMessage();
                response.Write((byte) LidgrenUnconnectedData.Pong);
                peer.SendUnconnectedMessage(response, message.SenderEndPoint);
              }
              break;
            case LidgrenUnconnectedData.Pong:
              // A Pong with no pending connect is ignored, and clearing the action makes a
              // repeated Pong harmless.
              if (_onPong != null)
                _onPong();
              _onPong = null;
              break;
          }
          break;
        case NetIncomingMessageType.DebugMessage:
        case NetIncomingMessageType.WarningMessage:
        case NetIncomingMessageType.VerboseDebugMessage:
          ThreadUtility.Synchronize(() =>
          {
            _messageCenter.PublishMessage(new NetworkEventMessage()
            {
              EventType = NetworkEventType.DebugMessage,
              Message = message.ReadString(),
              Connection = socketConnection
            });
          }, null, 500f);
          break;
        
      }

      return null;
    }

    /// <inheritdoc />
    public SocketMessage ReadMessage()
    {
      NetPeer peer = GetNetPeer();
      if (peer == null)
        return null;

      // Try to dump any other messages to the queue.
      while (_queuedOutgoingMessages.TryPeek(out Tuple<NetConnection, NetOutgoingMessage> queuedMessage))
      {
        // The queue is only read from its head. Disconnected entries are dropped and connected
        // ones are sent; the first entry in any other state stops the loop, so later messages keep
        // their place behind it.
        if(queuedMessage.Item1.Status == NetConnectionStatus.Disconnected)
        {
          _queuedOutgoingMessages.TryDequeue(out queuedMessage);
        }
        else if (queuedMessage.Item1.Status == NetConnectionStatus.Connected)
        {
          _queuedOutgoingMessages.TryDequeue(out queuedMessage);
          // Uses the same delivery method and channel as SendMessage, so queued and direct sends
          // share one ordered stream.
          queuedMessage.Item1.SendMessage(queuedMessage.Item2, NetDeliveryMethod.ReliableOrdered, 1);
        }
        else
          break; // Break if there are any messages remaining that are still not in connected status.
      }

      // At most one incoming message is handled per call, and null also comes back when none is
      // waiting.
      if (!peer.ReadMessage(out NetIncomingMessage message))
        return null;

      try
      {
        SocketMessage _msg = HandleMessage(peer, message);
        // Recycled on both the success and the failure path once HandleMessage returns.
        peer.Recycle(message);
        return _msg;
      }
      catch (Exception ex)
      {
        logger.LogException("Core Message Handler Received Exception", ex);
        peer.Recycle(message);
        return null;
      }
    }

    public virtual void OnConnectionStatusChanged(SocketConnection socketConnection, NetIncomingMessage message)
    {
      // The first byte of a StatusChanged message is the new status, and a reason string follows
      // it.
      NetConnectionStatus status = (NetConnectionStatus)message.ReadByte();
      switch (status)
      {
        
        case NetConnectionStatus.Connected:
          // Short circuit the timer if we are able to connect well before it ends.
          StopHandshakeTimer();
          socketConnection.Status = SocketConnectionStatus.Connected;
          // Did somebody leave a message for us when the connection was established?
          if (message.SenderConnection.RemoteHailMessage != null)
          {
            // Find the data they left us.
            byte[] hailData = message.SenderConnection.RemoteHailMessage.Data;
            // Check if we've got a pending callback for this connection.
            if (_hailCallbacks.ContainsKey(socketConnection.IPEndPoint))
            {
              // Execute all callbacks for this connection.
              foreach (Action<byte[]> callback in _hailCallbacks[socketConnection.IPEndPoint])
              {
                // Each callback gets the raw hail bytes. When the approving side has an auth
                // handler, these hold the serialized ConnectionHandshakeResponse written in
                // HandleMessage.
                callback(hailData);
              }

              // Remove the callback.
              _hailCallbacks.Remove(socketConnection.IPEndPoint);
            }
          }

          // Published directly on this call's thread, unlike the ThreadUtility.Synchronize path
          // used for approvals.
          _messageCenter.PublishMessage(new NetworkEventMessage()
          {
            EventType = NetworkEventType.Connected,
            Connection = socketConnection,
            Message = message.ReadString()
          });
          break;
        case NetConnectionStatus.Disconnected:
          NetworkEventType eventType = NetworkEventType.Disconnected;
          // Only a missing or still Connecting entry reads the reason. A Connected one reports an
          // empty message, and any other status keeps the plain Disconnected type.
          string disconnectMessage = "";
          if (socketConnection == null)
          {
            eventType = NetworkEventType.Disconnected;
            disconnectMessage = message.ReadString();
          }
          else
          { 
            // Determine what type of disconnected message this is.
            if (socketConnection.Status == SocketConnectionStatus.Connecting)
            {
              eventType = NetworkEventType.ConnectionFailed;
              disconnectMessage = message.ReadString();
            }
            else if (socketConnection.Status == SocketConnectionStatus.Connected)
            {
              if (socketConnection.IsClient)
                eventType = NetworkEventType.ClientDisconnected;
              else
                eventType = NetworkEventType.SuddenDisconnect;
            }

            // The pool entry and its hail callbacks are removed before the entry is marked
            // Disconnected.
            Disconnect(socketConnection);
            socketConnection.Status = SocketConnectionStatus.Disconnected;
          }
          // Example: ObliterateConnections removes pool entries first, so its own disconnects
          // arrive with no entry, read the reason "Obliterating connections!" and are not
          // published.
          if(!disconnectMessage.Equals("Obliterating connections!"))
            _messageCenter.PublishMessage(new NetworkEventMessage()
            {
              EventType = eventType,
              Message = disconnectMessage,
              Connection = socketConnection
            });

          break;
      }
    }

    /// <inheritdoc />
    public void SendMessage(SocketConnection connection, byte[] message)
    {
      // The three checks throw rather than return, so callers must handle exceptions for a
      // foreign, closing or unknown connection.
      if(connection.Socket != this)
        throw new Exception("No connection exists by that ID on this endpoint.");

      if (connection.Status == SocketConnectionStatus.Disconnected || connection.Status == SocketConnectionStatus.Disconnecting)
        throw new Exception("Received invalid request to send message to closed or closing connection.");

      NetConnection netConnection = _peer.GetConnection(connection.IPEndPoint);
      if (netConnection == null)
        throw new Exception("Unable to find a connection in peer to endpoint " + connection.EndPoint);

      NetOutgoingMessage outgoingMessage = GetNetPeer().CreateMessage();
      outgoingMessage.Write(message);

      // A connection that exists but is not yet Connected gets the message queued for ReadMessage
      // to send later, not dropped.
      if (netConnection.Status != NetConnectionStatus.Connected)
      {
        _queuedOutgoingMessages.Enqueue(new Tuple<NetConnection, NetOutgoingMessage>(netConnection, outgoingMessage));
        logger.LogWarning("Received invalid request to send message while socket was in unavailable state. State was: " + netConnection.Status);
        return;
      }
      netConnection.SendMessage(outgoingMessage, NetDeliveryMethod.ReliableOrdered, 1);
    }

    ///<summary>
    /// Returns the Lidgren peer opened for the endpoint, if started.
    ///</summary>
    public virtual NetPeer GetNetPeer()
    {
      return _peer;
    }

    public virtual void Start()
    {
      // A second Start is logged and ignored instead of replacing the running peer.
      if (IsRunning)
      {
        logger.LogError("Attempted to start Lidgren socket while it was already running.");
        return;
      }

      try
      {
        _peer = CreateNetPeer(Configuration);
        _peer.Start();
      }
      catch (Exception e)
      {
        logger.LogException("Error while attempting to start lidgren socket.", e);
        // Startup failures are logged and also published as an ErrorMessage event with no
        // connection.
        ThreadUtility.Synchronize(() =>
        {
          _messageCenter.PublishMessage(new NetworkEventMessage()
          {
            EventType = NetworkEventType.ErrorMessage,
            Message = e.Message
          });
        }, null, 500f);
      }
    }

    protected static IPAddress GetLocalIPAddress()
    {
      // Returns null when no network is available or the host has no IPv4 address; otherwise
      // returns the first IPv4 address that DNS gives for the host name.
      if (!NetworkInterface.GetIsNetworkAvailable())
        return null;

      IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
      return host.AddressList.FirstOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetwork);
    }

    public bool IsConnected(SocketConnection connection)
    {
      // A missing peer, connection or endpoint counts as not connected, and lookup exceptions are
      // logged and also give false.
      if (_peer == null || connection == null || connection.EndPoint == null)
        return false;

      try
      {
        NetConnection netConnection = _peer.GetConnection(connection.IPEndPoint);
        if (netConnection == null)
          return false;

        return netConnection.Status == NetConnectionStatus.Connected;
      }
      catch (Exception e)
      {
        logger.LogException(e);
        return false;
      }
    }

    public void Shutdown()
    {
      if (_peer != null)
      {
        // Flushes and waits up to 500 ms before shutting the peer down, then clears it so
        // IsRunning is false and Start can create a new one.
        _peer.FlushSendQueue();
        _peer.WaitMessage(500);
        _peer.Shutdown("Socket is shutting down NOW!");
        _peer = null;
      }

      // Pool entries and hail callbacks are dropped even when no peer was running.
      _connectionPool.RemoveConnections(this);
      _hailCallbacks.Clear();
    }

    public void Disconnect(SocketConnection connection)
    {
      // Hail callbacks are removed first, so a later connect to the same endpoint starts with
      // none.
      if (connection != null && connection.EndPoint != null && _hailCallbacks != null && _hailCallbacks.ContainsKey(connection.IPEndPoint))
      {
        _hailCallbacks.Remove(connection.IPEndPoint);
      }
      // The pool entry is removed before the Lidgren disconnect, so the resulting status change
      // finds no entry for it.
      _connectionPool.RemoveConnection(connection);

      if (connection != null && connection.EndPoint != null)
      {
        NetConnection netConnection = _peer != null ? _peer.GetConnection(connection.IPEndPoint) : null;
        if (netConnection != null && netConnection.Status != NetConnectionStatus.Disconnected)
        {
          if (_peer != null)
          {
            _peer.FlushSendQueue();
            _peer.WaitMessage(500);
          }
          // Only a live Lidgren connection is disconnected; an unknown or already Disconnected one
          // just loses its pool entry.
          netConnection.Disconnect("Socket has forcefully closed this connection");
        }
      }
    }

    public void Kick(SocketConnection connection)
    {
      // Kicking is the same as Disconnect, with the same reason string sent.
      Disconnect(connection);
    }

    public void SubscribeHailCallback(IPEndPoint connection, Action<byte[]> callback)
    {
      // Several callbacks can wait on one endpoint, and each is run once when that endpoint
      // connects.
      if (!_hailCallbacks.ContainsKey(connection))
        _hailCallbacks.Add(connection, new List<Action<byte[]>>());

      _hailCallbacks[connection].Add(callback);
    }

    public void UnsubcribeHailCallback(IPEndPoint connection, Action<byte[]> callback)
    {
      // Removing a callback leaves the list in place even when it becomes empty.
      if (!_hailCallbacks.ContainsKey(connection))
        return;

      try
      {
        _hailCallbacks[connection].Remove(callback);
      }
      catch (Exception e)
      {
        logger.LogException(e);
      }
    }

    public void SendDiscoveryResponse(IPEndPoint endpoint, NetworkGameInfo gameInfo)
    {
      // The game info is sent as a JSON string, which the receiver's HandleMessage turns into
      // UTF-8 bytes for its DiscoveryResponse message.
      string discoveryPayload = JsonConvert.SerializeObject(gameInfo);
      NetPeer peer = GetNetPeer();
      NetOutgoingMessage response = peer.CreateMessage(discoveryPayload);
      peer.SendDiscoveryResponse(response, endpoint);
    }

    private SocketConnection GetConnection(NetIncomingMessage message)
    {
      SocketConnection connection = null;
      // First let's determine if we've got bonafide authentication where we can use the source
      // connection/port.
      if (null != message.SenderConnection)
      {
        // Messages are matched first by Lidgren's remote unique identifier, then by sender
        // endpoint.
        connection = _connectionPool.GetConnection(message.SenderConnection.RemoteUniqueIdentifier);
        // If we didn't get the connection by connection identifier, we're either in discovery phase, or
        // we're incoming and don't have a prior connection.
        // First let's check to see if there is a connection from this endpoint already.
        // If so, is the ID 0?  If so, update with the newly available ID.
        if (connection == null)
        {
          connection = _connectionPool.GetConnections().FirstOrDefault(c => object.Equals(c.IPEndPoint, message.SenderEndPoint));
          // An entry found by endpoint with ID 0 gets the identifier filled in, so the next
          // message from it matches by ID.
          if (connection != null && connection.ID == 0)
          {
            connection.ID = message.SenderConnection.RemoteUniqueIdentifier;
          }
        }
      }

      return connection;
    }

    private SocketMessage CreateMessage(NetIncomingMessage message, byte[] payload = null)
    {
      // Looked up again here, so the ID backfill in GetConnection can already apply.
      SocketConnection socketConnection = GetConnection(message);

      SocketMessage socketMessage = new SocketMessage(SocketMessageType.All)
      {
        AssociatedConnection = socketConnection,
        SourceEndpoint = message.SenderEndPoint,
        Socket = this,
        Payload = payload
      };

      switch (message.MessageType)
      {
        case NetIncomingMessageType.Data:
          socketMessage.MessageType = SocketMessageType.Data;
          break;
        case NetIncomingMessageType.UnconnectedData:
          socketMessage.MessageType = SocketMessageType.UnconnectedData;
          break;
        case NetIncomingMessageType.DiscoveryRequest:
          socketMessage.MessageType = SocketMessageType.DiscoveryRequest;
          break;
        case NetIncomingMessageType.DiscoveryResponse:
          socketMessage.MessageType = SocketMessageType.DiscoveryResponse;
          break;
        case NetIncomingMessageType.ConnectionApproval:
          socketMessage.MessageType = SocketMessageType.ConnectionApproval;
          break;
        // Types outside these five yield null.
        default:
          return null;
      }

      return socketMessage;
    }

    public void RegisterServer(NetworkGameInfo serverInfo)
    {
    }
  }
}
