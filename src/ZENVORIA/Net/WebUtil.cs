/*
 * Blocking HTTP GET helper. Each attempt builds a WebRequest with a 30-second timeout, decodes the
 * body by the response charset, and returns true only on status 200. An HTTP error status returns
 * false at once; failures without a response are retried.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace ZENVORIA.Net
{
	public static class WebUtil
	{
		/// <summary>
		/// Perform an HTTP GET on the specified URL. Will retry up to 'maxRetries' times if it cannot connect.
		/// </summary>
		/// <param name="url">the URL to GET</param>
		/// <param name="body">returned contents from the GET</param>
		/// <param name="maxRetries">maximum number of times to retry the GET in the case of error</param>
		/// <returns>true on success (status code == 200), false on failure</returns>
		public static bool HttpGet(string url, out string body, int maxRetries = 5)
		{
			HttpStatusCode status;
			return HttpGet(url, out body, out status, maxRetries);
		}

		/// <summary>
		/// Perform an HTTP GET on the specified URL. Will retry up to 'maxRetries' times if it cannot connect.
		/// </summary>
		/// <param name="url">the URL to GET</param>
		/// <param name="body">returned contents from the GET</param>
		/// <param name="status">error code of the GET or 500 on internal error (see <see cref="System.Net.HttpStatusCode"/></param>
		/// <param name="maxRetries">maximum number of times to retry the GET in the case of error</param>
		/// <returns>true on success (status code == 200), false on failure</returns>
		public static bool HttpGet(string url, out string body, out HttpStatusCode status, int maxRetries = 5)
		{
			body = null;
			status = HttpStatusCode.InternalServerError;      // initial state
			// Each pass is one attempt: maxRetries 5 gives five requests, while 0 or less sends
			// none and leaves body null and status InternalServerError.
			while (maxRetries-- > 0)
			{
				WebRequest req = WebRequest.Create(url);
				req.Method = "GET";
				req.Timeout = 30000; // ms
				// Reset on each attempt, so an attempt that gets no response reports
				// InternalServerError instead of an earlier status.
				status = HttpStatusCode.InternalServerError;      // initial state

				try
				{
					using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
					{
						status = resp.StatusCode;
						Encoding encoding;
						// The charset in Content-Type picks the decoder, and without one the body
						// is read as UTF-8. An unknown charset makes GetEncoding throw, which the
						// general catch turns into a retry.
						if (!string.IsNullOrEmpty(resp.ContentType) && resp.ContentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase) >= 0)
						{
							encoding = Encoding.GetEncoding(resp.CharacterSet);
						}
						else
						{
							encoding = Encoding.UTF8;
						}
						using (Stream stream = resp.GetResponseStream())
						{
							StreamReader sr = new StreamReader(stream, encoding);
							body = sr.ReadToEnd();
						}
						// A response with any other status, and no exception, keeps its body and
						// status but is not returned; the loop tries again.
						if (status == HttpStatusCode.OK)
						{
							return true;
						}
					}
				}
				catch (WebException ex) when (ex.Response is HttpWebResponse)
				{
					// The server answered with an error status: it is returned, and not retried.
					HttpWebResponse errResp = (HttpWebResponse)ex.Response;
					status = errResp.StatusCode;
					errResp.Close();
					UnityEngine.Debug.LogWarning("Error fetching from URL [Status=" + status + "]: " + url + ": " + ex.Message);
					return false;
				}
				catch (Exception ex)
				{
					// The logged count is the number of attempts still left after this one.
					UnityEngine.Debug.LogWarning("Error fetching from URL [Status=" + status + "] (retries left: " + maxRetries + "): " + url + ": " + ex.Message);
				}
			}
			return false;
		}
	}
}
