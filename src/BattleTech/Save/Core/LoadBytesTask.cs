/*
 * Reads each given path through the write location's async files on a worker thread. It queues one
 * BytesLoadedMessage for each file it attempts, then a completion message, and checks for
 * cancellation before starting and before each file.
 */
using System;

namespace BattleTech.Save.Core
{
    public class LoadBytesTask : ThreadedSaveManagerRequest
    {
        private string[] paths;

        public LoadBytesTask(WriteLocation writeLocation, string[] paths)
            : base(writeLocation, false)
        {
            this.paths = paths;
        }

        public override void ThreadPoolManagerTask()
        {
            if (IsMarkedForCancellation())
            {
                CompleteTask();
                return;
            }
            StartTask();

            // Cancelling mid-loop stops before the next file; messages already queued for earlier
            // files stay, and the completion message still follows them.
            for (int i = 0; i < paths.Length; i++)
            {
                if (IsMarkedForCancellation())
                {
                    CompleteTask();
                    return;
                }

                string path = paths[i];
                byte[] bytes = null;
                // Stays ERROR unless the IO callback reports a result, so an exception still
                // yields a message marked as failed.
                SaveManagerResult result = SaveManagerResult.ERROR;
                AsyncFile asyncFile = WriteLocation.GetAsyncFile(path);
                try
                {
                    asyncFile.SetIOCompleteCallback((SaveManagerResult _result, string _errorMessage) =>
                        {
                            result = _result;
                            AddErrorMessage(_errorMessage);
                        });
                    // The buffer is sized from the file before the read starts, and the loop below
                    // polls every millisecond until the read finishes.
                    bytes = new byte[asyncFile.GetFileSize()];
                    asyncFile.BeginRead(bytes, 0, bytes.Length);
                    while (asyncFile.IOActive())
                    {
                        LoopSleep();
                    }
                }
                catch (Exception ex)
                {
                    AddErrorMessage(String.Format("LoadBytesTask threw an exception: {0}", ex.ToString()));
                }

                AddMessage(new BytesLoadedMessage(RequestID, path, result, bytes));
                asyncFile.Dispose();
            }

            CompleteTask();
        }
    }
}
