using System;
using System.IO;

namespace ZENVORIA.Logging
{
    /// <summary>
    /// Can turn all logging info into a single message.
    /// </summary>
    public interface IFormatter
    {
        /// <summary>
        /// Called when the owner logger is opened.
        /// </summary>
        void FormatHeader(TextWriter writer);

        /// <summary>
        /// Called when the owner logger is  closed.
        /// </summary>
        void FormatFooter(TextWriter writer);

        /// <summary>
        /// Format a message from a subset of available info.
        /// </summary>
        /// <param name="writer">write to</param>
        /// <param name="logName">the logger name</param>
        /// <param name="level">Logging level of the message</param>
        /// <param name="message">The message</param>
        void FormatMessage(TextWriter writer, string logName, LogLevel level, Object message, Exception exception, IStackTrace location);
    }
}
