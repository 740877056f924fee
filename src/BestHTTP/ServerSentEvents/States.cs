namespace BestHTTP.ServerSentEvents
{
	/// <summary>
	/// Lifecycle of a server-sent events source, from Initial at 0 to Closed at 5.
	/// </summary>
	public enum States
	{
		Initial,
		Connecting,
		Open,
		Retrying,
		Closing,
		Closed
	}
}
