using System;

namespace BattleTech.Network.Services.Types
{
    /// <summary>
    /// Root object for returning service errors. Provides the Exception message as well as the request and response types.
    /// </summary>
    public class ErrorResponse
    {
        /// <summary>
        /// Text of the service exception that caused the failure.
        /// </summary>
        public string Message { get; set; }
        public string Stacktrace { get; set; }
        /// <summary>
        /// The HTTP status returned with the error.
        /// </summary>
        public int HttpStatusCode { get; set; }
        public Type RequestType { get; set; }
        public Type ResponseType { get; set; }
    }
}
