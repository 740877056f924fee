/*
 * Appends formatted log lines to one file opened at construction. Writes, Flush and Close all take
 * the same lock, so lines from several threads never interleave. After Close, further messages are
 * dropped silently.
 */
using System;
using System.IO;

namespace ZENVORIA.Logging
{
    /// <summary>
    /// Writes the messages of the loggers it is added to into one text file, one line per message.
    /// INSTANT flushes after every line; BUFFERED only on Flush or Close.
    /// </summary>
    public class FileLogAppender : ILogAppender
    {
        public enum WriteMode
        {
            INSTANT,
            BUFFERED
        }

        private readonly object sync = new object();
        private readonly WriteMode mode;
        private StreamWriter writer;

        public string FileName { get; private set; }

        public FileLogAppender(string fileName, WriteMode mode)
        {
            FileName = fileName;
            this.mode = mode;
            // The folder must exist before the StreamWriter opens the file. A bare file name has
            // no folder, so nothing is created for it.
            string folder = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // false overwrites any existing file, so each appender starts with an empty file.
            writer = new StreamWriter(fileName, false);
        }

        public void OnLogMessage(string loggerName, LogLevel level, object message, Exception exception)
        {
            lock (sync)
            {
                if (writer == null)
                {
                    return;
                }
                // Each line holds the local time to milliseconds, the logger name in brackets, the
                // level and the message, e.g. "… [UI] Warning: text".
                writer.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}", DateTime.Now, loggerName, level, message));
                if (exception != null)
                {
                    // The exception's full text follows on its own lines after the message line.
                    writer.WriteLine(exception.ToString());
                }
                if (mode == WriteMode.INSTANT)
                {
                    writer.Flush();
                }
            }
        }

        public void Flush()
        {
            lock (sync)
            {
                if (writer != null)
                {
                    writer.Flush();
                }
            }
        }

        public void Close()
        {
            lock (sync)
            {
                if (writer != null)
                {
                    writer.Flush();
                    writer.Dispose();
                    // Clearing writer turns later messages and flushes into no-ops instead of
                    // calls on a disposed stream.
                    writer = null;
                }
            }
        }
    }
}
