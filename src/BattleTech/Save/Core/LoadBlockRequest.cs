/*
 * Background request that reads save blocks of type T from a write location and publishes each one
 * as a BlockLoadedMessage. One constructor sets up a single-file load of a given serialization
 * target; the other sets up a directory scan that reads only each file's metadata.
 * ThreadPoolManagerTask picks the branch by multiLoad, wraps it so any exception becomes an error
 * message, and ends with CompleteTask. Both branches wait on AsyncFile by polling IOActive,
 * running its callbacks and sleeping, and take the read result from the IO-complete callback.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System;
using BattleTech.Serialization;

namespace BattleTech.Save.Core
{
    public class LoadBlockRequest<T> : ThreadedSaveManagerRequest where T : class,  ISaveData
    {
        /// <summary>
        /// Single-file form: multiLoad stays false, so ThreadPoolManagerTask takes the single-load
        /// path with this path and target.
        /// </summary>
        public LoadBlockRequest(WriteLocation writeLocation, string path, SerializationTarget target) : base(writeLocation, false)
        {
            this.path = path;
            this.target = target;
            AddDebugMessage("LoadBlockRequest created single load");
        }

        /// <summary>
        /// Directory form: the target is forced to MetaData, and the directory is scanned
        /// non-recursively in the multi-load path.
        /// </summary>
        public LoadBlockRequest(WriteLocation writeLocation, string directory, bool debugLogging) : base(writeLocation, debugLogging)
        {
            this.directory = directory;
            target = SerializationTarget.MetaData;
            multiLoad = true;
            AddDebugMessage("LoadBlockRequest created multi-block load");
        }

        public override void ThreadPoolManagerTask()
        {
            AddDebugMessage("LoadBlockRequest thread started");

            if (IsMarkedForCancellation())
            {
                CompleteTask();
                return;
            }

            StartTask();


            try
            {
                if (multiLoad)
                {
                    AddDebugMessage("LoadBlockRequest starting threaded multi load");
                    ThreadPoolManagerTask_MultiLoad();
                }
                else
                {
                    AddDebugMessage("LoadBlockRequest starting single load");
                    ThreadPoolManagerTask_SingleLoad();
                }
            }
            catch (Exception e)
            {
                AddErrorMessage(string.Format("Load task threw an exception:\n{0}", e));
            }

            AddDebugMessage("LoadBlockRequest complete");
            CompleteTask();
        }

        /// <summary>
        /// Reads each file in the directory in chunks sized by the MultiReadSaveBlock and posts one
        /// message per valid block, with FileID set to the path minus the write location root.
        /// Invalid blocks are skipped without a message. A CORRUPT_FILE error posts a message with
        /// null data and ERROR, and other exceptions are only logged.
        /// </summary>
        private void ThreadPoolManagerTask_MultiLoad()
        {
            MultiReadSaveBlock<T> sbReader = new MultiReadSaveBlock<T>(MultiReadSaveBlock<T>.DesiredData.META_DATA);

            string[] paths = WriteLocation.GetAllFiles(directory, false);
            if (DebugLogging)
                AddDebugMessage(string.Format("ThreadPoolManagerTask_MultiLoad {0} paths:", paths.Length));

            // An empty directory reports 1/1 at once so callers polling progress see it as
            // complete; otherwise progress starts at 0 over the file count.
            if (paths.Length == 0)
            {
                SetPercentageCompleteNumerator(1);
                SetPercentageCompleteDenominator(1);
            }
            else
            {
                SetPercentageCompleteNumerator(0);
                SetPercentageCompleteDenominator(paths.Length);
            }

            for (int i = 0; i < paths.Length; i++)
            {
                // Progress counts the files finished before this one: with 4 files, starting the
                // third reports 2/4, and the final 1/1 is set after the loop.
                SetPercentageCompleteNumerator(i);
                // The same reader is reused across files, so it is reset before each one.
                sbReader.Reset();

                // Cancellation is checked between files only; a file already being read runs to
                // its end.
                if (IsMarkedForCancellation())
                {
                    CompleteTask();
                    return;
                }

                string path = paths[i];

                if (DebugLogging)
                    AddDebugMessage(string.Format("\t{0} of {1} : {2}", i + 1, paths.Length, path));

                AsyncFile asyncFile = WriteLocation.GetAsyncFile(path);

                try
                {
                    SaveManagerResult result = SaveManagerResult.ERROR;
                    asyncFile.SetIOCompleteCallback((_result, _errorMessage) =>
                    {
                        result = _result;
                        AddErrorMessage(_errorMessage);
                    });

                    // The reader gives the size and offset of each next read; a failed read leaves
                    // this loop, and IsValidBlock then decides whether the block is used.
                    while (!sbReader.DoneReading)
                    {
                        byte[] currentBytes = new byte[sbReader.NextReadAmount];

                        asyncFile.BeginRead(currentBytes, sbReader.NextReadOffset, sbReader.NextReadAmount);
                        while (asyncFile.IOActive())
                        {
                            asyncFile.RunCallbacks();
                            LoopSleep();
                        }

                        if (result != SaveManagerResult.SUCCESS)
                        {
                            break;
                        }

                        sbReader.ProcessBytes(currentBytes);
                    }

                    // This branch skips the Dispose at the end of the loop body, so the file is
                    // disposed here before moving on.
                    if (!sbReader.IsValidBlock)
                    {
                        AddDebugMessage("block not valid");
                        asyncFile.Dispose();
                        continue;
                    }

                    T saveData = sbReader.GetSaveData();
                    saveData.FileID = WriteLocation.TrimRoot(path);

                    BlockLoadedMessage blockLoadedMessage = new BlockLoadedMessage(RequestID, saveData, null, result);
                    AddMessage(blockLoadedMessage);
                }
                catch (SaveBlockException e)
                {
                    AddErrorMessage(string.Format("Block exception {0}", e));
                    // Only a corrupt file is reported to listeners, as a message with no data and
                    // ERROR; other block errors are only logged.
                    if (e.BlockError == SaveBlockError.CORRUPT_FILE)
                    {
                        BlockLoadedMessage blockLoadedMessage = new BlockLoadedMessage(RequestID, null, null, SaveManagerResult.ERROR);
                        AddMessage(blockLoadedMessage);
                    }
                }
                catch (Exception e)
                {
                    AddErrorMessage(string.Format("Unknown exception {0}", e));
                }

                asyncFile.Dispose();
            }

            // Marks the scan complete once all files are processed; an early return on
            // cancellation skips this.
            SetPercentageCompleteDenominator(1);
            SetPercentageCompleteNumerator(1);
            AddDebugMessage("\tdone");
            return;
        }

        /// <summary>
        /// Reads the whole file in one call, turns it into T with a SaveBlock for the chosen
        /// target, and posts a single message. The raw bytes go with the message only when the
        /// result isn't ERROR. Any exception forces the result to ERROR, so the bytes are dropped
        /// and saveData may be null.
        /// </summary>
        private void ThreadPoolManagerTask_SingleLoad()
        {
            T saveData = null;

            // Stays ERROR unless the IO-complete callback reports another result.
            SaveManagerResult result = SaveManagerResult.ERROR;

            AsyncFile asyncFile = WriteLocation.GetAsyncFile(path);
            byte[] serialized = null;
            try
            {
                SaveBlock<T> saveBlock = new SaveBlock<T>(target);

                asyncFile.SetIOCompleteCallback((_result, _errorMessage) =>
                {
                    result = _result;
                    AddErrorMessage(_errorMessage);
                });

                int length = asyncFile.GetFileSize();
                serialized = new byte[length];
                asyncFile.BeginRead(serialized, 0, length);
                while (asyncFile.IOActive())
                {
                    asyncFile.RunCallbacks();
                    LoopSleep();
                }

                saveData = saveBlock.GetSaveData(serialized);
                saveData.FileID = WriteLocation.TrimRoot(path);
            }
            catch (SaveBlockException e)
            {
                result = SaveManagerResult.ERROR;
                AddErrorMessage(string.Format("Block exception {0}", e));
            }
            catch (Exception e)
            {
                result = SaveManagerResult.ERROR;
                AddErrorMessage(string.Format("Unknown exception {0}", e));
            }

            if (result == SaveManagerResult.ERROR)
            {
                serialized = null;
            }
            asyncFile.Dispose();
            asyncFile = null;

            BlockLoadedMessage blockLoadedMessage = new BlockLoadedMessage(RequestID, saveData, serialized, result);
            AddMessage(blockLoadedMessage);
        }

        /// <summary>
        /// Set only by the directory constructor; it selects the branch in ThreadPoolManagerTask.
        /// </summary>
        private bool multiLoad;
        /// <summary>
        /// Used only by the multi load; path and target are used only by the single load.
        /// </summary>
        private string directory;
        private string path;
        private SerializationTarget target;
    }
}
