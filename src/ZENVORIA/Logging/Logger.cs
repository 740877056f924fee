/*
 * Keeps one static registry of named loggers, appender lists keyed by logger name, and creation
 * callbacks, all guarded by one lock. A message must pass the level filter. It then goes to a
 * snapshot of the appenders under the logger's name, then to the engine log with a name prefix.
 * Appenders can be added for a name before its logger exists. Creation callbacks run outside the
 * lock, after the new logger is registered.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ZENVORIA.Logging
{
    /// <summary>
    /// A named logger, and the registry of all of them. GetLogger creates a logger once per name;
    /// the level given at creation is its default, which SetLoggerLevel can change and a null
    /// level restores. Messages go to the engine's log (UnityEngine.Debug) and to the appenders
    /// added for the logger's name.
    /// </summary>
    public class Logger : ILog
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<string, Logger> loggers = new Dictionary<string, Logger>();
        private static readonly Dictionary<string, List<ILogAppender>> appenders = new Dictionary<string, List<ILogAppender>>();
        private static readonly List<Action<string>> createdCallbacks = new List<Action<string>>();
        /// <summary>
        /// volatile, so a change made on one thread is seen by loggers on other threads without
        /// taking the lock.
        /// </summary>
        private static volatile bool isLogging = true;
        /// <summary>
        /// -1 means InitMain has not run, and until then every thread counts as the main thread.
        /// </summary>
        private static int mainThreadId = -1;

        private readonly string name;
        private readonly LogLevel defaultLevel;
        private LogLevel level;
        /// <summary>
        /// A hex colour without '#', or null for the plain prefix.
        /// </summary>
        private string color;

        private Logger(string name, LogLevel defaultLevel)
        {
            this.name = name;
            this.defaultLevel = defaultLevel;
            this.level = defaultLevel;
        }

        /// <summary>
        /// Master switch: while false no logger writes anything.
        /// </summary>
        public static bool IsLogging
        {
            get { return isLogging; }
            set { isLogging = value; }
        }

        public static bool IsMainThread
        {
            get { return mainThreadId == -1 || Thread.CurrentThread.ManagedThreadId == mainThreadId; }
        }

        /// <summary>
        /// Names of the loggers created so far, sorted.
        /// </summary>
        public static string[] LoggerNames
        {
            get
            {
                lock (sync)
                {
                    List<string> names = new List<string>(loggers.Keys);
                    // Ordinal order puts uppercase first: "UI" comes before "Ui", and "Ui" before
                    // "a".
                    names.Sort(StringComparer.Ordinal);
                    return names.ToArray();
                }
            }
        }

        /// <summary>
        /// Called once from the main thread at startup.
        /// </summary>
        public static void InitMain()
        {
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
            // Also switches logging back on if it had been turned off.
            isLogging = true;
        }

        public static Logger GetLogger(string name)
        {
            return GetLogger(name, LogLevel.Log);
        }

        public static Logger GetLogger(string name, LogLevel defaultLevel)
        {
            Logger logger;
            Action<string>[] callbacks;
            lock (sync)
            {
                // A later call with another default returns the existing logger unchanged, so its
                // default stays the one it was created with.
                if (loggers.TryGetValue(name, out logger))
                {
                    return logger;
                }
                logger = new Logger(name, defaultLevel);
                loggers.Add(name, logger);
                // The callbacks are copied under the lock and called after it, so no outside code
                // runs while the lock is held. A callback added concurrently may miss this logger.
                callbacks = createdCallbacks.ToArray();
            }
            for (int i = 0; i < callbacks.Length; ++i)
            {
                // A callback that throws stops the remaining ones, and the exception reaches the
                // caller even though the logger is already registered.
                callbacks[i](name);
            }
            return logger;
        }

        /// <summary>
        /// The logger of that name, or null if it has not been created.
        /// </summary>
        public static Logger Exists(string name)
        {
            lock (sync)
            {
                Logger logger;
                // A null name gives null instead of reaching the dictionary lookup.
                return (name != null && loggers.TryGetValue(name, out logger)) ? logger : null;
            }
        }

        /// <summary>
        /// The callback gets the name of every logger created from now on.
        /// </summary>
        public static void AddLoggerCreatedCallback(Action<string> callback)
        {
            lock (sync)
            {
                // The same delegate is stored once; delegates are equal when their target and
                // method match.
                if (!createdCallbacks.Contains(callback))
                {
                    createdCallbacks.Add(callback);
                }
            }
        }

        public static bool GetLoggerLevel(string name, out LogLevel level)
        {
            Logger logger = Exists(name);
            // An unknown name reports LogLevel.Log and returns false.
            level = logger != null ? logger.level : LogLevel.Log;
            return logger != null;
        }

        public static bool GetDefaultLoggerLevel(string name, out LogLevel? level)
        {
            Logger logger = Exists(name);
            // Reports null for an unknown name.
            level = logger != null ? logger.defaultLevel : null;
            return logger != null;
        }

        /// <summary>
        /// Sets the level of an existing logger; null restores the level it was created with.
        /// </summary>
        public static void SetLoggerLevel(string name, LogLevel? level)
        {
            Logger logger = Exists(name);
            if (logger != null)
            {
                // A logger created with Warning, set to Error and then set to null is back at
                // Warning.
                logger.level = level ?? logger.defaultLevel;
            }
        }

        /// <summary>
        /// Colours the logger's name in the engine log; an empty colour removes it.
        /// </summary>
        public static void SetLoggerColor(string name, string hexColor)
        {
            Logger logger = Exists(name);
            if (logger != null)
            {
                // Leading '#' characters are stripped because the prefix adds its own, so
                // "#ff0000" and "ff0000" both store "ff0000".
                logger.color = string.IsNullOrEmpty(hexColor) ? null : hexColor.TrimStart('#');
            }
        }

        /// <summary>
        /// Appenders attach to a name, not to a logger object, so they can be added before the
        /// logger exists. Each appender is kept once per name.
        /// </summary>
        public static void AddAppender(string name, ILogAppender appender)
        {
            lock (sync)
            {
                List<ILogAppender> list;
                if (!appenders.TryGetValue(name, out list))
                {
                    list = new List<ILogAppender>();
                    appenders.Add(name, list);
                }
                if (!list.Contains(appender))
                {
                    list.Add(appender);
                }
            }
        }

        /// <summary>
        /// Detaches every appender of that logger name.
        /// </summary>
        public static void ClearAppender(string name)
        {
            lock (sync)
            {
                // The removed appenders are not closed here, so their files stay open until their
                // owner closes them.
                appenders.Remove(name);
            }
        }

        public string Name
        {
            get { return name; }
        }

        public LogLevel Level
        {
            get { return level; }
        }

        public bool IsEnabledFor(LogLevel messageLevel)
        {
            // A message passes when its level is at or above the logger's level, and only while
            // the master switch is on.
            return isLogging && messageLevel >= level;
        }

        public bool IsDebugEnabled
        {
            get { return IsEnabledFor(LogLevel.Debug); }
        }

        public bool IsLogEnabled
        {
            get { return IsEnabledFor(LogLevel.Log); }
        }

        public bool IsWarningEnabled
        {
            get { return IsEnabledFor(LogLevel.Warning); }
        }

        public bool IsErrorEnabled
        {
            get { return IsEnabledFor(LogLevel.Error); }
        }

        public void LogAtLevel(LogLevel messageLevel, object message)
        {
            Write(messageLevel, message, null, null);
        }

        public void LogDebug(object message) { Write(LogLevel.Debug, message, null, null); }

        public void LogDebug(object message, Exception exception) { Write(LogLevel.Debug, message, exception, null); }

        public void LogDebug(object message, UnityEngine.Object context) { Write(LogLevel.Debug, message, null, context); }

        public void Log(object message) { Write(LogLevel.Log, message, null, null); }

        public void Log(object message, Exception exception) { Write(LogLevel.Log, message, exception, null); }

        public void Log(object message, UnityEngine.Object context) { Write(LogLevel.Log, message, null, context); }

        public void LogWarning(object message) { Write(LogLevel.Warning, message, null, null); }

        public void LogWarning(object message, Exception exception) { Write(LogLevel.Warning, message, exception, null); }

        public void LogWarning(object message, UnityEngine.Object context) { Write(LogLevel.Warning, message, null, context); }

        public void LogError(object message) { Write(LogLevel.Error, message, null, null); }

        public void LogError(object message, Exception exception) { Write(LogLevel.Error, message, exception, null); }

        public void LogError(object message, UnityEngine.Object context) { Write(LogLevel.Error, message, null, context); }

        /// <summary>
        /// The exception's message serves as the log text, and the full exception is still
        /// attached.
        /// </summary>
        public void LogException(Exception exception) { Write(LogLevel.Error, exception != null ? exception.Message : null, exception, null); }

        public void LogException(object message, Exception exception) { Write(LogLevel.Error, message, exception, null); }

        private void Write(LogLevel messageLevel, object message, Exception exception, UnityEngine.Object context)
        {
            if (!IsEnabledFor(messageLevel))
            {
                return;
            }

            // The appender list is copied under the lock and called outside it. An appender may
            // then add or clear appenders during the call, and a slow appender does not hold the
            // lock.
            ILogAppender[] targets = null;
            lock (sync)
            {
                List<ILogAppender> list;
                if (appenders.TryGetValue(name, out list) && list.Count > 0)
                {
                    targets = list.ToArray();
                }
            }
            if (targets != null)
            {
                for (int i = 0; i < targets.Length; ++i)
                {
                    targets[i].OnLogMessage(name, messageLevel, message, exception);
                }
            }

            // With colour "ff0000" and name "UI" the prefix is "<color=#ff0000>[UI]</color> ".
            // Without a colour it is "[UI] ".
            string prefix = color != null ? string.Format("<color=#{0}>[{1}]</color> ", color, name) : "[" + name + "] ";
            string text = prefix + message;
            if (exception != null)
            {
                // The exception's full text goes on the next line of the same engine log entry.
                text += "\n" + exception;
            }
            // Every level other than Error and Warning, Debug included, goes to the plain engine
            // log.
            switch (messageLevel)
            {
                case LogLevel.Error:
                    UnityEngine.Debug.LogError(text, context);
                    break;
                case LogLevel.Warning:
                    UnityEngine.Debug.LogWarning(text, context);
                    break;
                default:
                    UnityEngine.Debug.Log(text, context);
                    break;
            }
        }
    }
}
