/*
 * Callback signature that receives the socket and a text message string.
 */
namespace BestHTTP.WebSocket
{
	public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
}
