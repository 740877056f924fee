/*
 * SignalR hub bound to a Connection: it sends ClientMessages, checks sent ids, closes, and
 * receives method calls and server messages.
 */
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
	public interface IHub
	{
		Connection Connection { get; set; }

		bool Call(ClientMessage msg);

		bool HasSentMessageId(ulong id);

		void Close();

		void OnMethod(MethodCallMessage msg);

		void OnMessage(IServerMessage msg);
	}
}
