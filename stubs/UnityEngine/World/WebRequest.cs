// Stand-in for the engine's web requests (UnityEngine.Networking.UnityWebRequest and handlers, WWW, WWWForm): a small working client over .NET's HttpWebRequest; file paths and file:// URLs are read from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    // One request run on a worker thread; its results are published once complete.
    internal sealed class HttpJob
    {
        public volatile bool done;
        public long code;
        public byte[] data;
        public string error;
        public bool networkError;
        public Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        volatile HttpWebRequest req;
        volatile bool aborted;

        public void Start(string url, string method, byte[] body, string contentType, Dictionary<string, string> reqHeaders, int timeoutSeconds)
        {
            var t = new Thread(() => Run(url, method, body, contentType, reqHeaders, timeoutSeconds)) { IsBackground = true, Name = "web request" };
            t.Start();
        }

        void Run(string url, string method, byte[] body, string contentType, Dictionary<string, string> reqHeaders, int timeoutSeconds)
        {
            try
            {
                string local = LocalPath(url);
                if (local != null)
                {
                    if (File.Exists(local)) { data = File.ReadAllBytes(local); code = 200; }
                    else { networkError = true; error = "Cannot connect to destination host"; }
                    return;
                }
                var r = (HttpWebRequest)WebRequest.Create(url);
                req = r;
                r.Method = method ?? "GET";
                // When timeout is 0, HttpWebRequest keeps its own defaults of 100 seconds for the
                // response and 300 seconds for reads and writes, where the engine waits without
                // limit.
                if (timeoutSeconds > 0) r.Timeout = r.ReadWriteTimeout = timeoutSeconds * 1000;
                if (reqHeaders != null)
                    foreach (var h in reqHeaders)
                    {
                        if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                        else if (string.Equals(h.Key, "User-Agent", StringComparison.OrdinalIgnoreCase)) r.UserAgent = h.Value;
                        else if (string.Equals(h.Key, "Accept", StringComparison.OrdinalIgnoreCase)) r.Accept = h.Value;
                        else r.Headers[h.Key] = h.Value;
                    }
                if (body != null && body.Length > 0)
                {
                    r.ContentType = contentType ?? "application/octet-stream";
                    r.ContentLength = body.Length;
                    using (var s = r.GetRequestStream()) s.Write(body, 0, body.Length);
                }
                HttpWebResponse resp;
                try { resp = (HttpWebResponse)r.GetResponse(); }
                catch (WebException we) when (we.Response is HttpWebResponse er) { resp = er; }
                using (resp)
                {
                    code = (long)resp.StatusCode;
                    foreach (string k in resp.Headers.AllKeys) headers[k] = resp.Headers[k];
                    using (var s = resp.GetResponseStream())
                    using (var ms = new MemoryStream()) { s.CopyTo(ms); data = ms.ToArray(); }
                    if (code >= 400) error = "HTTP/1.1 " + code + " " + resp.StatusDescription;
                }
            }
            catch (Exception e)
            {
                networkError = true;
                error = aborted ? "Request aborted" : (e is WebException we && we.Status == WebExceptionStatus.Timeout ? "Request timeout" : e.Message);
            }
            finally { done = true; }
        }

        public void Abort()
        {
            aborted = true;
            try { req?.Abort(); } catch { }
        }

        static string LocalPath(string url)
        {
            if (string.IsNullOrEmpty(url)) return "";
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) return new Uri(url).LocalPath;
            return url.Contains("://") ? null : url;
        }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes;
        internal bool complete;
        public bool isDone => complete;
        public byte[] data => GetData();
        public string text => GetText();
        protected virtual byte[] GetData() => bytes;
        protected virtual string GetText() => bytes == null ? null : Encoding.UTF8.GetString(bytes);
        internal virtual void Receive(byte[] d) { bytes = d; complete = true; }
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        readonly string url;
        public DownloadHandlerAssetBundle(string url, uint crc) { this.url = url; }
        public DownloadHandlerAssetBundle(string url, uint version, uint crc) { this.url = url; }
        public AssetBundle assetBundle { get; private set; }
        /// <summary>
        /// Both crc and version are ignored, so no checksum check or caching takes place, unlike
        /// the engine.
        /// </summary>
        internal override void Receive(byte[] d) { base.Receive(d); assetBundle = AssetBundle.FromBytes(Path.GetFileName(url ?? ""), d); }
        protected override byte[] GetData() => null;
        protected override string GetText() => null;
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone { get { webRequest?.Poll(); return base.isDone; } }
        internal void Finish() => Complete();
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbHEAD = "HEAD", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbCREATE = "CREATE", kHttpVerbDELETE = "DELETE";
        readonly Dictionary<string, string> reqHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        HttpJob job;
        UnityWebRequestAsyncOperation op;
        bool finished;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Put(string uri, byte[] bodyData) => new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        public static UnityWebRequest Put(string uri, string bodyData) => Put(uri, Encoding.UTF8.GetBytes(bodyData ?? ""));
        public static UnityWebRequest Post(string uri, string postData)
        {
            var body = Encoding.UTF8.GetBytes(Uri.EscapeUriString(postData ?? ""));
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(body) { contentType = "application/x-www-form-urlencoded" });
        }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData?.data));
            if (formData != null) foreach (var h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
            return r;
        }

        public string url { get; set; }
        public Uri uri { get => new Uri(url); set => url = value?.ToString(); }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool isDone { get { Poll(); return finished; } }
        public bool isNetworkError { get { Poll(); return finished && job.networkError; } }
        public bool isHttpError { get { Poll(); return finished && !job.networkError && job.code >= 400; } }
        public string error { get { Poll(); return finished ? job.error : null; } }
        public long responseCode { get { Poll(); return finished ? job.code : -1; } }

        public void SetRequestHeader(string name, string value) { reqHeaders[name] = value; }
        public string GetResponseHeader(string name) { Poll(); return finished && job.headers.TryGetValue(name, out var v) ? v : null; }
        public Dictionary<string, string> GetResponseHeaders() { Poll(); return finished ? new Dictionary<string, string>(job.headers) : null; }

        // The operation completes once the whole response is in.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second send returns the first operation and starts nothing new; the engine throws
            // InvalidOperationException instead.
            if (job != null) return op;
            op = new UnityWebRequestAsyncOperation { webRequest = this };
            job = new HttpJob();
            job.Start(url, method, uploadHandler?.data, uploadHandler?.contentType, reqHeaders, timeout);
            return op;
        }
        public AsyncOperation Send() => SendWebRequest();

        /// <summary>
        /// Data reaches downloadHandler only when this runs after the worker has finished, and it
        /// runs only from the properties that call it or from the operation's isDone; until one of
        /// them is read, downloadHandler.data stays null even after the thread is done, whereas the
        /// engine fills the handler without being polled.
        /// </summary>
        internal void Poll()
        {
            if (finished || job == null || !job.done) return;
            finished = true;
            if (!job.networkError) downloadHandler?.Receive(job.data);
            op?.Finish();
        }

        /// <summary>
        /// Only flags the job and aborts the HttpWebRequest; isDone turns true once the worker
        /// thread ends, and a local file read or a response already read completes as usual, where
        /// the engine ends the request at once with a Request aborted error.
        /// </summary>
        public void Abort() { job?.Abort(); }
        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }
    }
}

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<(string name, byte[] value, string file, string mime)> fields = new List<(string, byte[], string, string)>();
        readonly string boundary = "----engine-form-" + Guid.NewGuid().ToString("N");
        bool binary;
        public void AddField(string fieldName, string value) => fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public void AddBinaryData(string fieldName, byte[] contents) => AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream");
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => AddBinaryData(fieldName, contents, fileName, "application/octet-stream");
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { binary = true; fields.Add((fieldName, contents ?? new byte[0], fileName, mimeType)); }
        public Dictionary<string, string> headers => new Dictionary<string, string>
        { ["Content-Type"] = binary ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded" };
        public byte[] data
        {
            get
            {
                var ms = new MemoryStream();
                void Write(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                if (!binary)
                {
                    for (int i = 0; i < fields.Count; i++)
                        Write((i > 0 ? "&" : "") + Uri.EscapeDataString(fields[i].name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(fields[i].value)));
                    return ms.ToArray();
                }
                foreach (var f in fields)
                {
                    Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"" + (f.file != null ? "; filename=\"" + f.file + "\"" : "") + "\r\n");
                    Write((f.mime != null ? "Content-Type: " + f.mime + "\r\n" : "") + "\r\n");
                    ms.Write(f.value, 0, f.value.Length); Write("\r\n");
                }
                Write("--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    // Starts the request at once; it is done when the whole answer is in.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest req;
        AssetBundle bundle;
        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            req = new UnityWebRequest(url, postData == null ? UnityWebRequest.kHttpVerbGET : UnityWebRequest.kHttpVerbPOST, new DownloadHandlerBuffer(), postData == null ? null : new UploadHandlerRaw(postData));
            if (headers != null) foreach (var h in headers) req.SetRequestHeader(h.Key, h.Value);
            if (postData != null && (headers == null || !headers.ContainsKey("Content-Type"))) req.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            req.SendWebRequest();
        }
        public string url { get; }
        public bool isDone => req.isDone;
        public override bool keepWaiting => !isDone;
        public string error => isDone ? req.error : null;
        public byte[] bytes => isDone ? req.downloadHandler.data ?? new byte[0] : new byte[0];
        public string text => isDone ? req.downloadHandler.text ?? "" : "";
        public Dictionary<string, string> responseHeaders => req.GetResponseHeaders() ?? new Dictionary<string, string>();
        public AssetBundle assetBundle => bundle ?? (bundle = isDone ? AssetBundle.FromBytes(Path.GetFileName(url ?? ""), req.downloadHandler.data) : null);
        /// <summary>
        /// Each read makes a new 2x2 texture, and since LoadImage keeps the bytes without decoding
        /// them, its pixels stay blank, unlike the engine, which returns the decoded image.
        /// </summary>
        public Texture2D texture { get { var t = new Texture2D(2, 2); if (isDone) t.LoadImage(bytes); return t; } }
        public void Dispose() { req.Abort(); req.Dispose(); }
    }
}
