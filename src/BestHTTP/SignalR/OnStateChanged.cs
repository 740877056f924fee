namespace BestHTTP.SignalR
{
	/// <summary>
	/// SignalR connection state change callback with the old and new states.
	/// </summary>
	public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);
}
