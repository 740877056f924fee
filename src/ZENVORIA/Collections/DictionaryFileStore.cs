using ZENVORIA.Collections;
using ZENVORIA.Logging;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace ZENVORIA.Collections
{
  /// <summary>
  /// A <see cref="DictionaryPersistentStore"/> that serializes to a file system
  /// </summary>
  public class DictionaryFileStore : DictionaryPersistentStore
  {
    /// <summary>
    /// File path
    /// </summary>
    protected string path;

    /// <summary>
    /// Temporary file path to use for intensive io
    /// </summary>
    private string ioPath;

    /// <summary>
    /// File path for corrupt load attempts
    /// </summary>
    private string corruptPath;

    /// <summary>
    /// Buffer for reading and writing the file
    /// </summary>
    private byte[] readBuffer;

    /// <summary>
    /// Current size of data read in
    /// </summary>
    private int readSize;

    /// <summary>
    /// Create a new file based store
    /// </summary>
    /// <param name="path">File path use for serialization</param>
    /// <param name="saveCallback">Save completion callback</param>
    /// <param name="loadCallback">Load completion callback</param>
    public DictionaryFileStore(string path, SaveCompleted saveCallback, LoadCompleted loadCallback)
      : base(saveCallback, loadCallback)
    {
      this.path = path;
      // Writes go to path + ".io" first and replace the real file only once complete, so a failed
      // write leaves the existing file intact. Files that fail to load are moved to path +
      // ".corrupt".
      this.ioPath = path + ".io";
      this.corruptPath = path + ".corrupt";
      logger.LogDebug("Using path: " + path);
    }

    /// <summary>
    /// Writes the byte[] to the ioPath.
    /// </summary>
    /// <param name="data">Data</param>
    protected override void InitiateWrite(byte[] data)
    {
      FileStream fileStream = null;
      try
      {
        // FileMode.Create truncates any leftover .io file. The stream travels as async state and
        // is closed in WriteIOCallback. If setup throws, the stream is closed here and the save
        // callback does not fire.
        fileStream = new FileStream(this.ioPath, FileMode.Create);
        fileStream.BeginWrite(data, 0, data.Length, WriteIOCallback, fileStream);
      }
      catch (Exception ex)
      {
        if (fileStream != null)
        {
          fileStream.Close();
        }
        throw ex;
      }
    }

    /// <summary>
    /// Initiates the read.
    /// </summary>
    protected override void InitiateRead()
    {
      // Read the file info
      FileInfo fileInfo = new FileInfo(this.path);
      // A missing or empty file counts as a successful load of nothing.
      if (!fileInfo.Exists || fileInfo.Length <= 0L)
      {
        // If the file does not exist or has no length, we are done loading
        this.WrappedLoadCallback(true);
      }
      else
      {
        // The buffer holds the whole file, and ReadIOCallback keeps reading until it is full.
        this.readBuffer = new byte[fileInfo.Length];
        this.readSize = 0;
        FileStream fileStream = null;
        try
        {
          fileStream = new FileStream(this.path, FileMode.Open);
          fileStream.BeginRead(this.readBuffer, 0, this.readBuffer.Length, this.ReadIOCallback, fileStream);
        }
        catch (Exception)
        {
          if (fileStream != null)
          {
            fileStream.Close();
          }
          this.WrappedLoadCallback(false);
        }
      }
    }

    /// <summary>
    /// Initiates the delete.
    /// </summary>
    protected override void InitiateDelete()
    {
      if (File.Exists(path))
      {
        File.Delete(path);
      }
      this.WrappedSaveCallback(true);
    }

    /// <summary>
    /// Wraps the load callback and cleans up a few resources
    /// </summary>
    /// <param name="result">Result.</param>
    protected override void WrappedLoadCallback(bool result)
    {
      // Releases the buffer and resets the count before notifying, so the next read starts fresh.
      this.readBuffer = null;
      this.readSize = 0;
      base.WrappedLoadCallback(result);
    }

    /// <summary>
    /// Write IO callback
    /// </summary>
    /// <param name="ar">Ar.</param>
    private void WriteIOCallback(IAsyncResult ar)
    {
      bool result = false;
      FileStream fileStream = (FileStream)ar.AsyncState;
      try
      {
        fileStream.EndWrite(ar);
        fileStream.Close();
        fileStream = null;
        // File.Replace needs an existing destination, so the first save moves the file instead.
        if (File.Exists(path))
        {
          try
          {
            File.Replace(this.ioPath, path, null);
          }
          catch (IOException ex)
          {
            // An IOException from Replace is rethrown only when a Win32 error code was recorded.
            // Otherwise the save counts as done.
            if (Marshal.GetLastWin32Error() != 0)
            {
              throw ex;
            }
          }
        }
        else
        {
          File.Move(this.ioPath, path);
        }
        result = true;
      }
      catch (Exception ex)
      {
        logger.LogError("Error saving store: " + ex.ToString());
      }
      if (fileStream != null)
      {
        fileStream.Close();
      }
      this.WrappedSaveCallback(result);
    }

    /// <summary>
    /// Read IO callback
    /// </summary>
    /// <param name="ar">Ar.</param>
    private void ReadIOCallback(IAsyncResult ar)
    {
      bool loaded = false;
      bool corrupt = false;
      int bytesRead = -1;
      FileStream fileStream = (FileStream)ar.AsyncState;
      try
      {
        bytesRead = fileStream.EndRead(ar);
        if (bytesRead > 0)
        {
          this.readSize += bytesRead;
          // A read may return fewer bytes than asked for, so another read is queued for the rest.
          // The load finishes only when the buffer is full.
          if (this.readSize < this.readBuffer.Length)
          {
            fileStream.BeginRead(this.readBuffer, this.readSize, this.readBuffer.Length - this.readSize, this.ReadIOCallback, fileStream);
          }
          if (this.readSize == this.readBuffer.Length)
          {
            if (!this.BytesToStore(this.readBuffer))
            {
              corrupt = true;
            }
            // A corrupt file still reports success. It is moved to the .corrupt path, replacing
            // any earlier one, so the next load finds no file and starts empty.
            loaded = true;
          }
        }
      }
      catch (Exception ex)
      {
        bytesRead = -1;
        logger.LogError("Error loading store: " + ex.ToString());
      }
      if (loaded || bytesRead < 0)
      {
        fileStream.Close();
        if (corrupt)
        {
          // Move the corrupt file aside
          if (File.Exists(corruptPath))
          {
            File.Delete(corruptPath);
          }
          File.Move(path, corruptPath);
        }
        this.WrappedLoadCallback(loaded);
      }
    }
  }
}
