namespace BestHTTP.SignalR
{
	/// <summary>
	/// SignalR connection error callback with a message string.
	/// </summary>
	public delegate void OnErrorDelegate(Connection connection, string error);
}
