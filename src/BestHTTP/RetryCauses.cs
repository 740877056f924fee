namespace BestHTTP
{
	/// <summary>
	/// Internal reasons for retrying a request, with None as 0.
	/// </summary>
	internal enum RetryCauses
	{
		None,
		Reconnect,
		Authenticate,
		ProxyAuthenticate
	}
}
