// Stand-in for the vendored HTTP library's WebSocket types that its delegates and extension interface name: plain, nothing in src opens a WebSocket.
using System;

namespace BestHTTP.WebSocket
{
    public class WebSocket
    {
        public Uri Uri { get; private set; }
        public bool IsOpen { get; private set; }

        public WebSocket(Uri uri)
        {
            Uri = uri;
        }

        public void Open()
        {
        }

        public void Close()
        {
            IsOpen = false;
        }
    }

    public class WebSocketResponse : HTTPResponse
    {
        public WebSocketResponse(HTTPRequest request) : base(request, 101, "Switching Protocols", null)
        {
        }
    }
}

namespace BestHTTP.WebSocket.Frames
{
    public class WebSocketFrame
    {
        public byte[] Data { get; set; }
        public bool IsFinal { get; set; }
    }

    public class WebSocketFrameReader
    {
        public byte[] Data { get; set; }
        public bool IsFinal { get; set; }
    }
}
