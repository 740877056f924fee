namespace BestHTTP.SignalR
{
	/// <summary>
	/// Callback for non-hub data on a SignalR Connection.
	/// </summary>
	public delegate void OnNonHubMessageDelegate(Connection connection, object data);
}
