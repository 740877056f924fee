/*
 * Form encoding choices, with Automatic as 0.
 */
namespace BestHTTP.Forms
{
	public enum HTTPFormUsage
	{
		Automatic,
		UrlEncoded,
		Multipart,
		RawJSon,
		Unity
	}
}
