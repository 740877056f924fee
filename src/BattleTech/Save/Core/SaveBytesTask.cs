/*
 * Writes one byte array to one path through an async file on a worker thread, polling until the
 * write finishes. It then queues a BytesSavedMessage followed by the completion message.
 */
using System;

namespace BattleTech.Save.Core
{
    public class SaveBytesTask : ThreadedSaveManagerRequest
    {
        private string path;
        private byte[] bytes;

        public SaveBytesTask(WriteLocation writeLocation, string path, byte[] bytes)
            : base(writeLocation, false)
        {
            this.path = path;
            this.bytes = bytes;
        }

        public override void ThreadPoolManagerTask()
        {
            if (IsMarkedForCancellation())
            {
                CompleteTask();
                return;
            }
            StartTask();

            // Stays ERROR unless the IO callback sets it, so an exception during the write is
            // reported as a failed save.
            SaveManagerResult result = SaveManagerResult.ERROR;
            AsyncFile asyncFile = WriteLocation.GetAsyncFile(path);

            try
            {
                asyncFile.SetIOCompleteCallback((SaveManagerResult _result, string _errorMessage) =>
                    {
                        result = _result;
                        AddErrorMessage(_errorMessage);
                    });
                asyncFile.BeginWrite(this.bytes);
                while (asyncFile.IOActive())
                {
                    LoopSleep();
                }
            }
            catch (Exception ex)
            {
                AddErrorMessage(String.Format("SaveBytesTask threw an exception: {0}", ex.ToString()));
            }

            // Queued before CompleteTask adds its message, so a reader draining the FIFO queue
            // sees the save result ahead of the completion.
            AddMessage(new BytesSavedMessage(RequestID, path, result));
            asyncFile.Dispose();
            asyncFile = null;

            CompleteTask();
        }

    }
}
