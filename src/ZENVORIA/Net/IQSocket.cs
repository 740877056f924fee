using System;

namespace ZENVORIA.Net {
    /// <summary>
    /// A datagram socket QNET sends and receives through. Receive blocks until a packet comes and
    /// names the socket it came in on; Send reports completion to the Monitor with its token.
    /// </summary>
    public interface IQSocket : IDisposable {
        IQSocketMonitor Monitor { get; set; }

        void Receive(byte[] buffer, int offset, int size, ref int bytesReceived, ref IQSocket rcvSocket);

        void Send(byte[] buffer, int offset, int size, object token);
    }

    /// <summary>
    /// Watches a socket: takes the sockets it sets up and hears when its sends complete.
    /// </summary>
    public interface IQSocketMonitor {
        IQSocket Attach(IQSocketSetup setup);

        void SendCompleted(IQSocket socket, byte[] buffer, int offset, int size, object token);
    }

    /// <summary>
    /// What a listening socket hands a monitor to set up a socket for a new peer.
    /// </summary>
    public interface IQSocketSetup {
        string Name { get; }
    }
}
