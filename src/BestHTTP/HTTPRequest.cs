// Stand-in for the vendored HTTP library's BestHTTP.HTTPRequest (its source is only partly here): sends for real over .NET's HttpWebRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace BestHTTP
{
    /// <summary>
    /// IsFinished treats Finished and every state after it as done, so any new state has to keep
    /// this order.
    /// </summary>
    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut
    }

    /// <summary>
    /// One HTTP request. Send runs it on a worker thread; the callback runs on the main thread,
    /// from HTTPManager.OnUpdate.
    /// </summary>
    public class HTTPRequest
    {
        private HttpWebRequest _webRequest;

        public Uri Uri { get; set; }
        public HTTPMethods MethodType { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public byte[] RawData { get; set; }
        public Stream UploadStream { get; set; }
        /// <summary>
        /// Header names compare without case, so "accept" and "Accept" share one value list.
        /// </summary>
        public Dictionary<string, List<string>> Headers { get; private set; }
        public TimeSpan Timeout { get; set; }
        public TimeSpan ConnectTimeout { get; set; }
        public HTTPRequestStates State { get; internal set; }
        public HTTPResponse Response { get; internal set; }
        public Exception Exception { get; internal set; }
        public object Tag { get; set; }

        public bool IsFinished
        {
            // True for Finished, Error, Aborted, ConnectionTimedOut and TimedOut.
            get { return State >= HTTPRequestStates.Finished; }
        }

        public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get, null)
        {
        }

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
            Headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            // Defaults are 60 seconds for the overall timeout and 20 seconds for connecting.
            Timeout = TimeSpan.FromSeconds(60);
            ConnectTimeout = TimeSpan.FromSeconds(20);
        }

        public void AddHeader(string name, string value)
        {
            List<string> values;
            if (!Headers.TryGetValue(name, out values))
                Headers[name] = values = new List<string>();
            // AddHeader appends, so two calls with the same name send the header twice. SetHeader
            // replaces the whole list.
            values.Add(value);
        }

        public void SetHeader(string name, string value)
        {
            Headers[name] = new List<string> { value };
        }

        public string GetFirstHeaderValue(string name)
        {
            List<string> values;
            return Headers.TryGetValue(name, out values) && values.Count > 0 ? values[0] : null;
        }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            HTTPManager.EnsureDelegator();
            // Run executes on a thread-pool thread, and Send returns at once with the request in
            // the Queued state.
            ThreadPool.QueueUserWorkItem(_ => Run());
            return this;
        }

        public void Abort()
        {
            if (IsFinished)
                return;
            // An aborted request keeps this state. Run skips sending if it has not started yet,
            // and its error path leaves Aborted in place.
            State = HTTPRequestStates.Aborted;
            // Copied into a local because Run on the worker thread may null the field at any
            // moment.
            HttpWebRequest webRequest = _webRequest;
            if (webRequest != null)
                webRequest.Abort();
        }

        private void Run()
        {
            // An abort that came before the worker started still reports completion, so the
            // callback runs once with no response.
            if (State == HTTPRequestStates.Aborted)
            {
                HTTPManager.EnqueueFinished(this);
                return;
            }
            State = HTTPRequestStates.Processing;
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(Uri);
                _webRequest = webRequest;
                // The enum name is upper-cased into the HTTP verb, so Post becomes POST.
                webRequest.Method = MethodType.ToString().ToUpperInvariant();
                // Timeout is in milliseconds: 60 seconds gives 60000 for the response wait and for
                // each stream read and write.
                webRequest.Timeout = (int)Timeout.TotalMilliseconds;
                webRequest.ReadWriteTimeout = (int)Timeout.TotalMilliseconds;
                foreach (KeyValuePair<string, List<string>> header in Headers)
                {
                    foreach (string value in header.Value)
                    {
                        // HttpWebRequest rejects these headers in its Headers collection, so they
                        // go through their dedicated properties instead.
                        if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                            webRequest.ContentType = value;
                        else if (string.Equals(header.Key, "Accept", StringComparison.OrdinalIgnoreCase))
                            webRequest.Accept = value;
                        else if (string.Equals(header.Key, "User-Agent", StringComparison.OrdinalIgnoreCase))
                            webRequest.UserAgent = value;
                        else
                            webRequest.Headers.Add(header.Key, value);
                    }
                }
                // RawData wins when both bodies are set. UploadStream is copied from its current
                // position.
                if (RawData != null || UploadStream != null)
                {
                    using (Stream body = webRequest.GetRequestStream())
                    {
                        if (RawData != null)
                            body.Write(RawData, 0, RawData.Length);
                        else
                            UploadStream.CopyTo(body);
                    }
                }
                HttpWebResponse webResponse;
                try
                {
                    webResponse = (HttpWebResponse)webRequest.GetResponse();
                }
                catch (WebException e) when (e.Response is HttpWebResponse)
                {
                    webResponse = (HttpWebResponse)e.Response;
                }
                // The underlying response is disposed as soon as the HTTPResponse constructor
                // returns.
                using (webResponse)
                {
                    Response = new HTTPResponse(this, webResponse);
                }
                State = HTTPRequestStates.Finished;
            }
            catch (WebException e) when (e.Status == WebExceptionStatus.Timeout)
            {
                Exception = e;
                State = HTTPRequestStates.TimedOut;
            }
            catch (Exception e)
            {
                Exception = e;
                // Abort makes the in-flight call throw. Keeping Aborted here lets callers tell a
                // cancel apart from a failure.
                if (State != HTTPRequestStates.Aborted)
                    State = HTTPRequestStates.Error;
            }
            _webRequest = null;
            // Every path through Run ends here, so each sent request is handed to the manager
            // exactly once, and only after State is final.
            HTTPManager.EnqueueFinished(this);
        }

        internal void CallCallback()
        {
            // Response stays null unless a response was read, for example on abort, timeout or a
            // network error.
            if (Callback != null)
                Callback(this, Response);
        }
    }
}
