// Stand-in for the vendored HTTP library's Socket.IO types that its callbacks name: plain, nothing in src opens a Socket.IO connection.
namespace BestHTTP.SocketIO
{
    public class Socket
    {
        public string Namespace { get; private set; }
        public bool IsOpen { get; private set; }

        public Socket(string nsp)
        {
            Namespace = nsp;
        }
    }

    public class Packet
    {
        public string Namespace { get; set; }
        public int Id { get; set; }
        public string Payload { get; set; }
    }
}
