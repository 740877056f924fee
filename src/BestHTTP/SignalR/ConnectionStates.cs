namespace BestHTTP.SignalR
{
	/// <summary>
	/// SignalR connection lifecycle, from Initial at 0 to Closed at 6.
	/// </summary>
	public enum ConnectionStates
	{
		Initial,
		Authenticating,
		Negotiating,
		Connecting,
		Connected,
		Reconnecting,
		Closed
	}
}
