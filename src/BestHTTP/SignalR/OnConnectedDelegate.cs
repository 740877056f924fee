namespace BestHTTP.SignalR
{
	/// <summary>
	/// Callback for when a SignalR Connection connects.
	/// </summary>
	public delegate void OnConnectedDelegate(Connection connection);
}
