/*
 * Callback signature that reports a WebSocket error together with the exception raised.
 */
namespace BestHTTP.WebSocket
{
    using System;

    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);
}
