/*
 * Keeps an in-memory index of saved games, grouped into Instance objects keyed by instance GUID,
 * and runs saving, loading, refreshing and deleting of those saves through an asynchronous
 * SaveSystem. Each operation stores the request ID the SaveSystem returns. Message-center handlers
 * match incoming messages against those IDs and then publish structure-level results such as
 * StructureRefreshedMessage, StructureLoadComplete and StructureSaveComplete. Refresh must run
 * first, because saves that finish while the index is cleared are not added to it. Ironman saves
 * made on an older version are backed up before their load is reported. Test-tool script bindings
 * add forced-failure flags, a save query report and MultiLoadProcess, a batch loader that records
 * its progress in local files.
 */
namespace BattleTech.Save.SaveGameStructure
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using BattleTech;
    using BattleTech.Save;
    using BattleTech.Save.Core;
    using BlockLoadedResult = BattleTech.Save.Core.SaveManagerResult;
    using BattleTech.Save.SaveGameStructure.Messages;
    using BattleTech.Serialization;
    using BattleTech.UI;
    using BattleTech.UI.TMProWrapper;
    using ZENVORIA;
    using ZENVORIA.Logging;
    using ZENVORIA.Scripting.Attributes;
    using JetBrains.Annotations;
    using UnityEngine;
    using Localize;


    /// <summary>
    /// The object part holds the save index and request state and is built from a SaveSystem and a
    /// MessageCenter it subscribes to; the static part below holds test hooks and the batch loader,
    /// shared by every object of this class.
    /// </summary>
    [ScriptBinding("SaveGameStructure")]
    public class SaveGameStructure
    {
        /// <summary>
        /// Maps an instance GUID to its Instance. It is filled by refresh through
        /// RebuildBlockLoaded and by successful saves, emptied by Clear and pruned by Delete.
        /// Dictionary order is undefined, so every Get* list below comes back in no set order.
        /// </summary>
        private readonly Dictionary<string, Instance> instances = new Dictionary<string, Instance>();

        /// <summary>
        /// Request IDs of the four operations in flight, where -1 (INVALID_REQUEST_ID) means idle.
        /// Handlers compare each message's RequestID with these, so only one request of each kind
        /// is tracked at a time. loadingRequest can also hold POSTPONED_REQUEST_ID while an ironman
        /// backup is being written.
        /// </summary>
        private int rebuildingRequest = -1;
        private int loadingRequest = -1;
        private int savingRequest = -1;
        private int savingIronmanBackupRequest = -1;
        /// <summary>
        /// Appended to the folder names below, giving SGS1, CR1 and SGSBU1; changing it moves every
        /// path to a new folder.
        /// </summary>
        private const int SAVE_GAME_STRUCTURE_VERSION = 1;
        /// <summary>
        /// Passed to CloudSaveBlock as its last argument, both for saves and for campaign results.
        /// </summary>
        private const bool SAVE_ON_MAIN_THREAD = true;
        /// <summary>
        /// Read by BackupIronmanSave and IronmanBackupSaveComplete. Because it is false, a backup
        /// that fails or cannot be made still lets the loaded save through; true would report the
        /// load as failed instead.
        /// </summary>
        private const bool LOAD_FAILURE_ON_BACKUP_FAILURE = false;

        private const int INVALID_REQUEST_ID = -1;

        /// <summary>
        /// Held in loadingRequest during an ironman backup. It differs from -1, so Loading stays
        /// true and Load refuses a second load until the backup finishes.
        /// </summary>
        private const int POSTPONED_REQUEST_ID = -2;

        private const bool REBUILD_STRUCTURE_AFTER_SAVE = false;

        public bool Refreshing
        {
            get { return rebuildingRequest != INVALID_REQUEST_ID; }
        }

        public bool Loading
        {
            get { return loadingRequest != INVALID_REQUEST_ID; }
        }

        public bool Saving
        {
            get { return savingRequest != INVALID_REQUEST_ID; }
        }

        /// <summary>
        /// Reports 1 when no refresh is running, so a progress bar reads complete before the first
        /// refresh and after one ends; otherwise the SaveSystem is asked for the progress of the
        /// rebuild request.
        /// </summary>
        public float RefreshPercentage
        {
            get
            {
                if (Refreshing == false)
                {
                    return 1f;
                }

                return saveSystem.GetPercentageComplete(rebuildingRequest);
            }
        }

        /// <summary>
        /// Newest campaign and career slots. They are updated slot by slot during a refresh and on
        /// each successful save, recomputed from all instances after a delete, and set to null by
        /// Clear.
        /// </summary>
        public SlotModel MostRecentCampaignSave { get; private set; }
        public SlotModel MostRecentCareerSave { get; private set; }

        private SaveSystem saveSystem;
        private MessageCenter messageCenter;
        /// <summary>
        /// True until Refresh starts and again after Clear. While it is true, OnBlockSaved does not
        /// add a finished save, so a save made before the first refresh, or after Shutdown cleared
        /// the index, does not appear until the next Refresh.
        /// </summary>
        private bool cleared = true;
        /// <summary>
        /// Set only when test tools are enabled and used only for the timing logs written when a
        /// refresh or load completes.
        /// </summary>
        private DateTime refreshStartTime = DateTime.MinValue;
        private DateTime loadStartTime = DateTime.MinValue;
        /// <summary>
        /// Guards both popup methods so that only one save-failed popup is shown at a time;
        /// SaveFailedPopupClosed sets it back to false.
        /// </summary>
        public bool SaveFailedPopupVisible { get; private set; }
        /// <summary>
        /// Handlers run once when the save-failed popup closes, after which the event is emptied,
        /// so a handler must be added again for each popup.
        /// </summary>
        public event Action OnSaveFailedPopupClosed;        

        /// <summary>
        /// Slot built by Save and held until OnBlockSaved decides whether to add it to the index.
        /// </summary>
        private Slot pendingSaveSlot;
        /// <summary>
        /// Loaded save parked while its ironman backup is written; IronmanBackupSaveComplete takes
        /// it and reports the load.
        /// </summary>
        private GameInstanceSave pendingGameInstanceSave;

        [NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("SaveGameStructure");

        /// <summary>
        /// Folder that Refresh and DoesSaveExist scan and where Save writes new files, SGS1 with
        /// the current version.
        /// </summary>
        private string SaveDataSubFolder => "SGS" + SAVE_GAME_STRUCTURE_VERSION;

        private string CampaignResultSubFolder => "CR" + SAVE_GAME_STRUCTURE_VERSION;

        /// <summary>
        /// Root folder for ironman backups; GetIronmanBackupSaveFileID nests the instance GUID and
        /// the product version under it.
        /// </summary>
        private string BackupFolder => "SGSBU" + SAVE_GAME_STRUCTURE_VERSION;

        private const string SAVE_EXTENSION = ".sav";

        private const string CAMPAIGN_RESULT_EXTENSION = ".sav";

        /// <summary>
        /// Subscribes to the save-system messages whose request IDs this object tracks, and
        /// subscribes SGSaveToast.OnSaveCompleted to the structure-save-complete message type. No
        /// code in this class removes these subscriptions. The index starts empty and cleared, so
        /// Refresh is needed before it holds anything.
        /// </summary>
        public SaveGameStructure(SaveSystem saveSystem, MessageCenter messageCenter)
        {
            this.saveSystem = saveSystem;
            this.messageCenter = messageCenter;
            this.messageCenter.AddSubscriber(MessageCenterMessageType.BlockLoaded, OnBlockLoaded);
            this.messageCenter.AddSubscriber(MessageCenterMessageType.SaveManagerRequestComplete, OnBlockRequestComplete);
            this.messageCenter.AddSubscriber(MessageCenterMessageType.BlockSerialized, OnBlockSerialzied);
            this.messageCenter.AddSubscriber(MessageCenterMessageType.BlockSaved, OnBlockSaved);
            this.messageCenter.AddSubscriber(MessageCenterMessageType.SaveGameStructure_StructureSaveComplete, SGSaveToast.OnSaveCompleted);

            //added to clear out unversioned save folder as of v1.7
            saveSystem.DeleteFolder("SGS0");
            saveSystem.CloudDeleteFolder("SGS0");
        }

        /// <summary>
        /// Acts only while a refresh is running, cancelling it through Clear, which also empties
        /// the index. When no refresh is running it returns and leaves the index as it is.
        /// </summary>
        public void Shutdown()
        {
            if (Refreshing == false)
            {
                return;
            }

            logger.Log("shutdown canceling refresh");
            Clear();
        }

        /// <summary>
        /// Shows the save-failed popup with a back button that only closes it and a quit button
        /// that runs quitAction. The call is ignored while a save-failed popup is already open.
        /// </summary>
        public void ShowSaveFailedPopupQuit(Action quitAction)
        {
            if (SaveFailedPopupVisible)
            {
                return;
            }

            SaveFailedPopupVisible = true;
            string back = Localize.Strings.T("BACK");
            string quit = Localize.Strings.T("QUIT ANYWAY");
            GenericPopupBuilder popup = GetFailedToSavePopup();
            popup.AddButton(back, null, true);
            popup.AddButton(quit, quitAction, true);
            popup.Render();
        }

        /// <summary>
        /// Same popup with a single confirm button; it is also ignored while one is already open.
        /// </summary>
        public void ShowSaveFailedPopup()
        {
            if (SaveFailedPopupVisible)
            {
                return;
            }

            SaveFailedPopupVisible = true;
            string confirm = Localize.Strings.T("CONFIRM");
            GenericPopupBuilder popup = GetFailedToSavePopup();
            popup.AddButton(confirm, null, true);
            popup.Render();
        }

        /// <summary>
        /// Builds the shared popup: faded, always on top, closable with Escape, and calling
        /// SaveFailedPopupClosed when it closes. Callers add their buttons and render it.
        /// </summary>
        private GenericPopupBuilder GetFailedToSavePopup()
        {
            string title = Localize.Strings.T("Failed to create save");
            string message = Localize.Strings.T("Check storage devices to make sure space is available. For further help, please contact customer support.");
            GenericPopupBuilder popup = GenericPopupBuilder.Create(title, message);
            popup.AddFader().SetAlwaysOnTop().CancelOnEscape().SetOnClose(SaveFailedPopupClosed);
            return popup;
        }

        /// <summary>
        /// Resets the visible flag first and then runs the one-shot handlers. An exception from a
        /// handler is logged, and the event is still emptied afterwards.
        /// </summary>
        private void SaveFailedPopupClosed()
        {
            SaveFailedPopupVisible = false;

            if (OnSaveFailedPopupClosed == null)
            {
                return;
            }

            try
            {
                OnSaveFailedPopupClosed();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }

            OnSaveFailedPopupClosed = null;
        }

        /// <summary>
        /// Reads the SGS1 file list straight from the cloud folder, so it works before any Refresh.
        /// The campaign and skirmish checks below read the in-memory index instead and return false
        /// until a refresh has filled it.
        /// </summary>
        public bool DoesSaveExist()
        {
            string[] files = saveSystem.CloudGetAllFiles(SaveDataSubFolder, false);
            return files.Length != 0;
        }

        public bool DoesCampaignSaveExist()
        {
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                if (kvp.Value.IsCampaign)
                {
                    return true;
                }
            }

            return false;
        }
        
        public bool DoesSkirmishSaveExist()
        {
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                if (kvp.Value.IsSkirmish)
                {
                    return true;
                }
            }
            
            return false;
        }
        
        /// <summary>
        /// Returns null for a null or empty GUID, where Dictionary.TryGetValue would throw on a
        /// null key, and returns null when no instance has that GUID.
        /// </summary>
        [CanBeNull]
        public InstanceModel GetInstance(string instanceGUID)
        {
            if (string.IsNullOrEmpty(instanceGUID))
            {
                return null;
            }

            return TryGetInstance(instanceGUID);
        }

        /// <summary>
        /// Returns a new list, so callers may change it, but the objects inside are the live
        /// Instance objects of the index. Delete(InstanceModel) needs these exact references.
        /// </summary>
        public List<InstanceModel> GetAllInstances()
        {
            List<InstanceModel> instanceModels = new List<InstanceModel>();
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                Instance instance = kvp.Value;
                instanceModels.Add(instance);
            }

            return instanceModels;
        }

        /// <summary>
        /// Same as GetAllInstances but keeps only instances whose IsCampaign is true. The skirmish
        /// and career versions below differ only in the flag they test.
        /// </summary>
        public List<InstanceModel> GetAllCampaignInstances()
        {
            List<InstanceModel> instanceModels = new List<InstanceModel>();
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                Instance instance = kvp.Value;

                if (instance.IsCampaign == false)
                {
                    continue;
                }

                instanceModels.Add(instance);
            }

            return instanceModels;
        }
        
        public List<InstanceModel> GetAllSkirmishInstances()
        {
            List<InstanceModel> instanceModels = new List<InstanceModel>();
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                Instance instance = kvp.Value;

                if (instance.IsSkirmish == false)
                {
                    continue;
                }

                instanceModels.Add(instance);
            }

            return instanceModels;
        }
        
        public List<InstanceModel> GetAllCareerInstances()
        {
            List<InstanceModel> instanceModels = new List<InstanceModel>();
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                Instance instance = kvp.Value;


                if (instance.IsCareer == false)
                {
                    continue;
                }

                instanceModels.Add(instance);
            }

            return instanceModels;
        }

        /// <summary>
        /// Flattens the slots of every instance into one new list. The filtered versions below
        /// first pick instances by IsCampaign, IsSkirmish or IsCareer, then add all of their slots.
        /// </summary>
        public List<SlotModel> GetAllSlots()
        {
            List<SlotModel> slots = new List<SlotModel>();
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                List<SlotModel> instanceSlots = kvp.Value.GetAllSlots();
                slots.AddRange(instanceSlots);
            }

            return slots;
        }

        public List<SlotModel> GetAllCampaignSlots()
        {
            List<SlotModel> slots = new List<SlotModel>();
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                Instance instance = kvp.Value;

                if (instance.IsCampaign == false)
                {
                    continue;
                }

                List<SlotModel> instanceSlots = instance.GetAllSlots();
                slots.AddRange(instanceSlots);
            }

            return slots;
        }
        
        public List<SlotModel> GetAllSkirmishSlots()
        {
            List<SlotModel> slots = new List<SlotModel>();
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                Instance instance = kvp.Value;

                if (instance.IsSkirmish == false)
                {
                    continue;
                }

                List<SlotModel> instanceSlots = instance.GetAllSlots();
                slots.AddRange(instanceSlots);
            }

            return slots;
        }
        
        public List<SlotModel> GetAllCareerSlots()
        {
            List<SlotModel> slots = new List<SlotModel>();
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                Instance instance = kvp.Value;

                if (instance.IsCareer == false)
                {
                    continue;
                }

                List<SlotModel> instanceSlots = instance.GetAllSlots();
                slots.AddRange(instanceSlots);
            }

            return slots;
        }

        /// <summary>
        /// Starts an asynchronous save into a new, unique file in SGS1; OnBlockSerialzied and
        /// OnBlockSaved later match savingRequest and finish it. Only one save may be in flight. If
        /// the game already has an Instance in the index, that instance must have space for a slot
        /// with this save reason, or the call throws before anything is written. A GUID with no
        /// Instance yet is not checked.
        /// </summary>
        public void Save(GameInstance gameInstance, SaveReason saveReason, string saveNameOverride)
        {
            if (savingRequest != INVALID_REQUEST_ID)
            {
                throw new InvalidOperationException("Save structure is already saving.");
            }

            // saveData captures the game state at this moment, and the Slot wraps it so
            // OnBlockSaved can add it to the index without reading the file back.
            GameInstanceSave saveData = new GameInstanceSave(gameInstance, saveReason);
            saveData.SaveNameOverride = saveNameOverride;
            Slot savingSlot = new Slot(saveSystem, saveData);

            string instanceGUID = saveData.InstanceGUID;
            // GetInstance returns an InstanceModel, so the as-cast yields the stored Instance or
            // null.
            Instance parent = GetInstance(instanceGUID) as Instance;
            bool parentExists = parent != null;
            if (parentExists)
            {
                bool slotHasSpace = parent.HasSpace(savingSlot);
                if (slotHasSpace == false)
                {
                    throw new InvalidOperationException($"Save structure does not have space for save reason {savingSlot.SaveReason}");
                }
            }

            string fileID = GetSaveFileID();
            savingRequest = saveSystem.CloudSaveBlock(fileID, saveData, SerializationTarget.SaveGame, SAVE_ON_MAIN_THREAD);
            // pendingSaveSlot belongs with savingRequest; OnBlockSaved throws if the save for
            // savingRequest completes while it is null.
            pendingSaveSlot = savingSlot;
        }

        /// <summary>
        /// Writes a campaign result into a new, unique file under CR1 with the MetaData target. The
        /// returned request ID is discarded, so no handler here reacts to its completion, and it
        /// changes neither Saving nor the index.
        /// </summary>
        public void SaveCampaignResult(GameInstance gameInstance)
        {
            GameInstanceSave campaignResultData = new GameInstanceSave(gameInstance, SaveReason.CAMPAIGN_RESULT);
            string fileID = GetCampaignResultFileID();
            saveSystem.CloudSaveBlock(fileID, campaignResultData, SerializationTarget.MetaData, SAVE_ON_MAIN_THREAD);
        }

        /// <summary>
        /// Starts an asynchronous load of one save file. OnBlockLoaded routes the matching result
        /// to LoadBlockLoaded, which publishes StructureLoadComplete. Throws while a load is in
        /// flight, including while loadingRequest holds POSTPONED_REQUEST_ID during an ironman
        /// backup.
        /// </summary>
        public void Load(string slotFileID)
        {
            if (loadingRequest != INVALID_REQUEST_ID)
            {
                throw new InvalidOperationException("A load is already in progress.");
            }

            logger.Log($"starting load");

            if (DebugBridge.TestToolsEnabled)
            {
                loadStartTime = DateTime.Now;
            }

            // Loads the full save with the SaveGame target, whereas Refresh loads only metadata,
            // but for every file in the folder.
            loadingRequest = saveSystem.CloudLoadBlock<GameInstanceSave>(slotFileID, SerializationTarget.SaveGame);
        }

        public void Load(SlotModel slot)
        {
            Load(slot.FileID);
        }

        /// <summary>
        /// Rebuilds the index from storage. Clear cancels any earlier rebuild and publishes
        /// StructureClearedMessage, then metadata is requested for every file in SGS1. Each block
        /// goes to RebuildBlockLoaded, and the final SaveManagerRequestComplete goes to
        /// OnBlockRequestComplete, which trims the instances and publishes the refresh.
        /// </summary>
        public void Refresh()
        {
            Clear();

            logger.Log($"starting refresh");

            if (DebugBridge.TestToolsEnabled)
            {
                refreshStartTime = DateTime.Now;
            }

            // Set before the request starts, so a save that finishes during the rebuild is already
            // added to the index.
            cleared = false;
            rebuildingRequest = saveSystem.CloudLoadAllBlockMetaData<GameInstanceSave>(SaveDataSubFolder);
            SaveRejectListManager.Instance.UpdateRejectList();
        }

        /// <summary>
        /// Cancels only the rebuild request; a load or save in flight keeps its request ID and
        /// still completes. The cleared message is published inside try so a failing subscriber
        /// cannot stop Clear halfway.
        /// </summary>
        private void Clear()
        {
            cleared = true;

            logger.Log($"clearing");

            if (rebuildingRequest != INVALID_REQUEST_ID)
            {
                saveSystem.CancelRequest(rebuildingRequest);
                rebuildingRequest = INVALID_REQUEST_ID;
            }

            instances.Clear();

            SaveRejectListManager.Instance.ClearRejectList();

            MostRecentCampaignSave = null;
            MostRecentCareerSave = null;

            try
            {
                StructureClearedMessage structureClearedMessage = new StructureClearedMessage();
                messageCenter.PublishMessage(structureClearedMessage);
            }
            catch (Exception e)
            {
                logger.LogError(e);
            }
        }

        /// <summary>
        /// A null argument is ignored. The search compares references, not GUIDs, so an
        /// InstanceModel kept from before a Refresh no longer matches and throws even when an
        /// instance with the same GUID exists. After the instance is removed and deleted, the most
        /// recent saves are recomputed and subscribers are told to refresh.
        /// </summary>
        public void Delete(InstanceModel InstanceModel)
        {
            if (InstanceModel == null)
            {
                return;
            }

            // A direct cast, so an InstanceModel that is not an Instance throws
            // InvalidCastException.
            Instance instance = (Instance)InstanceModel;

            bool exists = false;
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                if (kvp.Value == instance)
                {
                    exists = true;
                    break;
                }
            }

            if (exists == false)
            {
                throw new InvalidOperationException("Instance for slot could not be found. Holding an old reference?");
            }

            instances.Remove(instance.InstanceGUID);
            instance.Delete();

            RebuildMostRecentCampaign();
            RebuildMostRecentCareer();
            NotifyRefresh(generatedNewGuids: false);
        }

        /// <summary>
        /// Deletes one slot through its owning instance, found by the slot's InstanceGUID; a null
        /// slot is ignored. When that was the instance's last slot, the whole instance is deleted
        /// through the overload above, which recomputes and notifies on its own, hence the early
        /// return.
        /// </summary>
        public void Delete(SlotModel slot)
        {
            if (slot == null)
            {
                return;
            }

            Instance instanceForSlot = TryGetInstance(slot.InstanceGUID);
            if (instanceForSlot == null)
            {
                throw new InvalidOperationException("Instance for slot could not be found. Holding an old reference?");
            }

            // False means the instance no longer holds this slot object, as happens with a
            // reference kept from before a Refresh.
            bool previouslyExisted = instanceForSlot.Delete((Slot)slot);
            if (previouslyExisted == false)
            {
                throw new InvalidOperationException("Slot could not be deleted. Holding an old reference?");
            }

            bool instanceStillHasSlots = instanceForSlot.HasSlots();
            if (instanceStillHasSlots == false)
            {
                Delete(instanceForSlot);
                return;
            }

            RebuildMostRecentCampaign();
            RebuildMostRecentCareer();
            NotifyRefresh(generatedNewGuids: false);
        }

        Instance TryGetInstance(string instanceGUID)
        {
            Instance instance = null;
            instances.TryGetValue(instanceGUID, out instance);

            return instance;
        }

        Instance GetOrCreateInstance(Slot slot)
        {
            string instanceGUID = slot.InstanceGUID;

            return GetOrCreateInstance(instanceGUID);
        }

        /// <summary>
        /// Looks up the instance for a GUID and creates and stores an empty one when none exists,
        /// so every slot added during a refresh or a save has a parent.
        /// </summary>
        Instance GetOrCreateInstance(string instanceGUID)
        {
            Instance instance = TryGetInstance(instanceGUID);
            if (instance == null)
            {
                instance = new Instance(instanceGUID);
                instances[instanceGUID] = instance;
            }

            return instance;
        }

        /// <summary>
        /// Example: a new GUID g gives SGS1/g.sav, joined with the platform path separator.
        /// </summary>
        private string GetSaveFileID()
        {
            return GetUniqueFileIDForFolder(SaveDataSubFolder, SAVE_EXTENSION);
        }

        private string GetIronmanBackupSaveFileID(GameInstanceSave gameInstanceSave)
        {
            string versionNumber = gameInstanceSave.ProductVersion;
            string guid = gameInstanceSave.InstanceGUID;
            string fileName = Path.GetFileName(gameInstanceSave.FileID);

            string filePathWithVersion = Path.Combine(BackupFolder, guid);
            string filePathWithGuid = Path.Combine(filePathWithVersion, versionNumber);
            string fileID = Path.Combine(filePathWithGuid, fileName);

            return fileID;
        }

        private string GetCampaignResultFileID()
        {
            return GetUniqueFileIDForFolder(CampaignResultSubFolder, CAMPAIGN_RESULT_EXTENSION);
        }

        /// <summary>
        /// Draws random GUID names until the save system reports no file with that ID, so a new
        /// file never takes an existing one's place. Path.ChangeExtension appends the extension,
        /// since a GUID string holds no dot. Each attempt costs one CloudDoesFileExist call.
        /// </summary>
        private string GetUniqueFileIDForFolder(string folder, string fileExtension)
        {
            string fileID = null;
            bool exists = false;
            do
            {
                string guid = Guid.NewGuid().ToString();
                fileID = Path.Combine(folder, guid);
                fileID = Path.ChangeExtension(fileID, fileExtension);
                exists = saveSystem.CloudDoesFileExist(fileID);
            }
            while (exists);

            return fileID;
        }

        /// <summary>
        /// Handles one metadata block during a refresh. A block that did not load OK is logged and
        /// skipped, so one bad file leaves the rest of the refresh running. A good block becomes a
        /// slot under its instance, and the newest campaign or career slot is updated as each one
        /// arrives, so the order in which files load does not change the result.
        /// </summary>
        private void RebuildBlockLoaded(BlockLoadedMessage blockLoadedMessage)
        {
            BlockLoadedResult result = blockLoadedMessage.Result;
            if (result != BlockLoadedResult.OK)
            {
                logger.LogError($"bad block");
                return;
            }

            GameInstanceSave gameInstanceSave = (GameInstanceSave)blockLoadedMessage.SaveData;
            Slot slot = new Slot(saveSystem, gameInstanceSave);

            Instance instance = GetOrCreateInstance(slot);
            instance.AddSlot(slot);

            if (slot.IsCampaign)
            {
                SetIfMostRecentCampaignSlot(slot);
            }
            else if (slot.IsCareer)
            {
                SetIfMostRecentCareerSlot(slot);
            }
        }

        // when we load a block, the block may need to be converted to the latest version
        private void LoadBlockLoaded(BlockLoadedMessage blockLoadedMessage)
        {
            GameInstanceSave gameInstanceSave = null;
            // Cleared before anything else so Load can be called again, including from a
            // subscriber of the completion message; BackupIronmanSave may set it again to
            // POSTPONED_REQUEST_ID.
            loadingRequest = -1;
            if (blockLoadedMessage.Result == BlockLoadedResult.OK)
            {
                gameInstanceSave = (GameInstanceSave)blockLoadedMessage.SaveData;
            }

            // Test hook: ForceLoadBlockFailure turns a good load into a failure, which is
            // published as StructureLoadComplete with success false.
            if (DebugBridge.TestToolsEnabled && ForceLoadBlockFailure)
            {
                gameInstanceSave = null;
            }

            if (DebugBridge.TestToolsEnabled)
            {
                double seconds = (DateTime.Now - loadStartTime).TotalSeconds;
                logger.Log($"load complete. took {seconds} seconds.");
            }
            else
            {
                logger.Log($"load complete");
            }
            
            // we have a load of a saved file, we might need to back it up
            if (gameInstanceSave != null && gameInstanceSave.IsIronmanCampaign && gameInstanceSave.WasCreatedOnOlderVersion())
            {
                // Only ironman campaign saves made on an older version are backed up first.
                // BackupIronmanSave then reports the load itself, either at once or after the
                // backup is written.
                BackupIronmanSave(blockLoadedMessage, gameInstanceSave);
            }
            else
            {
                NotifyLoadCcomplete(gameInstanceSave);
            }
        }
        
        /// <summary>
        /// Copies the file's original bytes to the backup path before the load is reported. With no
        /// bytes, or when that backup already exists, the load is reported at once. Otherwise the
        /// report waits for the BytesSaved message that IronmanBackupSaveComplete matches.
        /// </summary>
        private void BackupIronmanSave(BlockLoadedMessage blockLoadedMessage, GameInstanceSave gameInstanceSave)
        {
            bool loadFailsIfBackupFails = LOAD_FAILURE_ON_BACKUP_FAILURE;

            logger.LogWarning($"backing up ironman save due to version difference!");
            if (blockLoadedMessage == null || blockLoadedMessage.OriginalBytes == null)
            {
                // without bytes, we cannot backup.
                logger.LogError($"no bytes - unable to backup ironman save");
                // LOAD_FAILURE_ON_BACKUP_FAILURE is false, so this path reports the loaded save
                // rather than null.
                if (loadFailsIfBackupFails)
                {
                    NotifyLoadCcomplete(null);
                }
                else
                {
                    NotifyLoadCcomplete(gameInstanceSave);
                }

                return;
            }

            string fileID = GetIronmanBackupSaveFileID(gameInstanceSave);

            bool exists = saveSystem.CloudDoesFileExist(fileID);
            if (exists)
            {
                logger.Log($"already backed up this save file");
                NotifyLoadCcomplete(gameInstanceSave);
                return;
            }

            // HACK - so the UI for load keeps around some state and expects the load to be valid; no change otherwise.
            loadingRequest = POSTPONED_REQUEST_ID;
            // The save stays parked here until IronmanBackupSaveComplete takes it and reports the
            // load.
            pendingGameInstanceSave = gameInstanceSave;
            messageCenter.AddFiniteSubscriber(MessageCenterMessageType.SaveManagerBytesSaved, OnIronmanBackupBytesSaved);
            savingIronmanBackupRequest = saveSystem.CloudSaveBytes(fileID, blockLoadedMessage.OriginalBytes);
        }
        
        /// <summary>
        /// Returns false for BytesSaved messages of other requests. For the backup request it
        /// clears the backup and postponed-load state and reports the parked save. A failed backup
        /// is logged but still reported as a successful load, because
        /// LOAD_FAILURE_ON_BACKUP_FAILURE is false. Returns true once the backup request has been
        /// handled.
        /// </summary>
        private bool IronmanBackupSaveComplete(BytesSavedMessage bytesSavedMessage)
        {
            if (bytesSavedMessage.RequestID != savingIronmanBackupRequest)
            {
                return false;
            }

            bool loadFailsIfBackupFails = LOAD_FAILURE_ON_BACKUP_FAILURE;

            savingIronmanBackupRequest = INVALID_REQUEST_ID;

            loadingRequest = -1;
            GameInstanceSave gameInstanceSave = pendingGameInstanceSave;
            pendingGameInstanceSave = null;

            if (bytesSavedMessage == null || bytesSavedMessage.Result != SaveManagerResult.OK)
            {
                logger.LogError($"failed to create backup for inroman save!");
            
                if (loadFailsIfBackupFails)
                {
                    NotifyLoadCcomplete(null);
                    return true;
                }
            }
            else
            {
                logger.Log($"created backup successfully, finishing original load!");
            }
        
            NotifyLoadCcomplete(gameInstanceSave);
            return true;
        }
        
        /// <summary>
        /// Publishes StructureLoadComplete, where success means a non-null save, so null reports a
        /// failed load. Subscriber exceptions are caught and logged so they do not escape into the
        /// message handler that finished the load.
        /// </summary>
        private void NotifyLoadCcomplete(GameInstanceSave gameInstanceSave)
        {
            try
            {
                logger.Log($"noifying load complete");

                DateTime loadCompleteMessageStart = DateTime.MinValue;
                if (DebugBridge.TestToolsEnabled)
                {
                    loadCompleteMessageStart = DateTime.Now;
                }

                bool success = gameInstanceSave != null;
                MessageCenterMessage message = new StructureLoadComplete(success, gameInstanceSave);
                messageCenter.PublishMessage(message);

                if (DebugBridge.TestToolsEnabled)
                {
                    double seconds = (DateTime.Now - loadCompleteMessageStart).TotalSeconds;
                    logger.Log($"notify load complete took {seconds} seconds.");
                }
            }
            catch (Exception e)
            {
                logger.LogError("Load block callback failed! " + e);
            }
        }

        /// <summary>
        /// Publishes StructureRefreshedMessage. generatedNewGuids is true only after a full rebuild
        /// and false after saves and deletes. Subscriber exceptions are logged, and with test tools
        /// on the publish time is logged too.
        /// </summary>
        private void NotifyRefresh(bool generatedNewGuids)
        {
            logger.Log($"notifying users UI refresh is needed");

            try
            {
                DateTime refreshMessageStart = DateTime.MinValue;
                if (DebugBridge.TestToolsEnabled)
                {
                    refreshMessageStart = DateTime.Now;
                }

                StructureRefreshedMessage message = new StructureRefreshedMessage(generatedNewGuids);
                messageCenter.PublishMessage(message);

                if (DebugBridge.TestToolsEnabled)
                {
                    double seconds = (DateTime.Now - refreshMessageStart).TotalSeconds;
                    logger.Log($"UI refresh took {seconds} seconds.");
                }
            }
            catch (Exception e)
            {
                logger.LogError("Refresh callback failed. " + e);
            }
        }

        /// <summary>
        /// Publishes StructureSaveComplete with the slot whether the save succeeded or not;
        /// subscriber exceptions are logged.
        /// </summary>
        private void NotifySaved(bool success, Slot slot)
        {
            try
            {
                MessageCenterMessage message = new StructureSaveComplete(success, slot);
                messageCenter.PublishMessage(message);
            }
            catch (Exception e)
            {
                logger.LogError("On Save Callback Failed. " + e);
            }
        }

        /// <summary>
        /// Recomputes the newest campaign slot from the MostRecentSlot of each campaign instance.
        /// It is used after deletes, when the previous newest slot may be gone.
        /// </summary>
        private void RebuildMostRecentCampaign()
        {
            MostRecentCampaignSave = null;
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                Instance instance = kvp.Value;
                if (instance.IsCampaign == false)
                {
                    continue;
                }

                Slot newestSlot = instance.MostRecentSlot;
                SetIfMostRecentCampaignSlot(newestSlot);
            }
        }

        /// <summary>
        /// Replaces the current value when there is none or when it is older than slot, but only
        /// with a campaign slot. For example, with no current value a career slot leaves it null,
        /// and the next campaign slot fills it.
        /// </summary>
        private void SetIfMostRecentCampaignSlot(Slot slot)
        {
            if ((MostRecentCampaignSave == null) || MostRecentCampaignSave.IsOlderThan(slot))
            {
                if (slot.IsCampaign)
                {
                    MostRecentCampaignSave = slot;
                }
            }
        }

        /// <summary>
        /// Same as RebuildMostRecentCampaign, for career instances.
        /// </summary>
        private void RebuildMostRecentCareer()
        {
            MostRecentCareerSave = null;
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                Instance instance = kvp.Value;
                if (instance.IsCareer == false)
                {
                    continue;
                }

                Slot newestSlot = instance.MostRecentSlot;
                SetIfMostRecentCareerSlot(newestSlot);
            }
        }

        private void SetIfMostRecentCareerSlot(Slot slot)
        {
            if ((MostRecentCareerSave == null) || MostRecentCareerSave.IsOlderThan(slot))
            {
                if (slot.IsCareer)
                {
                    MostRecentCareerSave = slot;
                }
            }
        }

        /// <summary>
        /// Routes loaded blocks by request ID: a match with loadingRequest is the single game load,
        /// a match with rebuildingRequest is one file of a refresh, and other IDs are ignored.
        /// </summary>
        private void OnBlockLoaded(MessageCenterMessage message)
        {
            BlockLoadedMessage saveManagerRequestComplete = (BlockLoadedMessage)message;
            int requestID = saveManagerRequestComplete.RequestID;
            if (requestID == loadingRequest)
            {
                LoadBlockLoaded(saveManagerRequestComplete);
            }
            else if (requestID == rebuildingRequest)
            {
                RebuildBlockLoaded(saveManagerRequestComplete);
            }
        }

        /// <summary>
        /// Relays the serialization step of the current save as StructureSerializationComplete; the
        /// file is written later and reported by OnBlockSaved.
        /// </summary>
        private void OnBlockSerialzied(MessageCenterMessage message)
        {
            BlockSerializedMessage blockSerializedMessage = (BlockSerializedMessage)message;
            if (blockSerializedMessage.RequestID != savingRequest)
            {
                return;
            }

            messageCenter.PublishMessage(new StructureSerializationComplete());
        }

        // IMPORTANT - This gets called before saveManagerRequestComplete below (and some callbacks might be disposed by then).
        private void OnBlockSaved(MessageCenterMessage message)
        {
            BlockSavedMessage blockSavedMessage = (BlockSavedMessage)message;
            if (blockSavedMessage.RequestID != savingRequest)
            {
                return;
            }

            // Cleared before subscribers are notified, so a subscriber of StructureSaveComplete
            // can start the next Save.
            savingRequest = INVALID_REQUEST_ID;

            if (pendingSaveSlot == null)
            {
                throw new Exception("pendingSaveSlot is null!");
            }

            bool success = blockSavedMessage.Result == SaveManagerResult.OK;
            // Instance.Trim runs after the slot is added, and the new slot becomes the newest
            // campaign or career save directly, since it was just written.
            if (success && cleared == false)
            {
                Instance instance = GetOrCreateInstance(pendingSaveSlot);
                instance.AddSlot(pendingSaveSlot);
                instance.Trim();

                if (pendingSaveSlot.IsCampaign)
                {
                    MostRecentCampaignSave = pendingSaveSlot;
                }
                else if (pendingSaveSlot.IsCareer)
                {
                    MostRecentCareerSave = pendingSaveSlot;
                }
            }

            Slot slot = pendingSaveSlot;
            pendingSaveSlot = null;

            NotifySaved(success, slot);

            // Skipped while a rebuild is running, because OnBlockRequestComplete publishes its own
            // refresh when the rebuild finishes.
            if (success && rebuildingRequest == INVALID_REQUEST_ID)
            {
                NotifyRefresh(generatedNewGuids: false);
            }
        }

        // IMPORTANT - If we add a new save, then saveManagerRequestComplete gets called before saveManagerResultData above.
        private void OnBlockRequestComplete(MessageCenterMessage message)
        {
            SaveManagerRequestComplete saveManagerRequestComplete = (SaveManagerRequestComplete)message;
            // Only the completion of the refresh request matters here; loads and saves finish
            // through their own block messages.
            if (saveManagerRequestComplete.RequestID != rebuildingRequest)
            {
                return;
            }

            if (DebugBridge.TestToolsEnabled)
            {
                double seconds = (DateTime.Now - refreshStartTime).TotalSeconds;
                logger.Log($"refresh complete. took {seconds} seconds.");
            }
            else
            {
                logger.Log($"refresh complete");
            }

            rebuildingRequest = -1;

            // Each instance is trimmed only now that all of its slots have arrived; then
            // subscribers get a refresh with generatedNewGuids true.
            foreach (KeyValuePair<string, Instance> kvp in instances)
            {
                Instance instance = kvp.Value;
                instance.Trim();
            }

            NotifyRefresh(generatedNewGuids: true);
        }

        // IMPORTANT - this can be called before the load result comes back.
        private bool OnIronmanBackupBytesSaved(MessageCenterMessage message)
        {
            BytesSavedMessage bytesSavedMessage = message as BytesSavedMessage;
            return IronmanBackupSaveComplete(bytesSavedMessage);
        }

        // Script Bindings Section

        [ScriptBinding("RefreshStructure")]
        public static void
            RefreshStructure() // When using director's batch mode at the beginning of a build, this can be called to cause the SaveGameStructure to reload.  You can then watch for it to complete to begin some new process.
        {
            // Does nothing unless test tools are enabled. Otherwise it refreshes the structure
            // held as GameInstanceSaves by the running game's SaveManager.
            if (!DebugBridge.TestToolsEnabled)
            {
                return;
            }

            ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager.GameInstanceSaves.Refresh();
        }

        /// <summary>
        /// Each Force binding sets its flag and clears the other two in its group, so these
        /// bindings set at most one of the three failure flags at a time. ForceLoadBlockFailure is
        /// read in LoadBlockLoaded.
        /// </summary>
        [ScriptBinding("ForceSimGameRehydrateFailure")]
        public static void Method_ForceSimGameRehydrateFailure(bool fail)
        {
            if (DebugBridge.TestToolsEnabled == false)
            {
                return;
            }

            SaveGameStructure.ForceSimGameRehydrateFailure = fail;
            ForceLoadBlockFailure = false;
            ForceCombatRehydrateFailure = false;
        }

        [ScriptBinding("ForceLoadBlockFailure")]
        public static void Method_ForceLoadBlockFailure(bool fail)
        {
            if (DebugBridge.TestToolsEnabled == false)
            {
                return;
            }

            SaveGameStructure.ForceLoadBlockFailure = fail;
            ForceSimGameRehydrateFailure = false;
            ForceCombatRehydrateFailure = false;
        }

        [ScriptBinding("ForceCombatRehydrateFailure")]
        public static void Method_ForceCombatGameRehydrateFailure(bool fail)
        {
            if (DebugBridge.TestToolsEnabled == false)
            {
                return;
            }

            SaveGameStructure.ForceCombatRehydrateFailure = fail;
            SaveGameStructure.ForceSimGameRehydrateFailure = false;
            SaveGameStructure.ForceLoadBlockFailure = false;
        }

        /// <summary>
        /// These two version flags exclude each other in the same way.
        /// </summary>
        [ScriptBinding("ForceMetaDataCombatVersionOutOfDate")]
        public static void Method_ForceMetaDataCombatVersionOutOfData(bool fail)
        {
            if (DebugBridge.TestToolsEnabled == false)
            {
                return;
            }

            SaveGameStructure.ForceMetaDataCombatVersionOutOfDate = fail;
            SaveGameStructure.ForceCompatibilityCombatVersionOutOfDate = false;
        }

        [ScriptBinding("ForceCompatibilityCombatVersionOutOfDate")]
        public static void Method_ForceCompatibilityCombatVersionOutOfDate(bool fail)
        {
            if (DebugBridge.TestToolsEnabled == false)
            {
                return;
            }

            SaveGameStructure.ForceCompatibilityCombatVersionOutOfDate = fail;
            SaveGameStructure.ForceMetaDataCombatVersionOutOfDate = false;
        }

        #region AutoLoader

        /// <summary>
        /// Loads every indexed slot that passes the version and build requirements, in list order,
        /// through a new MultiLoadProcess. reset deletes earlier progress files, and loop starts
        /// the list again after the last slot.
        /// </summary>
        [ScriptBinding("AutoLoader.LoadAll")]
        public static void ScriptBinding_AutoLoader_LoadAll(bool reset, bool loop)
        {
            if (DebugBridge.TestToolsEnabled == false)
            {
                return;
            }

            List<SlotModel> slots = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager
                                                                                .GameInstanceSaves.GetAllSlots();
            RemoveAllNotMatchingRequirements(slots);
            multiLoadProcessInstance = new MultiLoadProcess();
            multiLoadProcessInstance.Start(slots, reset, loop);
        }

        /// <summary>
        /// The filtered bindings differ only in their predicate: skirmish slots, non-skirmish
        /// slots, non-skirmish slots with combat data, and slots without combat data.
        /// </summary>
        [ScriptBinding("AutoLoader.Skirmish.LoadAll")]
        public static void ScriptBinding_AutoLoader_LoopAllSkirmish(bool reset, bool loop)
        {
            if (DebugBridge.TestToolsEnabled == false)
            {
                return;
            }

            AutoLoader_LoopAll_Predicate(reset, loop, slot => slot.IsSkirmish);
        }

        [ScriptBinding("AutoLoader.SimGame.LoadAll")]
        public static void ScriptBinding_AutoLoader_LoadAllSimGames(bool reset, bool loop)
        {
            if (DebugBridge.TestToolsEnabled == false)
            {
                return;
            }

            AutoLoader_LoopAll_Predicate(reset, loop, slot => slot.IsSkirmish == false);
        }

        [ScriptBinding("AutoLoader.SimGame.LoadAllMissions")]
        public static void ScriptBinding_AutoLoader_LoadAllSimGamesInCombat(bool reset, bool loop)
        {
            if (DebugBridge.TestToolsEnabled == false)
            {
                return;
            }

            AutoLoader_LoopAll_Predicate(reset, loop, slot => slot.HasCombatData && (slot.IsSkirmish == false));
        }

        [ScriptBinding("AutoLoader.SimGame.LoadAllNoCombat")]
        public static void ScriptBinding_AutoLoader_LoadAllSimGamesNotInCombat(bool reset, bool loop)
        {
            if (DebugBridge.TestToolsEnabled == false)
            {
                return;
            }

            AutoLoader_LoopAll_Predicate(reset, loop, slot => slot.HasCombatData == false);
        }

        /// <summary>
        /// Filters all slots by the predicate, then by the requirement lists, and starts a batch
        /// only when at least one slot is left, logging an error otherwise. Unlike LoadAll, an
        /// empty result starts no process.
        /// </summary>
        private static void AutoLoader_LoopAll_Predicate(bool reset, bool loop, Func<SlotModel, bool> predicate)
        {
            if (DebugBridge.TestToolsEnabled == false)
            {
                return;
            }

            List<SlotModel> allSlots = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager
                                                                                   .GameInstanceSaves.GetAllSlots();
            List<SlotModel> slots = new List<SlotModel>(allSlots.Count);
            foreach (SlotModel slot in allSlots)
            {
                if (predicate.Invoke(slot) == false)
                {
                    continue;
                }

                slots.Add(slot);
            }

            RemoveAllNotMatchingRequirements(slots);

            if (slots.Count < 1)
            {
                Debug.LogError("couldn't find slots that match");
                return;
            }

            multiLoadProcessInstance = new MultiLoadProcess();
            multiLoadProcessInstance.Start(slots, reset, loop);
        }

        /// <summary>
        /// Removes in place every slot whose product version or build number is not in the
        /// non-empty requirement lists, then logs how many were removed. A null or empty list
        /// returns without logging.
        /// </summary>
        private static void RemoveAllNotMatchingRequirements(List<SlotModel> slots)
        {
            if ((slots == null) || (slots.Count < 1))
            {
                return;
            }

            const bool REQUIRE_ALL_CRITERIA = true;
            int slotCountFirst = slots.Count;
            // Walks backwards so RemoveAt does not shift entries that are still to be checked.
            for (int slotIndex = slots.Count - 1; slotIndex >= 0; slotIndex--)
            {
                SlotModel slot = slots[slotIndex];

                // An empty requirement list accepts every value. Example: versions {1.0} with no
                // build numbers keeps a 1.0 slot of any build and removes a 1.1 slot.
                bool versionMatch = multiLoadVersionRequirement.Count <= 0 ||
                                    multiLoadVersionRequirement.Contains(slot.ProductVersion);
                bool buildMatch = multiLoadBuildNumberRequirement.Count <= 0 ||
                                  multiLoadBuildNumberRequirement.Contains(slot.BuildNumber);
                // REQUIRE_ALL_CRITERIA is true, so a slot must pass both lists.
                bool keep = REQUIRE_ALL_CRITERIA ? versionMatch && buildMatch : versionMatch || buildMatch;
                if (keep)
                {
                    continue;
                }

                slots.RemoveAt(slotIndex);
            }

            int slotCountRemoved = slotCountFirst - slots.Count;
            Debug.Log($"slots that didn't meet version and build requirement: {slotCountRemoved}");
        }

        /// <summary>
        /// Finds the slot whose FileID equals fileID exactly and loads it again and again through
        /// StartLoop, which resets the progress files. Logs an error when no slot matches.
        /// </summary>
        [ScriptBinding("AutoLoader.LoopSave")]
        public static void ScriptBinding_AutoLoader_LoopSave(string fileID)
        {
            if (DebugBridge.TestToolsEnabled == false)
            {
                return;
            }

            List<SlotModel> slots = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager
                                                                                .GameInstanceSaves.GetAllSlots();
            SlotModel slot = null;
            foreach (SlotModel slotInList in slots)
            {
                if (slotInList.FileID != fileID)
                {
                    continue;
                }

                slot = slotInList;
                break;
            }

            if (slot == null)
            {
                Debug.LogError($"couldn't find slot with file id: {fileID}");
                return;
            }

            multiLoadProcessInstance = new MultiLoadProcess();
            multiLoadProcessInstance.StartLoop(slot);
        }

        /// <summary>
        /// Stop only lets the current load finish; the process then ends at its next slot start.
        /// Dropping the static reference does not halt its coroutines or handlers, which keep their
        /// own references.
        /// </summary>
        [ScriptBinding("AutoLoader.Stop")]
        public static void ScriptBinding_AutoLoader_Stop()
        {
            if (multiLoadProcessInstance == null)
            {
                return;
            }

            multiLoadProcessInstance.Stop();
            multiLoadProcessInstance = null;
        }

        // filters

        [ScriptBinding("AutoLoader.Requirements.AddMultiLoadVersionNumberRequirement")]
        public static void ScriptBinding_AddMultiLoadVersionNumberRequirement(string version)
        {
            // Requirements stay in static lists across batches until ClearAllRequirements runs;
            // they are added without a test-tools check.
            multiLoadVersionRequirement.Add(version);
        }

        [ScriptBinding("AutoLoader.Requirements.AddMultiLoadBuildNumberRequirement")]
        public static void ScriptBinding_AddBuildNumberRequirement(string buildNumber)
        {
            multiLoadBuildNumberRequirement.Add(buildNumber);
        }

        [ScriptBinding("AutoLoader.Requirements.ClearAllRequirements")]
        public static void ScriptBinding_ClearAllRequirements()
        {
            multiLoadVersionRequirement.Clear();
            multiLoadBuildNumberRequirement.Clear();
        }

        #endregion AutoLoader

        #region Query

        /// <summary>
        /// Writes a report of the slots matching career versus non-career, combat state, version
        /// and build. A null, empty or * version or build number matches any value. Example: career
        /// false, inCombat true, version * keeps non-career slots that hold combat data, of any
        /// version.
        /// </summary>
        [ScriptBinding("Query.SimGame")]
        public static void ScriptBinding_Query_AllSim(bool career, bool inCombat, string version, string buildNumber, string flags = "")
        {
            SimpleQuery
            (
                ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager.GameInstanceSaves.GetAllSlots(),
                slot =>
                {
                    bool campaignAndCareerMatch = (career == slot.IsCareer);
                    if (campaignAndCareerMatch == false)
                    {
                        return false;
                    }

                    bool inCombatMatch = (inCombat == slot.HasCombatData);
                    if (inCombatMatch == false)
                    {
                        return false;
                    }

                    bool versionMatch = string.IsNullOrEmpty(version) || version == "*" || version == slot.ProductVersion;
                    if (versionMatch == false)
                    {
                        return false;
                    }

                    bool buildNumberMatch = string.IsNullOrEmpty(buildNumber) || buildNumber == "*" || buildNumber == slot.BuildNumber;
                    if (buildNumberMatch == false)
                    {
                        return false;
                    }

                    return true;
                },
                flags: flags
            );
        }

        /// <summary>
        /// Same report for skirmish slots, filtered only by version and build number.
        /// </summary>
        [ScriptBinding("Query.Skirmish")]
        public static void ScriptBinding_Query_AllSkirmish(string version, string buildNumber, string flags = "")
        {
            SimpleQuery
            (
                ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager.GameInstanceSaves.GetAllSlots(),
                slot =>
                {
                    bool campaignAndCareerMatch = slot.IsSkirmish;
                    if (campaignAndCareerMatch == false)
                    {
                        return false;
                    }

                    bool versionMatch = string.IsNullOrEmpty(version) || version == "*" || version == slot.ProductVersion;
                    if (versionMatch == false)
                    {
                        return false;
                    }

                    bool buildNumberMatch = string.IsNullOrEmpty(buildNumber) || buildNumber == "*" || buildNumber == slot.BuildNumber;
                    if (buildNumberMatch == false)
                    {
                        return false;
                    }

                    return true;
                },
                flags: flags
            );
        }

        /// <summary>
        /// Report location relative to the process working directory, SaveLoadQuery/Details.
        /// </summary>
        class Query
        {
            public const string ROOT_FOLDER = "SaveLoadQuery";
            public const string LAST_RUN_FILENAME = "Details";
        }

        /// <summary>
        /// Applies the predicate, makes sure the folder exists and rewrites the report: a header
        /// with the slot counts, then one line per match. A null or empty flags gives just the file
        /// ID; any other flags value adds the company name and display text. Every exception is
        /// logged, not thrown.
        /// </summary>
        private static void SimpleQuery(List<SlotModel> allSlots, Func<SlotModel, bool> predicate, string flags)
        {
            try
            {
                List<SlotModel> slots = new List<SlotModel>(allSlots.Count);
                foreach (SlotModel slot in allSlots)
                {
                    if (predicate.Invoke(slot) == false)
                    {
                        continue;
                    }

                    slots.Add(slot);
                }

                if (!Directory.Exists(Query.ROOT_FOLDER))
                {
                    Directory.CreateDirectory(Query.ROOT_FOLDER);
                }

                // FileMode.Create truncates, so each query replaces the previous report.
                using (FileStream lastRunResults = new FileStream(Path.Combine(Query.ROOT_FOLDER, Query.LAST_RUN_FILENAME), FileMode.Create, FileAccess.Write))
                using (StreamWriter resultsWriter = new StreamWriter(lastRunResults))
                {
                    if (allSlots == null || allSlots.Count < 1)
                    {
                        resultsWriter.WriteLine("no slots found");
                    }
                    else
                    {
                        resultsWriter.WriteLine($"started with {allSlots.Count} slots");
                        resultsWriter.WriteLine($"filtered down to {slots.Count} excluding {allSlots.Count - slots.Count}");

                        foreach (SlotModel slot in slots)
                        {
                            if (string.IsNullOrEmpty(flags) && flags != "i")
                            {
                                resultsWriter.WriteLine(slot.FileID);
                                continue;
                            }

                            // include extra info
                            resultsWriter.WriteLine($"{slot.FileID} - {slot.CompanyName} - {slot.GetDisplayText()}");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        #endregion Query

        /// <summary>
        /// Current batch loader started by the AutoLoader bindings; a new one replaces it on each
        /// start, and Stop sets it to null.
        /// </summary>
        [CanBeNull] private static MultiLoadProcess multiLoadProcessInstance = null;

        /// <summary>
        /// Loads slots one after another through LoadTransitioning and records results under
        /// SaveLoadTest in the working directory. ProcessedFiles gets one file ID per finished slot
        /// and seeds the skip list; FailedFiles gets failure lines; ProcessingFile names the slot
        /// being loaded; AutoCombatRestarts lists slots that hit the combat save upgrade prompt. A
        /// watchdog coroutine fails any slot that takes five minutes or more.
        /// </summary>
        private class MultiLoadProcess
        {
            const string ROOT_FOLDER = "SaveLoadTest";
            const string PROCESSED_FILES_FILENAME = "ProcessedFiles";
            const string FAILED_FILES_FILENAME = "FailedFiles";
            const string PROCESSING_FILE_FILENAME = "ProcessingFile";
            const string FILES_THAT_RESTARTED_COMBAT_FILENAME = "AutoCombatRestarts";

            readonly string processedFilesPath = Path.Combine(ROOT_FOLDER, PROCESSED_FILES_FILENAME);
            readonly string failedFilePath = Path.Combine(ROOT_FOLDER, FAILED_FILES_FILENAME);
            readonly string processingFilePath = Path.Combine(ROOT_FOLDER, PROCESSING_FILE_FILENAME);
            readonly string filesThatRestartedCombatPath = Path.Combine(ROOT_FOLDER, FILES_THAT_RESTARTED_COMBAT_FILENAME);
            /// <summary>
            /// Seconds spent on the current slot, advanced by the watchdog each frame and reset by
            /// StartSlot and after each timeout.
            /// </summary>
            private float currentTimeoutSeconds = 0f;
            private float perLoadTimeoutMinutes = 5f;

            private IEnumerator activeTimeoutWatchdog = null;
            private bool loop;
            List<SlotModel> slots = new List<SlotModel>();
            /// <summary>
            /// File IDs read from ProcessedFiles at Start, plus a slot found mid-load. It is not
            /// updated as slots finish, so a looping run loads the same slots again.
            /// </summary>
            List<string> slotsToSkip = null;
            int nextSlotIndex = 0;
            /// <summary>
            /// False for a null or empty list and once nextSlotIndex passes the end, including
            /// after Stop sets it to int.MaxValue.
            /// </summary>
            bool SlotsRemain => slots != null && slots.Count > 0 && nextSlotIndex < slots.Count;

            /// <summary>
            /// The slot being loaded and whether LoadTransitioning reported a failure for it;
            /// FileID returns an error text instead of throwing when no slot is set.
            /// </summary>
            class ActiveSlot
            {
                public SlotModel slot;
                public bool failed;
                public string FileID
                {
                    get
                    {
                        if (slot == null)
                        {
                            return "ERROR: null slot";
                        }
                        
                        return slot.FileID;
                    }
                }
            }

            ActiveSlot activeSlot;

            /// <summary>
            /// Resets the progress files and loads one slot over and over, waiting 10 seconds
            /// between loads.
            /// </summary>
            public void StartLoop(SlotModel slot)
            {
                Start(new List<SlotModel>() {slot}, reset: true, loop: true);
            }

            /// <summary>
            /// With reset, all four progress files are deleted, and the start is aborted if any
            /// delete fails. Then the skip list is read, an interrupted slot is recorded, the first
            /// slot starts, and the timeout watchdog begins as a coroutine on UnityGameInstance.
            /// </summary>
            public void Start(List<SlotModel> slots, bool reset, bool loop)
            {
                if (reset)
                {
                    Debug.Log("Clearing previous data");
                    if (DeleteFile(processedFilesPath) == false ||
                        DeleteFile(failedFilePath) == false ||
                        DeleteFile(processingFilePath) == false ||
                        DeleteFile(filesThatRestartedCombatPath) == false)
                    {
                        Debug.LogError("failed to reset!");
                        return;
                    }
                }

                if (File.Exists(processedFilesPath))
                {
                    string[] guids = File.ReadAllLines(processedFilesPath);
                    this.slotsToSkip = new List<string>(guids);
                }
                else
                {
                    this.slotsToSkip = null;
                }

                if (File.Exists(processingFilePath))
                {
                    // The interrupted file ID is appended to both ProcessedFiles and FailedFiles
                    // and added to the skip list, so a slot that stopped the last run is not
                    // loaded again.
                    string fileID = File.ReadAllText(processingFilePath);
                    fileID = fileID.Trim();
                    string line = $"{fileID} was in a processing state when multi load started";
                    WriteFile(processedFilesPath, fileID, FileMode.Append);
                    WriteFile(failedFilePath, line, FileMode.Append);
                    if (this.slotsToSkip == null)
                    {
                        this.slotsToSkip = new List<string>();
                    }
                    this.slotsToSkip.Add(fileID);
                }

                activeSlot = null;
                this.loop = loop;
                this.slots = slots;
                nextSlotIndex = 0;
                StartSlot();

                activeTimeoutWatchdog = TimeoutWatchdog();
                LazySingletonBehavior<UnityGameInstance>.Instance.StartCoroutine(activeTimeoutWatchdog);
            }

            /// <summary>
            /// Pushing the index to int.MaxValue makes SlotsRemain false and keeps StartSlot from
            /// rewinding a looping list, so the next slot start finds nothing and calls End.
            /// </summary>
            public void Stop()
            {
                nextSlotIndex = int.MaxValue;
            }

            /// <summary>
            /// Stops the watchdog coroutine; the progress files stay for the next Start.
            /// </summary>
            void End()
            {
                Debug.Log("End");

                if (activeTimeoutWatchdog != null)
                {
                    LazySingletonBehavior<UnityGameInstance>.Instance.StopCoroutine(activeTimeoutWatchdog);
                    activeTimeoutWatchdog = null;
                }
            }

            /// <summary>
            /// Subtracts each frame's delta from seconds, one frame per step, then starts the next
            /// slot. For example, 10 seconds at 60 frames per second takes about 600 frames.
            /// </summary>
            IEnumerator StartSlotDelay(float seconds)
            {
                while (seconds > 0d)
                {
                    seconds -= Time.deltaTime;
                    yield return null;
                }

                StartSlot();
            }

            void StartSlot()
            {
                currentTimeoutSeconds = 0f;
                // A looping run rewinds to the first slot on every start unless Stop has set the
                // index to int.MaxValue.
                if (loop)
                {
                    if (nextSlotIndex >= int.MaxValue)
                    {
                        // do nothing, this is the mechanism we use to query the last state.
                    }
                    else
                    {
                        nextSlotIndex = 0;
                    }
                }

                activeSlot = new ActiveSlot();
                activeSlot.failed = false;
                activeSlot.slot = null;
                // Takes the first slot at or after nextSlotIndex that is not in the skip list;
                // each skipped entry still advances the index.
                while (SlotsRemain)
                {
                    SlotModel slot = slots[nextSlotIndex];
                    nextSlotIndex++;

                    bool skip = slotsToSkip != null && slotsToSkip.Contains(slot.FileID);
                    if (skip)
                    {
                        continue;
                    }

                    activeSlot.slot = slot;
                    break;
                }

                bool endBecauseNoData = activeSlot.slot == null;
                if (endBecauseNoData)
                {
                    End();
                }
                else
                {
                    UIManager uiManager = LazySingletonBehavior<UIManager>.Instance;

                    // not really loading, this is used to load so it has a callable design.
                    LoadTransitioning loadTransitioning = LazySingletonBehavior<LoadTransitioning>.Instance;
                    // The close, failure and combat-save-upgrade handlers are attached to
                    // LoadTransitioning before the load starts, so each one is in place when the
                    // load reports back.
                    loadTransitioning.DE_OnClose += LoadTransitionClosed;
                    loadTransitioning.DE_OnFailure += LoadTransitionFailure;
                    loadTransitioning.DE_OnCombatSaveUpgrade += LoadTransitionUpgrade;

                    // the point of no return
                    WriteFile(processingFilePath, activeSlot.slot.FileID, FileMode.Create);

                    // ProcessingFile was written just before this call, so a run that stops during
                    // the load leaves the file ID for the next Start to skip and mark as failed.
                    loadTransitioning.Load(activeSlot.slot);
                }
            }

            /// <summary>
            /// Records the slot in AutoCombatRestarts and confirms the upgrade prompt as if Enter
            /// were pressed, so the batch continues without input.
            /// </summary>
            void LoadTransitionUpgrade(GenericPopup popup)
            {
                string slotID = activeSlot.slot.FileID;
                WriteFile(filesThatRestartedCombatPath, slotID, FileMode.Append);

                popup.HandleEnterKeypress();
            }

            /// <summary>
            /// Marks the slot as failed and appends the file ID and reason to FailedFiles; the
            /// close handler then skips the combat checks for it.
            /// </summary>
            void LoadTransitionFailure(GenericPopup popup, string reason)
            {
                string slotID = activeSlot.slot.FileID;
                string line = $"{slotID} - {reason}";
                activeSlot.failed = true;
                WriteFile(failedFilePath, line, FileMode.Append);
            }

            /// <summary>
            /// For a successful load with combat data, the slot is done only once combat exists,
            /// its turn director reports that the game has begun, and combat is no longer loading
            /// from save. Otherwise completion waits for OnInitializeContractComplete. Slots
            /// without combat data, or marked failed, finish at once.
            /// </summary>
            void LoadTransitionClosed()
            {
                bool haveCombatToCheck = activeSlot.failed == false && activeSlot.slot.HasCombatData;
                if (haveCombatToCheck)
                {
                    GameInstance game = UnityGameInstance.BattleTechGame;
                    bool haveCombat = game.Combat != null;
                    bool haveTurnDirector = haveCombat && game.Combat.TurnDirector != null;
                    bool gameHasBegun = haveTurnDirector && game.Combat.TurnDirector.GameHasBegun;
                    bool combatIsLoadingStill =
                        haveCombat && game.Combat.IsLoadingFromSave;
                    if (haveCombat && haveTurnDirector && gameHasBegun && combatIsLoadingStill == false)
                    {
                        SlotLoadedOrFailed();
                        return;
                    }
                    else
                    {
                        game.MessageCenter.AddFiniteSubscriber(MessageCenterMessageType.OnInitializeContractComplete,
                            OnInitiailizeContractComplete);
                        return;
                    }
                }

                // good to go already.
                SlotLoadedOrFailed();
            }

            /// <summary>
            /// When a Briefing module is open, it is closed on the next frame before the slot is
            /// finished; without one the slot finishes at once. Returns true after this first
            /// message.
            /// </summary>
            bool OnInitiailizeContractComplete(MessageCenterMessage message)
            {
                Briefing briefing = LazySingletonBehavior<UIManager>.Instance.GetFirstModule<Briefing>();
                if (briefing != null)
                {
                    // hack to allow for the combat log to know that OnInitializeContract has been called
                    briefing.StartCoroutine(CloseBriefingButtonNextFrame(briefing));
                }
                else
                {
                    SlotLoadedOrFailed();
                }

                return true;
            }

            IEnumerator CloseBriefingButtonNextFrame(Briefing briefing)
            {
                yield return null;
                
                briefing.ReceiveButtonPress("Close");
                SlotLoadedOrFailed();
            }

            /// <summary>
            /// Records the slot as processed, then schedules the next slot after 10 seconds when
            /// slots remain or the run loops, and ends otherwise. For a stopped looping run, the
            /// scheduled StartSlot finds no slot and calls End.
            /// </summary>
            void SlotLoadedOrFailed()
            {
                EndSlot();

                if (SlotsRemain || loop)
                {
                    const float TIME_TO_SYSTEM_FAILURE_PREDICTED = 10f;
                    LazySingletonBehavior<UnityGameInstance>.Instance.StartCoroutine(StartSlotDelay(TIME_TO_SYSTEM_FAILURE_PREDICTED));
                }
                else
                {
                    End();
                }
            }

            /// <summary>
            /// Removes the pending contract-complete subscriber so a late message cannot finish the
            /// slot a second time, then writes the timeout to FailedFiles, closes any open load
            /// transition and moves to the next slot.
            /// </summary>
            void OnWatchdogTimeout()
            {
                if (activeSlot == null || activeSlot.slot == null)
                {
                    Debug.LogError("no active slot after timeout!");
                    return;
                }

                UnityGameInstance.BattleTechGame.MessageCenter.RemoveFiniteSubscriber(MessageCenterMessageType.OnInitializeContractComplete, OnInitiailizeContractComplete);
                string slotID = activeSlot.FileID;
                string line = $"{slotID} - was stuck loading for longer than {perLoadTimeoutMinutes} minutes";
                WriteFile(failedFilePath, line, FileMode.Append);

                UIManager uiManager = LazySingletonBehavior<UIManager>.Instance;
                LoadTransitioning loadTransitioning = LazySingletonBehavior<LoadTransitioning>.Instance;
                if (loadTransitioning != null)
                {
                    loadTransitioning.Close();
                }

                SlotLoadedOrFailed();
            }

            /// <summary>
            /// Runs for the whole batch with one check per frame; only End stops it.
            /// </summary>
            IEnumerator TimeoutWatchdog()
            {
                while (true)
                {
                    // if NOT over the limit, advance the time and delay a frame and loop
                    bool overTimeout = currentTimeoutSeconds / 60f >= perLoadTimeoutMinutes;
                    if (overTimeout == false)
                    {
                        currentTimeoutSeconds += Time.deltaTime;
                        yield return null; // this prevents a stack overflow!
                        continue;
                    }

                    // reset for future use and process timeout failure
                    currentTimeoutSeconds = 0f;
                    Debug.LogError("slot timed out!");
                    OnWatchdogTimeout();
                }
            }

            /// <summary>
            /// Appends the slot to ProcessedFiles and deletes ProcessingFile, so later Starts treat
            /// the slot as done.
            /// </summary>
            void EndSlot()
            {
                string slotID = activeSlot.slot.FileID;
                WriteFile(processedFilesPath, slotID, FileMode.Append);

                DeleteFile(processingFilePath);
                activeSlot = null;
            }

            /// <summary>
            /// Creates the parent folder when it is missing. FileMode.Append adds the line to the
            /// file, while FileMode.Create replaces the file's contents with it. Returns false and
            /// logs on any exception.
            /// </summary>
            bool WriteFile(string path, string line, FileMode mode)
            {
                bool write = false;

                try
                {
                    string parentDirectory = Path.GetDirectoryName(path);
                    if (!Directory.Exists(parentDirectory))
                    {
                        Directory.CreateDirectory(parentDirectory);
                    }

                    using (FileStream fs = new FileStream(path, mode, FileAccess.Write))
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        sw.WriteLine(line);
                    }

                    write = true;
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }

                return write;
            }

            /// <summary>
            /// Returns true when the file is gone afterwards, including when it never existed, and
            /// false only when File.Exists or File.Delete threw.
            /// </summary>
            bool DeleteFile(string path)
            {
                bool deleted = false;

                try
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }

                    deleted = true;
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }

                return deleted;
            }
        }


        /// <summary>
        /// Test hooks set through the Force bindings; they are static, so they are shared by every
        /// object of this class.
        /// </summary>
        public static bool ForceSimGameRehydrateFailure = false;
        public static bool ForceLoadBlockFailure = false;
        public static bool ForceCombatRehydrateFailure = false;
        public static bool ForceMetaDataCombatVersionOutOfDate = false;
        public static bool ForceCompatibilityCombatVersionOutOfDate = false;

        /// <summary>
        /// Version and build numbers that a slot must match to join an AutoLoader batch; an empty
        /// list accepts every value.
        /// </summary>
        private static List<string> multiLoadVersionRequirement = new List<string>();
        private static List<string> multiLoadBuildNumberRequirement = new List<string>();
    }
}
