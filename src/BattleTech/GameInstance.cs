/*
 * Acts as the game's central object: it owns the message center, data manager, save, profile and
 * network managers, plus the current simulation (campaign) and combat state. The constructor
 * builds the managers in dependency order and then announces startup. After that, the host calls
 * Update every frame, which advances combat when it exists (otherwise the simulation) and then
 * each manager. Saving and loading are asynchronous and coordinated through message-center
 * subscriptions, and a campaign load keeps its save in a field until the SimGameHeadless message
 * arrives. GameStartupSemaphore keeps lobby ids taken from the command line and joins a Steam
 * lobby once the profile comes online.
 */
using System;
using BattleTech.Achievements;
using System.Collections.Generic;
using System.Xml.Serialization;
using BattleTech.Assetbundles;
using BattleTech.Data;
using BattleTech.Save.SaveGameStructure;
using UnityEngine;
using BattleTech.Save.Test;
using ZENVORIA.Scripting;
using ZENVORIA.Scripting.Attributes;
using BattleTech.Network.Client;
using BattleTech.Network.Server;
using Newtonsoft.Json;
using BattleTech.Network.Services;
using BattleTech.Portraits;
using BattleTech.Save;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// Registered with the ZENVORIA scripting binding as "GameInstance". As the ITimeProvider it hands
    /// out Unity's frame clock unchanged.
    /// </summary>
    [ScriptBinding("GameInstance")]
    public class GameInstance : ITimeProvider
    {
        /// <summary>
        /// One static logger shared by every instance, used for startup facts and save diagnostics;
        /// both attributes keep it out of serialized output.
        /// </summary>
        [NonSerialized, fastJSON.JsonIgnore]
        public static readonly ILog gameInfoLogger = Logger.GetLogger("GameInfo", LogLevel.Log);

        /// <summary>
        /// Set by Load for campaign saves and read once by LoadedSimGameSate_OnHeadlessComplete,
        /// which clears it before acting, so a finished load leaves it null.
        /// </summary>
        private Save.GameInstanceSave inProgressLoadData;

        public DataManager DataManager { get; private set; }

        public BattleTechAchievmentsAPI Achievements { get; private set; }

#region Managers
        public AIManager AIManager { get; private set; }

        /// <summary>
        /// While a network game is active, CanSave refuses every save.
        /// </summary>
        public bool IsMultiplayer
        {
            get
            {
                return NetworkGameInstance.IsNetworkGameActive();
            }
        }
        public BehaviorVariableScopeManager BehaviorVariableScopeManager { get; private set; }

        public MessageCenter MessageCenter { get; private set; }

        public MessageRecorder MessageRecorder { get; private set; }
#endregion

#region GameStates
        public CombatGameState Combat { get; private set; }

        private AudioConstantsDef audioConstants;
        public AudioConstantsDef AudioConstants { get { return audioConstants; } private set { audioConstants = value; } }

        private MechStatisticsConstantsDef mechStatisticsConstants;
        public MechStatisticsConstantsDef MechStatisticsConstants { get { return mechStatisticsConstants; } private set { mechStatisticsConstants = value; } }

        private ApplicationConstants applicationConstants;
        public ApplicationConstants ApplicationConstants { get { return applicationConstants; } }

        private ContentPackConstants contentPackConstants;
        public ContentPackConstants ContentPackConstants { get { return contentPackConstants; } }

        public SimGameState Simulation { get; private set; }
#endregion

#region Network
        public NetworkGameInterface NetworkAPI => NetworkGameInstance.NetworkAPI;
        public NetworkGameInstance NetworkGameInstance { get; private set; }
        public ServerManager NetworkServerManager { get; private set; }
#endregion

#region Saving/Profiles
        public void ManualSave(string saveNameOverride, bool quit)
        {
            // Quitting an Ironman career writes its auto save; it takes no manual save.
            Save(quit && Simulation != null && Simulation.IsIronmanCampaign ? global::BattleTech.Save.SaveGameStructure.SaveReason.SIM_GAME_IRONMAN_AUTO_SAVE : global::BattleTech.Save.SaveGameStructure.SaveReason.MANUAL, saveNameOverride, quit);
        }
        public ProfileManager ProfileManager { get; private set; }
        public SaveManager SaveManager { get; private set; }
        public S3Manager S3Manager { get; private set; }
#endregion

        /// <summary>
        /// Fallback context that GetActiveContext returns when neither combat nor a simulation
        /// exists; it is seeded in the constructor with the data manager and a tag fetcher.
        /// </summary>
        public GameContext GlobalGameContext { get; private set; }

        /// <summary>
        /// Difficulty chosen before any simulation exists; CreateSim passes it to Init and then
        /// clears it, so each preset is consumed once.
        /// </summary>
        public SimGameDifficulty PresetDifficulty { get; set; }

        /// <summary>
        /// Prefers the live simulation's settings. For example, after CreateSim followed by
        /// ClearSimulation, both sources are null and this returns null.
        /// </summary>
        public SimGameDifficulty DifficultySettings
        {
            get
            {
                if(this.Simulation != null)
                {
                    return this.Simulation.DifficultySettings;
                }
                return this.PresetDifficulty;
            }
        }

        public float Time
        {
            get
            {
                return UnityEngine.Time.time;
            }
        }

        public float DeltaTime
        {
            get
            {
                return UnityEngine.Time.deltaTime;
            }
        }

        /// <summary>
        /// Must run after construction, since it relies on DataManager and its unlocks; constants
        /// and content packs are set up before the compute shader load request is queued.
        /// </summary>
        public void LoadDependencies()
        {
            //do this before base models load. There's code in there that expect unlocks to have already been initialized
            DataManager.Unlocks.Init();
            this.BehaviorVariableScopeManager = new BehaviorVariableScopeManager(this);

            AudioConstants = AudioConstantsDef.GetInstance(this);

            MechStatisticsConstants = MechStatisticsConstantsDef.GetInstance(this);

            if(DataManager.ContentPackIndex != null)
            {
                DataManager.ContentPackIndex.LoadContentPacksFromManifest(false);
            }

            // Requests every compute shader the data manager knows of; OnComputeShadersLoaded does
            // nothing with each one.
            LoadRequest loadRequest = DataManager.CreateLoadRequest(null, false);
            loadRequest.AddAllOfTypeLoadRequest<ComputeShader>(BattleTechResourceType.ComputeShader, OnComputeShadersLoaded, false);
            loadRequest.ProcessRequests(10);
        }

        private void OnComputeShadersLoaded(string id, ComputeShader shader)
        {
        }

        /// <summary>
        /// The message center is created first because the recorder, data manager, save manager,
        /// profile manager and network instance all take it.
        /// </summary>
        public GameInstance()
        {
            MessageCenter = new MessageCenter();
            MessageRecorder = new MessageRecorder(MessageCenter, this);
            DataManager = new DataManager(MessageCenter);
            Achievements = new BattleTechAchievmentsAPI(this);
            AIManager = new AIManager(this);
            applicationConstants = new ApplicationConstants();
            contentPackConstants = new ContentPackConstants();

            GlobalGameContext = new GameContext();
            GlobalGameContext.SetObject(GameContextObjectTagEnum.DataManager, DataManager);
            GlobalGameContext.SetObject(GameContextObjectTagEnum.TagDataStructFetcher, new TagDataStructFetcher());

            // Initialize this first as downstream components will attach to the message center.
            GameStartupSemaphore.AttachMessageCenter(MessageCenter);

            SaveManager = new SaveManager(MessageCenter);
            S3Manager = new S3Manager();
            // Reads the server pool from the Unity-side singleton, so that object must already
            // exist when a GameInstance is constructed.
            ServicesServerPool serverPool = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.ServicesManager.ServerPool;

            ProfileManager = new ProfileManager(MessageCenter, this);
            NetworkGameInstance = new NetworkGameInstance(this, serverPool, MessageCenter);
            // The network instance is started before ServerManager wraps it and hooks its
            // crosstalk into the message center.
            NetworkGameInstance.Start();
            NetworkServerManager = new ServerManager(NetworkGameInstance);
            NetworkServerManager.RegisterServerClientCrosstalk(MessageCenter);
            // The Unity caches are located in the loaded scene; FindObjectOfType yields null for
            // any that are absent.
            DataManager.SetUnityDataManagers(GameObject.FindObjectOfType<AssetBundleManager>(),
                                             GameObject.FindObjectOfType<TextureManager>(),
                                             GameObject.FindObjectOfType<SpriteCache>(),
                                             GameObject.FindObjectOfType<SVGCache>(),
                                             GameObject.FindObjectOfType<ComputeShaderCache>(),
                                             GameObject.FindObjectOfType<PrefabCache>(),
                                             GameObject.FindObjectOfType<PortraitManager>(),
                                             SaveManager,
                                             new BattleTech.Data.AssetUnlocks(DataManager, S3Manager, ProfileManager, NetworkGameInstance));

            // ReportDLCEvents unsubscribes itself on its first call, so analytics are sent for the
            // first content-pack load only.
            DataManager.ContentPackIndex.contentPackLoadedCallback += ReportDLCEvents;

            // Profile data must be loaded before the login check; only non-local profiles are
            // re-authenticated.
            ProfileManager.LoadSaveData();
            if(ProfileManager.IsLoggedIn() && ProfileManager.ActiveSession.ProfileType != global::BattleTech.Save.Profiles.ProfileType.Local)
            {
                ProfileManager.LoginManager.AuthenticateCurrentProfile();
            }

            // Published only after every manager exists, so subscribers can use any of them.
            MessageCenter.PublishMessage(new GameInstanceStartMessage());

            if (DebugBridge.TestToolsEnabled)
            {
                gameInfoLogger.Log(Environment.MachineName.ToString());
            }

            gameInfoLogger.Log("RELEASE FLAG SET");

            gameInfoLogger.Log("DEVELOPMENT FLAG NOT SET");


            gameInfoLogger.Log(VersionInfo.GetFormattedInfo());


            gameInfoLogger.Log($"GameInstance created: {DateTime.UtcNow.ToString("ddd MMM d yyyy HH:mm:ss")}");
        }

        /// <summary>
        /// Sends one "dlc" analytics event per loaded content pack. For example, with packs A
        /// (owned) and B (not owned), it sends two events whose "active" values are "1" and "0".
        /// </summary>
        private void ReportDLCEvents()
        {
            DataManager.ContentPackIndex.contentPackLoadedCallback -= ReportDLCEvents;

            Collections.ReadOnlyList<string> allLoadedContentPackIds = DataManager.ContentPackIndex.GetAllLoadedContentPackIds();
            for(int i = 0; i < allLoadedContentPackIds.Count; ++i)
            {
                string dlcId = allLoadedContentPackIds[i];

                BattleTechAPI.Analytics.ReportEvent(new Common.Models.AnalyticsEventInfo()
                {
                    EventName = "dlc",
                    values = new Dictionary<string, string>()
                    {
                        { "dlc_name", dlcId },
                        { "active", DataManager.ContentPackIndex.IsContentPackOwned(dlcId, false) ? "1" : "0"}
                    }
                }, true);
            }
        }

        /// <summary>
        /// Init receives the preset, and the preset is cleared afterwards, so DifficultySettings
        /// then reads from the new simulation.
        /// </summary>
        public void CreateSim(SimGameState.SimGameType gameType, bool debug = false)
        {
            Simulation = new SimGameState();
            Simulation.Init(this, gameType, debug, PresetDifficulty);
            Simulation.AttachUX();
            this.PresetDifficulty = null;
        }

        /// <summary>
        /// Safe to call repeatedly; the UX is detached before the simulation is destroyed.
        /// </summary>
        public void ClearSimulation()
        {
            if (Simulation == null)
            {
                return;
            }

            Simulation.DetatchUX();
            Simulation.Destroy();
            Simulation = null;
        }

        /// <summary>
        /// Unlike LaunchContract, this assigns Combat without checking for an existing one. For
        /// Ironman campaigns, the defeat watcher is subscribed before the contract resumes.
        /// </summary>
        public void LaunchContractFromSave(CombatGameState combat)
        {
            this.Combat = combat;
            this.Combat.InitFromSave();
            if(this.Simulation != null
               && this.Simulation.IsIronmanCampaign)
            {
                this.Simulation.MessageCenter.AddSubscriber(MessageCenterMessageType.OnMissionEnding, new ReceiveMessageCenterMessage(HandleCombatIronmanFailure));
            }
            this.Combat.ActiveContract.Resume();
        }

        /// <summary>
        /// Passes the same GUID that the two-argument overload logs as the player 1 team
        /// definition.
        /// </summary>
        public void LaunchContract(Contract contract)
        {
            this.LaunchContract(contract, "bf40fd39-ccf9-47c4-94a6-061809681140");
        }

        /// <summary>
        /// Ignored while a combat state exists, so callers must call ClearCombat before launching
        /// again. A GUID that matches neither known value still launches, just without a log line.
        /// </summary>
        public void LaunchContract(Contract contract, string playerGUID)
        {
            if(this.Combat != null)
            {
                return;
            }
            contract.PrintValuesToDisc("LaunchContract");
            if(playerGUID == "bf40fd39-ccf9-47c4-94a6-061809681140")
            {
                Logger.GetLogger("GameInstance").Log("Launching contract with Player1TeamDefinitionGuid");
            }
            else if(playerGUID == "757173dd-b4e1-4bb5-9bee-d78e623cc867")
            {
                Logger.GetLogger("GameInstance").Log("Launching contract with Player2TeamDefinitionGuid");
            }
            this.Combat = new CombatGameState();
            this.Combat.FirstTimeInit(contract, this, playerGUID);
            this.Combat.ActiveContract.Begin();
            if(this.Simulation != null
               && this.Simulation.IsIronmanCampaign)
            {
                this.Simulation.MessageCenter.AddSubscriber(MessageCenterMessageType.OnMissionEnding, new ReceiveMessageCenterMessage(HandleCombatIronmanFailure));
            }
        }

        /// <summary>
        /// The cast holds because this handler is only subscribed to OnMissionEnding. Only a Defeat
        /// on a priority contract fails the campaign; every other outcome returns.
        /// </summary>
        private void HandleCombatIronmanFailure(MessageCenterMessage message)
        {
            MissionEndingMessage missionEndingMessage = (MissionEndingMessage)message;
            if(!this.Combat.ActiveContract.IsPriorityContract)
            {
                return;
            }
            if(missionEndingMessage.theMissionResult != MissionResult.Defeat)
            {
                return;
            }

            HandleIronmanFailure();
        }

        /// <summary>
        /// The campaign result is recorded before the save instance matching the simulation's
        /// InstanceGUID is deleted, so the result outlives the deleted save.
        /// </summary>
        public void HandleIronmanFailure()
        {
            ILog logger = Logger.GetLogger("GameInstance");
            if(this.Simulation == null)
            {
                logger.LogError("[HandleIronmanFailure] NO SIMULATION AVAILABLE!");
                return;
            }
            logger.Log("Failed ironman campaign, cleaning up!");
            this.Simulation.MarkCampaignFailed();
            SaveGameStructure gameInstanceSaves = this.SaveManager.GameInstanceSaves;
            gameInstanceSaves.SaveCampaignResult(this);
            gameInstanceSaves.Delete(gameInstanceSaves.GetInstance(this.Simulation.InstanceGUID));
        }

        /// <summary>
        /// Lets the combat state clean up before the reference is dropped; it does nothing when
        /// there is no combat.
        /// </summary>
        public void ClearCombat()
        {
            if(this.Combat == null)
            {
                return;
            }
            this.Combat.OnCombatGameDestroyed();
            this.Combat = null;
        }

        /// <summary>
        /// Combat and simulation never update in the same frame: while combat exists,
        /// Simulation.Update is skipped. The managers below update every frame if they exist.
        /// </summary>
        public void Update(float deltaTime)
        {
            if(this.Combat != null)
            {
                this.Combat.Update();
            }
            else if(this.Simulation != null)
            {
                this.Simulation.Update();
            }
            if(this.NetworkGameInstance != null)
            {
                this.NetworkGameInstance.Update(deltaTime);
                // The test payload manager only updates when test tools are enabled.
                if(DebugBridge.TestToolsEnabled && this.NetworkGameInstance.TestGamePayloadManager != null)
                {
                    this.NetworkGameInstance.TestGamePayloadManager.Update();
                }
            }
            if(this.DataManager != null)
            {
                this.DataManager.Update(deltaTime);
            }
            if(this.NetworkServerManager != null)
            {
                this.NetworkServerManager.Update(deltaTime);
            }
            if(this.SaveManager != null)
            {
                this.SaveManager.Update();
            }
            if(this.S3Manager != null)
            {
                this.S3Manager.Update();
            }
        }

        /// <summary>
        /// Priority is combat, then simulation, then the global context.
        /// </summary>
        public GameContext GetActiveContext()
        {
            if(Combat != null)
                return Combat.GameContext;
            else if(Simulation != null)
                return Simulation.Context;
            else
                return GlobalGameContext;
        }

        public void Destroy()
        {
        }

        /// <summary>
        /// Refuses when there is neither combat nor a simulation, during multiplayer, or while a
        /// save is already running (that case is logged even without logDetails). Otherwise combat
        /// decides if present; for example, during a campaign mission Combat.CanSave answers and
        /// the reason is not consulted.
        /// </summary>
        public bool CanSave(SaveReason reason, bool logDetails)
        {
            if(Combat == null && Simulation == null || this.IsMultiplayer)
            {
                if (logDetails)
                {
                    gameInfoLogger.Log($"[CanSave] Has Combat or Simulation {Combat != null || Simulation != null}, IsMultiplayer {IsMultiplayer}");
                }
                return false;
            }

            if(SaveManager.GameInstanceSaves.Saving)
            {
                gameInfoLogger.Log("[CanSave] game already saving!");
                return false;
            }

            if(Combat != null)
                return Combat.CanSave(logDetails);
            else
                return Simulation.CanSave(reason, logDetails);
        }
        public void Save(SaveReason reason)
        {
            this.Save(reason, null, false);
        }

        /// <summary>
        /// CanSave runs with logging off. Both states are told the save is starting before the
        /// listeners are attached and the write begins.
        /// </summary>
        private void Save(SaveReason reason, string saveNameOverride, bool quit)
        {
            if (!CanSave(reason, false))
                return;

            if(Combat != null)
                Combat.BeginSave();
            if(Simulation != null)
                Simulation.BeginSave();
            // Listeners are attached before GameInstanceSaves.Save starts, so a completion message
            // sent during that call still reaches them.
            AttachSaveListeners(quit);
            SaveManager.GameInstanceSaves.Save(this, reason, saveNameOverride);
        }

        /// <summary>
        /// The serialization listener is added as a finite subscriber, and its handler returns
        /// true. The save-complete handler chosen by quit removes itself when it fires.
        /// </summary>
        private void AttachSaveListeners(bool quit)
        {
            this.MessageCenter.AddFiniteSubscriber(MessageCenterMessageType.SaveGameStructure_StructureSerializationComplete, SaveSerializationComplete);
            if(quit)
            {
                this.MessageCenter.AddSubscriber(MessageCenterMessageType.SaveGameStructure_StructureSaveComplete, OnSaveComplete_Quit);
            }
            else
            {
                this.MessageCenter.AddSubscriber(MessageCenterMessageType.SaveGameStructure_StructureSaveComplete, OnSaveComplete_NoQuit);
            }
        }

        /// <summary>
        /// Skirmish saves load synchronously and publish GameInstanceLoadStart right away. Campaign
        /// saves finish in LoadedSimGameSate_OnHeadlessComplete.
        /// </summary>
        public void Load(Save.GameInstanceSave save)
        {
            if(save.IsSkirmish)
            {
                // We can kick off this load sync
                // Skirmish games are atomic in terms of save data
                // You start them or you don't, there's no in-between
                bool createSuccessful = this.CreateCombatFromSave(save);
                if(createSuccessful)
                {
                    save.GlobalReferences.RequestDependencies(this.DataManager, 1000);
                }
                this.MessageCenter.PublishMessage(new GameInstanceLoadStart(createSuccessful));

                return;
            }

            // Both the subscription and the stored save must be in place before InitFromSave,
            // because that call leads to the headless message.
            this.MessageCenter.AddSubscriber(MessageCenterMessageType.SimGameHeadless, LoadedSimGameSate_OnHeadlessComplete);
            this.inProgressLoadData = save;

            this.Simulation = new SimGameState();
            save.RequestResourcesCustom(DataManager);
            save.GlobalReferences.RequestDependencies(DataManager, 10);
            this.Simulation.InitFromSave(this, save);

            // Calls the LoadedSimGameSate_OnHeadlessComplete! Be careful
        }

        /// <summary>
        /// Unsubscribes itself and clears the stored save first. GameInstanceLoadStart is published
        /// on every path: for example, if the simulation loads but combat hydration fails, it is
        /// published with false.
        /// </summary>
        private void LoadedSimGameSate_OnHeadlessComplete(MessageCenterMessage message)
        {
            this.MessageCenter.RemoveSubscriber(MessageCenterMessageType.SimGameHeadless, LoadedSimGameSate_OnHeadlessComplete);
            bool loadSucceeded = ((SimGameHeadless)message).Success;

            Save.GameInstanceSave save = this.inProgressLoadData;
            this.inProgressLoadData = null;

            if (loadSucceeded)
            {
                // A save taken mid-mission rebuilds combat; otherwise the simulation's UX is
                // attached here.
                if(save.HasCombatData)
                {
                    loadSucceeded = CreateCombatFromSave(save);
                }
                else
                {
                    this.Simulation.AttachUX();
                }
            }
            this.MessageCenter.PublishMessage(new GameInstanceLoadStart(loadSucceeded));
        }

        /// <summary>
        /// A restart happens when the save is flagged or its reason is a story-mission restart. In
        /// that case the contract is taken from the global references and relaunched fresh;
        /// otherwise the saved CombatGameState is hydrated and resumed. Exceptions inside the try
        /// block are logged and return false, while the launch steps after it are outside the
        /// catch.
        /// </summary>
        private bool CreateCombatFromSave(Save.GameInstanceSave save)
        {
            Contract combatContract = null;
            bool shouldRestartMatch = save.FlaggedForCombatRestart 
                || save.SaveReason == SaveReason.COMBAT_SIM_STORY_MISSION_RESTART;

            try
            {
                // Debug switch that makes the hydration path throw, so the failure branch can be
                // exercised.
                if(SaveGameStructure.ForceCombatRehydrateFailure)
                {
                    throw new Exception("force combat hydration failure");
                }

                // This will fail for story missions and restarts now since we don't save CombatGameState and it's crazy
                // to reconstruct that state without my own custom factory for rehydration. We need the 
                // singletons initialized at the right priority and to hook up callbacks and behavior configs
                // without it too...
                if(save.IsSkirmish)
                {
                    save.RequestResourcesCustom(this.DataManager);
                }
                if(shouldRestartMatch)
                {
                    combatContract = save.GlobalReferences.GetItem<Contract>("CombatActiveContract");
                }
                else
                {
                    save.HydrateCombat();
                }
            }
            catch(Exception e)
            {
                Logger.GetLogger("GameInstance").LogError($"CombatGameState Hydration Failed:\n{e.ToString()}");
                return false; // bail early if there's an error
            }

            if(shouldRestartMatch)
            {
                // The contract is reset and rehydrated before LaunchContract, which launches with
                // the default player GUID.
                combatContract.ResetStateForRestart();
                combatContract.CombatHydrate(save.GlobalReferences);
                this.LaunchContract(combatContract);
            }
            else
            {
                CombatGameState combatState = save.CombatGameState;
                this.LaunchContractFromSave(combatState);
            }

            return true;
        }

        /// <summary>
        /// Removes itself so the next save can attach its own handler without doubling up.
        /// </summary>
        private void OnSaveComplete_NoQuit(MessageCenterMessage message)
        {
            this.MessageCenter.RemoveSubscriber(MessageCenterMessageType.SaveGameStructure_StructureSaveComplete, OnSaveComplete_NoQuit);
            Save.SaveGameStructure.Messages.StructureSaveComplete saveMessage = message as Save.SaveGameStructure.Messages.StructureSaveComplete;
            SaveComplete(saveMessage, false);
        }

        /// <summary>
        /// Same as the no-quit handler, but passes quit=true, which suppresses the failure popup.
        /// </summary>
        private void OnSaveComplete_Quit(MessageCenterMessage message)
        {
            this.MessageCenter.RemoveSubscriber(MessageCenterMessageType.SaveGameStructure_StructureSaveComplete, OnSaveComplete_Quit);
            var saveMessage = message as Save.SaveGameStructure.Messages.StructureSaveComplete;
            SaveComplete(saveMessage, true);
        }

        private bool SaveSerializationComplete(MessageCenterMessage message)
        {
            if(Combat != null)
                Combat.SaveSerializationComplete();
            if(Simulation != null)
                Simulation.SaveSerializationComplete();

            return true;
        }

        /// <summary>
        /// Both states are always told the save finished. A popup appears only for a failed save
        /// that is not quitting. When the failed slot's reason is SIM_GAME_CONTRACT_ACCEPTED, the
        /// popup waits for the next OnInitializeContract message.
        /// </summary>
        private void SaveComplete(Save.SaveGameStructure.Messages.StructureSaveComplete message, bool quit)
        {
            if(Combat != null)
                Combat.SaveComplete();
            if(Simulation != null)
                Simulation.SaveComplete();

            if(message.Success)
                return;
            if(quit)
                return;

            if(message.Slot != null && message.Slot.SaveReason == SaveReason.SIM_GAME_CONTRACT_ACCEPTED)
            {
                this.MessageCenter.AddFiniteSubscriber(MessageCenterMessageType.OnInitializeContract, DisplaysaveFailurePopupDelay);
                return;
            }
            DisplaySaveFailurePopup();
        }

        private bool DisplaysaveFailurePopupDelay(MessageCenterMessage message)
        {
            DisplaySaveFailurePopup();

            return true;
        }

        private void DisplaySaveFailurePopup()
        {
            SaveManager.GameInstanceSaves.ShowSaveFailedPopup();
        }
    }

    /// <summary>
    /// Static state filled by command-line handlers before the game instance exists and consumed
    /// once its message center is attached.
    /// </summary>
    public static class GameStartupSemaphore
    {
        static readonly ILog logger = Logger.GetLogger("STARTUP");

        /// <summary>
        /// Stays null unless ConnectBTLobby ran.
        /// </summary>
        static Common.Events.Types.BTLobbyID BTLobbyID;
        /// <summary>
        /// Stays Nil unless ConnectLobby parsed a numeric id.
        /// </summary>
        static Steamworks.CSteamID SteamLobbyID = Steamworks.CSteamID.Nil;
        static MessageCenter MessageCenter;

        /// <summary>
        /// Invoked via commandline
        /// </summary>
        public static void ConnectLobby(string lobbyId)
        {
            // Null, empty or non-numeric arguments are logged and leave the Steam lobby id
            // unchanged.
            if(string.IsNullOrEmpty(lobbyId))
            {
                logger.LogError("Invalid argument. +connect_lobby was null or empty.");
                return;
            }

            if(!ulong.TryParse(lobbyId, out ulong _)/* steam ids have always been ulongs */)
            {
                logger.LogError("Invalid argument. +connect_lobby was not a number.");
                return;
            }

            SteamLobbyID = (Steamworks.CSteamID)ulong.Parse(lobbyId);
        }

        public static void ConnectBTLobby(string lobbyId)
        {
            BTLobbyID = Common.Events.Types.BTLobbyID.Create(lobbyId);
        }

        public static void LobbyPassword(string password)
        {
        }

        /// <summary>
        /// Command-line handlers must have already set the lobby ids, because the subscription
        /// decision is made here, during GameInstance construction.
        /// </summary>
        public static void AttachMessageCenter(MessageCenter messageCenter)
        {
            MessageCenter = messageCenter;

            // The message center needs to exist before the logic to join the game
            // using an authentication token thrown commandline exists
            ProcessMessageCenterSubscriptions();
        }

        private static void ProcessMessageCenterSubscriptions()
        {
#region Services
            // Subscribes only when at least one lobby id was given.
            if(BTLobbyID != null || SteamLobbyID != Steamworks.CSteamID.Nil)
            {
                MessageCenter.AddSubscriber(MessageCenterMessageType.OnProfileOnlineStatusChanged, OnProfileStatusChanged);
            }
#endregion
        }

        /// <summary>
        /// Statuses other than Online are ignored. On the first Online status it unsubscribes, so
        /// the join happens at most once, and only a Steam lobby id leads to a join here.
        /// </summary>
        private static void OnProfileStatusChanged(MessageCenterMessage message)
        {
            if (((Save.Profiles.ProfileOnlineStatusChangedMessage)message).Status != Save.Profiles.ProfileStatus.Online)
            {
                return;
            }

            MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnProfileOnlineStatusChanged, OnProfileStatusChanged);

            if (SteamLobbyID != Steamworks.CSteamID.Nil)
            {
                /* For Steam at least, we a custom commandline argument to target a specific multiplayer instance */
                Steamworks.SteamMatchmaking.JoinLobby(SteamLobbyID);
            }
        }
    }
}
