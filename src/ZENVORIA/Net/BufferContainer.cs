using System.Collections.Generic;

namespace ZENVORIA.Net {
    /// <summary>
    /// A pooled packet or message buffer: the bytes, where the payload sits in them, the
    /// descriptor it belongs to, and further messages packed into the same bytes (indexes).
    /// For a packet being sent, offset is the length written.
    /// </summary>
    public class BufferContainer {
        public byte[] bytes;
        public int offset;
        public int fragmentOffset;
        public int size;
        public QNETDescriptor qd;
        public List<BufferIndex> indexes = new List<BufferIndex>();
        public bool sending;
        public bool freeOnSend = true;
        /// <summary>
        /// When a reliable packet is next due to be resent.
        /// </summary>
        public float time;

        public void Initialize(byte[] bytes, int offset, int fragmentOffset, int size, QNETDescriptor qd) {
            this.bytes = bytes;
            this.offset = offset;
            this.fragmentOffset = fragmentOffset;
            this.size = size;
            this.qd = qd;
            this.sending = false;
            this.freeOnSend = true;
            this.time = 0f;
        }

        public void AddIndex(int offset, int size, IQNETPooling pooling) {
            BufferIndex index = pooling.GetBufferIndex();
            index.offset = offset;
            index.size = size;
            this.indexes.Add(index);
        }

        public void Uninitialize(IQNETPooling pooling) {
            for(int i = 0; i < this.indexes.Count; i++) {
                pooling.PutBufferIndex(this.indexes[i]);
            }
            this.indexes.Clear();
            this.bytes = null;
            this.qd = null;
        }
    }

    /// <summary>
    /// Where one more message sits in a container's bytes.
    /// </summary>
    public class BufferIndex {
        public int offset;
        public int size;
    }

    /// <summary>
    /// A connection request waiting for the consumer to accept it.
    /// </summary>
    public class PendingAccept {
        public readonly string name;
        public readonly IQSocket rcvSocket;

        public PendingAccept(string name, IQSocket rcvSocket) {
            this.name = name;
            this.rcvSocket = rcvSocket;
        }
    }
}
