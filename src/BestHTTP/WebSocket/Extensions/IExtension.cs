/*
 * Hooks a WebSocket extension into the handshake request and response, then into frame header bits
 * and payload encoding and decoding.
 */
namespace BestHTTP.WebSocket.Extensions
{
    using BestHTTP.WebSocket.Frames;

    public interface IExtension
    {
        void AddNegotiation(HTTPRequest request);

        bool ParseNegotiation(WebSocketResponse resp);

        byte GetFrameHeader(WebSocketFrame writer, byte inFlag);

        byte[] Encode(WebSocketFrame writer);

        byte[] Decode(byte header, byte[] data);
    }
}
