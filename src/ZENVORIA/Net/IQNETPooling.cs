using System.Net.Sockets;

namespace ZENVORIA.Net {
    public interface IQNETPooling {
        // We need a buffer container
        BufferContainer GetBufferContainer(byte[] bytes, int offset, int fragmentOffset, int fragmentSize, QNETDescriptor qd);
        /// <summary>
        /// Match every Get with a Put of the same object. An object used after its Put may already
        /// be handed to the next Get.
        /// </summary>
        void PutBufferContainer(BufferContainer bc);

        // We need a SocketAsyncEventArgs
        SocketAsyncEventArgs GetSaea();
        void PutSaea(SocketAsyncEventArgs saea);

        // We need a byte[]
        byte[] GetByteArray(int size);
        void PutByteArray(byte[] bytes);

        // We need a BufferIndex
        BufferIndex GetBufferIndex();
        void PutBufferIndex(BufferIndex bi);
    }
}
