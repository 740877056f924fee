namespace BestHTTP.ServerSentEvents
{
	/// <summary>
	/// Server-sent events callback given only the source.
	/// </summary>
	public delegate void OnGeneralEventDelegate(EventSource eventSource);
}
