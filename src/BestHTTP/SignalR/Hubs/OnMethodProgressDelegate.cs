using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
	/// <summary>
	/// Hub callback that pairs a sent message with a ProgressMessage.
	/// </summary>
	public delegate void OnMethodProgressDelegate(Hub hub, ClientMessage originialMessage, ProgressMessage progress);
}
