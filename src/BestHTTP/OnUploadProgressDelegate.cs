namespace BestHTTP
{
	/// <summary>
	/// Upload progress callback with the uploaded and total counts as long values.
	/// </summary>
	public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);
}
