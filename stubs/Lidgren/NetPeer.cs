// Stand-in for the UDP networking library Lidgren.Network: NetPeer over one .NET UDP socket (connect, approve, data, discovery, unconnected messages), only what src calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
    /// <summary>
    /// Datagrams are [kind][sender id][payload]. Data larger than one datagram goes in numbered
    /// fragments. Received messages queue up for ReadMessage.
    /// </summary>
    public class NetPeer
    {
        internal enum Kind : byte
        {
            Connect = 1,
            Approve,
            Deny,
            Data,
            Disconnect,
            Unconnected,
            DiscoveryRequest,
            DiscoveryResponse
        }

        private const int FragmentSize = 60000;
        private static readonly Random _random = new Random();

        private readonly ConcurrentQueue<NetIncomingMessage> _received = new ConcurrentQueue<NetIncomingMessage>();
        private readonly AutoResetEvent _messageArrived = new AutoResetEvent(false);
        /// <summary>
        /// Entries leave only on a Deny, a Disconnect or a Shutdown. There are no heartbeats, so a
        /// peer that goes silent stays Connected here, while Lidgren drops it after the configured
        /// connection timeout.
        /// </summary>
        private readonly Dictionary<IPEndPoint, NetConnection> _connections = new Dictionary<IPEndPoint, NetConnection>();
        private Socket _socket;
        private Thread _receiveThread;
        private int _nextMessageId;

        public NetPeerConfiguration Configuration { get; private set; }
        public long UniqueIdentifier { get; private set; }
        public int Port { get; private set; }
        public bool IsRunning { get { return _socket != null; } }

        public List<NetConnection> Connections
        {
            get { lock (_connections) return new List<NetConnection>(_connections.Values); }
        }

        public NetPeer(NetPeerConfiguration config)
        {
            Configuration = config;
            lock (_random)
                UniqueIdentifier = ((long)_random.Next() << 31) | (uint)_random.Next();
        }

        public void Start()
        {
            if (_socket != null)
                return;
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.EnableBroadcast = true;
            // Always binds IPv4 on every local address, unlike Lidgren, which binds to the
            // configuration's LocalAddress.
            socket.Bind(new IPEndPoint(IPAddress.Any, Configuration.Port));
            Port = ((IPEndPoint)socket.LocalEndPoint).Port;
            _socket = socket;
            _receiveThread = new Thread(ReceiveLoop) { IsBackground = true, Name = "Lidgren stand-in " + Configuration.AppIdentifier };
            _receiveThread.Start();
        }

        public void Shutdown(string bye)
        {
            foreach (NetConnection connection in Connections)
                connection.Disconnect(bye);
            Socket socket = _socket;
            _socket = null;
            if (socket != null)
                socket.Close();
        }

        public NetOutgoingMessage CreateMessage()
        {
            return new NetOutgoingMessage();
        }

        public NetOutgoingMessage CreateMessage(string content)
        {
            NetOutgoingMessage message = new NetOutgoingMessage();
            message.Write(content);
            return message;
        }

        public NetConnection Connect(IPEndPoint remoteEndPoint, NetOutgoingMessage hailMessage)
        {
            NetConnection connection;
            lock (_connections)
            {
                if (_connections.TryGetValue(remoteEndPoint, out connection) && connection.Status != NetConnectionStatus.Disconnected)
                    return connection;
                connection = new NetConnection(this, remoteEndPoint) { Status = NetConnectionStatus.InitiatedConnect };
                _connections[remoteEndPoint] = connection;
            }
            SendRaw(Kind.Connect, hailMessage == null ? new byte[0] : hailMessage.Data, remoteEndPoint);
            return connection;
        }

        public NetConnection GetConnection(IPEndPoint ep)
        {
            if (ep == null)
                return null;
            lock (_connections)
            {
                NetConnection connection;
                return _connections.TryGetValue(ep, out connection) ? connection : null;
            }
        }

        public bool ReadMessage(out NetIncomingMessage message)
        {
            return _received.TryDequeue(out message);
        }

        public NetIncomingMessage ReadMessage()
        {
            NetIncomingMessage message;
            return _received.TryDequeue(out message) ? message : null;
        }

        public NetIncomingMessage WaitMessage(int maxMillis)
        {
            if (_received.IsEmpty)
                _messageArrived.WaitOne(maxMillis);
            NetIncomingMessage message;
            // Only peeks, leaving the message queued so the caller must still ReadMessage it, and
            // waits at most once; Lidgren's WaitMessage takes the message out of the queue.
            return _received.TryPeek(out message) ? message : null;
        }

        /// <summary>
        /// Does nothing, since this stub keeps no pool of messages for Recycle to return them to,
        /// unlike Lidgren.
        /// </summary>
        public void Recycle(NetIncomingMessage message)
        {
        }

        /// <summary>
        /// Sends go out at once, so there is nothing to flush.
        /// </summary>
        public void FlushSendQueue()
        {
        }

        public void SendUnconnectedMessage(NetOutgoingMessage message, IPEndPoint recipient)
        {
            SendRaw(Kind.Unconnected, message.Data, recipient);
        }

        public void SendDiscoveryResponse(NetOutgoingMessage message, IPEndPoint recipient)
        {
            SendRaw(Kind.DiscoveryResponse, message == null ? new byte[0] : message.Data, recipient);
        }

        /// <summary>
        /// Asks every peer on the local network (and on this machine) listening on the port.
        /// </summary>
        public void DiscoverLocalPeers(int serverPort)
        {
            SendRaw(Kind.DiscoveryRequest, new byte[0], new IPEndPoint(IPAddress.Broadcast, serverPort));
            SendRaw(Kind.DiscoveryRequest, new byte[0], new IPEndPoint(IPAddress.Loopback, serverPort));
        }

        public bool DiscoverKnownPeer(IPEndPoint endPoint)
        {
            SendRaw(Kind.DiscoveryRequest, new byte[0], endPoint);
            return true;
        }

        internal void SendData(NetConnection connection, byte[] data)
        {
            int id = Interlocked.Increment(ref _nextMessageId);
            int count = Math.Max(1, (data.Length + FragmentSize - 1) / FragmentSize);
            for (int i = 0; i < count; i++)
            {
                int length = Math.Min(FragmentSize, data.Length - i * FragmentSize);
                byte[] payload = new byte[8 + length];
                BitConverter.GetBytes(id).CopyTo(payload, 0);
                BitConverter.GetBytes((ushort)i).CopyTo(payload, 4);
                BitConverter.GetBytes((ushort)count).CopyTo(payload, 6);
                Buffer.BlockCopy(data, i * FragmentSize, payload, 8, length);
                SendRaw(Kind.Data, payload, connection.RemoteEndPoint);
            }
        }

        internal void SendRaw(Kind kind, byte[] payload, IPEndPoint recipient)
        {
            Socket socket = _socket;
            if (socket == null)
                throw new NetException("The peer is not started.");
            byte[] datagram = new byte[9 + payload.Length];
            datagram[0] = (byte)kind;
            BitConverter.GetBytes(UniqueIdentifier).CopyTo(datagram, 1);
            Buffer.BlockCopy(payload, 0, datagram, 9, payload.Length);
            try
            {
                socket.SendTo(datagram, recipient);
            }
            catch (SocketException e)
            {
                Post(NetIncomingMessageType.WarningMessage, "Send to " + recipient + " failed: " + e.Message, null, recipient);
            }
        }

        internal void Post(NetIncomingMessageType type, byte[] data, NetConnection sender, IPEndPoint endPoint)
        {
            if (!Configuration.IsMessageTypeEnabled(type))
                return;
            _received.Enqueue(new NetIncomingMessage(type, data) { SenderConnection = sender, SenderEndPoint = endPoint });
            _messageArrived.Set();
        }

        internal void Post(NetIncomingMessageType type, string text, NetConnection sender, IPEndPoint endPoint)
        {
            NetOutgoingMessage buffer = new NetOutgoingMessage();
            buffer.Write(text);
            Post(type, buffer.Data, sender, endPoint);
        }

        internal void PostStatus(NetConnection connection, NetConnectionStatus status, string reason)
        {
            connection.Status = status;
            NetOutgoingMessage buffer = new NetOutgoingMessage();
            buffer.Write((byte)status);
            buffer.Write(reason);
            Post(NetIncomingMessageType.StatusChanged, buffer.Data, connection, connection.RemoteEndPoint);
            if (status == NetConnectionStatus.Disconnected)
            {
                lock (_connections)
                {
                    NetConnection current;
                    if (_connections.TryGetValue(connection.RemoteEndPoint, out current) && current == connection)
                        _connections.Remove(connection.RemoteEndPoint);
                }
            }
        }

        private void ReceiveLoop()
        {
            byte[] buffer = new byte[65536];
            while (true)
            {
                Socket socket = _socket;
                if (socket == null)
                    return;
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int length;
                try
                {
                    length = socket.ReceiveFrom(buffer, ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                if (length < 9)
                    continue;
                byte[] payload = new byte[length - 9];
                Buffer.BlockCopy(buffer, 9, payload, 0, payload.Length);
                try
                {
                    Handle((Kind)buffer[0], BitConverter.ToInt64(buffer, 1), payload, (IPEndPoint)from);
                }
                catch (Exception e)
                {
                    Post(NetIncomingMessageType.ErrorMessage, e.Message, null, (IPEndPoint)from);
                }
            }
        }

        private void Handle(Kind kind, long senderId, byte[] payload, IPEndPoint from)
        {
            if (senderId == UniqueIdentifier)
                return;
            NetConnection connection = GetConnection(from);
            switch (kind)
            {
                case Kind.Connect:
                    if (!Configuration.AcceptIncomingConnections || (connection != null && connection.Status == NetConnectionStatus.Connected))
                        return;
                    connection = new NetConnection(this, from)
                    {
                        RemoteUniqueIdentifier = senderId,
                        Status = NetConnectionStatus.RespondedAwaitingApproval,
                        RemoteHailMessage = new NetIncomingMessage(NetIncomingMessageType.Data, payload)
                    };
                    lock (_connections)
                        _connections[from] = connection;
                    if (Configuration.IsMessageTypeEnabled(NetIncomingMessageType.ConnectionApproval))
                        Post(NetIncomingMessageType.ConnectionApproval, payload, connection, from);
                    else
                        connection.Approve();
                    break;
                case Kind.Approve:
                    if (connection == null || connection.Status != NetConnectionStatus.InitiatedConnect)
                        return;
                    connection.RemoteUniqueIdentifier = senderId;
                    connection.RemoteHailMessage = new NetIncomingMessage(NetIncomingMessageType.Data, payload) { SenderConnection = connection, SenderEndPoint = from };
                    PostStatus(connection, NetConnectionStatus.Connected, "Connected");
                    break;
                case Kind.Deny:
                case Kind.Disconnect:
                    if (connection == null || connection.Status == NetConnectionStatus.Disconnected)
                        return;
                    PostStatus(connection, NetConnectionStatus.Disconnected, new NetIncomingMessage(NetIncomingMessageType.Data, payload).ReadString());
                    break;
                case Kind.Data:
                    if (connection == null || connection.Status != NetConnectionStatus.Connected)
                        return;
                    byte[] whole = connection.Reassemble(BitConverter.ToInt32(payload, 0), BitConverter.ToUInt16(payload, 4), BitConverter.ToUInt16(payload, 6), payload);
                    if (whole != null)
                        Post(NetIncomingMessageType.Data, whole, connection, from);
                    break;
                case Kind.Unconnected:
                    Post(NetIncomingMessageType.UnconnectedData, payload, connection, from);
                    break;
                case Kind.DiscoveryRequest:
                    Post(NetIncomingMessageType.DiscoveryRequest, payload, null, from);
                    break;
                case Kind.DiscoveryResponse:
                    Post(NetIncomingMessageType.DiscoveryResponse, payload, null, from);
                    break;
            }
        }
    }

    public class NetServer : NetPeer
    {
        public NetServer(NetPeerConfiguration config) : base(config)
        {
            config.AcceptIncomingConnections = true;
        }
    }

    public class NetClient : NetPeer
    {
        public NetClient(NetPeerConfiguration config) : base(config)
        {
        }
    }
}
