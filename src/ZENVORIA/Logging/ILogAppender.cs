using System;

namespace ZENVORIA.Logging
{
    /// <summary>
    /// Receives every message that a logger writes, in addition to the engine's log.
    /// </summary>
    public interface ILogAppender
    {
        void OnLogMessage(string loggerName, LogLevel level, object message, Exception exception);
    }
}
