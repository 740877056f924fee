using System;
using System.Collections.Generic;
using BestHTTP;

namespace BattleTech.Network.Services.Pipeline
{
    /// <summary>
    /// This is a user provided object for interacting with Service Calls. You provide an Id, and then modify it's contents between operations, same with the created Request object.
    /// </summary>
    public class HTTPOperationHandle
    {
        public Type RequestType { get; set; }
        public Type ResponseType { get; set; }
        public bool IsOrdered { get; set; }

        /// <summary>
        /// The Best HTTP Request object
        /// </summary>
        public HTTPRequest Request { get; set; }

        public HTTPResponse Response { get; set; }

        /// <summary>
        /// The unique ID used to track this object.
        /// </summary>
        public ulong Id { get; set; }
        /// <summary>
        /// Number of attempts made for this operation so far.
        /// </summary>
        public int Tries { get; set; }
        public bool IsComplete { get; set; }

        /// <summary>
        /// Request Channel.
        /// </summary>
        public ChannelEnum Channel { get; set; }

        /// <summary>
        /// Set of options that will be used to control messaging and waiting behavior.
        /// </summary>
        public HTTPRequestOptions Options { get; set; }

        /// <summary>
        /// May be null, since the constructor never assigns it.
        /// </summary>
        public Dictionary<string, string> Metadata { get; set; }

        /// <summary>
        /// The pipeline argument is not stored; the remaining properties stay unset until the
        /// caller assigns them.
        /// </summary>
        public HTTPOperationHandle(ulong id, HTTPRequest request, IPipeline pipeline)
        {
            Id = id;
            Request = request;
        }

        /// <summary>
        /// Aborts the underlying HTTP request.
        /// </summary>
        public void Abort()
        {
            // Request must be non-null here, or this throws.
            Request.Abort();
        }
    }
}
