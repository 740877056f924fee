namespace BestHTTP.SocketIO.Events
{
	/// <summary>
	/// Socket.IO acknowledgement callback with the socket, packet and arguments.
	/// </summary>
	public delegate void SocketIOAckCallback(Socket socket, Packet packet, params object[] args);
}
