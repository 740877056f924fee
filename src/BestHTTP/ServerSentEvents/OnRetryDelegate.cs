namespace BestHTTP.ServerSentEvents
{
	/// <summary>
	/// Retry hook for a server-sent events source; it returns a bool.
	/// </summary>
	public delegate bool OnRetryDelegate(EventSource eventSource);
}
