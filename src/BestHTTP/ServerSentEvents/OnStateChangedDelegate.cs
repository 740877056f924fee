namespace BestHTTP.ServerSentEvents
{
	/// <summary>
	/// Callback that reports a source's old and new States.
	/// </summary>
	public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);
}
