/*
 * Manages one peer link that sends over a single socket: it builds handshake, data, ack and
 * disconnect packets, packs outgoing messages into fixed-size packets, and keeps reliable packets
 * in a timed queue until the peer acknowledges their random packet ids. Callers queue messages
 * with Fragment, flush them with SendAcks, SendUnreliable and SendReliable, and call SendResends
 * periodically. Incoming acks and fragments arrive through ReceivedAck and Reassemble. Buffers
 * come from the shared pooling object, and the socket reports each finished send through
 * SendCompleted, which decides whether the buffer goes back to the pool. Each shared collection is
 * guarded by locking the collection itself.
 */
using System;
using System.Collections.Generic;
using ZENVORIA.Util;

namespace ZENVORIA.Net
{
    public class QNETDescriptor : IQSocketMonitor
    {
        /// <summary>
        /// First byte of every packet this class writes, telling the packet kinds apart.
        /// </summary>
        private const byte MSG_DATA = 1;
        private const byte MSG_ACK = 2;
        private const byte MSG_CONNECT_SYN = 3;
        private const byte MSG_CONNECT_SYNACK = 4;
        private const byte MSG_CONNECT_ACK = 5;
        private const byte MSG_DISCONNECT = 6;

        /// <summary>
        /// Starts at CONNECTING_SYN in the constructor. Disconnect and Shutdown set DISCONNECTING,
        /// and Disconnect only sends a disconnect packet when it reads CONNECTED.
        /// </summary>
        internal QNETDescriptorState state;
        public bool DoConnectedCallback;
        public bool DoDisconnectedCallback;
        /// <summary>
        /// Compared by reference in Compare; this class never sends on it.
        /// </summary>
        private IQSocket rcvSocket;
        private IQSocket sndSocket;
        private IQNETPooling pooling;
        /// <summary>
        /// Earliest time, on the same clock as the time arguments and in seconds, at which another
        /// throttled handshake packet may go out.
        /// </summary>
        private float nextConnectTime;
        /// <summary>
        /// Capacity of every data and ack packet buffer. Combine and AddSendAck only append while
        /// the write position stays within it.
        /// </summary>
        private ushort packetSize;
        /// <summary>
        /// Largest piece that Fragment gives a packet of its own when it splits a message.
        /// </summary>
        private ushort maxPayloadSize;

        internal IQSocket RcvSocket
        {
            get { return rcvSocket; }
            set { rcvSocket = value; }
        }

        public string Name { get; private set; }

        /// <summary>
        /// Ids of our packets that the peer has acknowledged. SendResends removes each id when it
        /// finds it, so an id counts only once.
        /// </summary>
        private HashSet<ulong> receivedAcks = new HashSet<ulong>();
        /// <summary>
        /// Fragments received so far for each message id, kept sorted by fragment offset until the
        /// message is complete.
        /// </summary>
        private Dictionary<uint, List<BufferContainer>> reassembly = new Dictionary<uint, List<BufferContainer>>();
        /// <summary>
        /// Packets waiting for the next flush. Each packet's offset is both its current length and
        /// its write position.
        /// </summary>
        private List<BufferContainer> unreliable = new List<BufferContainer>(20);
        private List<BufferContainer> reliable = new List<BufferContainer>(20);
        /// <summary>
        /// Reliable packets already sent, held in order of resend deadline until they are
        /// acknowledged.
        /// </summary>
        private Queue<BufferContainer> resends = new Queue<BufferContainer>(20);
        /// <summary>
        /// Outgoing ack packets, each a type byte followed by as many packet ids as fit.
        /// </summary>
        private List<BufferContainer> sendAcks = new List<BufferContainer>(20);

        public QNETDescriptor(string name, IQNETPooling pooling, IQSocket socket, ushort packetSize, ushort maxPayloadSize)
        {
            Name = name;
            this.pooling = pooling;
            this.packetSize = packetSize;
            this.maxPayloadSize = maxPayloadSize;
            sndSocket = socket;
            // Registers for send completions so that sent buffers can return to the pool.
            sndSocket.Monitor = this;
            state = QNETDescriptorState.CONNECTING_SYN;
        }

        internal bool Compare(IQSocket rcvSocket)
        {
            // Identity comparison, so a different socket object that compares equal does not
            // match.
            return ReferenceEquals(this.rcvSocket, rcvSocket);
        }

        private void PutPacketList(List<BufferContainer> packets)
        {
            lock (packets)
            {
                for (int i = 0; i < packets.Count; i++)
                {
                    pooling.PutBufferContainer(packets[i]);
                }
                packets.Clear();
            }
        }

        internal void Shutdown(string reason = null)
        {
            // The state changes first, so the descriptor reads as disconnecting even if the socket
            // is already gone.
            state = QNETDescriptorState.DISCONNECTING;
            // The null check means repeated calls, such as the finalizer after a completed
            // disconnect, dispose the socket only once.
            if (sndSocket != null)
            {
                sndSocket.Dispose();
                sndSocket = null;
            }
            // Logs only when both reason and name are set, so the finalizer's call stays silent.
            if (!string.IsNullOrEmpty(reason) && !string.IsNullOrEmpty(Name))
            {
                QNET.logger.Log("[QNETDescriptor] Shutdown(" + reason + ") " + Name);
            }
        }

        internal void ReceivedAck(ulong value)
        {
            lock (receivedAcks)
            {
                receivedAcks.Add(value);
            }
        }

        internal bool CheckAckAndRemove(ulong value)
        {
            lock (receivedAcks)
            {
                return receivedAcks.Remove(value);
            }
        }

        /// <summary>
        /// Batches ack ids: the value goes into the first pending ack packet with room for another
        /// ulong, and a new packet starts only when none has room. For example, if a ulong takes 8
        /// bytes and packetSize is 25, ids end at offsets 9, 17 and 25, and a fourth id starts a
        /// new packet.
        /// </summary>
        internal void AddSendAck(ulong value)
        {
            lock (sendAcks)
            {
                for (int i = 0; i < sendAcks.Count; i++)
                {
                    BufferContainer packet = sendAcks[i];
                    if (packet.offset + Serialization.STORAGE_SPACE_ULONG <= packetSize)
                    {
                        Serialization.PutULong(value, packet.bytes, ref packet.offset, 0);
                        return;
                    }
                }
            }

            // The new packet is built outside the lock, and its container's offset records the
            // bytes written so far.
            int offset = 0;
            byte[] bytes = pooling.GetByteArray(packetSize);
            Serialization.PutByte(MSG_ACK, bytes, ref offset, 0);
            Serialization.PutULong(value, bytes, ref offset, 0);
            BufferContainer ackPacket = pooling.GetBufferContainer(bytes, offset, 0, 0, this);
            lock (sendAcks)
            {
                sendAcks.Add(ackPacket);
            }
        }

        /// <summary>
        /// Stores one received fragment of message msgid and returns the whole message once the
        /// fragments cover 0 to msgSize with no gap; otherwise it returns null. The fragment is
        /// copied into its own pooled array, so the caller's buffer is not kept.
        /// </summary>
        internal BufferContainer Reassemble(byte[] bytes, int offset, int size, uint msgid, ushort msgSize, ushort fragmentOffset, ushort fragmentSize)
        {
            // Rejects fragments that would read past the source array or write past the end of the
            // message.
            if (bytes == null || offset < 0 || offset > bytes.Length - fragmentSize)
            {
                return null;
            }
            if (fragmentOffset + fragmentSize > msgSize)
            {
                return null;
            }
            byte[] message = null;
            lock (reassembly)
            {
                List<BufferContainer> fragments = null;
                reassembly.TryGetValue(msgid, out fragments);

                byte[] fragmentBytes = pooling.GetByteArray(fragmentSize);
                Buffer.BlockCopy(bytes, offset, fragmentBytes, 0, fragmentSize);
                BufferContainer fragment = pooling.GetBufferContainer(fragmentBytes, 0, fragmentOffset, fragmentSize, this);

                // The first fragment of a message only opens the entry; completeness is checked
                // from the second fragment on.
                if (fragments == null)
                {
                    fragments = new List<BufferContainer>();
                    fragments.Add(fragment);
                    reassembly[msgid] = fragments;
                    return null;
                }

                // Insertion keeps the list sorted by fragment offset. A fragment whose offset
                // equals an existing one goes after it.
                bool inserted = false;
                for (int i = 0; i < fragments.Count; i++)
                {
                    if (fragmentOffset < fragments[i].fragmentOffset)
                    {
                        fragments.Insert(i, fragment);
                        inserted = true;
                        break;
                    }
                }
                if (!inserted)
                {
                    fragments.Add(fragment);
                }

                // Walks the sorted fragments, tracking where the covered bytes end; a fragment
                // starting beyond that end is a gap. For example, msgSize 300 with fragments at 0
                // (size 200) and 200 (size 100) gives end 200, then 300, so the message is
                // complete. Fragments at 0 and 250 stop at the gap after 200.
                int end = 0;
                for (int i = 0; i < fragments.Count; i++)
                {
                    BufferContainer part = fragments[i];
                    if (part.fragmentOffset > end)
                    {
                        return null;
                    }
                    end = part.fragmentOffset + part.size;
                }
                if (end < msgSize)
                {
                    return null;
                }

                message = pooling.GetByteArray(msgSize);
                // Copies from back to front so that RemoveAt never shifts the remaining items;
                // each part then goes back to the pool.
                for (int i = fragments.Count - 1; i >= 0; i--)
                {
                    BufferContainer part = fragments[i];
                    fragments.RemoveAt(i);
                    Buffer.BlockCopy(part.bytes, part.offset, message, part.fragmentOffset, part.size);
                    pooling.PutBufferContainer(part);
                }
                fragments.Clear();
                reassembly.Remove(msgid);
            }
            // Built outside the lock as one container with offset 0, fragment offset 0 and size
            // msgSize.
            return pooling.GetBufferContainer(message, 0, 0, msgSize, this);
        }

        /// <summary>
        /// Throttles handshake packets to at most one per ms milliseconds. For example, time 5.0
        /// with ms 500 allows a send and sets the next time to 5.5, so a call at 5.2 returns false.
        /// </summary>
        private bool IsConnectTime(float time, uint ms)
        {
            if (time >= nextConnectTime)
            {
                nextConnectTime = time + ms / 1000f;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The array is sized exactly for the type byte plus the serialized player string.
        /// </summary>
        internal void SendConnectSyn(string player, float time, uint ms)
        {
            if (!IsConnectTime(time, ms))
            {
                return;
            }
            int length = Serialization.STORAGE_SPACE_BYTE + Serialization.StorageSpaceString(player);
            int offset = 0;
            byte[] bytes = pooling.GetByteArray(length);
            Serialization.PutByte(MSG_CONNECT_SYN, bytes, ref offset, 0);
            Serialization.PutString(player, bytes, ref offset, 0);
            // Sent with a null token, so SendCompleted returns the raw array to the pool.
            SendBuffer(bytes, offset, false);
        }

        /// <summary>
        /// Sends immediately with no throttle; the overload below adds the IsConnectTime limit for
        /// repeated sends.
        /// </summary>
        internal void SendConnectSynAck(string player)
        {
            int length = Serialization.STORAGE_SPACE_BYTE + Serialization.StorageSpaceString(player);
            int offset = 0;
            byte[] bytes = pooling.GetByteArray(length);
            Serialization.PutByte(MSG_CONNECT_SYNACK, bytes, ref offset, 0);
            Serialization.PutString(player, bytes, ref offset, 0);
            SendBuffer(bytes, offset, false);
        }

        internal void SendConnectSynAck(string player, float time, uint ms)
        {
            if (!IsConnectTime(time, ms))
            {
                return;
            }
            SendConnectSynAck(player);
        }

        internal void SendConnectAck()
        {
            int length = Serialization.STORAGE_SPACE_BYTE;
            int offset = 0;
            byte[] bytes = pooling.GetByteArray(length);
            Serialization.PutByte(MSG_CONNECT_ACK, bytes, ref offset, 0);
            SendBuffer(bytes, offset, false);
        }

        /// <summary>
        /// Per-message header inside a data packet: message id, total message size, fragment offset
        /// and fragment size, in that order.
        /// </summary>
        private static void AddMessageHeader(byte[] bytes, ref int offset, uint msgId, ushort msgSize, ushort fragOffset, ushort fragSize)
        {
            Serialization.PutUInt(msgId, bytes, ref offset, 0);
            Serialization.PutUShort(msgSize, bytes, ref offset, 0);
            Serialization.PutUShort(fragOffset, bytes, ref offset, 0);
            Serialization.PutUShort(fragSize, bytes, ref offset, 0);
        }

        /// <summary>
        /// Appends one message or fragment to the first pending packet with room for its header and
        /// payload, or else starts a new packet. Several small messages can therefore share one
        /// packet and one packet id.
        /// </summary>
        private void Combine(List<BufferContainer> packets, byte[] bytes, int offset, uint msgId, ushort msgSize, ushort fragOffset, ushort fragSize, bool reliable)
        {
            bool combined = false;
            lock (packets)
            {
                for (int i = 0; i < packets.Count; i++)
                {
                    BufferContainer packet = packets[i];
                    if (QNET.HeaderMessageSize + fragSize <= packetSize - packet.offset)
                    {
                        AddMessageHeader(packet.bytes, ref packet.offset, msgId, msgSize, fragOffset, fragSize);
                        Buffer.BlockCopy(bytes, offset, packet.bytes, packet.offset, fragSize);
                        packet.offset += fragSize;
                        combined = true;
                        break;
                    }
                }
            }
            if (combined)
            {
                return;
            }

            // The list is locked again because the new packet was built outside the first lock.
            BufferContainer newPacket = NewPacket(bytes, offset, msgId, msgSize, fragOffset, fragSize, reliable);
            lock (packets)
            {
                packets.Add(newPacket);
            }
        }

        /// <summary>
        /// Starts a data packet with a type byte, a random packet id that acks refer to, a reliable
        /// flag, then the first message header and payload. Reliable packets set freeOnSend to
        /// false because the resend queue still needs them after sending.
        /// </summary>
        private BufferContainer NewPacket(byte[] bytes, int offset, uint msgId, ushort msgSize, ushort fragOffset, ushort fragSize, bool reliable)
        {
            byte[] packetBytes = pooling.GetByteArray(packetSize);
            int packetOffset = 0;
            Serialization.PutByte(MSG_DATA, packetBytes, ref packetOffset, 0);
            Serialization.PutULong(QNET.RandomULong(), packetBytes, ref packetOffset, 0);
            Serialization.PutBool(reliable, packetBytes, ref packetOffset, 0);
            AddMessageHeader(packetBytes, ref packetOffset, msgId, msgSize, fragOffset, fragSize);
            Buffer.BlockCopy(bytes, offset, packetBytes, packetOffset, fragSize);
            packetOffset += fragSize;
            BufferContainer packet = pooling.GetBufferContainer(packetBytes, packetOffset, 0, 0, this);
            if (reliable)
            {
                packet.freeOnSend = false;
            }
            return packet;
        }

        /// <summary>
        /// Queues a message on the reliable or unreliable list. A message that fits one packet with
        /// its headers is added whole. Larger messages are allowed only as reliable, and are split
        /// into pieces that share one random message id and the total size, so reassembly can place
        /// them.
        /// </summary>
        internal void Fragment(byte[] bytes, int size, bool sendReliable)
        {
            List<BufferContainer> packets = reliable;
            if (!sendReliable)
            {
                packets = unreliable;
            }
            uint msgId = QNET.RandomUInt();
            if (size + QNET.PacketHeaderSize <= packetSize)
            {
                Combine(packets, bytes, 0, msgId, (ushort)size, 0, (ushort)size, sendReliable);
                return;
            }
            if (!sendReliable)
            {
                throw new ArgumentException("Unreliable messages cannot be fragmented");
            }
            // Full-size pieces each get a new packet, while the last piece may share one. For
            // example, size 2500 and maxPayloadSize 1000 give new packets at 0 and 1000, and 500
            // bytes at 2000 go to Combine. A piece of exactly maxPayloadSize also goes to Combine.
            int position = 0;
            while (position < size)
            {
                int fragSize = size - position;
                if (fragSize > maxPayloadSize)
                {
                    fragSize = maxPayloadSize;
                    BufferContainer packet = NewPacket(bytes, position, msgId, (ushort)size, (ushort)position, (ushort)fragSize, sendReliable);
                    lock (packets)
                    {
                        packets.Add(packet);
                    }
                }
                else
                {
                    Combine(packets, bytes, position, msgId, (ushort)size, (ushort)position, (ushort)fragSize, sendReliable);
                }
                position += maxPayloadSize;
            }
        }

        /// <summary>
        /// Ack packets go out once and are never queued for resending.
        /// </summary>
        internal void SendAcks()
        {
            SendPacketList(sendAcks, false, 0f, 0u);
        }

        internal void SendReliable(float time, uint resendMS)
        {
            SendPacketList(reliable, true, time, resendMS);
        }

        internal void SendUnreliable()
        {
            SendPacketList(unreliable, false, 0f, 0u);
        }

        /// <summary>
        /// Sends every packet in the list and empties it. Reliable packets move to the resend queue
        /// with a deadline of time plus resendMS in seconds; for example, time 10 and 250 ms give
        /// 10.25.
        /// </summary>
        private void SendPacketList(List<BufferContainer> packets, bool reliable, float time, uint resendMS)
        {
            lock (packets)
            {
                for (int i = 0; i < packets.Count; i++)
                {
                    BufferContainer packet = packets[i];
                    SendBuffer(packet);
                    if (reliable)
                    {
                        packet.time = time + resendMS / 1000f;
                        lock (resends)
                        {
                            resends.Enqueue(packet);
                        }
                    }
                }
                packets.Clear();
            }
        }

        /// <summary>
        /// Processes the queue from the front until a packet is not yet due. A packet whose last
        /// send has not completed goes back with a one-second delay. Otherwise its id is checked
        /// against received acks, and the packet is either pooled or sent again with a new
        /// deadline.
        /// </summary>
        internal void SendResends(float time, uint resendMS)
        {
            while (resends.Count > 0)
            {
                BufferContainer packet;
                lock (resends)
                {
                    packet = resends.Peek();
                    if (time < packet.time)
                    {
                        break;
                    }
                    resends.Dequeue();
                }

                if (packet.sending)
                {
                    lock (resends)
                    {
                        packet.time = time + 1f;
                        resends.Enqueue(packet);
                    }
                }
                else
                {
                    // The packet id sits right after the type byte, where NewPacket wrote it.
                    int offset = Serialization.STORAGE_SPACE_BYTE;
                    ulong packetId = Serialization.GetULong(packet.bytes, ref offset, 0);
                    if (!CheckAckAndRemove(packetId))
                    {
                        packet.time = time + resendMS / 1000f;
                        SendBuffer(packet);
                        lock (resends)
                        {
                            resends.Enqueue(packet);
                        }
                    }
                    else
                    {
                        pooling.PutBufferContainer(packet);
                    }
                }
            }
        }

        /// <summary>
        /// The sending flag stays set until SendCompleted clears it, which keeps SendResends from
        /// resending a buffer the socket still holds. Only the written length, bc.offset, is sent.
        /// </summary>
        private void SendBuffer(BufferContainer bc)
        {
            bc.sending = true;
            sndSocket.Send(bc.bytes, 0, bc.offset, bc);
        }

        /// <summary>
        /// Used for plain pooled arrays; the disconnect token later makes SendCompleted call
        /// Shutdown.
        /// </summary>
        private void SendBuffer(byte[] bytes, int size, bool disconnect = false)
        {
            sndSocket.Send(bytes, 0, size, disconnect ? disconnectToken : null);
        }

        /// <summary>
        /// The monitor only serves the send socket, so an attach request is an error.
        /// </summary>
        IQSocket IQSocketMonitor.Attach(IQSocketSetup setup)
        {
            throw new InvalidOperationException("Attachment encountered on QNET descriptor, which is send-only");
        }

        /// <summary>
        /// Container tokens leave the sending state and are pooled when freeOnSend is set. Null and
        /// disconnect tokens mark a plain pooled array, which goes back to the pool. Once the
        /// disconnect packet is sent, the link shuts down.
        /// </summary>
        void IQSocketMonitor.SendCompleted(IQSocket socket, byte[] buffer, int offset, int size, object token)
        {
            bool isDisconnect = token == disconnectToken;
            if (!isDisconnect && token != null)
            {
                BufferContainer packet = token as BufferContainer;
                if (packet != null)
                {
                    packet.sending = false;
                    if (packet.freeOnSend)
                    {
                        pooling.PutBufferContainer(packet);
                    }
                }
            }
            else
            {
                pooling.PutByteArray(buffer);
            }
            if (isDisconnect)
            {
                Shutdown("SendDisconnect");
            }
        }

        public void Disconnect()
        {
            // The state becomes DISCONNECTING in every case, but the disconnect packet goes out
            // only from CONNECTED.
            bool wasConnected = state == QNETDescriptorState.CONNECTED;
            state = QNETDescriptorState.DISCONNECTING;
            if (!wasConnected)
            {
                return;
            }
            int length = Serialization.STORAGE_SPACE_BYTE;
            byte[] bytes = pooling.GetByteArray(length);
            int offset = 0;
            Serialization.PutByte(MSG_DISCONNECT, bytes, ref offset, 0);
            SendBuffer(bytes, offset, true);
        }

        public override string ToString()
        {
            return Name + " : " + sndSocket.ToString();
        }

        /// <summary>
        /// Disposes the send socket if it is still open; the null reason keeps the call from
        /// logging.
        /// </summary>
        ~QNETDescriptor()
        {
            Shutdown(null);
        }

        /// <summary>
        /// Sentinel compared by reference in SendCompleted to recognise the disconnect send.
        /// </summary>
        private static object disconnectToken = new object();

        /// <summary>
        /// Values start at 1, so the default zero is not a named state.
        /// </summary>
        internal enum QNETDescriptorState
        {
            CONNECTING_SYN = 1,
            CONNECTING_SYNACK = 2,
            CONNECTED = 3,
            DISCONNECTING = 4,
        }
    }
}
