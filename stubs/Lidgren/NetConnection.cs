// Stand-in for the UDP networking library Lidgren.Network: NetConnection, one remote peer of a NetPeer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Lidgren.Network
{
    public class NetConnection
    {
        private readonly NetPeer _peer;
        private readonly Dictionary<int, byte[][]> _fragments = new Dictionary<int, byte[][]>();

        public IPEndPoint RemoteEndPoint { get; private set; }
        public long RemoteUniqueIdentifier { get; internal set; }
        public NetConnectionStatus Status { get; internal set; }
        public NetIncomingMessage RemoteHailMessage { get; internal set; }
        public NetPeer Peer { get { return _peer; } }

        internal NetConnection(NetPeer peer, IPEndPoint remoteEndPoint)
        {
            _peer = peer;
            RemoteEndPoint = remoteEndPoint;
        }

        public void Approve()
        {
            Approve(null);
        }

        public void Approve(NetOutgoingMessage localHail)
        {
            if (Status != NetConnectionStatus.RespondedAwaitingApproval)
                return;
            _peer.SendRaw(NetPeer.Kind.Approve, localHail == null ? new byte[0] : localHail.Data, RemoteEndPoint);
            _peer.PostStatus(this, NetConnectionStatus.Connected, "Connected");
        }

        public void Deny()
        {
            Deny(string.Empty);
        }

        public void Deny(string reason)
        {
            SendReason(NetPeer.Kind.Deny, reason);
            Status = NetConnectionStatus.Disconnected;
            _peer.PostStatus(this, NetConnectionStatus.Disconnected, reason);
        }

        public void Disconnect(string byeMessage)
        {
            if (Status == NetConnectionStatus.Disconnected)
                return;
            SendReason(NetPeer.Kind.Disconnect, byeMessage);
            _peer.PostStatus(this, NetConnectionStatus.Disconnected, byeMessage);
        }

        public void SendMessage(NetOutgoingMessage msg, NetDeliveryMethod method, int sequenceChannel)
        {
            if (Status != NetConnectionStatus.Connected)
                throw new NetException("The connection is not connected.");
            // The delivery method and channel are ignored, so every message goes out as plain
            // datagrams with no resend or ordering, unlike Lidgren, which honours ReliableOrdered
            // and the other methods.
            _peer.SendData(this, msg.Data);
        }

        private void SendReason(NetPeer.Kind kind, string reason)
        {
            NetOutgoingMessage message = new NetOutgoingMessage();
            message.Write(reason);
            try
            {
                _peer.SendRaw(kind, message.Data, RemoteEndPoint);
            }
            catch (NetException)
            {
            }
        }

        /// <summary>
        /// Keeps the fragments of a data message until all have come; then returns the whole.
        /// </summary>
        internal byte[] Reassemble(int id, int index, int count, byte[] payload)
        {
            byte[] part = new byte[payload.Length - 8];
            Buffer.BlockCopy(payload, 8, part, 0, part.Length);
            if (count <= 1)
                return part;
            lock (_fragments)
            {
                byte[][] parts;
                if (!_fragments.TryGetValue(id, out parts))
                    _fragments[id] = parts = new byte[count][];
                parts[index] = part;
                foreach (byte[] p in parts)
                {
                    if (p == null)
                        return null;
                }
                _fragments.Remove(id);
                MemoryStream whole = new MemoryStream();
                foreach (byte[] p in parts)
                    whole.Write(p, 0, p.Length);
                return whole.ToArray();
            }
        }

        public override string ToString()
        {
            return "[NetConnection to " + RemoteEndPoint + " " + Status + "]";
        }
    }
}
