using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
	/// <summary>
	/// Hub callback given the incoming MethodCallMessage.
	/// </summary>
	public delegate void OnMethodCallCallbackDelegate(Hub hub, MethodCallMessage methodCall);
}
