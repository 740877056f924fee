/*
 * Copies every file from one write location into another as a background request, and deletes the
 * source folder only when every file has been copied. ThreadPoolManagerTask walks the recursive
 * file list of PreviousWriteLocation and handles each file in turn: it reads the whole file and
 * waits on the reader, then writes the bytes under a name from GetNewFilePath and waits on the
 * writer. The I/O callbacks store each result in locals, which are checked after each wait. Any
 * size, read or write failure ends the loop, and the files already written to the destination are
 * then deleted so no partial copy is left behind. Errors are gathered through AddErrorMessage
 * rather than thrown.
 */
using System;
using System.IO;
using ZENVORIA.Util;

namespace BattleTech.Save.Core
{
    public class DataMigrationTask : ThreadedSaveManagerRequest
    {
        /// <summary>
        /// The destination is the base request's WriteLocation, which the constructor's base call
        /// sets, so anything the base class does through WriteLocation also targets it.
        /// </summary>
        public WriteLocation NextWriteLocation { get { return WriteLocation; } }

        private WriteLocation PreviousWriteLocation { get; set; }

        /// <summary>
        /// The base request is bound to the destination with debug logging off; the source is kept
        /// separately for reading and for the final folder delete.
        /// </summary>
        public DataMigrationTask(WriteLocation previousWriteLocation, WriteLocation nextWriteLocation) : base(nextWriteLocation, false)
        {
            PreviousWriteLocation = previousWriteLocation;
        }


        public override void ThreadPoolManagerTask()
        {
            if (IsMarkedForCancellation())
            {
                CompleteTask();
                return;
            }

            StartTask();

            // Recursive listing from the source root; newPaths is filled in the same order, so
            // index i pairs the source and destination of one file.
            string[] existingPaths = PreviousWriteLocation.GetAllFiles("", true);
            string[] newPaths = new string[existingPaths.Length];

            // Index of the last fully copied file, or -1 if none; the cleanup below uses it both
            // to decide success and as the bound for deleting partial output.
            int lastCheckedNewPathIndex = -1;

            SaveManagerResult readResult = SaveManagerResult.ERROR;
            SaveManagerResult writeResult = SaveManagerResult.ERROR;

            for (int i = 0; i < existingPaths.Length; i++)
            {
                // Reset per file so a result left from the previous file can't pass for this one
                // if a callback does not run.
                readResult = SaveManagerResult.ERROR;
                writeResult = SaveManagerResult.ERROR;

                string existingPath = existingPaths[i];
                // May differ from the source path when a file of the same name already exists at
                // the destination.
                string newPath = GetNewFilePath(existingPath);

                AsyncFile reader = PreviousWriteLocation.GetAsyncFile(existingPath);
                AsyncFile writer = NextWriteLocation.GetAsyncFile(newPath);

                reader.SetIOCompleteCallback((result, errorMessage) =>
                {
                    readResult = result;
                    AddErrorMessage(errorMessage);
                });

                writer.SetIOCompleteCallback((result, errorMessage) =>
                {
                    writeResult = result;
                    AddErrorMessage(errorMessage);
                });

                // -1 marks that GetFileSize threw; the catch logs the error and the check below
                // stops on it.
                int size = -1;
                try
                {
                    size = reader.GetFileSize();
                }
                catch (Exception e)
                {
                    AddErrorMessage(string.Format("Error getting file size: {0}", e));
                }

                // A file whose size can't be read stops the whole migration, and the cleanup below
                // runs.
                if (size == -1)
                {
                    reader.Dispose();
                    writer.Dispose();
                    break;
                }

                byte[] bytes = new byte[size];
                try
                {
                    reader.BeginRead(bytes, 0, size);
                }
                catch (Exception e)
                {
                    AddErrorMessage(string.Format("Error reading during migration: {0}", e));
                }

                // Waits with LoopSleep until the read finishes; readResult is only meaningful
                // after this.
                while (reader.IOActive())
                {
                    LoopSleep();
                }

                if (readResult != SaveManagerResult.SUCCESS)
                {
                    AddErrorMessage(string.Format("Failed to copy from location {0} to {1} during read", existingPath, newPath));
                    reader.Dispose();
                    writer.Dispose();
                    break;
                }

                try
                {
                    writer.BeginWrite(bytes);
                }
                catch (Exception e)
                {
                    AddErrorMessage(string.Format("Error writing during migration: {0}", e));
                }

                while (writer.IOActive())
                {
                    LoopSleep();
                }

                if (writeResult != SaveManagerResult.SUCCESS)
                {
                    AddErrorMessage(string.Format("Failed to copy from location {0} to {1} during write", existingPath, newPath));
                    reader.Dispose();
                    writer.Dispose();
                    break;
                }

                // Recorded only after both the read and the write succeed, so the cleanup deletes
                // only destination files this task finished writing.
                lastCheckedNewPathIndex = i;
                newPaths[lastCheckedNewPathIndex] = newPath;
                reader.Dispose();
                writer.Dispose();
            }

            // Success means the index reached the final file. With 3 files and a write failure on
            // the second, the index is 0, so only newPaths[0] is deleted. With no files the index
            // stays -1, which equals Length - 1, so the source folder is deleted.
            if (lastCheckedNewPathIndex != newPaths.Length - 1)
            {
                //a migration fail most likely due to disk space
                //need to remove what we wrote before quitting
                for (int i = 0; i <= lastCheckedNewPathIndex; i++)
                {
                    string newPath = newPaths[i];
                    try
                    {
                        NextWriteLocation.DeleteFile(newPath);
                    }
                    catch (Exception e)
                    {
                        AddErrorMessage(string.Format("Failed to delete file on after migration fail: {0}", e));
                    }
                }
            }
            else
            {
                //force remove the existing files
                try
                {
                    // The empty path targets the source location's root, so the whole previous
                    // folder goes only after every file has been copied.
                    PreviousWriteLocation.DeleteFolder("");
                }
                catch (Exception e)
                {
                    AddErrorMessage(string.Format("Failed to delete previous profile folder: {0}", e));
                }  
            }

            CompleteTask();
        }

        /// <summary>
        /// Returns the path unchanged if the destination lacks it. Otherwise it tries file_1.ext,
        /// file_2.ext and so on in the same directory and returns the first name not taken; for
        /// example, if saves/a.sav and saves/a_1.sav both exist, it returns saves/a_2.sav.
        /// </summary>
        public string GetNewFilePath(string existingPath)
        {
            if (!NextWriteLocation.DoesFileExist(existingPath))
            {
                return existingPath;
            }

            int addIndex = 1;

            string directory = Path.GetDirectoryName(existingPath);
            string file = Path.GetFileNameWithoutExtension(existingPath);
            string extension = Path.GetExtension(existingPath);

            for (; addIndex <= int.MaxValue; addIndex++)
            {
                string indexedFileName = string.Format("{0}_{1}{2}", file, addIndex, extension);
                indexedFileName = Path.Combine(directory, indexedFileName);

                if (!NextWriteLocation.DoesFileExist(indexedFileName))
                {
                    return indexedFileName;
                }
            }

            return existingPath;
        }
    }
}
