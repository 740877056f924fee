/*
 * Callback signature that reports a WebSocket error as a text reason instead of an exception.
 */
namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketErrorDescriptionDelegate(WebSocket webSocket, string reason);
}
