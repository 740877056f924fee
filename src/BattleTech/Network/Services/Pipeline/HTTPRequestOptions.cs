using System;
using System.Collections.Generic;

namespace BattleTech.Network.Services.Pipeline
{
    /// <summary>
    /// How one service request is sent: where to, on which channel, in order or not, and who gets
    /// the reply.
    /// </summary>
    public class HTTPRequestOptions
    {
        /// <summary>
        /// The full address of the request; the route of the request type fills it in by default.
        /// </summary>
        public string PathOverride { get; set; }
        public ChannelEnum Channel { get; set; } = ChannelEnum.Channel0;
        /// <summary>
        /// An ordered request waits for the one before it on the same channel.
        /// </summary>
        public bool IsOrdered { get; set; } = true;
        /// <summary>
        /// The reply body is kept as bytes rather than read as JSON.
        /// </summary>
        public bool IsStreamed { get; set; }
        public Dictionary<string, string> Metadata { get; set; }
        /// <summary>
        /// Receives the reply instead of the callback dispatcher.
        /// </summary>
        public Action<object> Callback { get; set; }
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);
    }
}
