namespace BestHTTP.ServerSentEvents
{
	/// <summary>
	/// Server-sent events callback given the source and a Message.
	/// </summary>
	public delegate void OnEventDelegate(EventSource eventSource, Message message);
}
