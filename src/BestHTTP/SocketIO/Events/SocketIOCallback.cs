namespace BestHTTP.SocketIO.Events
{
	/// <summary>
	/// Socket.IO event callback with the socket, packet and arguments.
	/// </summary>
	public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);
}
