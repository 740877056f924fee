/*
 * HTTP request methods stored in a byte, with Get as 0.
 */
namespace BestHTTP
{
	public enum HTTPMethods : byte
	{
		Get,
		Head,
		Post,
		Put,
		Delete,
		Patch,
		Merge
	}
}
