namespace BestHTTP.ServerSentEvents
{
	/// <summary>
	/// Server-sent events error callback given the source and an error string.
	/// </summary>
	public delegate void OnErrorDelegate(EventSource eventSource, string error);
}
