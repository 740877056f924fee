namespace BestHTTP.SignalR
{
	/// <summary>
	/// SignalR message kinds, with KeepAlive as 0.
	/// </summary>
	public enum MessageTypes
	{
		KeepAlive,
		Data,
		Multiple,
		Result,
		Failure,
		MethodCall,
		Progress
	}
}
