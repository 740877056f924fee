namespace BestHTTP.SignalR.Transports
{
	/// <summary>
	/// Transport state change callback with the old and new states.
	/// </summary>
	public delegate void OnTransportStateChangedDelegate(TransportBase transport, TransportStates oldState, TransportStates newState);
}
