namespace BestHTTP.SignalR
{
	/// <summary>
	/// Callback for when a SignalR Connection closes.
	/// </summary>
	public delegate void OnClosedDelegate(Connection connection);
}
