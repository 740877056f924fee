/*
 * Local-disk FileOperations built on System.IO. It lists, checks and deletes files and folders.
 * Extension and recursion filtering, and matching a path against a listing, are done by inherited
 * helpers.
 */
using fastJSON;
using ZENVORIA;
using ZENVORIA.Logging;
using System.IO;
using UnityEngine;

namespace BattleTech.Save.Core
{
  public class StandaloneFileOperations : FileOperations
  {
    [System.NonSerialized]
    [JsonIgnore]
    private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("Save.Core.StandaloneFileOperations");

    public override char DirectorySeparatorChar
    {
      get { return Path.DirectorySeparatorChar; }
    }
    
    public override string[] GetAllFiles( string directory, bool recursive, string extension )
    {
      SearchOption option = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
      string[] allFiles = null;

      try
      {
	// Lists every file with "*". The extension and recursion rules are applied afterwards by
	// SelectFiles.
	allFiles = Directory.GetFiles( directory, "*", option );
      }
      catch( DirectoryNotFoundException ){} // we hit this all the time, and it doesn't signify an exception
      catch(System.Exception e)
      {
	logger.LogError(e);
      }

      if ( allFiles == null )
      {
	// A missing directory, or any other listing error, gives an empty array instead of null.
	return new string[ 0 ];
      }

      return SelectFiles( allFiles, directory, recursive, extension );
    }

    public override bool DoesFileExist( string path )
    {
      // Checks existence by listing the parent directory and matching against that list with the
      // inherited overload, rather than calling File.Exists.
      string directory = Path.GetDirectoryName( path );

      string[] files = null;

      try
      {
	files = Directory.GetFiles( directory );
      }
      catch( DirectoryNotFoundException ){} // we hit this all the time, and it doesn't signify an exception
      catch(System.Exception e)
      {
	Debug.LogError(e);
      }



      if ( files == null || files.Length == 0 )
      {
	return false;
      }

      return DoesFileExist( files, path );
    }

    public override void DeleteFile( string path )
    {
      if ( File.Exists( path ) )
      {
	File.Delete( path );
      }
    }

    public override void DeleteFolder( string directory )
    {
      if( Directory.Exists( directory ) )
      {
	// The recursive flag removes all contents along with the folder.
	Directory.Delete( directory, true );
      }
    }
  }
}
