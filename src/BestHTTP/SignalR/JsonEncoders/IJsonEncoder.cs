using System.Collections.Generic;

namespace BestHTTP.SignalR.JsonEncoders
{
	/// <summary>
	/// SignalR JSON encoder that turns an object into a string and a string into a dictionary.
	/// </summary>
	public interface IJsonEncoder
	{
		string Encode(object obj);

		IDictionary<string, object> DecodeMessage(string json);
	}
}
