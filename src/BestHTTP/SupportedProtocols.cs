namespace BestHTTP
{
	/// <summary>
	/// Protocols a connection can use, with Unknown as 0.
	/// </summary>
	public enum SupportedProtocols
	{
		Unknown,
		HTTP,
		WebSocket,
		ServerSentEvents
	}
}
