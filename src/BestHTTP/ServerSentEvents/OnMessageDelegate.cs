namespace BestHTTP.ServerSentEvents
{
	/// <summary>
	/// Server-sent events message callback given the source and a Message.
	/// </summary>
	public delegate void OnMessageDelegate(EventSource eventSource, Message message);
}
