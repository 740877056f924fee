namespace BestHTTP.SocketIO.Transports
{
	/// <summary>
	/// Socket.IO transports, with Polling as 0.
	/// </summary>
	public enum TransportTypes
	{
		Polling,
		WebSocket
	}
}
