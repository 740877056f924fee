namespace BestHTTP.SignalR
{
	/// <summary>
	/// Callback given a SignalR Connection, an HTTPRequest and its RequestTypes.
	/// </summary>
	public delegate void OnPrepareRequestDelegate(Connection connection, HTTPRequest req, RequestTypes type);
}
