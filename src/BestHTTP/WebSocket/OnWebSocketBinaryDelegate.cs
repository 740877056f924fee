namespace BestHTTP.WebSocket
{
	/// <summary>
	/// WebSocket callback given a byte array.
	/// </summary>
	public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);
}
