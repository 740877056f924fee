using System.Collections.Generic;

namespace BestHTTP.SocketIO.JsonEncoders
{
	/// <summary>
	/// Socket.IO JSON encoder that converts between strings and object lists.
	/// </summary>
	public interface IJsonEncoder
	{
		List<object> Decode(string json);

		string Encode(List<object> obj);
	}
}
