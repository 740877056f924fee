using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
	/// <summary>
	/// Hub callback that pairs a sent message with its FailureMessage.
	/// </summary>
	public delegate void OnMethodFailedDelegate(Hub hub, ClientMessage originalMessage, FailureMessage error);
}
