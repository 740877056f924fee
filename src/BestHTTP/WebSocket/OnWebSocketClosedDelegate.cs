namespace BestHTTP.WebSocket
{
	/// <summary>
	/// WebSocket close callback with a ushort code and a message.
	/// </summary>
	public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);
}
