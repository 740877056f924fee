/*
 * Callback signature that receives the socket and a frame reader, for incomplete-frame notices.
 */
namespace BestHTTP.WebSocket
{
	using BestHTTP.WebSocket.Frames;

	public delegate void OnWebSocketIncompleteFrameDelegate(WebSocket webSocket, WebSocketFrameReader frame);
}
