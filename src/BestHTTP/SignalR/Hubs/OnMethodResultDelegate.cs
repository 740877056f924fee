using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
	/// <summary>
	/// Hub callback that pairs a sent message with its ResultMessage.
	/// </summary>
	public delegate void OnMethodResultDelegate(Hub hub, ClientMessage originalMessage, ResultMessage result);
}
