using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.UI;
using UnityEngine;
using ZENVORIA.Logging;

namespace BattleTech
{
    /// <summary>
    /// The running campaign: company, roster, mechs, inventory, star system, contracts and the
    /// passing of days. This file holds the life cycle and the links to the game and its UI; the
    /// other areas are in the SimGameState.*.cs files beside it.
    /// </summary>
    public partial class SimGameState
    {
        public static readonly ILog logger = Logger.GetLogger("SimGameState", LogLevel.Log);

        /// <summary>Debug report of the campaign's decisions (events, contracts).</summary>
        public static readonly SimGameReport Report = new SimGameReport();

        public enum SimGameType
        {
            NONE,
            CAMPAIGN,
            CAREER,
            KAMEA_CAMPAIGN
        }

        /// <summary>
        /// Characters and diegetic objects of the ship. SimGameCharacter indexes arrays by this
        /// value, so new members go at the end.
        /// </summary>
        public enum SimGameCharacterType
        {
            UNSET,
            NONE,
            DEFAULT,
            COMMANDER,
            DARIUS,
            KAMEA,
            YANG,
            SUMIRE,
            FARAH,
            ALEXANDER,
            HERALDRY,
            NAVSCREEN,
            MECHLAB,
            CONTRACTS,
            BREAKDOWN,
            MEMORIAL,
            MECHWARRIORS,
            ARGOUPGRADE,
            HOLOGRAM
        }

        public enum CareerModeScoreTypes
        {
            CBillScore,
            MoraleScore,
            ContractScore,
            PilotExperience,
            SystemsVisited,
            AllSystems,
            ChassisScore,
            AllChassis,
            ArgoUpgrade,
            AllArgoUpgrade,
            WeightScore,
            MRBScore,
            MaxMRBScore,
            PositiveReputation,
            NegativeReputation,
            MaxedReputation
        }

        public enum ItemCountType
        {
            ALL,
            UNDAMAGED_ONLY,
            DAMAGED_ONLY
        }

        public GameInstance BattleTechGame { get; private set; }
        public SimGameConstants Constants { get; private set; }
        public SimGameContext Context { get; private set; }
        public NetworkRandom NetworkRandom { get; private set; }
        public SimGameType SimGameMode { get; private set; }
        public SimGameDifficulty DifficultySettings { get; private set; }
        public SimGameConstantOverride ConstantOverrides { get; private set; }
        public string InstanceGUID { get; private set; }
        public bool IsIronmanCampaign { get; private set; }
        public bool DebugMode { get; private set; }
        public bool UXAttached { get; private set; }
        public bool HasSimShipBeenSet { get; set; }
        public bool Saving { get; private set; }
        public bool VideoPlayerActive { get; set; }
        public bool CampaignFailed { get; private set; }
        private uint uidCount;

        public DataManager DataManager { get { return BattleTechGame.DataManager; } }
        public MessageCenter MessageCenter { get { return BattleTechGame.MessageCenter; } }
        public CombatGameConstants CombatConstants { get { return CombatGameConstants.GetInstance(BattleTechGame); } }
        public bool IsCampaign { get { return SimGameMode == SimGameType.CAMPAIGN || SimGameMode == SimGameType.KAMEA_CAMPAIGN; } }

        // Scene objects of the sim game, registered by the UI as it is built.
        public SGRoomManager RoomManager { get; private set; }
        public SimGameInterruptManager InterruptQueue { get; private set; }
        public SimGameConversationManager ConversationManager { get; private set; }
        public ItemCollectionResultGenerator ItemCollectionResultGen { get; private set; }
        public SimGameCameraController CameraController { get; private set; }
        public SimGameSpaceController SpaceController { get; private set; }
        public Starmap Starmap { get; private set; }
        public SGDialogWidget DialogPanel { get; private set; }
        public UITitleScreenOverlay TitleOverlay { get; private set; }
        public UISummaryScreenOverlay SummaryOverlay { get; private set; }
        public SGCharacterCreationWidget CharacterCreation { get; private set; }
        public SGSimBattleWidget BattleSimPanel { get; private set; }
        public SGDebugEventWidget DebugWidget { get; private set; }
        public GameObject Credits { get; set; }

        public bool InterruptQueueOpen { get { return InterruptQueue != null && InterruptQueue.IsOpen; } }

        public SimGameState()
        {
            NetworkRandom = new NetworkRandom();
            InitCollections();
        }

        /// <summary>
        /// Starts a new campaign or career: constants, company stats, starting system, roster and
        /// lance. Publishes SimGameHeadless when the state is ready.
        /// </summary>
        public void Init(GameInstance game, SimGameType gameType, bool debug, SimGameDifficulty presetDifficulty)
        {
            BattleTechGame = game;
            Context = new SimGameContext(game.GlobalGameContext);
            SimGameMode = gameType;
            DebugMode = debug;
            InstanceGUID = Guid.NewGuid().ToString();
            Constants = SimGameConstants.GetInstance(game);
            ConstantOverrides = new SimGameConstantOverride();
            ConstantOverrides.Initialize(this);
            DifficultySettings = presetDifficulty ?? new SimGameDifficulty();
            DifficultySettings.SetSimState(this);
            // The settings chosen before the start override the constants that their options name.
            DifficultySettings.ApplyAllSettings();
            IsIronmanCampaign = Constants.Story.IronmanMode;
            CreateManagers();
            LoadCampaignData(FinishInit);
        }

        /// <summary>
        /// Loads the defs a campaign reads (star systems, factions, pilots, contracts, the cast, the audio events, the descriptions that its tooltips show, the stats' descriptions that results show, the company's heraldry, the character creation's, the pilots' voices, the starting lance),
        /// then goes on; the DataManager's Update finishes the load.
        /// </summary>
        private void LoadCampaignData(Action onLoaded)
        {
            LoadRequest request = DataManager.CreateLoadRequest(r => onLoaded(), false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.StarSystemDef, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.FactionDef, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.PilotDef, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.ContractOverride, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.SimGameEventDef, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.SimGameConversations, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.ShipModuleUpgrade, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.FlashpointDef, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.CastDef, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.AudioEventDef, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.BaseDescriptionDef, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.SimGameStatDescDef, false);
            request.AddBlindLoadRequest(BattleTechResourceType.HeraldryDef, HeraldryDef.HeraldyrDef_Company, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.SimGameMilestoneDef, false);
            // What the character creation reads: the backgrounds that its questions offer, the commander's portrait
            // presets and the lists that its names are drawn from.
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.BackgroundDef, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.PortraitSettings, false);
            request.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.SimGameStringList, false);
            // The pilots' voices that the barracks' customization offers.
            request.AddBlindLoadRequest(BattleTechResourceType.GenderedOptionsListDef, Constants.Pilot.PilotVoices, false);
            foreach (string id in (IsCareerMode() ? Constants.CareerMode.StartingLance : null) ?? Constants.Story.StartingLance ?? new string[0])
            {
                request.AddBlindLoadRequest(BattleTechResourceType.MechDef, id, false);
            }
            request.ProcessRequests(10u);
        }

        private void FinishInit()
        {
            InitCompany();
            InitStarSystems();
            string startSystem = IsCareerMode() && Constants.CareerMode.StartingSystems != null && Constants.CareerMode.StartingSystems.Length > 0
                ? Constants.CareerMode.StartingSystems[NetworkRandom.Int(0, Constants.CareerMode.StartingSystems.Length)]
                : Constants.Story.DefaultStartingSystem;
            StarSystem system;
            if (startSystem != null && StarSystemDictionary.TryGetValue(startSystem, out system))
            {
                SetCurrentSystem(system, true, false);
            }
            else if (StarSystems.Count > 0)
            {
                SetCurrentSystem(StarSystems[0], true, false);
            }
            if (!string.IsNullOrEmpty(Constants.Story.StartingDropShip))
            {
                SetSimShip((DropshipType)Enum.Parse(typeof(DropshipType), Constants.Story.StartingDropShip, true));
            }
            InitRoster();
            // The starting system's first offer: the command center lists it without drawing another.
            CurSystem.GenerateInitialContracts(null);
            // A new game begins once its screens are up: a campaign with its prologue (whose story goes on to the founding
            // milestone, which brings the character creation up), a career with the creation of its commander.
            MessageCenter.AddFiniteSubscriber(MessageCenterMessageType.SimGameUXAttached, message =>
            {
                if (IsCampaign) StartPrologue();
                else StartCharacterCreation();
                return true;
            });
            MessageCenter.PublishMessage(new ReportSimGameInitMessage(false));
            MessageCenter.PublishMessage(new SimGameHeadless(true));
        }

        private void CreateManagers()
        {
            RoomManager = new SGRoomManager(this);
            InterruptQueue = new SimGameInterruptManager(this);
            ConversationManager = new SimGameConversationManager(this);
            ItemCollectionResultGen = new ItemCollectionResultGenerator(this);
            TravelManager = new SimGameTravelManager(this);
            InitEventTrackers();
            InitConversationList();
        }

        public string GenerateSimGameUID()
        {
            uidCount++;
            return string.Format("{0}_{1}", InstanceGUID, uidCount);
        }

        /// <summary>
        /// Per-frame work: the debug keys, and time passing while the clock runs, one day every
        /// DayElapseTimeNormal seconds.
        /// </summary>
        public void Update()
        {
            // The debug keys, while the console's debug commands are unlocked.
            if (UXAttached && ZENVORIA.DebugConsole.DebugConsole.DebugCommandsUnlocked)
            {
                SimGameState_Debug.SimDebugUpdate();
            }
            if (!TimeMoving || Constants == null)
            {
                return;
            }
            dayTimer += Time.deltaTime;
            float dayLength = Mathf.Max(0.01f, Constants.Time.DayElapseTimeNormal);
            while (dayTimer >= dayLength && TimeMoving)
            {
                dayTimer -= dayLength;
                OnDayPassed(0);
                if (UXAttached)
                {
                    RoomManager.RefreshDay();
                    RoomManager.RefreshTimeline();
                }
            }
            if (UXAttached)
            {
                RoomManager.UpdateTimePassed(dayTimer);
            }
        }

        /// <summary>
        /// Attaches the sim game's screens: once the state holds its data, the SimGame scene loads, and the
        /// SimGameUXCreator that it holds builds the rooms and reports back through SimGameUXCreatorLoaded.
        /// </summary>
        public void AttachUX()
        {
            if (CurSystem == null)
            {
                MessageCenter.AddFiniteSubscriber(MessageCenterMessageType.SimGameHeadless, message => { AttachUX(); return true; });
                return;
            }
            LevelLoader.LoadScene(SceneNameConstants.SIM_GAME_SCENE);
        }

        public void DetatchUX()
        {
            // The rooms leave the sim game's screens and stop listening, as the UX creator's start had them begin.
            if (UXAttached && RoomManager != null)
            {
                RoomManager.OnSimGameHidden();
            }
            UXAttached = false;
            HasSimShipBeenSet = false;
        }

        public void SimGameUXCreatorLoaded()
        {
            if (Starmap != null && CurSystem != null)
            {
                Starmap.SetCurrentSystem(CurSystem);
            }
            RoomManager.OnSimGameReady();
            // The header shows the company's name and crest, once its heraldry's resources are loaded.
            HeraldryDef heraldry = Player1sMercUnitHeraldryDef;
            if (heraldry != null)
            {
                heraldry.RequestResources(DataManager, () =>
                {
                    RoomManager.SetHeaderCompanyName(heraldry.Description.Name);
                    RoomManager.SetHeaderCompanyCrest(heraldry.textureLogoID);
                });
            }
            UXAttached = true;
            // Aboard first: what hears that the screens are up (a new campaign's prologue) may take the player elsewhere.
            SetSimRoomState(DropshipLocation.SHIP);
            MessageCenter.PublishMessage(new SimGameUXAttached(true));
            // What was queued while the screens were away (the notice of a death in the contract just fought) shows now.
            InterruptQueue.DisplayIfAvailable();
        }

        public void Destroy()
        {
            SetTimeMoving(false, false);
            if (MessageCenter != null)
            {
                MessageCenter.PublishMessage(new SimGameDestroyedMessage());
            }
        }

        public void SetCameraControllers(SimGameCameraController controller) { CameraController = controller; }
        public void SetSpaceController(SimGameSpaceController controller)
        {
            SpaceController = controller;
            // The scene's ship is the company's (a return from combat waits for it).
            SetSimShip(CurDropship);
        }
        public void SetStarmap(Starmap starmap) { Starmap = starmap; }
        public void SetDialogPanel(SGDialogWidget panel) { DialogPanel = panel; }
        public void SetTitleOverlay(UITitleScreenOverlay overlay) { TitleOverlay = overlay; }
        public void SetSummaryOverlay(UISummaryScreenOverlay overlay) { SummaryOverlay = overlay; }
        public void SetCharacterCreationWidget(SGCharacterCreationWidget widget) { CharacterCreation = widget; }
        /// <summary>The simulated battle's panel waits, hidden, until a battle is simulated.</summary>
        public void SetBattleSimPanel(SGSimBattleWidget panel) { BattleSimPanel = panel; panel.Visible = false; }
        public void SetDebugWidget(SGDebugEventWidget widget) { DebugWidget = widget; }

        public SimGameInterruptManager GetInterruptQueue()
        {
            return InterruptQueue;
        }

        public void DEBUG_AllowDebug(bool allow)
        {
            DebugMode = allow;
        }

        public string DebugSeedFolder
        {
            get { return System.IO.Path.Combine(Application.persistentDataPath, "SimGameReports"); }
        }

        /// <summary>
        /// Loads a resource through the data manager and hands it to the callback once present.
        /// </summary>
        public void RequestItem<T>(string id, Action<T> onComplete, BattleTechResourceType resourceType) where T : class
        {
            object item = DataManager.Get(resourceType, id);
            if (item != null)
            {
                if (onComplete != null)
                {
                    onComplete(item as T);
                }
                return;
            }
            LoadRequest request = DataManager.CreateLoadRequest(delegate
            {
                T loaded = DataManager.Get(resourceType, id) as T;
                if (loaded != null && onComplete != null)
                {
                    onComplete(loaded);
                }
            }, false);
            request.AddBlindLoadRequest(resourceType, id, false);
            request.ProcessRequests(10u);
        }
    }
}
