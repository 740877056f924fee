/*
 * Reads and writes one save file on disk through asynchronous FileStream calls, and reports each
 * outcome through the base class busy and callback helpers. Reads open the save path directly.
 * Writes fill a sibling ".io" file, which replaces or is moved onto the save path once the write
 * finishes. One stream is created on first use and reused until Dispose. Failures while creating,
 * starting or ending the IO come back as ERROR rather than as exceptions.
 */
using System;
using System.IO;

namespace BattleTech.Save.Core
{
	public class StandaloneAsyncFile : AsyncFile
	{
		/// <summary>
		/// Temporary write target, the save path plus ".io", which binary and fastJSON
		/// serialization both skip.
		/// </summary>
		[NonSerialized]
		[fastJSON.JsonIgnore]
		private string ioPath;

		/// <summary>
		/// Access mode recorded when the stream was created; the completion callback uses it to
		/// choose between EndRead and EndWrite.
		/// </summary>
		private FileAccess fileAccess;

		private FileStream fileStream;

		public StandaloneAsyncFile(string path)
			: base(path)
		{
			ioPath = path + ".io";
		}

		/// <summary>
		/// Returns 0 when the file does not exist; a length above int.MaxValue makes
		/// Convert.ToInt32 throw an OverflowException.
		/// </summary>
		public override int GetFileSize()
		{
			FileInfo fileInfo = new FileInfo(path);
			int result = 0;
			if (fileInfo.Exists)
			{
				result = Convert.ToInt32(fileInfo.Length);
			}
			return result;
		}

		public override SaveManagerResult BeginRead(byte[] bytes, int offset, int amount)
		{
			if (IOActive())
			{
				throw new Exception("Unable to begin read while reading!");
			}
			SaveManagerResult saveManagerResult = SaveManagerResult.OK;
			string currentError = null;
			if (fileStream == null)
			{
				try
				{
					CreateFileStream(path, FileAccess.Read);
				}
				catch (Exception ex)
				{
					saveManagerResult = SaveManagerResult.ERROR;
					currentError = string.Format("FileStream Creation with Path {0} threw an exception {1}", path, ex.ToString());
				}
				// SetBusy has not run yet, so a creation failure is reported through the callback
				// helper and returned at once.
				if (saveManagerResult != SaveManagerResult.OK)
				{
					SetStreamNotBusyAndCallCallbak(saveManagerResult, currentError);
					return saveManagerResult;
				}
			}
			SetBusy();
			try
			{
				// Seeks to offset in the file but fills bytes from index 0; for example, offset
				// 100 with amount 50 reads file bytes 100 to 149 into bytes[0] to bytes[49].
				fileStream.Position = offset;
				fileStream.BeginRead(bytes, 0, amount, AsyncFileStreamCallback, fileStream);
			}
			catch (Exception ex)
			{
				saveManagerResult = SaveManagerResult.ERROR;
				currentError = $"FileStream BeginRead with Path {path} threw an exception {ex.ToString()}";
			}
			if (saveManagerResult != SaveManagerResult.OK)
			{
				SetStreamNotBusyAndCallCallbak(saveManagerResult, currentError);
			}
			return saveManagerResult;
		}

		public override SaveManagerResult BeginWrite(byte[] bytes)
		{
			if (IOActive())
			{
				throw new Exception("Unable to begin read while reading!");
			}
			SaveManagerResult saveManagerResult = SaveManagerResult.OK;
			string currentError = null;
			if (fileStream == null)
			{
				try
				{
					// Writes go to the ".io" file, so the real save path is untouched until the
					// write has completed.
					CreateFileStream(ioPath, FileAccess.Write);
				}
				catch (Exception ex)
				{
					saveManagerResult = SaveManagerResult.ERROR;
					currentError = string.Format("FileStream Creation with Path {0} threw an exception {1}", ioPath, ex.ToString());
				}
				if (saveManagerResult != SaveManagerResult.OK)
				{
					SetStreamNotBusyAndCallCallbak(saveManagerResult, currentError);
					return saveManagerResult;
				}
			}
			SetBusy();
			try
			{
				fileStream.BeginWrite(bytes, 0, bytes.Length, AsyncFileStreamCallback, fileStream);
			}
			catch (Exception ex)
			{
				saveManagerResult = SaveManagerResult.ERROR;
				currentError = $"FileStream BeginWrite with Path {path} threw an exception {ex.ToString()}";
			}
			if (saveManagerResult != SaveManagerResult.OK)
			{
				SetStreamNotBusyAndCallCallbak(saveManagerResult, currentError);
			}
			return saveManagerResult;
		}

		public override void Dispose()
		{
			if (fileStream == null)
			{
				return;
			}
			fileStream.Dispose();
			fileStream = null;
		}

		private void CreateFileStream(string path, FileAccess fileAccess)
		{
			this.fileAccess = fileAccess;
			FileMode mode;
			if (fileAccess == FileAccess.Read)
			{
				mode = FileMode.Open;
			}
			else
			{
				if (fileAccess != FileAccess.Write)
				{
					throw new ArgumentException("File access must be Read or Write!", "fileAccess");
				}
				mode = FileMode.Create;
				// Creates any missing parent folders, so that FileMode.Create can open a file in a
				// new save location.
				Directory.CreateDirectory(Path.GetDirectoryName(path));
			}
			fileStream = new FileStream(path, mode, fileAccess);
		}

		private void AsyncFileStreamCallback(IAsyncResult result)
		{
			SaveManagerResult saveManagerResult = SaveManagerResult.OK;
			string currentError = null;
			try
			{
				if (fileAccess == FileAccess.Read)
				{
					fileStream.EndRead(result);
				}
				else
				{
					fileStream.EndWrite(result);
					// Closes the stream so that its file handle is released before the file is
					// replaced or moved.
					fileStream.Close();
					// Replace overwrites an existing save without keeping a backup; Move covers
					// the first save, when no target file exists yet.
					if (File.Exists(path))
					{
						File.Replace(ioPath, path, null);
					}
					else
					{
						File.Move(ioPath, path);
					}
				}
			}
			catch (Exception ex)
			{
				// Failures in ending the IO, closing the stream, or the replace or move all become
				// ERROR through the same callback helper.
				saveManagerResult = SaveManagerResult.ERROR;
				currentError = $"FileStream End{fileAccess.ToString()} with Path {path} threw an exception {ex.ToString()}";
			}
			SetStreamNotBusyAndCallCallbak(saveManagerResult, currentError);
		}
	}
}
