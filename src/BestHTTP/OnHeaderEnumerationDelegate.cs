using System.Collections.Generic;

namespace BestHTTP
{
	/// <summary>
	/// Callback for one header name and its list of values.
	/// </summary>
	public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);
}
