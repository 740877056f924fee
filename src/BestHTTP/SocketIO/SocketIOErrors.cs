namespace BestHTTP.SocketIO
{
	/// <summary>
	/// Socket.IO error kinds, with UnknownTransport as 0.
	/// </summary>
	public enum SocketIOErrors
	{
		UnknownTransport,
		UnknownSid,
		BadHandshakeMethod,
		BadRequest,
		Internal,
		User,
		Custom
	}
}
