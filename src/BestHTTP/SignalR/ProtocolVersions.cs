namespace BestHTTP.SignalR
{
	/// <summary>
	/// SignalR protocol versions stored in a byte, with 2.0 as 0.
	/// </summary>
	public enum ProtocolVersions : byte
	{
		Protocol_2_0,
		Protocol_2_1,
		Protocol_2_2
	}
}
