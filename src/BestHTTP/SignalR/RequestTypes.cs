namespace BestHTTP.SignalR
{
	/// <summary>
	/// Kinds of SignalR HTTP requests, with Negotiate as 0.
	/// </summary>
	public enum RequestTypes
	{
		Negotiate,
		Connect,
		Start,
		Poll,
		Send,
		Reconnect,
		Abort,
		Ping
	}
}
