using System;

namespace BestHTTP
{
	/// <summary>
	/// Redirect hook given the request, response and target Uri; it returns a bool.
	/// </summary>
	public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);
}
