/*
 * Callback signature that receives only the socket, with no further data, for the open event.
 */
namespace BestHTTP.WebSocket
{
	public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
}
