/*
 * Runs a connection protocol over datagram sockets. A background thread reads packets, handles the
 * handshake, acks and message payloads, and queues complete messages. The owning code calls
 * CommitSends to drive handshakes and outgoing data, and calls Receive to fire the consumer's
 * Connected, Disconnected and Received callbacks. Per-peer state lives in QNETDescriptor objects
 * in a list both threads use under lock. Receive buffers and containers are pooled, so every
 * queued BufferContainer ends in PutBufferContainer.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using ZENVORIA.Collections;
using ZENVORIA.Pooling;
using ZENVORIA.Util;
using ZENVORIA.Logging;

namespace ZENVORIA.Net {
	public class QNET : IQNETPooling {
		public static readonly ILog logger = Logger.GetLogger("QNET", LogLevel.Log);

		/// <summary>
		/// One generator shared by all instances; RandomUInt and RandomULong lock on it around each
		/// GetBytes call.
		/// </summary>
		private static readonly RandomNumberGenerator rng = RandomNumberGenerator.Create();

		private IQSocket receiveSocket;
		private Thread receiveThread;
		/// <summary>
		/// Volatile because the receive thread polls it while Shutdown clears it from another
		/// thread.
		/// </summary>
		private volatile bool running;

		/// <summary>
		/// Size of the sliding set of recently seen packet ids. The queue holds the ids in arrival
		/// order for eviction, and the dictionary answers membership.
		/// </summary>
		private uint replayProtectionWindow;
		private Dictionary<ulong, ulong> replayProtectionLookup;
		private Queue<ulong> replayProtectionQueue;

		private uint connectResendMS;
		private uint resendMS;

		public string PlayerName;

		private IQNETConsumer consumer;

		public static uint RandomUInt() {
			byte[] b = new byte[Serialization.STORAGE_SPACE_UINT];
			lock(rng) {
				rng.GetBytes(b);
			}
			return BitConverter.ToUInt32(b, 0);
		}

		public static ulong RandomULong() {
			byte[] b = new byte[Serialization.STORAGE_SPACE_ULONG];
			lock(rng) {
				rng.GetBytes(b);
			}
			return BitConverter.ToUInt64(b, 0);
		}

		/// <summary>
		/// Per-message header: a fragment id (uint), then total length, fragment offset and
		/// fragment length (ushorts), in the order ReceiveMessage reads them.
		/// </summary>
		public static ushort HeaderMessageSize = (ushort)(Serialization.STORAGE_SPACE_UINT + Serialization.STORAGE_SPACE_USHORT + Serialization.STORAGE_SPACE_USHORT + Serialization.STORAGE_SPACE_USHORT);

		/// <summary>
		/// Packet overhead for one message: type byte, packet id, reliable flag, plus one message
		/// header.
		/// </summary>
		public static ushort PacketHeaderSize = (ushort)(Serialization.STORAGE_SPACE_BYTE + Serialization.STORAGE_SPACE_ULONG + Serialization.STORAGE_SPACE_BOOL + QNET.HeaderMessageSize);

		public uint PacketsReceived { get; private set; }
		public uint ValidPacketsRecived { get; private set; }
		public uint InvalidPacketsReceived { get; private set; }
		public uint ReplayPacketsReceived { get; private set; }

		public uint MessagesReceived { get; private set; }

		public uint AcksReceived { get; private set; }

		public ushort PacketSize { get; private set; }

		/// <summary>
		/// Payload room for one message in a packet; PacketSize must exceed PacketHeaderSize, or
		/// the ushort cast wraps.
		/// </summary>
		public ushort MaxPayloadSize { 
			get {
				return (ushort)(this.PacketSize - QNET.PacketHeaderSize);
			}
		}

		/// <summary>
		/// Filled by the receive thread and drained by Receive, with access guarded by
		/// lock(deliveryQueue).
		/// </summary>
		private Queue<BufferContainer> deliveryQueue = new Queue<BufferContainer>(50);
		private BasicObjectPool<BufferContainer> bufferContainerPool = new BasicObjectPool<BufferContainer>(50);
		private BasicObjectPool<SocketAsyncEventArgs> saeaPool = new BasicObjectPool<SocketAsyncEventArgs>(50);
		private BasicObjectPool<BufferIndex> bufferIndexPool = new BasicObjectPool<BufferIndex>(10);

		/// <summary>
		/// Shared with the receive thread and read or changed under lock(descriptors). Connect and
		/// ProcessConnects skip names already present, which keeps names unique.
		/// </summary>
		private List<QNETDescriptor> descriptors = new List<QNETDescriptor>();
		/// <summary>
		/// SYNs from unknown peers wait here until ProcessConnects asks the consumer whether to
		/// accept them.
		/// </summary>
		private Queue<PendingAccept> pendingAccepts = new Queue<PendingAccept>();

		public QNET(
			string playerName,
			IQNETConsumer consumer,
			IQSocket receiveSocket,
			ushort packetSize,
			uint replayProtectionWindow,
			uint connectResendMS,
			uint resendMS
			) {

			if(string.IsNullOrEmpty(playerName)) {
				throw new ArgumentException("invalid playerName");
			}
			// The upper bound exists because the window is cast to int for the capacities of the
			// lookup and the queue below.
			if(replayProtectionWindow == 0 || replayProtectionWindow > int.MaxValue) {
				throw new ArgumentException("invalid replayProtectionWindow");
			}
			if(connectResendMS == 0) {
				throw new ArgumentException("invalid connectResendMS");
			}
			if(resendMS == 0) {
				throw new ArgumentException("invalid resendMS");
			}
			this.PlayerName = playerName;
			this.consumer = consumer;
			this.PacketSize = packetSize;
			this.replayProtectionWindow = replayProtectionWindow;
			this.connectResendMS = connectResendMS;
			this.resendMS = resendMS;

			this.replayProtectionLookup = new Dictionary<ulong, ulong>((int)this.replayProtectionWindow);
			this.replayProtectionQueue = new Queue<ulong>((int)this.replayProtectionWindow);

			this.receiveSocket = receiveSocket;
			this.running = true;
			// The thread starts at once, and running is set before it so the loop does not exit
			// immediately.
			this.receiveThread = new Thread(new ThreadStart(this.ReceiveThread));
			this.receiveThread.Start();

			QNET.logger.Log("online");
		}

		public void SetDebug() {
			this.bufferContainerPool.CheckPuts = true;
			this.saeaPool.CheckPuts = true;
			BytePool.Singleton.CheckPut = true;
			this.bufferIndexPool.CheckPuts = true;
		}

		public void Shutdown() {
			if(!this.running) {
				return;
			}
			this.running = false;
			// The socket is disposed before Join. The thread ends at its next running check or in
			// its SocketException handler, which logs everything except Interrupted.
			if(this.receiveSocket != null) {
				this.receiveSocket.Dispose();
				if(this.receiveThread != null) {
					this.receiveThread.Join();
				}
				this.receiveSocket = null;
				QNET.logger.Log("offline");
			}
			lock(this.descriptors) {
				for(int i = 0; i < this.descriptors.Count; i++) {
					this.descriptors[i].Shutdown(null);
				}
				this.descriptors.Clear();
			}
		}

		~QNET() {
			this.Shutdown();
		}

		private void ReceiveThread() {
			// One pooled buffer is reused across packets until Received reports that it was handed
			// on; then a new one is taken.
			byte[] buffer = this.GetByteArray(this.PacketSize);
			try {
				while(this.running) {
					int bytesReceived = 0;
					IQSocket rcvSocket = null;
					bool bufferUsed;
					try {
						// rcvSocket comes back identifying the sender, and descriptors are matched
						// against it.
						this.receiveSocket.Receive(buffer, 0, this.PacketSize, ref bytesReceived, ref rcvSocket);
					} catch(SocketException sex) {
						// An oversized datagram counts as received and invalid; a timeout just
						// loops so running is checked again.
						if(sex.SocketErrorCode == SocketError.MessageSize) {
							this.InvalidPacketsReceived++;
							this.PacketsReceived++;
							continue;
						}
						if(sex.SocketErrorCode == SocketError.TimedOut) {
							continue;
						}
						throw;
					}
					this.PacketsReceived++;
					if(bytesReceived == 0) {
						this.InvalidPacketsReceived++;
						continue;
					}
					bufferUsed = false;
					try {
						bufferUsed = this.Received(buffer, 0, bytesReceived, rcvSocket);
					} catch(SerializationException) {
						this.InvalidPacketsReceived++;
						bufferUsed = true;
					} catch(Exception ex) {
						this.InvalidPacketsReceived++;
						bufferUsed = true;
						QNET.logger.LogError(ex.ToString());
					}
					if(bufferUsed) {
						buffer = this.GetByteArray(this.PacketSize);
					}
				}
			} catch(ThreadAbortException) {
			} catch(SocketException ex) {
				if(ex.SocketErrorCode != SocketError.Interrupted) {
					QNET.logger.LogError(ex.ToString());
				}
			} catch(Exception ex) {
				QNET.logger.LogError(ex.ToString());
			}
			this.receiveThread = null;
		}

		/// <summary>
		/// The caller must already hold lock(descriptors); returns the first descriptor with that
		/// exact name, or null.
		/// </summary>
		private QNETDescriptor GetDescriptorLocked(string name) {
			QNETDescriptor ret = null;
			for(int i = 0; i < this.descriptors.Count; i++) {
				if(this.descriptors[i].Name == name) {
					ret = this.descriptors[i];
					break;
				}
			}
			return ret;
		}

		private QNETDescriptor GetDescriptor(IQSocket source) {
			QNETDescriptor ret = null;
			lock(this.descriptors) {
				for(int i = 0; i < this.descriptors.Count; i++) {
					if(descriptors[i].Compare(source)) {
						ret = descriptors[i];
						break;
					}
				}
			}
			return ret;
		}

		// return whether packet buffer was used (should be 'true' unless resource collision was detected)
		private bool Received(byte[] buffer, int offset, int size, IQSocket source) {
			bool ret = false;

			// Every packet starts with a QNETMsgType byte, and offset moves past it for the
			// handlers.
			QNETMsgType msgType = (QNETMsgType)Serialization.GetByte(buffer, ref offset, size);
			QNETDescriptor qd = null;
			// Handshake packets may come from peers with no descriptor yet. Other types need a
			// matching descriptor; without one the packet is dropped and the buffer reused.
			if(msgType != QNETMsgType.CONNECT_SYN &&
				msgType != QNETMsgType.CONNECT_SYNACK &&
				msgType != QNETMsgType.CONNECT_ACK) {
				
				qd = this.GetDescriptor(source);
				if(qd == null) {
					// we cannot handle this packet, this should only happen when when remote endpoint disconnects but
					// some packets are still in flight

					return false;
				}
			}
			switch(msgType) {
				case QNETMsgType.MESSAGE:
					// Messages and acks are ignored until the handshake reaches CONNECTED; only a
					// MESSAGE can hand the buffer on.
					if(qd.state == QNETDescriptor.QNETDescriptorState.CONNECTED) {
						ret = this.HandleMessagePacket(buffer, offset, size, qd);
					}
					break;
				case QNETMsgType.MESSAGE_ACK:
					if(qd.state == QNETDescriptor.QNETDescriptorState.CONNECTED) {
						this.HandleMessageAckPacket(buffer, offset, size, qd);
					}
					break;
				case QNETMsgType.CONNECT_SYN:
					this.HandleConnectSyn(buffer, offset, size, source);
					break;
				case QNETMsgType.CONNECT_SYNACK:
					this.HandleConnectSynAck(buffer, offset, size, source);
					break;
				case QNETMsgType.CONNECT_ACK:
					this.HandleConnectAck(buffer, offset, size, source);
					break;
				case QNETMsgType.DISCONNECT:
					this.HandleDisconnectPacket(buffer, offset, size, qd);
					break;
				default:
					this.InvalidPacketsReceived++;
					break;
			}
			return ret;
		}

		/// <summary>
		/// Only flags the descriptor; Receive later removes it, shuts it down and calls
		/// consumer.Disconnected.
		/// </summary>
		private void HandleDisconnectPacket(byte[] bytes, int offset, int size, QNETDescriptor qd) {
			lock(this.descriptors) {
				qd.state = QNETDescriptor.QNETDescriptorState.DISCONNECTING;
				qd.DoDisconnectedCallback = true;
			}
		}

		/// <summary>
		/// Accepting side: the final ACK moves a matching CONNECTING_SYNACK descriptor to
		/// CONNECTED, and Receive then raises Connected.
		/// </summary>
		private void HandleConnectAck(byte[] bytes, int offset, int size, IQSocket source) {
			lock(this.descriptors) {
				for(int i = 0; i < this.descriptors.Count; i++) {
					QNETDescriptor d = this.descriptors[i];
					if(d.state == QNETDescriptor.QNETDescriptorState.CONNECTING_SYNACK && d.Compare(source)) {
						d.state = QNETDescriptor.QNETDescriptorState.CONNECTED;
						d.DoConnectedCallback = true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Initiating side: a CONNECTING_SYN descriptor named in the SYNACK becomes CONNECTED and
		/// adopts the sender as its RcvSocket. Every SYNACK naming a known descriptor is answered
		/// with an ACK, even when that descriptor is already connected.
		/// </summary>
		private void HandleConnectSynAck(byte[] bytes, int offset, int size, IQSocket source) {
			string name = Serialization.GetString(bytes, ref offset, size);
			QNETDescriptor tmp = null;
			lock(this.descriptors) {
				for(int i = 0; i < this.descriptors.Count; i++) {
					if(this.descriptors[i].Name == name) {
						tmp = this.descriptors[i];
						if(this.descriptors[i].state == QNETDescriptor.QNETDescriptorState.CONNECTING_SYN) {
							tmp.state = QNETDescriptor.QNETDescriptorState.CONNECTED;
							tmp.DoConnectedCallback = true;
							tmp.RcvSocket = source;
						}
						break;
					}
				}
			}
			if(tmp != null) {
				tmp.SendConnectAck();
			}
		}

		private void HandleConnectSyn(byte[] bytes, int offset, int size, IQSocket rcvSocket) {
			string name = Serialization.GetString(bytes, ref offset, size);
			if(string.IsNullOrEmpty(name)) {
				this.InvalidPacketsReceived++;
				return;
			}
			QNETDescriptor tmp = null;
			lock(this.descriptors) {
				for(int i = 0; i < this.descriptors.Count; i++) {
					if(this.descriptors[i].Name == name) {
						tmp = this.descriptors[i];
						break;
					}
				}
			}
			/*
			 * Process conveys that the remote endpoint lost our last SYNACK response and is trying to
			 * reconnect or our client had disconnected before discovering that the remote endpoint had
			 * also disconnected. If the latter, simply re-handshake as if we did not already disconnect
			 */
			if(tmp != null) {
				// A known descriptor that is not disconnecting gets a SYNACK immediately, outside
				// the resend cycle in ProcessConnects.
				if(tmp.state != QNETDescriptor.QNETDescriptorState.DISCONNECTING) {
					tmp.SendConnectSynAck(this.PlayerName);
				}
				return;
			}
			lock(this.pendingAccepts) {
				PendingAccept pa = new PendingAccept(name, rcvSocket);
				if(!this.pendingAccepts.Contains(pa)) {
					this.pendingAccepts.Enqueue(pa);
				}
			}
		}

		/// <summary>
		/// Layout after the type byte: packet id, reliable flag, then one or more message headers,
		/// each followed by its bytes. Returns true only when a BufferContainer now references the
		/// buffer.
		/// </summary>
		private bool HandleMessagePacket(byte[] bytes, int offset, int size, QNETDescriptor qd) {
			bool ret = false;

			ulong packetId = Serialization.GetULong(bytes, ref offset, size);
			bool reliable = Serialization.GetBool(bytes, ref offset, size);

			// The ack is queued before the duplicate check. A resent reliable packet whose first
			// ack was lost is therefore acknowledged again, even though its contents are dropped.
			if(reliable) {
				qd.AddSendAck(packetId);
			}

			// protect against replay attacks
			if(this.replayProtectionLookup.ContainsKey(packetId)) {
				this.ReplayPacketsReceived++;
				return false;
			}
			// With a window of 3 after ids 1, 2 and 3, id 4 evicts 1, so a later copy of 1 passes
			// this check.
			this.AddReplayProtection(packetId);

			BufferContainer container = null;
			// Each call consumes one message header and its bytes; a malformed header sets offset
			// to size, which ends the loop and drops the rest of the packet.
			while(offset < size) {
				this.ReceiveMessage(bytes, ref offset, size, qd, reliable, ref container);
			}
			if(container != null) {
				lock(this.deliveryQueue) {
					this.deliveryQueue.Enqueue(container);
				}
				ret = true;
			}

			return ret;
		}

		private void ReceiveMessage(byte[] bytes, ref int offset, int size, QNETDescriptor qd, bool reliable, ref BufferContainer bc) {
			uint fragmentId = Serialization.GetUInt(bytes, ref offset, size);
			ushort length = Serialization.GetUShort(bytes, ref offset, size);
			ushort fragmentOffset = Serialization.GetUShort(bytes, ref offset, size);
			ushort fragmentLength = Serialization.GetUShort(bytes, ref offset, size);

			// Rejects zero lengths, fragments longer than the message or than the bytes left, a
			// whole message with a nonzero offset, fragments of unreliable messages, and offset
			// plus length beyond ushort.MaxValue. Example: length 100 with fragmentLength 40
			// passes only if reliable; length 50, fragmentLength 50 and offset 10 fails.
			if(length == 0 || fragmentLength == 0 || fragmentLength > length || fragmentLength > size-offset || (length == fragmentLength && fragmentOffset != 0) || (fragmentLength != length && !reliable) || fragmentOffset + fragmentLength > ushort.MaxValue) {
				this.InvalidPacketsReceived++;
				offset = size;
				return;
			}

			// A whole message either opens the container over the receive buffer or is added to it
			// as another offset and length index.
			if(length == fragmentLength) {
				if(bc == null) {
					bc = this.GetBufferContainer(bytes, offset, fragmentOffset, fragmentLength, qd);
				} else {
					bc.AddIndex(offset, length, this);
				}
			} else {
				// A non-null result from reassembly is queued on its own, not through bc.
				BufferContainer rebuilt = qd.Reassemble(bytes, offset, size, fragmentId, length, fragmentOffset, fragmentLength);
				if(rebuilt != null) {
					lock(this.deliveryQueue) {
						this.deliveryQueue.Enqueue(rebuilt);
					}
				}
			}
			offset = offset + fragmentLength;
		}

		private void AddReplayProtection(ulong packetId) {
			// Once replayProtectionWindow ids are held, the oldest leaves both structures before
			// the new one is added, which keeps their sizes equal.
			if(this.replayProtectionQueue.Count >= this.replayProtectionWindow) {
				ulong oldPacket = this.replayProtectionQueue.Dequeue();
				this.replayProtectionLookup.Remove(oldPacket);
			}
			this.replayProtectionLookup[packetId] = packetId;
			this.replayProtectionQueue.Enqueue(packetId);
		}

		private void HandleMessageAckPacket(byte[] bytes, int offset, int size, QNETDescriptor qd) {
			// An ack packet carrying no ids is counted invalid.
			if(offset == size) {
				this.InvalidPacketsReceived++;
			}
			while(offset < size) {
				this.ReceivedMessageAck(bytes, ref offset, size, qd);
			}
		}

		private void ReceivedMessageAck(byte[] bytes, ref int offset, int size, QNETDescriptor qd) {
			ulong packetId = Serialization.GetULong(bytes, ref offset, size);
			qd.ReceivedAck(packetId);
			this.AcksReceived++;
		}

		/// <summary>
		/// Only descriptors still in this instance's list are allowed, otherwise an
		/// ArgumentException is thrown; a null or unconnected descriptor is silently ignored.
		/// </summary>
		public void Send(QNETDescriptor qd, byte[] bytes, int size, bool reliable) {
			if(qd == null) {
				return;
			}

			lock(this.descriptors) {
				bool found = false;
				for(int i = 0; i < this.descriptors.Count; i++) {
					if(this.descriptors[i] == qd) {
						found = true;
						break;
					}
				}
				if(!found) {
					throw new ArgumentException("invalid QNETDescriptor");
				}
				if(qd.state != QNETDescriptor.QNETDescriptorState.CONNECTED) {
					return;
				}
			}

			// Fragment runs outside the lock; ProcessSends later calls the descriptor's
			// SendReliable and SendUnreliable.
			qd.Fragment(bytes, size, reliable);
		}

		/// <summary>
		/// Consumer exceptions are logged and swallowed, so delivery of the remaining messages
		/// continues.
		/// </summary>
		private void ConsumerReceive(QNETDescriptor qd, byte[] bytes, int offset, int size) {
			this.MessagesReceived++;
			try {
				this.consumer.Received(qd, bytes, offset, size);
			} catch(Exception ex) {
				QNET.logger.LogError(ex.ToString());
			}
		}

		/// <summary>
		/// First collects the descriptors whose connect or disconnect flag the receive thread set,
		/// and under the lock removes the disconnected ones from the list. Then it calls the
		/// consumer outside the lock, and finally drains the delivery queue.
		/// </summary>
		public void Receive() {
			List<QNETDescriptor> connectedDelegates = null;
			lock(this.descriptors) {
				for(int i = this.descriptors.Count - 1; i >= 0; i--) {
					if(this.descriptors[i].DoConnectedCallback || this.descriptors[i].DoDisconnectedCallback) {
						if(connectedDelegates == null) {
							connectedDelegates = new List<QNETDescriptor>();
						}
						connectedDelegates.Add(this.descriptors[i]);
						if(this.descriptors[i].DoDisconnectedCallback) {
							this.descriptors.RemoveAt(i);
						}
					}
				}
			}

			if(connectedDelegates != null) {
				for(int i = 0; i < connectedDelegates.Count; i++) {
					QNETDescriptor qd = connectedDelegates[i];
					if(qd.DoConnectedCallback) {
						qd.DoConnectedCallback = false;
						QNET.logger.Log("[QNETDescriptor] " + qd.ToString());
						try {
							consumer.Connected(qd);
						} catch(Exception ex) {
							QNET.logger.LogError(ex.ToString());
						}
					}
					if(qd.DoDisconnectedCallback) {
						qd.DoDisconnectedCallback = false;
						qd.Shutdown("ReceivedDisconnect");
						try {
							consumer.Disconnected(qd);
						} catch(Exception ex) {
							QNET.logger.LogError(ex.ToString());
						}
					}
				}
			}
			while(this.deliveryQueue.Count > 0) {
				BufferContainer bc = null;
				lock(this.deliveryQueue) {
					bc = this.deliveryQueue.Dequeue();
				}
				// Containers whose descriptor is no longer CONNECTED are discarded undelivered;
				// either way, the container and its byte array go back to the pools.
				if(bc.qd.state == QNETDescriptor.QNETDescriptorState.CONNECTED) {
					// The first message sits at bc.offset and bc.size; further messages from the
					// same packet are in bc.indexes.
					this.ConsumerReceive(bc.qd, bc.bytes, bc.offset, bc.size);
					if(bc.indexes != null && bc.indexes.Count > 0) {
						for(int i = 0; i < bc.indexes.Count; i++) {
							this.ConsumerReceive(bc.qd, bc.bytes, bc.indexes[i].offset, bc.indexes[i].size);
						}
					}
				}
				this.PutBufferContainer(bc);
			}
		}

		/// <summary>
		/// The consumer refuses a peer by returning null or throwing. Accepted peers start in
		/// CONNECTING_SYNACK and keep the socket their SYN arrived on.
		/// </summary>
		private void ProcessConnects(float time) {
			while(this.pendingAccepts.Count > 0) {
				PendingAccept pa = null;
				lock(this.pendingAccepts) {
					pa = this.pendingAccepts.Dequeue();
				}
				IQSocket sendSocket = null;
				try {
					sendSocket = this.consumer.AcceptConnection(pa.name);
				} catch(Exception ex) {
					QNET.logger.LogError(ex.ToString());
				}
				if(sendSocket != null) {
					QNETDescriptor qd = new QNETDescriptor(pa.name, this, sendSocket, this.PacketSize, this.MaxPayloadSize);
					qd.state = QNETDescriptor.QNETDescriptorState.CONNECTING_SYNACK;
					qd.RcvSocket = pa.rcvSocket;
					lock(this.descriptors) {
						// The name is checked again under the lock because it was released during
						// AcceptConnection; on a clash the new descriptor is dropped.
						if(GetDescriptorLocked(pa.name) == null) {
							this.descriptors.Add(qd);
						}
					}
				}
			}

			lock(this.descriptors) {
				for(int i = 0; i < this.descriptors.Count; i++) {
					if(this.descriptors[i].state == QNETDescriptor.QNETDescriptorState.CONNECTING_SYN) {
						this.descriptors[i].SendConnectSyn(this.PlayerName, time, this.connectResendMS);
					} else if(this.descriptors[i].state == QNETDescriptor.QNETDescriptorState.CONNECTING_SYNACK) {
						this.descriptors[i].SendConnectSynAck(this.PlayerName, time, this.connectResendMS);
					}
				}
			}
		}

		private void ProcessSends(float time) {
			lock(this.descriptors) {
				// Acks and resends go out for every connected descriptor before any new reliable
				// or unreliable data is sent.
				for(int i = 0; i < this.descriptors.Count; i++) {
					QNETDescriptor qd = this.descriptors[i];
					if(qd.state != QNETDescriptor.QNETDescriptorState.CONNECTED) {
						continue;
					}
					qd.SendAcks();
					qd.SendResends(time, this.resendMS);
				}
				for(int i = 0; i < this.descriptors.Count; i++) {
					QNETDescriptor qd = this.descriptors[i];
					if(qd.state != QNETDescriptor.QNETDescriptorState.CONNECTED) {
						continue;
					}
					qd.SendReliable(time, this.resendMS);
					qd.SendUnreliable();
				}
			}
		}

		/// <summary>
		/// Handshake traffic is processed first, then data for descriptors that are CONNECTED.
		/// </summary>
		public void CommitSends(float time) {
			this.ProcessConnects(time);
			this.ProcessSends(time);
		}

		/// <summary>
		/// The descriptor leaves the list before qd.Disconnect, so Receive never raises
		/// Disconnected for it, and Send with it throws afterwards.
		/// </summary>
		public void Disconnect(QNETDescriptor qd) {
			if(qd == null) {
				return;
			}
			lock(this.descriptors) {
				this.descriptors.Remove(qd);
			}
			qd.Disconnect();
		}

		/// <summary>
		/// Returns null if that name already exists. Otherwise the descriptor starts in
		/// CONNECTING_SYN, and CommitSends sends its SYNs.
		/// </summary>
		public QNETDescriptor Connect(string name, IQSocket sendSocket) {
			QNETDescriptor qd = null;
			lock(this.descriptors) {
				if(this.GetDescriptorLocked(name) != null) {
					return qd;
				}
				qd = new QNETDescriptor(name, this, sendSocket, this.PacketSize, this.MaxPayloadSize);
				qd.state = QNETDescriptor.QNETDescriptorState.CONNECTING_SYN;
				this.descriptors.Add(qd);
			}
			return qd;
		}

		public BufferContainer GetBufferContainer(byte[] bytes, int offset, int fragmentOffset, int size, QNETDescriptor qd) {
			BufferContainer ret = this.bufferContainerPool.Get();
			ret.Initialize(bytes, offset, fragmentOffset, size, qd);
			return ret;
		}

		public void PutBufferContainer(BufferContainer bc) {
			if(bc == null) {
				return;
			}
			// The container's byte array goes back to BytePool before the container is
			// uninitialized and pooled.
			this.PutByteArray(bc.bytes);
			bc.Uninitialize(this);
			this.bufferContainerPool.Put(bc);
		}

		public void PutSaea(SocketAsyncEventArgs saea) {
			this.saeaPool.Put(saea);
		}

		public SocketAsyncEventArgs GetSaea() {
			return this.saeaPool.Get();
		}

		public byte[] GetByteArray(int size) {
			return BytePool.Singleton.GetByteArray((uint)size);
		}

		public void PutByteArray(byte[] buffer) {
			if(buffer == null) {
				return;
			}
			BytePool.Singleton.PutByteArray(buffer);
		}

		public BufferIndex GetBufferIndex() {
			return this.bufferIndexPool.Get();
		}

		public void PutBufferIndex(BufferIndex bi) {
			if(bi == null) {
				return;
			}
			this.bufferIndexPool.Put(bi);
		}
	}
}
