namespace BestHTTP.SignalR.Messages
{
	/// <summary>
	/// Hub message that exposes its 64-bit unsigned invocation id.
	/// </summary>
	public interface IHubMessage
	{
		ulong InvocationId { get; }
	}
}
