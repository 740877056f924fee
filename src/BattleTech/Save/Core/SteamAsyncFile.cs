/*
 * AsyncFile backed by Steam Remote Storage. BeginRead and BeginWrite mark the file busy, start a
 * Steam async call and register a CallResult handler. The handlers map Steam's outcome to a
 * SaveManagerResult, copy read data into the caller's buffer, and clear the busy state through
 * SetStreamNotBusyAndCallCallbak. The handlers only fire when RunCallbacks is called, because it
 * also pumps SteamAPI.RunCallbacks.
 */
using Steamworks;
using UnityEngine;

namespace BattleTech.Save.Core
{
	public class SteamAsyncFile : AsyncFile
	{
		/// <summary>
		/// Holds the caller's buffer between BeginRead and the read-complete handler.
		/// </summary>
		private byte[] bytesToUse;

		private CallResult<RemoteStorageFileWriteAsyncComplete_t> fileWriteAsyncCallResult;
		private CallResult<RemoteStorageFileReadAsyncComplete_t> fileReadAsyncCallResult;

		public SteamAsyncFile( string path ) : base( path )
		{
			// Both CallResults are created once per file and reused for every request until
			// Dispose.
			fileReadAsyncCallResult = CallResult<RemoteStorageFileReadAsyncComplete_t>.Create();
			fileWriteAsyncCallResult = CallResult<RemoteStorageFileWriteAsyncComplete_t>.Create();
		}

		public override SaveManagerResult BeginRead( byte[] bytes, int offset, int amount )
		{
			// Only one operation may be in flight; starting another while busy throws.
			if ( IOActive() )
			{
				throw new System.Exception( "Unable to begin read while reading!" );
			}

			SaveManagerResult ret = SaveManagerResult.OK;
			string reason = null;
			// Stays true until a valid Steam handle is registered. Any path that does not register
			// one ends the request at once through the callback.
			bool streamNotBusy = true;

			SetBusy();

			try
			{
				int size = GetFileSize();

				// don't attempt to read from nothing
				if ( size > 0 )
				{
					SteamAPICall_t newHandle = SteamRemoteStorage.FileReadAsync( path, (uint) offset, (uint) amount );

					if ( newHandle != SteamAPICall_t.Invalid )
					{
						// the complete callback handles setting our busy flag and other related stuff
						fileReadAsyncCallResult.Set( newHandle, SteamFileReadAsyncResult );
						streamNotBusy = false;
					}
				}
			}
			catch ( System.Exception e )
			{
				ret = SaveManagerResult.ERROR;
				reason = string.Format( "Steam Cloud BeginRead with Path {0} threw an exception {1}", path, e.ToString() );
			}

			// Whenever no handle was registered, the reason becomes "invalid handle", even if an
			// exception had set its own text.
			if ( streamNotBusy || ( ret != SaveManagerResult.OK ) )
			{
				if ( streamNotBusy )
				{
					reason = "invalid handle";
				}

				SetStreamNotBusyAndCallCallbak( ret, reason );
			}
			else
			{
				// The buffer is kept only when a read is actually in flight.
				bytesToUse = bytes;
			}

			return ret;
		}

		public override SaveManagerResult BeginWrite( byte[] bytes )
		{
			if ( IOActive() )
			{
				throw new System.Exception( "Unable to begin read while reading!" );
			}

			SaveManagerResult ret = SaveManagerResult.OK;
			string reason = null;
			bool streamNotBusy = true;

			SetBusy();

			try
			{
				// The whole buffer is written in one call.
				SteamAPICall_t newHandle = SteamRemoteStorage.FileWriteAsync( path, bytes, (uint) bytes.Length );

				if ( newHandle != SteamAPICall_t.Invalid )
				{
					// the complete callback handles setting our busy flag and other related stuff
					fileWriteAsyncCallResult.Set( newHandle, SteamFileWriteAsyncResult );
					streamNotBusy = false;
				}
			}
			catch ( System.Exception e )
			{
				ret = SaveManagerResult.ERROR;
				reason = string.Format( "Steam Cloud FileWriteAsync with path {0} threw an exception {1}", path, e.ToString() );
			}

			if ( streamNotBusy || ( ret != SaveManagerResult.OK ) )
			{
				if ( streamNotBusy )
				{
					reason = "invalid handle";
				}

				SetStreamNotBusyAndCallCallbak( ret, reason );
			}

			return ret;
		}

		public override void RunCallbacks()
		{
			base.RunCallbacks();
			// Base callbacks run first, then Steam's pump, which is what delivers the CallResult
			// completions.
			SteamAPI.RunCallbacks();
		}


		public override void Dispose()
		{
			if ( fileReadAsyncCallResult != null )
			{
				fileReadAsyncCallResult.Dispose();
				fileReadAsyncCallResult = null;
			}

			if ( fileWriteAsyncCallResult != null )
			{
				fileWriteAsyncCallResult.Dispose();
				fileWriteAsyncCallResult = null;
			}

			bytesToUse = null;
		}

		/// <summary>
		/// probably hits IO
		/// </summary>
		/// <returns></returns>
		public override int GetFileSize()
		{
			int fileSize = 0;

			try
			{
				// Returns 0 for a missing file or when a Steam call throws.
				if ( SteamRemoteStorage.FileExists( path ) )
				{
					fileSize = SteamRemoteStorage.GetFileSize( path );
				}
			}
			catch ( System.Exception e )
			{
				Debug.LogError( e );
			}

			return fileSize;
		}

		private void SteamFileWriteAsyncResult( RemoteStorageFileWriteAsyncComplete_t steamResult, bool ioFailure )
		{
			SaveManagerResult result;
			string reason = null;

			// Success needs both no I/O failure and k_EResultOK.
			if ( (!ioFailure) && steamResult.m_eResult == EResult.k_EResultOK )
			{
				result = SaveManagerResult.OK;
			}
			else
			{
				result = SaveManagerResult.ERROR;
			}

			if ( result != SaveManagerResult.OK )
			{
				// build a reason text
				reason = ioFailure + " | " + steamResult.m_eResult.ToString();
			}

			SetStreamNotBusyAndCallCallbak( result, reason );
		}

		private void SteamFileReadAsyncResult( RemoteStorageFileReadAsyncComplete_t steamResult, bool ioFailure )
		{
			SaveManagerResult result;
			string reason = null;

			if ( (!ioFailure) && steamResult.m_eResult == EResult.k_EResultOK )
			{
				result = SaveManagerResult.OK;
			}
			else
			{
				result = SaveManagerResult.ERROR;
			}

			if ( result == SaveManagerResult.OK )
			{
				// Copies the completed read into the stored caller buffer, up to that buffer's
				// length.
				SteamRemoteStorage.FileReadAsyncComplete( steamResult.m_hFileReadAsync, bytesToUse, (uint) bytesToUse.Length );
			}
			else
			{
				// build a reason text
				reason = ioFailure + " | " + steamResult.m_eResult.ToString();
			}

			SetStreamNotBusyAndCallCallbak( result, reason );

			// The buffer reference is dropped only after the callback has run.
			bytesToUse = null;
		}
	}
}
