/*
 * Turns typed request objects into BestHTTP requests and routes each reply, or failure, either to
 * a per-request callback or to the CallbackDispatcher. Send picks the verb and serializes the
 * body. Start builds and registers a handle, then either sends it or parks it behind a busy
 * ordered channel. When BestHTTP finishes, OnFinished frees the channel, which also starts the
 * next waiting handle. It then runs the response filters, parses the body as JSON or as a streamed
 * download, and delivers the result. _handles tracks open operations so that CloseHandle can abort
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using BattleTech.Common.Events;
using BattleTech.Common.Json;
using BattleTech.Common.Messages;
using BattleTech.Network.Services.Types;
using BestHTTP;
using Newtonsoft.Json;
using ServiceStack;
using ZENVORIA.Logging;

namespace BattleTech.Network.Services.Pipeline
{
    /// <summary>
    /// Sends service requests as JSON over HTTP and publishes the replies through the callback
    /// dispatcher. Ordered requests on one channel go one at a time. The events let filters sign
    /// requests and check or escalate replies; a handler returning false stops the operation.
    /// </summary>
    public class HTTPPipeline : IPipeline, IStreamingPipeline
    {
        private static readonly ILog logger = Logger.GetLogger("BattleTech.Services");
        /// <summary>
        /// Static, so ids never repeat across pipeline instances. Because it is pre-incremented,
        /// the first id handed out is 1.
        /// </summary>
        private static ulong _nextId;

        private readonly string _name;
        private readonly ServicesServerPool _serverPool;
        private readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings();
        /// <summary>
        /// Open operations by id. An entry is removed when its operation finishes or is closed.
        /// </summary>
        private readonly Dictionary<ulong, HTTPOperationHandle> _handles = new Dictionary<ulong, HTTPOperationHandle>();
        /// <summary>
        /// Ordered handles waiting for their channel, in the order they were started.
        /// </summary>
        private readonly Dictionary<ChannelEnum, Queue<HTTPOperationHandle>> _waiting = new Dictionary<ChannelEnum, Queue<HTTPOperationHandle>>();
        /// <summary>
        /// Channels that have an ordered request in flight. At most one ordered request per channel
        /// is out at a time.
        /// </summary>
        private readonly HashSet<ChannelEnum> _busyChannels = new HashSet<ChannelEnum>();

        public event HTTPEventHandler<HTTPRequestEventArgs> BeforeRequest;
        public event HTTPEventHandler<HTTPRequestEventArgs> AfterRequest;
        public event HTTPEventHandler<HTTPResponseEventArgs> BeforeResponse;
        public event HTTPEventHandler<HTTPResponseEventArgs> AfterResponse;

        public string Name { get { return _name; } }

        public HTTPPipeline(string name, ServicesServerPool serverPool)
        {
            _name = name;
            _serverPool = serverPool;
            _jsonSettings.Converters.Add(new IPAddressConverter());
            _jsonSettings.Converters.Add(new IPEndPointConverter());
            // Null properties are left out of serialized bodies, and null values in replies are
            // skipped when reading.
            _jsonSettings.NullValueHandling = NullValueHandling.Ignore;
            CallbackDispatcher.RegisterPipeline(this);
        }

        public HTTPOperationHandle Send<TRequest, TResponse>(TRequest request, HTTPRequestOptions options)
            where TRequest : class, new()
            where TResponse : class, new()
        {
            byte[] body = null;
            HTTPMethods method = GetMethod(typeof(TRequest));
            // GET and DELETE carry no body. Every other verb sends the request object as UTF-8
            // JSON.
            if (method != HTTPMethods.Get && method != HTTPMethods.Delete)
                body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(request, _jsonSettings));
            return Start<TRequest, TResponse>(method, body, null, options);
        }

        public void Send<TRequest, TResponse>(Stream uploadRequestStream, HTTPRequestOptions options)
            where TRequest : class, new()
            where TResponse : class, new()
        {
            // Uploads always use PUT, whatever the request type's route says, with the stream as
            // the body.
            Start<TRequest, TResponse>(HTTPMethods.Put, null, uploadRequestStream, options);
        }

        public bool CloseHandle(ulong id)
        {
            HTTPOperationHandle handle;
            // An unknown id, or one that has already finished or been closed, returns false.
            if (!_handles.TryGetValue(id, out handle))
                return false;
            _handles.Remove(id);
            // Setting IsComplete before Abort marks the operation as aborted. If the request's
            // callback still runs, OnFinished only releases the channel and delivers nothing.
            if (!handle.IsComplete)
            {
                handle.IsComplete = true;
                handle.Abort();
            }
            return true;
        }

        private HTTPOperationHandle Start<TRequest, TResponse>(HTTPMethods method, byte[] body, Stream upload, HTTPRequestOptions options)
            where TRequest : class, new()
            where TResponse : class, new()
        {
            options = options ?? new HTTPRequestOptions();
            // The id is taken before the route check, so even an immediate failure is published
            // with its own id.
            ulong id = ++_nextId;
            // The URL comes only from PathOverride. Without one, a failure is published and null
            // is returned. Because the id is not registered yet, that failure goes to the
            // dispatcher even when options has a Callback.
            if (string.IsNullOrEmpty(options.PathOverride))
            {
                PublishFailure<TRequest, TResponse>(id, 0, "No route for " + typeof(TRequest).Name);
                return null;
            }
            HTTPRequest httpRequest = new HTTPRequest(new Uri(options.PathOverride), method, null);
            httpRequest.Timeout = options.Timeout;
            // Streamed uploads are labelled as raw octets and everything else as JSON. Replies are
            // always requested as JSON.
            httpRequest.SetHeader("Content-Type", upload != null ? "application/octet-stream" : "application/json");
            httpRequest.SetHeader("Accept", "application/json");
            httpRequest.RawData = body;
            httpRequest.UploadStream = upload;

            HTTPOperationHandle handle = new HTTPOperationHandle(id, httpRequest, this)
            {
                RequestType = typeof(TRequest),
                ResponseType = typeof(TResponse),
                IsOrdered = options.IsOrdered,
                Channel = options.Channel,
                Options = options,
                Metadata = options.Metadata
            };
            // The closure captures the handle, so the finish callback reaches its id, channel and
            // options without a lookup.
            httpRequest.Callback = (req, resp) => OnFinished<TRequest, TResponse>(handle, resp);
            _handles[id] = handle;
            // The handle is registered with the dispatcher before anything is sent, so it is known
            // before any reply can arrive.
            CallbackDispatcher.RegisterHandle<TResponse>(handle);

            // Ordered requests wait while their channel is busy. Unordered requests, and ordered
            // ones on an idle channel, go out at once. For example, three ordered requests started
            // back to back on one channel: the first is sent and the other two are queued, each
            // sent when the one before it finishes.
            if (handle.IsOrdered && _busyChannels.Contains(handle.Channel))
            {
                Queue<HTTPOperationHandle> queue;
                if (!_waiting.TryGetValue(handle.Channel, out queue))
                    _waiting[handle.Channel] = queue = new Queue<HTTPOperationHandle>();
                queue.Enqueue(handle);
                return handle;
            }
            Dispatch(handle);
            return handle;
        }

        private void Dispatch(HTTPOperationHandle handle)
        {
            // The channel is marked busy before the filters run. If a filter stops the request,
            // ReleaseChannel clears the channel and starts the next waiter.
            if (handle.IsOrdered)
                _busyChannels.Add(handle.Channel);
            // Counts every dispatch of this handle.
            handle.Tries++;
            HTTPRequestEventArgs args = new HTTPRequestEventArgs(handle.Request, handle.RequestType, handle.ResponseType, handle.Metadata);
            // A BeforeRequest handler that returns false cancels the request. Nothing is sent, no
            // reply or failure is delivered, and only a warning is logged.
            if (!Raise(BeforeRequest, args))
            {
                logger.LogWarning(string.Format("[{0}] {1} was stopped before sending.", _name, handle.RequestType.Name));
                handle.IsComplete = true;
                ReleaseChannel(handle);
                return;
            }
            handle.Request.Send();
            // AfterRequest's result is ignored because the request has already been sent.
            Raise(AfterRequest, args);
        }

        private void OnFinished<TRequest, TResponse>(HTTPOperationHandle handle, HTTPResponse response)
            where TRequest : class, new()
            where TResponse : class, new()
        {
            handle.Response = response;
            // Captured before being overwritten. It is already true only when CloseHandle has
            // aborted the operation.
            bool aborted = handle.IsComplete;
            handle.IsComplete = true;
            _handles.Remove(handle.Id);
            // The channel is released even for aborted operations. It is released before parsing
            // and delivery, so the next queued request can be sent before this reply's callbacks
            // run.
            ReleaseChannel(handle);
            if (aborted)
                return;

            if (response == null)
            {
                HTTPRequest request = handle.Request;
                // The failure text is the request's exception message, or its state when there is
                // no exception.
                PublishFailure<TRequest, TResponse>(handle.Id, 0, request.Exception != null ? request.Exception.Message : "Request " + request.State);
                return;
            }

            HTTPResponseEventArgs args = new HTTPResponseEventArgs(response, handle.Request, handle.RequestType, handle.ResponseType);
            // A BeforeResponse handler that returns false drops the reply silently: nothing is
            // delivered, no failure is published, and AfterResponse is not raised.
            if (!Raise(BeforeResponse, args))
                return;

            TResponse result;
            try
            {
                // Any exception while parsing is turned into a published failure that carries the
                // HTTP status code.
                result = handle.Options.IsStreamed ? ReadStreamed<TResponse>(response, handle.Metadata) : ReadJson<TResponse>(response);
            }
            catch (Exception e)
            {
                PublishFailure<TRequest, TResponse>(handle.Id, response.StatusCode, "Unreadable reply: " + e.Message);
                return;
            }
            // AfterResponse runs only after a successful parse, and before delivery.
            Raise(AfterResponse, args);
            Deliver(handle.Options, result, handle.Id);
        }

        private TResponse ReadJson<TResponse>(HTTPResponse response) where TResponse : class, new()
        {
            string text = response.DataAsText;
            // An empty body, or a JSON null, gives a fresh default TResponse instead of null. The
            // status code is not checked here, so an error body is also parsed as TResponse.
            TResponse result = string.IsNullOrEmpty(text) ? null : JsonConvert.DeserializeObject<TResponse>(text, _jsonSettings);
            return result ?? new TResponse();
        }

        /// <summary>
        /// A downloaded body goes to the reply's byte[] Data property; metadata goes to its string
        /// properties of the same names.
        /// </summary>
        private static TResponse ReadStreamed<TResponse>(HTTPResponse response, Dictionary<string, string> metadata) where TResponse : class, new()
        {
            // Properties are looked up by exact name and written only when they are writable and
            // of the expected type. Metadata keys with no matching property are skipped.
            TResponse result = new TResponse();
            PropertyInfo data = typeof(TResponse).GetProperty("Data");
            if (data != null && data.PropertyType == typeof(byte[]) && data.CanWrite)
                data.SetValue(result, response.IsSuccess ? response.Data : new byte[0], null);
            if (metadata != null)
            {
                foreach (KeyValuePair<string, string> kv in metadata)
                {
                    PropertyInfo property = typeof(TResponse).GetProperty(kv.Key);
                    if (property != null && property.PropertyType == typeof(string) && property.CanWrite)
                        property.SetValue(result, kv.Value, null);
                }
            }
            if (!response.IsSuccess)
                MarkFailed(result, response.StatusCode.ToString());
            return result;
        }

        private void PublishFailure<TRequest, TResponse>(ulong id, int statusCode, string message)
            where TResponse : class, new()
        {
            logger.LogError(string.Format("[{0}] {1} failed: {2}", _name, typeof(TRequest).Name, message));
            // The ErrorResponse is always published to the dispatcher, separately from the typed
            // failure below.
            CallbackDispatcher.Publish(new ErrorResponse
            {
                Message = message,
                HttpStatusCode = statusCode,
                RequestType = typeof(TRequest),
                ResponseType = typeof(TResponse)
            });
            TResponse failed = new TResponse();
            // A typed failure is delivered only when TResponse has an error field. Otherwise the
            // ErrorResponse is the only signal.
            if (MarkFailed(failed, message))
            {
                HTTPOperationHandle handle;
                // OnFinished removes the handle before reporting failures, so those failures reach
                // the dispatcher under the id and not options.Callback. Only a handle that is
                // still open supplies its options here.
                Deliver(_handles.TryGetValue(id, out handle) ? handle.Options : null, failed, id);
            }
        }

        /// <summary>
        /// Marks a reply that carries an error field as failed; false when it has none.
        /// </summary>
        internal static bool MarkFailed(object reply, string error)
        {
            BaseResponse baseResponse = reply as BaseResponse;
            if (baseResponse != null)
            {
                // The error is appended, so errors already in the list are kept.
                baseResponse.ResponseCode = ResponseCode.Failure;
                baseResponse.Errors.Add(error);
                return true;
            }
            ParadoxResponseBase paradoxResponse = reply as ParadoxResponseBase;
            if (paradoxResponse != null)
            {
                // Every failure gets the same fixed error code. Only ErrorMessage varies.
                paradoxResponse.ErrorCode = "request-failed";
                paradoxResponse.ErrorMessage = error;
                return true;
            }
            return false;
        }

        private static void Deliver<TResponse>(HTTPRequestOptions options, TResponse result, ulong id)
        {
            // A per-request callback replaces publication: the reply then never goes to the
            // dispatcher.
            if (options != null && options.Callback != null)
                options.Callback(result);
            else
                CallbackDispatcher.Publish(result, id);
        }

        private void ReleaseChannel(HTTPOperationHandle handle)
        {
            if (!handle.IsOrdered)
                return;
            // The channel is removed before the next waiter is dispatched, so that Dispatch can
            // mark it busy again for that waiter.
            _busyChannels.Remove(handle.Channel);
            Queue<HTTPOperationHandle> queue;
            if (_waiting.TryGetValue(handle.Channel, out queue) && queue.Count > 0)
                Dispatch(queue.Dequeue());
        }

        private bool Raise<TEventArgs>(HTTPEventHandler<TEventArgs> handlers, TEventArgs args) where TEventArgs : EventArgs
        {
            if (handlers == null)
                return true;
            // Handlers run in subscription order, and the first one that returns false stops the
            // rest. With no handlers, the answer is true.
            foreach (HTTPEventHandler<TEventArgs> handler in handlers.GetInvocationList())
            {
                if (!handler(this, args))
                    return false;
            }
            return true;
        }

        private static HTTPMethods GetMethod(Type requestType)
        {
            // Only a Route attribute declared on the request type itself is consulted. Inherited
            // ones are not.
            RouteAttribute route = requestType.GetCustomAttributes(typeof(RouteAttribute), false).FirstOrDefault() as RouteAttribute;
            if (route == null || string.IsNullOrEmpty(route.Verbs))
                return HTTPMethods.Post;
            // Only the first listed verb counts: "get, post" gives GET. A missing or unknown verb
            // gives POST.
            switch (route.Verbs.Split(',')[0].Trim().ToUpperInvariant())
            {
                case "GET": return HTTPMethods.Get;
                case "PUT": return HTTPMethods.Put;
                case "DELETE": return HTTPMethods.Delete;
                case "PATCH": return HTTPMethods.Patch;
                default: return HTTPMethods.Post;
            }
        }
    }
}
