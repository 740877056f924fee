namespace BestHTTP.SocketIO.Transports
{
	/// <summary>
	/// Socket.IO transport lifecycle, from Connecting at 0 to Paused at 4.
	/// </summary>
	public enum TransportStates
	{
		Connecting,
		Opening,
		Open,
		Closed,
		Paused
	}
}
