/*
 * Loads data files through callbacks that receive the file as a raw stream, a whole-file
 * SerializationStream, a comma-separated CSVReader, a TextFieldParser or a string, and can watch
 * those files for changes. Every typed overload wraps its callback into an Action<string, Stream>
 * and ends in the stream overload. That overload runs the callback once at once and, when
 * monitoring, also registers it on a per-path Entry. CheckFiles compares each entry's stored
 * last-write time with the file's current one and reruns the entry's callbacks on a change or when
 * forced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZENVORIA.Logging;
using ZENVORIA.Text;
using ZENVORIA.Util;
using UnityEngine;

namespace ZENVORIA.Data
{
	public class DataLoader
	{
		private static readonly ILog logger = Logger.GetLogger("DataLoader", LogLevel.Log);

		/// <summary>
		/// Watched files, one Entry per distinct path.
		/// </summary>
		private List<DataLoader.Entry> monitoringEntries = new List<DataLoader.Entry>();

		private void Awake()
		{
		}

		private void Start()
		{
			// Forces a reload of every entry registered so far, whether or not its file changed.
			CheckFiles(true);
		}

		private void OnDestroy()
		{
			monitoringEntries = null;
		}

		/// <summary>
		/// Looks up by exact ordinal path match with a linear scan. A new entry is created only for
		/// a file that exists, and it starts with the file's current write time, so CheckFiles does
		/// not see it as changed straight away.
		/// </summary>
		private DataLoader.Entry GetEntry(string path, bool createIfNecessary)
		{
			for (int i = 0; i < monitoringEntries.Count; i++)
			{
				if (string.Equals(path, monitoringEntries[i].path))
				{
					return monitoringEntries[i];
				}
			}
			if (!createIfNecessary)
			{
				return null;
			}
			if (!File.Exists(path))
			{
				throw new FileNotFoundException("File doesn't exist: " + path);
			}
			DataLoader.Entry entry = new DataLoader.Entry();
			entry.path = path;
			entry.lastWriteTimeUtc = File.GetLastWriteTimeUtc(path);
			monitoringEntries.Add(entry);
			return entry;
		}

		public void LoadResource(string path, Action<SerializationStream> handler)
		{
			LoadResource(path, handler, true);
		}

		public void LoadResource(string path, Action<SerializationStream> handler, bool monitor)
		{
			// The whole stream is read into memory before the SerializationStream is built, and
			// that stream is disposed once the handler returns.
			LoadResource(path, new Action<string, Stream>((string _path, Stream _stream) =>
			{
				using (SerializationStream serializationStream = new SerializationStream(Utilities.ReadToEnd(_stream)))
				{
					handler(serializationStream);
				}
			}), monitor);
		}

		public void LoadResource(string path, Action<CSVReader> handler)
		{
			LoadResource(path, handler, true);
		}

		public void LoadResource(string path, Action<CSVReader> handler, bool monitor)
		{
			LoadResource(path, new Action<string, Stream>((string _path, Stream _stream) =>
			{
				// Fields are split on commas.
				using (CSVReader reader = new CSVReader(_stream, ','))
				{
					handler(reader);
				}
			}), monitor);
		}

		public void LoadResource(string path, Action<string> handler)
		{
			LoadResource(path, handler, true);
		}

		public void LoadResource(string path, Action<string> handler, bool monitor)
		{
			// Unlike the other overloads, this one catches any exception, including one thrown by
			// the handler itself, logs it and then calls the handler again with null.
			try
			{
				LoadResource(path, new Action<string, Stream>((string _path, Stream _stream) =>
				{
					using (StreamReader reader = new StreamReader(_stream))
					{
						handler(reader.ReadToEnd());
					}
				}), monitor);
			}
			catch (Exception ex)
			{
				Debug.LogError(string.Format("LoadResource() - Caught exception while loading [{0}]", path));
				Debug.LogException(ex);
				handler(null);
			}
		}

		public void LoadResource(string path, Action<TextFieldParser> handler)
		{
			LoadResource(path, handler, true);
		}

		public void LoadResource(string path, Action<TextFieldParser> handler, bool monitor)
		{
			LoadResource(path, new Action<string, Stream>((string _path, Stream _stream) =>
			{
				using (TextFieldParser parser = new TextFieldParser(_stream, _path))
				{
					handler(parser);
				}
			}), monitor);
		}

		public void LoadResource(string path, Action<string, Stream> handler)
		{
			LoadResource(path, handler, true);
		}

		/// <summary>
		/// The handler is added to the entry's delegate before the first load, so later reloads
		/// call it together with any others registered for the same path.
		/// </summary>
		public void LoadResource(string path, Action<string, Stream> handler, bool monitor)
		{
			if (monitor)
			{
				GetEntry(path, true).handler += handler;
			}
			CallHandler(path, handler);
		}

		private void CallHandler(string path, Action<string, Stream> handler)
		{
			if (logger.IsDebugEnabled)
			{
				logger.LogDebug("Loading: " + path);
			}
			// The file is opened read-only and closed as soon as the handler returns, so handlers
			// must finish reading before they return and must not keep the stream.
			using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				handler(path, stream);
			}
		}

		public void CheckFiles(bool forceLoad)
		{
			for (int i = 0; i < monitoringEntries.Count; i++)
			{
				DataLoader.Entry entry = monitoringEntries[i];
				DateTime lastWriteTimeUtc = File.GetLastWriteTimeUtc(entry.path);
				if (forceLoad || lastWriteTimeUtc != entry.lastWriteTimeUtc)
				{
					if (forceLoad && logger.IsDebugEnabled)
					{
						logger.LogDebug("File has changed, reloading: " + entry.path);
					}
					// The stored time is updated before the handler runs, so a handler that throws
					// is not retried on the next check unless the file changes again.
					entry.lastWriteTimeUtc = lastWriteTimeUtc;
					CallHandler(entry.path, entry.handler);
				}
			}
		}

        /// <summary>
        /// Per-path monitoring record: the last write time already seen and the combined reload
        /// callbacks.
        /// </summary>
        private class Entry
        {
            public string path;

			public DateTime lastWriteTimeUtc;

			public Action<string, Stream> handler;
		}
	}
}
