// Stand-in for the vendored HTTP library's BestHTTP.HTTPResponse: the status, headers and body of a finished request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace BestHTTP
{
    /// <summary>
    /// Holds one finished exchange. The body is fully buffered in Data before any caller sees it,
    /// and both constructors leave Data non-null.
    /// </summary>
    public class HTTPResponse
    {
        public HTTPRequest baseRequest { get; private set; }
        public int StatusCode { get; private set; }
        public string Message { get; private set; }
        public Dictionary<string, List<string>> Headers { get; private set; }
        public byte[] Data { get; private set; }

        public bool IsSuccess
        {
            // Only the 2xx range counts: 204 is a success, while 199 and 304 are not.
            get { return StatusCode >= 200 && StatusCode < 300; }
        }

        public string DataAsText
        {
            // Decodes the whole body as UTF-8 on every read, so a caller that uses the text
            // repeatedly should keep the string. An empty body gives an empty string.
            get { return Data == null ? string.Empty : Encoding.UTF8.GetString(Data); }
        }

        public HTTPResponse(HTTPRequest request, int statusCode, string message, byte[] data)
        {
            baseRequest = request;
            StatusCode = statusCode;
            Message = message;
            Data = data ?? new byte[0];
            // Header names match without regard to case, so GetFirstHeaderValue("content-type")
            // finds a "Content-Type" entry.
            Headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        }

        internal HTTPResponse(HTTPRequest request, HttpWebResponse webResponse)
            : this(request, (int)webResponse.StatusCode, webResponse.StatusDescription, ReadAll(webResponse))
        {
            // The chained constructor has already created Headers, so this loop only fills it.
            // Each name keeps all its values in their order.
            foreach (string name in webResponse.Headers.AllKeys)
                Headers[name] = new List<string>(webResponse.Headers.GetValues(name));
        }

        public string GetFirstHeaderValue(string name)
        {
            List<string> values;
            // Returns null both when the header is absent and when its value list is empty.
            return Headers.TryGetValue(name, out values) && values.Count > 0 ? values[0] : null;
        }

        private static byte[] ReadAll(HttpWebResponse webResponse)
        {
            using (Stream stream = webResponse.GetResponseStream())
            using (MemoryStream memory = new MemoryStream())
            {
                // A response without a stream yields an empty array rather than null.
                if (stream != null)
                    stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
