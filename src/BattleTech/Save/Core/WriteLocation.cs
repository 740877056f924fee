/*
 * Maps caller paths onto a root directory and a backend chosen at construction: the local file
 * system or Steam Remote Storage. Each public operation first runs GetFinalPath to normalize
 * separators and prefix the root. It then delegates to the matching FileOperations, or creates the
 * matching AsyncFile. GetAllFiles strips the root back off with TrimRoot so that callers see
 * relative paths.
 */
using System.Text;
using UnityEngine;

namespace BattleTech.Save.Core
{
  public class WriteLocation
  {
    /// <summary>
    /// Set once in the constructor; it picks both the FileOperations backend and the AsyncFile
    /// type.
    /// </summary>
    private bool usePlatform;
    private string rootPath;
    private FileOperations fileOperations;
    
    private const char backslash = '\\';
    private const char forwardslash = '/';

    private readonly char[] trimCharacters = new char[] { '\\', '/' };
    
    public WriteLocation( string rootPath, bool usePlatform )
    {
      this.rootPath = rootPath;
      this.usePlatform = usePlatform;

      if ( !usePlatform )
      {
	fileOperations = new StandaloneFileOperations();
      }
      else
      {
	fileOperations = new SteamFileOperations();
      }
    }

    public AsyncFile GetAsyncFile( string filePath )
    {
      string finalPath = GetFinalPath( filePath );

      if( !usePlatform )
      {
	return new StandaloneAsyncFile( finalPath );
      }

      return new SteamAsyncFile( finalPath );
    }

    public string[] GetAllFiles( string directory, bool recursive, string extension = null )
    {
      string finalPath = GetFinalPath( directory );

      string[] allFilesInThisDirectory = fileOperations.GetAllFiles( finalPath, recursive, extension );

      for( int i = 0; i < allFilesInThisDirectory.Length; i++ )
      {
	allFilesInThisDirectory[i] = TrimRoot( allFilesInThisDirectory[i] );
      }

      return allFilesInThisDirectory;
    }

    public bool DoesFileExist( string path )
    {
      string finalPath = GetFinalPath( path );

      return fileOperations.DoesFileExist( finalPath );
    }

    public void DeleteFile( string path )
    {
      string finalPath = GetFinalPath( path );

      fileOperations.DeleteFile( finalPath );
    }

    public void DeleteFolder( string directory )
    {
      string finalPath = GetFinalPath( directory );

      fileOperations.DeleteFolder( finalPath );
    }

    private string GetFinalPath( string path )
    {
      //put it in the charters preferred, plus format it per platform
      string finalPath = PathSeparatorCharReplace( path, System.IO.Path.DirectorySeparatorChar );

      finalPath = System.IO.Path.Combine( rootPath, finalPath );

      finalPath = PathSeparatorCharReplace( finalPath, fileOperations.DirectorySeparatorChar );

      return finalPath;
    }

    /// <summary>
    /// Converts one way only. A backslash target replaces forward slashes; any other target
    /// replaces backslashes. For example, with target '/', "a\b" becomes "a/b".
    /// </summary>
    private string PathSeparatorCharReplace( string input, char desiredPathSeparatorChar )
    {
      char initialPathSeparatorChar;

      if( desiredPathSeparatorChar == backslash )
      {
	initialPathSeparatorChar = forwardslash;
      }
      else
      {
	initialPathSeparatorChar = backslash;
      }

      return input.Replace( initialPathSeparatorChar, desiredPathSeparatorChar );
    }

    //removes the prepending root directory, since we use that internally, but hide it from the consumer
    public string TrimRoot( string path )
    {
      // The path is returned unchanged when it is empty, when the root is empty, or when the root
      // is not shorter than the path.
      if ( string.IsNullOrEmpty( path ) || string.IsNullOrEmpty( rootPath ) || rootPath.Length >= path.Length )
      {
	return path;
      }

      // Splitting on both separators lets paths with mixed separators be compared segment by
      // segment.
      string[] pathSegments = path.Split( trimCharacters );
      string[] rootSegments = rootPath.Split( trimCharacters );

      //step 1, make sure the path starts with the root
      {
	for ( int i = 0; i < pathSegments.Length && i < rootSegments.Length; i++ )
	{
	  string pathSegment = pathSegments[i];
	  string rootSegment = rootSegments[i];

	  // Any mismatch with the root's segments returns the path untouched.
	  if ( pathSegment != rootSegment )
	  {
	    return path;
	  }
	}
      }

      //step ii, optimize and assemble
      {
	int neededStringLength = 0;
	// Example: root "R/s" and path "R/s/x/y.sav" give 2 remaining segments, so the capacity is 1 +
	// 5 + 1 separator = 7, for "x/y.sav".
	int numberStringsToCombine = pathSegments.Length - rootSegments.Length;
	for ( int i = rootSegments.Length; i < pathSegments.Length; i++ )
	{
	  string desiredPathSegment = pathSegments[i];
	  neededStringLength += desiredPathSegment.Length;
	}
	neededStringLength += ( numberStringsToCombine - 1 );

	StringBuilder stringToReturn = new StringBuilder( neededStringLength );

	// Every segment except the last is followed by the backend separator, so the result has no
	// trailing separator.
	int stringConcatenationTarget = pathSegments.Length - 1;
	for ( int i = rootSegments.Length; i < stringConcatenationTarget; i++ )
	{
	  string desiredPathSegment = pathSegments[i];
	  stringToReturn.Append( desiredPathSegment );
	  stringToReturn.Append( fileOperations.DirectorySeparatorChar );
	}

	string finalString = pathSegments[stringConcatenationTarget];
	stringToReturn.Append( finalString );
	return stringToReturn.ToString();
      }
    }
  }
}
