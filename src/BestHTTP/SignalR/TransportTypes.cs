namespace BestHTTP.SignalR
{
	/// <summary>
	/// SignalR transports, with WebSocket as 0.
	/// </summary>
	public enum TransportTypes
	{
		WebSocket,
		ServerSentEvents,
		LongPoll
	}
}
