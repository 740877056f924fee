/*
 * Background request that serializes one T save object into block bytes and writes them to a path.
 * It posts a BlockSerializedMessage once serialization is done and a BlockSavedMessage with the
 * write result. Serialization happens either entirely on the pool thread or, when asked, in two
 * stages: AheadOfTimeSerialzie runs in the constructor on the caller's thread, then
 * FinishAheadOfTimeSerialzie runs on the pool thread using the stored metadata and target bytes.
 */
using System;
using System.Xml.Serialization;
using ZENVORIA.Data;
using ZENVORIA.Util;
using Google.Protobuf;
using BattleTech.Serialization;

namespace BattleTech.Save.Core
{
    public class SaveBlockRequest<T> : ThreadedSaveManagerRequest where T : class,  ISaveData
    {
        public SaveBlockRequest(WriteLocation writeLocation, string path, T saveData, SerializationTarget target, bool serializeOnMainThread) : base(writeLocation, false)
        {
            this.path = path;
            this.saveData = saveData;
            this.target = target;

            sentSerializedMessage = false;

            // The serialized message is sent here right after the first stage, even on failure, so
            // the caller learns it may touch the object again. A failure also posts an ERROR saved
            // message and cancels the request.
            if (serializeOnMainThread)
            {
                try
                {
                    AheadOfTimeSerialzie();
                    aheadOfTimeSerialized = true;
                }
                catch (SaveBlockException e)
                {
                    AddErrorMessage(string.Format("Block exception {0}", e));
                }
                catch (Exception e)
                {
                    AddErrorMessage(string.Format("Block exception {0}", e));
                }

                SendSerializeComplteMessage();

                if(!aheadOfTimeSerialized)
                {
                    SendBlockSavedMessage(SaveManagerResult.ERROR);
                    Cancel();
                    CompleteTask();
                }
            }
        }

        public override void ThreadPoolManagerTask()
        {
            if (IsMarkedForCancellation())
            {
                CompleteTask();
                return;
            }

            StartTask();

            SaveManagerResult result = SaveManagerResult.ERROR;

            AsyncFile asyncFile = WriteLocation.GetAsyncFile(path);
            try
            {
                byte[] serialized = null;
                // Without a first stage the whole block is built here from saveData, so the object
                // must stay unchanged until the serialized message is posted.
                if(!aheadOfTimeSerialized)
                {
                    serialized = SerializeData();
                }
                else
                {
                    serialized = FinishAheadOfTimeSerialzie();
                }

                // The message goes out only once. This call and the one at the end collapse
                // through sentSerializedMessage, and the one at the end covers the case where
                // serialization throws before reaching here.
                SendSerializeComplteMessage();

                asyncFile.SetIOCompleteCallback((_result, _errorMessage) =>
               {
                   result = _result;
                   AddErrorMessage(_errorMessage);
               });

                asyncFile.BeginWrite(serialized);
                while(asyncFile.IOActive())
                {
                    LoopSleep();
                }

                // FileID is set to the path minus the write location root once the write has
                // finished.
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

            asyncFile.Dispose();
            asyncFile = null;

            SendSerializeComplteMessage();
            SendBlockSavedMessage(result);
            CompleteTask();
        }

        private byte[] SerializeData()
        {
            SaveBlock<T> saveBlock = new SaveBlock<T>(target);
            return saveBlock.ToBlockBytes(saveData);
        }

        /// <summary>
        /// Only valid after the constructor's first stage succeeded, since it needs both stored
        /// byte arrays.
        /// </summary>
        private byte[] FinishAheadOfTimeSerialzie()
        {
            if (!aheadOfTimeSerialized)
            {
                throw new InvalidOperationException("Did not ahead of time serialize.");
            }

            SaveBlock<T> saveBlock = new SaveBlock<T>(target);
            return saveBlock.FinishAheadOfTimeSerialize(aheadOfTimeMetaData, aheadOfTimeTargetBytes);
        }

        private void AheadOfTimeSerialzie()
        {
            SaveBlock<T> saveBlock = new SaveBlock<T>(target);
            saveBlock.AheadOfTimeSerialize(saveData, out aheadOfTimeMetaData, out aheadOfTimeTargetBytes);
        }

        /// <summary>
        /// Guarded by sentSerializedMessage, so listeners get at most one BlockSerializedMessage
        /// per request.
        /// </summary>
        private void SendSerializeComplteMessage()
        {
            if (sentSerializedMessage)
            {
                return;
            }

            sentSerializedMessage = true;
            AddMessage(new BlockSerializedMessage(RequestID));
        }

        private void SendBlockSavedMessage(SaveManagerResult result)
        {
            AddMessage(new BlockSavedMessage(RequestID, path, result));
        }

        private string path;
        private T saveData;
        private SerializationTarget target;

        /// <summary>
        /// Set only when the main-thread first stage completed without throwing; it picks the
        /// finishing path in ThreadPoolManagerTask.
        /// </summary>
        private bool aheadOfTimeSerialized;
        private byte[] aheadOfTimeMetaData;
        private byte[] aheadOfTimeTargetBytes;

        private bool sentSerializedMessage;
    }
}
