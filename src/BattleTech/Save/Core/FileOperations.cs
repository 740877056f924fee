/*
 * Abstract file-system access for save data, with two shared helpers that work on a listing of
 * file paths rather than querying the disk. A subclass obtains that listing and passes it to
 * SelectFiles to filter by directory, recursion and extension, or to DoesFileExist to test for one
 * path. Both helpers compare directory and file names case-insensitively. They log unexpected
 * exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using System.Linq;

namespace BattleTech.Save.Core
{
    /// <summary>
    /// Performs operations on files and folders in the relative file system
    /// for the platform we are running on.
    /// PC only for now, but generically abstracted.
    /// </summary>
    public abstract class FileOperations
    {
        /// <summary>
        /// Returns the full path name of all files in a directory.
        /// If the filename starts with a leading directory separator the path is considered absolute.
        /// Only considers asolute paths at this time.
        /// ! IMPORTANT !
        /// Directory name should NOT include the leading directory character.
        /// </summary>
        /// <param name="directory">Directory to select files from (optional leading directory separator.)</param>
        /// <param name="recursive">Should this check subdirectories.</param>
        /// <param name="extension">Extension to filter by. If null, no filtering by extension.</param>
        /// <returns>All files in the directory - NO LEADING SLASH.</returns>
        public abstract string[] GetAllFiles(string directory, bool recursive, string extension);

        /// <summary>
        /// Returns if a file exists.
        /// ! IMPORTANT !
        /// Paths should NOT include the leading directory character.
        /// </summary>
        /// <param name="path">The path to the file. Paths should not have a leading "/" or "\".</param>
        /// <returns>If the file exists at the specified path.</returns>
        public abstract bool DoesFileExist(string path);

        /// <summary>
        /// Deletes a file located at path.
        /// ! IMPORTANT !
        /// Paths should NOT include the leading directory character.
        /// </summary>
        /// <param name="path">The path to the file. Paths should not have a leading "/" or "\".</param>
        public abstract void DeleteFile(string path);

        /// <summary>
        /// Deletes a folder and everything in it.
        /// </summary>
        /// <param name="directory"></param>
        public abstract void DeleteFolder(string directory);

        public abstract char DirectorySeparatorChar { get; }

        /// <summary>
        /// Filters allFiles into a new array and keeps their input order. Each entry is split with
        /// Path so that its directory, name and extension are compared separately.
        /// </summary>
        protected string[] SelectFiles(string[] allFiles, string directory, bool recursive, string extension)
        {
            List<string> selected = new List<string>(allFiles.Length);

            for (int i = 0; i < allFiles.Length; ++i)
            {
                try
                {
                    string filePath = allFiles[i];
                    string fileName = Path.GetFileName(filePath);
                    string fileExtension = Path.GetExtension(filePath);
                    string fileDirectory = Path.GetDirectoryName(filePath);

                    // Recursive mode is a plain case-insensitive prefix test on the directory
                    // text, and a null or empty directory keeps every file. For example, directory
                    // "saves" keeps both "Saves/a.sav" and "saves/slot1/b.sav".
                    if (recursive)
                    {
                        if (!String.IsNullOrEmpty(directory) && !fileDirectory.StartsWith(directory, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // Non-recursive mode needs an exact case-insensitive match. A file at the
                        // root has an empty directory name, so it matches only an empty directory
                        // argument.
                        if (String.Compare(fileDirectory, directory, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            continue;
                        }
                    }

                    // Path.GetExtension keeps the leading dot, so the filter must be given as
                    // ".sav", not "sav". An empty string keeps only files that have no extension.
                    if (extension != null && String.Compare(extension, fileExtension, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        continue;
                    }

                    // The path is rebuilt from directory and name. For a root file the empty
                    // directory yields just the file name.
                    selected.Add(Path.Combine(fileDirectory, fileName));
                }
                catch (Exception e)
                {
                    // A path that the Path methods reject is logged and skipped, so one bad entry
                    // does not abort the whole listing.
                    Debug.LogError(e);
                }
            }

            return selected.ToArray();
        }

        /// <summary>
        /// Linear scan that returns true at the first entry whose directory and file name both
        /// match the target's, case-insensitively. An empty listing gives false.
        /// </summary>
        protected bool DoesFileExist(string[] allFiles, string path)
        {
            try
            {
                string targetDirectory = Path.GetDirectoryName(path);
                string targetFile = Path.GetFileName(path);

                for (int i = 0; i < allFiles.Length; ++i)
                {
                    string filePath = allFiles[i];
                    string fileDirectory = Path.GetDirectoryName(filePath);
                    string fileName = Path.GetFileName(filePath);

                    if (String.Compare(fileDirectory, targetDirectory, StringComparison.OrdinalIgnoreCase) == 0 &&
                        String.Compare(fileName, targetFile, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return true;
                    }
                }
            }
            // expected exceptions that do not indicate a valid file somewhere.
            catch (System.IO.DirectoryNotFoundException) { }
            catch (Exception e)
            {
                Debug.LogError(e);
            }

            return false;
        }
    }
}
