namespace BestHTTP
{
	/// <summary>
	/// Completion callback given the request and its response.
	/// </summary>
	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
}
