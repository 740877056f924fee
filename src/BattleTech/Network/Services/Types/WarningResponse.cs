using System;

namespace BattleTech.Network.Services.Types
{
    /// <summary>
    /// Root object for returning service warnings. These are distinguished from server errors as being of less or no concern to the game engine.
    /// </summary>
    public class WarningResponse
    {
        /// <summary>
        /// Warnings carry the same fields as ErrorResponse, so both can be handled alike.
        /// </summary>
        public string Message { get; set; }
        public string Stacktrace { get; set; }
        public int HttpStatusCode { get; set; }
        public Type RequestType { get; set; }
        public Type ResponseType { get; set; }
    }
}
