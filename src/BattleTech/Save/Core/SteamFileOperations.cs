/*
 * FileOperations over Steam Remote Storage. Steam exposes one indexed list of all files, so
 * listing walks every entry and keeps those that SelectFiles accepts for the directory. Existence
 * checks and folder deletion are built on top of that listing.
 */
using Steamworks;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Path = System.IO.Path;

namespace BattleTech.Save.Core
{
  public class SteamFileOperations : FileOperations
  {
    public override char DirectorySeparatorChar
    {
      get { return Path.DirectorySeparatorChar; }
    }
    
    public override string[] GetAllFiles( string directory, bool recursive, string extension )
    {
      int count = 0;

      try
      {
	count = SteamRemoteStorage.GetFileCount();
      }
      catch(System.Exception e)
      {
	Debug.LogError(e);
      }
      

      if ( count <= 0 )
      {
	return new string[0];
      }

      // A single-element array is reused to pass each name through SelectFiles one at a time.
      string[] files = new string[1];

      List<string> toReturn = new List<string>( count );

      for ( int i = 0; i < count; i++ )
      {
	int fileSize = 0;
	string fileName = null;
	
	try
	{
	  fileName = SteamRemoteStorage.GetFileNameAndSize( i, out fileSize );
	}
	catch(System.Exception e)
	{
	  Debug.LogError(e);
	}

	files[0] = fileName;

	// Entries with zero size or no name are skipped.
	if ( fileSize > 0 && !string.IsNullOrEmpty( fileName ) )
	{
	  files[0] = fileName;
	  string[] filteredFiles = SelectFiles( files, directory, recursive, extension );

	  if ( filteredFiles != null && filteredFiles.Length > 0 )
	  {
	    // The input holds one name, so at most one result is kept.
	    toReturn.Add( filteredFiles[0] );
	  }
	}
      }

      return toReturn.ToArray();
    }

    public override bool DoesFileExist( string path )
    {
      string directory = Path.GetDirectoryName( path );
      // Existence is checked against a non-recursive listing of the parent directory.
      string [] files = GetAllFiles(directory, false, null);

      return DoesFileExist( files, path );
    }

    public override void DeleteFile( string path )
    {
      try
      {
	SteamRemoteStorage.FileDelete( path );
      }
      catch(System.Exception e)
      {
	Debug.LogError(e);
      }
    }

    public override void DeleteFolder( string directory )
    {
      // Deletes every file found recursively under the directory. An empty listing deletes
      // nothing.
      string [] paths = GetAllFiles( directory, true, null );

      foreach( string existingPath in paths )
      {
	DeleteFile( existingPath );
      }
    }
  }
}
