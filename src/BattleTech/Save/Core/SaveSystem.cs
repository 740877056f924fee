/*
 * Main-thread front end for save I/O against two write locations: a local one under the
 * application's persistent data path and a cloud one. Public methods forward to private helpers
 * that first run SaveLoadCheck. Blocking calls (exists, delete, list) act on the location
 * directly, while loads and saves create a threaded request, queue it on the ThreadPoolManager and
 * return its ID. MainThreadTick must be called regularly: it drains each request's logs to the
 * logger and its messages to the MessageCenter, drops completed requests, and finishes a pending
 * shutdown once idle. Data migrations start only when no other request is active, and a finished
 * migration switches the local location to its destination.
 */
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Threading;
using ZENVORIA.Util;
using BattleTech.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace BattleTech.Save.Core
{
    public class SaveSystem
    {
        /// <summary>
        /// Versions the folder names: with 0, the local folder is S0 and the cloud folder is C0.
        /// </summary>
        private const int SAVE_SYSTEM_VERSION = 0;
        /// <summary>
        /// Cloud folder used when SteamManager isn't initialized; it is placed under the persistent
        /// data path.
        /// </summary>
        private const string STEAM_NOT_INITIALIZED_FOLDER = "empty_dir";

        [System.NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog logger = Logger.GetLogger("Save.Core.SaveSystem");

        /// <summary>
        /// Target of every non-Cloud call and the only location HasValidWriteLocation checks; it is
        /// replaced by a migration's destination when that migration finishes.
        /// </summary>
        private WriteLocation localWriteLocation;
        private WriteLocation cloudWriteLocation;

        private static string StandaloneFolder
        {
            get
            {
                return "S" + SAVE_SYSTEM_VERSION.ToString();
            }
        }

        private static string CloudFolder
        {
            get
            {
                return "C" + SAVE_SYSTEM_VERSION.ToString();
            }
        }

        private MessageCenter messageCenter;
        /// <summary>
        /// Requests still tracked by the main thread; an entry is removed only after ProcessRequest
        /// sees it completed and has drained its output.
        /// </summary>
        private List<ThreadedSaveManagerRequest> threadedRequsts = new List<ThreadedSaveManagerRequest>();

        /// <summary>
        /// Migrations waiting for other requests to finish; they start one at a time.
        /// </summary>
        private Queue<DataMigrationTask> queuedDataMigrationRequests = new Queue<DataMigrationTask>();
        /// <summary>
        /// Request ID of the running migration, or null; used to spot its completion and, through
        /// IsMigratingData, to block reads and writes.
        /// </summary>
        private int? activeDataMigrationTask = null;

        /// <summary>
        /// True from queuing until the active migration's completion is processed, and while true
        /// SaveLoadCheck rejects every call.
        /// </summary>
        public bool IsMigratingData => queuedDataMigrationRequests.Count > 0 || activeDataMigrationTask != null;
        public bool IsProcessingRequests => threadedRequsts.Count > 0;
        public bool HasValidWriteLocation => localWriteLocation != null;
        /// <summary>
        /// Shutdown waits until both threaded requests and migrations have drained.
        /// </summary>
        private bool Idle => !IsProcessingRequests && !IsMigratingData;
        public bool FlaggedForShutdown { get; private set; }

        /// <summary>
        /// Starts as an empty delegate, so invoking it before Shutdown stores a callback does
        /// nothing.
        /// </summary>
        private event Action shutdownComplete = delegate { };

#pragma warning disable 414
        /// <summary>
        /// Time of the last summary from DebugProcessRequests; a new one is written only after
        /// SECONDS_TILL_NEXT_LOG seconds.
        /// </summary>
        private DateTime lastLogTime = System.DateTime.Now;
        private const double SECONDS_TILL_NEXT_LOG = 60;
#pragma warning restore 414
        /// <summary>
        /// Ticks counted since the last debug summary; reset when a summary is written.
        /// </summary>
        private uint processRequestsCalls = 0;

        private bool debugLogging;

        /// <summary>
        /// Uses the default folders S0 and C0, and debug logging follows the logger; the
        /// three-argument form leaves debug logging off.
        /// </summary>
        public SaveSystem(MessageCenter messageCenter) : this(messageCenter, StandaloneFolder, CloudFolder)
        {
            debugLogging = logger.IsDebugEnabled;
        }

        public SaveSystem(MessageCenter messageCenter, string standaloneDirectory, string cloudDirectory)
        {
            // The local directory is rooted in persistentDataPath, while the cloud directory is
            // passed to WriteLocation as given.
            standaloneDirectory = Path.Combine(UnityEngine.Application.persistentDataPath, standaloneDirectory);
            localWriteLocation = new WriteLocation(standaloneDirectory, false);

            string steamNotInitializedDirectory = Path.Combine(UnityEngine.Application.persistentDataPath, STEAM_NOT_INITIALIZED_FOLDER);
            // Without Steam, the cloud location falls back to a local empty_dir folder under the
            // persistent data path.
            if (SteamManager.Initialized)
            {
                cloudWriteLocation = new WriteLocation(cloudDirectory, true);
            }
            else
            {
                cloudWriteLocation = new WriteLocation(steamNotInitializedDirectory, true);
            }

            //clear out the 1.6 save data
            standaloneDirectory = Path.Combine(UnityEngine.Application.persistentDataPath, "save");

            // The old local save folder is deleted on every construction; the old cloud folders
            // are deleted only when Steam is initialized.
            WriteLocation localOldSaveLocation = new WriteLocation(standaloneDirectory, false);
            localOldSaveLocation.DeleteFolder("");

            if (SteamManager.Initialized)
            {
                WriteLocation cloudOldSaveLocation = new WriteLocation("save", true);
                cloudOldSaveLocation.DeleteFolder("");

                // Only reached with Steam up; without Steam, this same folder is the live cloud
                // location set above.
                WriteLocation cloudOldSteamNotInitializedOldSaveLocation = new WriteLocation(steamNotInitializedDirectory, true);
                cloudOldSteamNotInitializedOldSaveLocation.DeleteFolder("");
            }

            this.messageCenter = messageCenter;
            AddSubscribers();
        }

        /// <summary>
        /// Runs the callback at once when idle. Otherwise it stores the callback, replacing any
        /// earlier one, and MainThreadTick runs it on the first tick that finds the system idle.
        /// </summary>
        public void Shutdown(Action shutdownComplete)
        {
            if (Idle)
            {
                logger.Log("idle. shutting down now");
                CallCallback(shutdownComplete);
            }
            else
            {
                logger.Log("not idle. waiting fo task(s) to complete");
                FlaggedForShutdown = true;
                this.shutdownComplete = shutdownComplete;
            }
        }

        /// <summary>
        /// Exceptions from the callback are logged and swallowed, so a failing callback can't break
        /// the tick that calls it.
        /// </summary>
        private void CallCallback(Action callback)
        {
            try
            {
                callback();
            }
            catch (Exception e)
            {
                logger.LogError("Exception thrown on Callback:\n" + e);
            }
        }

        /// <summary>
        /// Queue a request to load a block from the file system to memory.
        /// 
        /// Returns a request ID that can be used to cancel the task.
        /// </summary>
        /// <typeparam name="T">Object to serailize</typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public int LoadBlock<T>(string path, SerializationTarget target) where T : class, ISaveData
        {
            return _LoadBlock<T>(localWriteLocation, path, target);
        }

        /// <summary>
        /// Queues a metadata-only scan of every file directly in the directory; each valid block
        /// arrives as its own BlockLoadedMessage.
        /// </summary>
        public int LoadAllBlockMetaData<T>(string directory) where T : class, ISaveData
        {
            return _LoadAllBlockMetaData<T>(localWriteLocation, directory);
        }

        /// <summary>
        /// Queue a request to write the serialized object to a block in the filesystem.
        /// 
        /// When the serialization completes, a message will be sent is the messagecenter indicating that it is safe to modify the object being serialized.
        /// 
        /// Returns a request ID that can be used to cancel the task.
        /// </summary>
        /// <typeparam name="T">Object to serialize.</typeparam>
        /// <param name="path">Path to save to</param>
        /// <param name="serializableObject">Object being serailized. This will be sent on the message bus as a reference when it is loaded.</param>
        /// <param name="serializeOnMainThread">Indicates that some serialization should be done on the main thread. The responsibility of ensuring the thread is not modified is up to the caller.</param>
        /// <returns></returns>
        public int SaveBlock<T>(string path, T serializableObject, SerializationTarget target, bool serializeOnMainThread) where T : class, ISaveData
        {
            return _SaveBlock<T>(localWriteLocation, path, serializableObject, target, serializeOnMainThread);
        }

        /// <summary>
        /// Queue a request to check if a file exists in the cloud/filesystem. This is a BLOCKING call.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool DoesFileExist(string path)
        {
            return _DoesFileExist(localWriteLocation, path);
        }

        /// <summary>
        /// Queue a request to delete a file from the cloud/filesystem. This is a BLOCKING call.
        /// </summary>
        /// <param name="path"></param>
        public bool DeleteFile(string path)
        {
            return _DeleteFile(localWriteLocation, path);
        }

        /// <summary>
        /// Queue a request to delete a folder from the cloud/filesystem. This is a BLOCKING call.
        /// </summary>
        /// <param name="path"></param>
        public bool DeleteFolder(string path)
        {
            return _DeleteFolder(localWriteLocation, path);
        }

        /// <summary>
        /// Queue a request to save bytes to the fiel system/cloud
        /// </summary>
        /// <param name="path"></param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public int SaveBytes(string path, byte[] bytes)
        {
            return _SaveBytes(localWriteLocation, path, bytes);
        }

        /// <summary>
        /// Queue a request to load an array of bytes from the filesystem/cloud.
        /// 
        /// Returns a request ID that can be used to cancel the task.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public int LoadBytes(string path)
        {
            return _LoadBytes(localWriteLocation, path);

        }

        /// <summary>
        /// Queue a request to load an array of byte arrays from multiple paths. Remeber that paths array to byte array array is a many to one relationship.
        /// 
        /// Returns a request ID that can be used to cancel the task.
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        public int LoadBytes(string[] paths)
        {
            return _LoadBytes(localWriteLocation, paths);
        }

        /// <summary>
        /// Loads from a caller-given location instead of the local one; the single-path overloads
        /// also end up here.
        /// </summary>
        public int LoadBytes(WriteLocation writeLocation, string[] paths)
        {
            return _LoadBytes(writeLocation, paths);
        }

        /// <summary>
        /// Returns all files in the directory indicated. Recursive flag indicates if it should search in its subdirectories as well. This is a BLOCKING call.
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="recursive"></param>
        /// <returns></returns>
        public string[] GetAllFiles(string directory = "", bool recursive = false, string extension = null)
        {
            return _GetAllFiles(localWriteLocation, directory, recursive, extension);
        }

        /// <summary>
        /// Cloud variants mirror the local methods above but use cloudWriteLocation, which may be
        /// the empty_dir fallback. They still pass through SaveLoadCheck, which checks only the
        /// local location and migrations.
        /// </summary>
        public int CloudLoadBlock<T>(string path, SerializationTarget target) where T : class, ISaveData
        {
            return _LoadBlock<T>(cloudWriteLocation, path, target);
        }

        public int CloudLoadAllBlockMetaData<T>(string directory) where T : class, ISaveData
        {
            return _LoadAllBlockMetaData<T>(cloudWriteLocation, directory);
        }

        public int CloudSaveBlock<T>(string path, T serializableObject, SerializationTarget target, bool serializeOnMainThread) where T : class, ISaveData
        {
            return _SaveBlock<T>(cloudWriteLocation, path, serializableObject, target, serializeOnMainThread);
        }

        public bool CloudDoesFileExist(string path)
        {
            return _DoesFileExist(cloudWriteLocation, path);
        }

        public bool CloudDeleteFile(string path)
        {
            return _DeleteFile(cloudWriteLocation, path);
        }

        public bool CloudDeleteFolder(string path)
        {
            return _DeleteFolder(cloudWriteLocation, path);
        }

        public int CloudSaveBytes(string path, byte[] bytes)
        {
            return _SaveBytes(cloudWriteLocation, path, bytes);
        }
        public int CloudLoadBytes(string path)
        {
            return _LoadBytes(cloudWriteLocation, path);
        }

        public int CloudLoadBytes(string[] paths)
        {
            return _LoadBytes(cloudWriteLocation, paths);
        }

        public string[] CloudGetAllFiles(string directory = "", bool recursive = false, string extension = null)
        {
            return _GetAllFiles(cloudWriteLocation, directory, recursive, extension);
        }

        private int _LoadBlock<T>(WriteLocation writeLocation, string path, SerializationTarget target) where T : class, ISaveData
        {
            SaveLoadCheck();
            LoadBlockRequest<T> loadBlockRequest = new LoadBlockRequest<T>(writeLocation, path, target);
            return AddRequest(loadBlockRequest);
        }

        private int _LoadAllBlockMetaData<T>(WriteLocation writeLocation, string directory) where T : class, ISaveData
        {
            SaveLoadCheck();
            LoadBlockRequest<T> request = new LoadBlockRequest<T>(writeLocation, directory, debugLogging);
            return AddRequest(request);
        }

        private int _SaveBlock<T>(WriteLocation writeLocation, string path, T serializableObject, SerializationTarget target, bool serializeOnMainThread) where T : class, ISaveData
        {
            SaveLoadCheck();
            SaveBlockRequest<T> saveBlockRequest = new SaveBlockRequest<T>(writeLocation, path, serializableObject, target, serializeOnMainThread);
            return AddRequest(saveBlockRequest);
        }

        private bool _DoesFileExist(WriteLocation writeLocation, string path)
        {
            SaveLoadCheck();
            return writeLocation.DoesFileExist(path);
        }

        /// <summary>
        /// Exceptions from the location are logged and turned into false; exceptions from
        /// SaveLoadCheck still propagate.
        /// </summary>
        private bool _DeleteFile(WriteLocation writeLocation, string path)
        {
            SaveLoadCheck();
            bool result = false;
            try
            {
                writeLocation.DeleteFile(path);
                result = true;
            }
            catch (Exception e)
            {
                logger.LogError(string.Format("Failed to delete file : {0}", e));
            }

            return result;
        }

        private bool _DeleteFolder(WriteLocation writeLocation, string path)
        {
            SaveLoadCheck();
            bool result = false;
            try
            {
                writeLocation.DeleteFolder(path);
                result = true;
            }
            catch (Exception e)
            {
                logger.LogError(string.Format("Failed to delete folder : {0}", e));
            }

            return result;
        }

        private int _SaveBytes(WriteLocation writeLocation, string path, byte[] bytes)
        {
            SaveLoadCheck();
            SaveBytesTask request = new SaveBytesTask(writeLocation, path, bytes);
            return AddRequest(request);
        }

        /// <summary>
        /// Wraps the single path in a one-element array and goes through the public overload, so it
        /// creates the same kind of request as a multi-path load.
        /// </summary>
        private int _LoadBytes(WriteLocation writeLocation, string path)
        {
            SaveLoadCheck();
            return LoadBytes(writeLocation, new string[] { path });
        }

        private int _LoadBytes(WriteLocation writeLocation, string[] paths)
        {
            SaveLoadCheck();
            LoadBytesTask loadBytesTask = new LoadBytesTask(writeLocation, paths);
            return AddRequest(loadBytesTask);
        }

        private string[] _GetAllFiles(WriteLocation writeLocation, string directory = "", bool recursive = false, string extension = null)
        {
            SaveLoadCheck();
            return writeLocation.GetAllFiles(directory, recursive, extension);
        }

        /// <summary>
        /// Throws rather than queuing when there is no local location or a migration is pending or
        /// active, so callers should check HasValidWriteLocation and IsMigratingData first.
        /// </summary>
        private void SaveLoadCheck()
        {
            if (!HasValidWriteLocation)
            {
                throw new Exception("No write location has been set. Waiting for profile messages.");
            }

            if (IsMigratingData)
            {
                throw new Exception("Can't read or write while a data migration is in progress.");
            }
        }

        /// <summary>
        /// Drives the whole system from the main thread: requests publish messages and leave the
        /// list only when this runs, and a deferred shutdown completes here.
        /// </summary>
        public void MainThreadTick()
        {
            ProcessRequests();

            // The flag is cleared before the callback, so the callback runs once even if later
            // ticks still find the system idle.
            if (FlaggedForShutdown && Idle)
            {
                FlaggedForShutdown = false;
                logger.Log("shutdown complete");
                CallCallback(shutdownComplete);
            }
        }

        /// <summary>
        /// Only marks requests; they stay in the list until their completion is processed in a
        /// later tick.
        /// </summary>
        public void CancelAllRequests()
        {
            logger.Log(string.Format("canceling {0} requests", threadedRequsts.Count));
            for (int i = 0; i < threadedRequsts.Count; i++)
            {
                threadedRequsts[i].Cancel();
            }
        }

        /// <summary>
        /// Marks only the first request with this ID; an unknown or already removed ID does
        /// nothing.
        /// </summary>
        public void CancelRequest(int requestID)
        {
            for (int i = 0; i < threadedRequsts.Count; i++)
            {
                ThreadedSaveManagerRequest request = threadedRequsts[i];
                if (request.RequestID == requestID)
                {
                    request.Cancel();
                    return;
                }
            }
        }

        /// <summary>
        /// An ID no longer tracked returns 1, so a request that has finished and been removed reads
        /// as complete.
        /// </summary>
        public float GetPercentageComplete(int requestID)
        {
            for (int i = 0; i < threadedRequsts.Count; i++)
            {
                ThreadedSaveManagerRequest request = threadedRequsts[i];
                if (request.RequestID == requestID)
                {
                    return request.PercentageComplete;
                }
            }

            return 1;
        }

        /// <summary>
        /// debugLogging is fixed at construction; when it is set, the same work runs with periodic
        /// summaries added.
        /// </summary>
        private void ProcessRequests()
        {
            if(debugLogging)
            {
                DebugProcessRequests();
                return;
            }

            ReleaseProcessRequests();
        }

        /// <summary>
        /// Counts every call, but writes a summary of the call count and active requests only when
        /// debug output is on and 60 seconds have passed since the last summary.
        /// </summary>
        private void DebugProcessRequests()
        {
            ReleaseProcessRequests();

            processRequestsCalls++;
            if (!logger.IsDebugEnabled)
            {
                return;
            }

            DateTime now = System.DateTime.Now;
            if ((now - lastLogTime).TotalSeconds < SECONDS_TILL_NEXT_LOG)
            {
                return;
            }

            lastLogTime = now;

            logger.LogDebug("Process Requests Call");
            logger.LogDebug(string.Format("Calls since last log: {0}", processRequestsCalls.ToString()));
            processRequestsCalls = 0;

            logger.LogDebug("Active Requests:");

            if (threadedRequsts.Count <= 0)
            {
                logger.LogDebug("NONE");
                return;
            }

            for (int i = 0; i < threadedRequsts.Count; i++)
            {
                ThreadedSaveManagerRequest request = threadedRequsts[i];
                logger.LogDebug(string.Format("Request {0} with ID {1}", request.TypeName, request.RequestID));
            }
        }

        private void ReleaseProcessRequests()
        {
            // Walks backwards so RemoveAt(i) shifts only entries already visited.
            for (int i = threadedRequsts.Count - 1; i >= 0 && threadedRequsts.Count > 0; i--)
            {
                ThreadedSaveManagerRequest request = threadedRequsts[i];
                if (ProcessRequest(request) && threadedRequsts.Count > 0)
                {
                    threadedRequsts.RemoveAt(i);
                    // The migration's completion updates the local location before any next
                    // migration starts, and skips the warning below.
                    if (activeDataMigrationTask != null && request.RequestID == activeDataMigrationTask)
                    {
                        DataMigrationTask migrationTask = (DataMigrationTask)request;
                        DataMigrationTaskCompleted(migrationTask);
                        continue;
                    }

                    // A non-migration request finishing while a migration is active is only
                    // logged.
                    if (activeDataMigrationTask != null)
                    {
                        logger.LogError("Another request was potentially running during a data migration!");
                    }
                }
            }

            // A queued migration starts only once no request or migration is running, so it
            // doesn't run alongside other I/O.
            if (activeDataMigrationTask == null && threadedRequsts.Count == 0 && queuedDataMigrationRequests.Count > 0)
            {
                AddDataMigrationRequest(queuedDataMigrationRequests.Dequeue());
            }
        }

        /// <summary>
        /// Completion is read before draining, so messages a finished task queued before completing
        /// are published in this same call, before the request is removed. Each drain is capped at
        /// twice the queued count; for example, 3 queued messages allow up to 6, so a task that
        /// keeps adding can't hold the tick indefinitely.
        /// </summary>
        private bool ProcessRequest(ThreadedSaveManagerRequest request)
        {
            bool completed = request.IsCompleted();
            int logs = request.NumLogsQueued * 2;
            DequeueElement(logs, () => { return request.DequeueLog(); }, (log) =>
            {
                logger.LogAtLevel(log.level, log.message);
            });

            int messages = request.NumMessagesQueued * 2;
            DequeueElement(messages, () => { return request.DequeueMessage(); }, (message) =>
            {
                messageCenter.PublishMessage(message);
            });

            if (completed && logger.IsDebugEnabled)
            {
                logger.LogDebug(string.Format("Task type {3} with ID {0} has completed! Started? {1} Marked For Cancellation? {2}"
                 , request.RequestID, request.DidStart(), request.IsMarkedForCancellation(), request.TypeName));
            }

            return completed;
        }

        /// <summary>
        /// Applies action to each item until get returns null or maxCount items are handled. The count
        /// is checked only after an item, so one item is handled even when maxCount is 0.
        /// </summary>
        private void DequeueElement<T>(int maxCount, Func<T> get, Action<T> action) where T : class
        {
            for (T d = get(); d != null; d = get())
            {
                --maxCount;
                action(d);
                if (maxCount <= 0)
                    break;
            }
        }

        /// <summary>
        /// The request joins the list before it is queued on the pool, so MainThreadTick polls it
        /// from then on.
        /// </summary>
        private int AddRequest(ThreadedSaveManagerRequest request)
        {
            threadedRequsts.Add(request);
            LazySingletonBehavior<ThreadPoolManager>.Instance.QueueTask(request.ThreadPoolManagerTask);

            int requestID = request.RequestID;

            if (logger.IsDebugEnabled)
            {
                logger.LogDebug(string.Format("Task type {1} with ID {0} has started!", request.RequestID, request.TypeName));
            }

            return requestID;
        }

        /// <summary>
        /// Queues the migration if any request is running. Otherwise it records the migration's ID,
        /// which makes IsMigratingData true, and starts it.
        /// </summary>
        private void AddDataMigrationRequest(DataMigrationTask migrationTask)
        {
            if (threadedRequsts.Count > 0)
            {
                queuedDataMigrationRequests.Enqueue(migrationTask);
                return;
            }

            if (activeDataMigrationTask != null)
            {
                logger.LogError("[AddDataMigrationRequest] data migration active but there's no running thread requests!");
            }

            activeDataMigrationTask = migrationTask.RequestID;
            AddRequest(migrationTask);
        }

        /// <summary>
        /// Switches local saves to the migrated location, then starts the next queued migration, if
        /// any.
        /// </summary>
        private void DataMigrationTaskCompleted(DataMigrationTask previousDataMigrationTask)
        {
            localWriteLocation = previousDataMigrationTask.NextWriteLocation;
            activeDataMigrationTask = null;

            if (queuedDataMigrationRequests.Count <= 0)
            {
                return;
            }

            if (threadedRequsts.Count > 0)
            {
                logger.LogError("[DataMigrationTaskCompleted] Threaded requests active!");
            }

            DataMigrationTask migrationTask = queuedDataMigrationRequests.Dequeue();
            AddDataMigrationRequest(migrationTask);
        }

        /// <summary>
        /// Both subscriber hooks are empty; the constructor still calls AddSubscribers.
        /// </summary>
        private void AddSubscribers()
        {
        }

        private void RemoveSubscribers()
        {
        }
    }
}
