namespace BestHTTP
{
	/// <summary>
	/// Download progress callback with the downloaded and total counts as long values.
	/// </summary>
	public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);
}
