using System;

namespace ZENVORIA.Logging
{
    /// <summary>
    /// A named logger. A message is written only when its level is at or above the logger's level
    /// and logging is on (Logger.IsLogging).
    /// </summary>
    public interface ILog
    {
        string Name { get; }

        bool IsDebugEnabled { get; }

        bool IsLogEnabled { get; }

        bool IsWarningEnabled { get; }

        bool IsErrorEnabled { get; }

        void LogAtLevel(LogLevel level, object message);

        void LogDebug(object message);

        void LogDebug(object message, Exception exception);

        void LogDebug(object message, UnityEngine.Object context);

        void Log(object message);

        void Log(object message, Exception exception);

        void Log(object message, UnityEngine.Object context);

        void LogWarning(object message);

        void LogWarning(object message, Exception exception);

        void LogWarning(object message, UnityEngine.Object context);

        void LogError(object message);

        void LogError(object message, Exception exception);

        void LogError(object message, UnityEngine.Object context);

        void LogException(Exception exception);

        void LogException(object message, Exception exception);
    }
}
