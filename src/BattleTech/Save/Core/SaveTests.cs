/*
 * Coroutine checks for the save system. SaveFile and LoadFile each send one request and subscribe
 * to the message center for the matching completion message. They then yield frames until a result
 * arrives and the system is idle, or until 10 seconds pass, and log an error on failure or
 * timeout. DoesFileExist_Standalone drives SaveFile over a grid of nested folders, extensions and
 * mixed-case names under WORKING_FOLDER.
 */
using ZENVORIA;
using System.IO;
using System.Collections;
using UnityEngine;

namespace BattleTech.Save.Core
{
	internal class SaveTests
	{
		private const string DEFAULT_WRITE_LOCAITON = "SAVE_TESTS";
		private const string WORKING_FOLDER = "WORKING_FOLDER";

		private const string LOCAL_USER_PROFILE = "TEST_USER_PROFILE_LOCAL";
		private const string REGISTERED_USER_PROFILE = "TEST_USER_PROFILE_REGISTERED";
		private const string STEAM_USER_PROFILE = "TEST_USER_PROFILE_LINKED_TO_STEAM";

		private const float MAX_SAVE_LOAD_TIME_IN_SECONDS = 10.0f;

		private MessageCenter messageCenter;
		private SaveSystem saveSystem;
		private SteamManager steamManager;

		/// <summary>
		/// The same 11-byte payload is written by every SaveFile call.
		/// </summary>
		private byte[] fooBytes = new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

		public SaveTests( MessageCenter messageCenter, SaveSystem saveSystem )
		{
			this.messageCenter = messageCenter;
			this.saveSystem = saveSystem;
		}

		public IEnumerator DoesFileExist_Standalone()
		{
			// The directories run from seven levels deep down to WORKING_FOLDER itself. The empty
			// string makes Path.Combine return just the file name, such as "foo.bar".
			string[] directories = new string[]
			{
				GetPath( "a", "b", "c", "d", "e", "f", "g" ),
				GetPath( "a", "b", "c", "d", "e", "f" ),
				GetPath( "a", "b", "c", "d" ),
				GetPath( "a", "b" ),
				GetPath( "a" ),
				GetPath(),
				string.Empty
			};
			string[] fileExtensions = new string[]
			{
				".bar",
				".baz",
				".fum",
				string.Empty
			};

			// With 7 directories and 4 extensions, the first loop issues 28 saves, one after
			// another.
			int numFilesPerFolder = fileExtensions.Length;
			int numDirectories = directories.Length;

			for ( int i = 0; i < numDirectories; i++ )
			{
				string directory = directories[i];
				for ( int j = 0; j < numFilesPerFolder; j++ )
				{
					string extension = fileExtensions[j];
					string additionalFile = Path.Combine( directory, "foo" + extension );
					// When this runs under Unity's StartCoroutine, yielding the nested enumerator
					// finishes each save before the next one starts.
					yield return SaveFile( additionalFile, true );
				}
			}

			for ( int i = 0; i < numDirectories; i++ )
			{
				string directory = directories[i];
				for ( int j = 0; j < numFilesPerFolder; j++ )
				{
					string extension = fileExtensions[j];

					string additionalFile = Path.Combine( directory, "foo" + extension );
				}
			}

			{
				// These paths differ only in letter case across folder, file and extension.
				string additionalFile = GetPath( "UPPERFOLDER", "lowerfolder", "UPPERFILE.lowerextension" );
				yield return SaveFile( additionalFile, true );

				additionalFile = GetPath( "UPPERFOLDER", "lowerfolder", "lowerfile.UPPEREXTENSION" );
				yield return SaveFile( additionalFile, true );

				additionalFile = GetPath( "UPPERFOLDER", "lowerfolder", "UPPERFILE.UPPEREXTENSION" );
				yield return SaveFile( additionalFile, true );

				additionalFile = GetPath( "upperfolder", "LOWERFOLDER", "upperfile.upperextension" );
				yield return SaveFile( additionalFile, true );

				additionalFile = GetPath( "upperfolder", "lowerfolder", "upperfile.LOWEREXTENSION" );

				additionalFile = GetPath( "UPPERFOLDER", "LOWERFOLDER", "UPPERFILE.LOWEREXTENSION" );
			}
		}

		public IEnumerator SaveFile( string path, bool assertValue )
		{
			bool? success = null;
			// requestID stays -1 until SaveBytes returns. The delegate captures this local, so a
			// message that arrives before the assignment is compared against -1.
			int requestID = -1;

			ZENVORIA.Stopwatch timer = ZENVORIA.Stopwatch.StartNew();

			// The anonymous delegate captures success and requestID, so setting success here is
			// what ends the wait loop below.
			ReceiveMessageCenterMessage receiveBytesSavedMessage = delegate ( MessageCenterMessage message )
			{
				BytesSavedMessage bytesSavedMessage = message as BytesSavedMessage;

				if ( bytesSavedMessage == null )
				{
					return;
				}

				// Every SaveManagerBytesSaved message reaches this subscriber, so messages for
				// other requests are ignored.
				if ( requestID != bytesSavedMessage.RequestID )
				{
					return;
				}

				success = (bytesSavedMessage.Result == SaveManagerResult.OK);
			};

			messageCenter.AddSubscriber( MessageCenterMessageType.SaveManagerBytesSaved, receiveBytesSavedMessage );

			requestID = saveSystem.SaveBytes( path, fooBytes );

			// The loop ends once a result is recorded and the save system has no pending requests,
			// or once 10 seconds have passed. On a timeout, success stays null.
			while ( ( !success.HasValue || saveSystem.IsProcessingRequests ) && timer.ElapsedSeconds <= MAX_SAVE_LOAD_TIME_IN_SECONDS )
			{
				yield return null;
			}
			timer.Stop();


			// A failed result and a timeout both log this error.
			if ( !( success.HasValue && success.Value == true ) )
			{
				Debug.LogError( "didn't save file for request id " + requestID );
			}

			{
				double secondsElapsed = timer.ElapsedSeconds;
			}
		}

		/// <summary>
		/// Works like SaveFile but uses LoadBytes and waits for a BytesLoadedMessage with the same
		/// request id.
		/// </summary>
		public IEnumerator LoadFile( string path, bool assertValue )
		{
			bool? success = null;

			int requestID = -1;

			ZENVORIA.Stopwatch timer = ZENVORIA.Stopwatch.StartNew();

			ReceiveMessageCenterMessage receiveBytesLoadedMessage = delegate ( MessageCenterMessage message )
			{
				BytesLoadedMessage bytesLoadedMessage = message as BytesLoadedMessage;

				if ( bytesLoadedMessage == null )
				{
					return;
				}

				if ( requestID != bytesLoadedMessage.RequestID )
				{
					return;
				}

				success = (bytesLoadedMessage.Result == SaveManagerResult.OK);
			};

			messageCenter.AddSubscriber( MessageCenterMessageType.SaveManagerBytesLoaded, receiveBytesLoadedMessage );

			requestID = saveSystem.LoadBytes( path );

			while ( ( !success.HasValue || saveSystem.IsProcessingRequests ) && timer.ElapsedSeconds <= MAX_SAVE_LOAD_TIME_IN_SECONDS )
			{
				yield return null;
			}
			timer.Stop();

			if ( !( success.HasValue && success.Value == true ) )
			{
				Debug.LogError( "didn't load file for request id " + requestID );
			}

			{
				double secondsElapsed = timer.ElapsedSeconds;
			}
		}

		private void MainThreadTick()
		{
		}

		/// <summary>
		/// Joins the segments under WORKING_FOLDER with the platform separator. For example,
		/// GetPath("a", "b") gives WORKING_FOLDER/a/b, and GetPath() gives just WORKING_FOLDER.
		/// </summary>
		private string GetPath( params string[] paths )
		{
			string ret = string.Empty;

			if ( paths == null || paths.Length == 0 )
			{
				return WORKING_FOLDER;
			}

			ret = Path.Combine( WORKING_FOLDER, paths[0] );

			for ( int i = 1; i < paths.Length; i++ )
			{
				ret = Path.Combine( ret, paths[i] );
			}

			return ret;
		}

		/// <summary>
		/// Two nulls count as equal, and one null as unequal. Otherwise the arrays must match in
		/// length and in every byte.
		/// </summary>
		protected bool CompareArray( byte[] array1, byte[] array2 )
		{
			if ( array1 == null && array2 == null )
			{
				return true;
			}

			if ( array1 == null && array2 != null )
			{
				return false;
			}

			if ( array1 != null && array2 == null )
			{
				return false;
			}

			if ( array1.Length != array2.Length )
			{
				return false;
			}

			for ( int i = 0; i < array1.Length; i++ )
			{
				if ( array1[i] != array2[i] )
				{
					return false;
				}
			}

			return true;
		}
	}
}
