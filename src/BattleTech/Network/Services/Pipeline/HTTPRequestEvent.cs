using System;
using System.Collections.Generic;
using BestHTTP;

namespace BattleTech.Network.Services.Pipeline
{
    /// <summary>
    /// EventArgs override. These are sent along with the processed Request to EventHandlers for HTTP stream notification.
    /// </summary>
    public class HTTPRequestEventArgs : EventArgs
    {
        /// <summary>
        /// The request as processed, handed to handlers for HTTP stream notification.
        /// </summary>
        public HTTPRequest Request { get; set; }
        public Type RequestType { get; set; }
        public Type ResponseType { get; set; }
        public Dictionary<string, string> Metadata { get; set; }

        public HTTPRequestEventArgs(HTTPRequest request, Type requestType, Type responseType, Dictionary<string, string> metadata)
        {
            Request = request;
            RequestType = requestType;
            ResponseType = responseType;
            // A null metadata argument becomes an empty dictionary, so handlers can read it
            // without a null check.
            Metadata = metadata ?? new Dictionary<string, string>();
        }
    }

    /// <summary>
    /// EventArgs override. These are sent along with the processed Response to EventHandlers for HTTP stream notification.
    /// </summary>
    public class HTTPResponseEventArgs : EventArgs
    {
        public HTTPRequest Request { get; set; }
        public HTTPResponse Response { get; set; }
        public Type RequestType { get; set; }
        public Type ResponseType { get; set; }

        /// <summary>
        /// The response comes first and the original request second, the reverse of the property
        /// order, so named arguments help avoid swapping them.
        /// </summary>
        public HTTPResponseEventArgs(HTTPResponse response, HTTPRequest originalRequest, Type requestType, Type responseType)
        {
            Response = response;
            RequestType = requestType;
            Request = originalRequest;
            ResponseType = responseType;
        }
    }
}
