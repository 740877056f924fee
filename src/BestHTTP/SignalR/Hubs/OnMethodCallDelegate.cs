namespace BestHTTP.SignalR.Hubs
{
	/// <summary>
	/// Hub callback with a method name and variable arguments.
	/// </summary>
	public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);
}
