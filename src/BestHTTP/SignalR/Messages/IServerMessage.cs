namespace BestHTTP.SignalR.Messages
{
	/// <summary>
	/// Server message that reports its MessageTypes kind and parses raw data.
	/// </summary>
	public interface IServerMessage
	{
		MessageTypes Type { get; }
		void Parse(object data);
	}
}
