/*
 * Receives connection, disconnection and data events for each descriptor, and supplies a socket,
 * by name, for accepted connections.
 */
namespace ZENVORIA.Net {
    public interface IQNETConsumer {
        void Connected(QNETDescriptor qd);

        void Disconnected(QNETDescriptor qd);

        void Received(QNETDescriptor qd, byte[] bytes, int offset, int size);

        IQSocket AcceptConnection(string name);
    }
}
