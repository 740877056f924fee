using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.UI;
using SVGImporter;
using UnityEngine;
using ZENVORIA;

namespace BattleTech
{
    /// <summary>
    /// Tracks the ship's move between the planet, the jump point and the next system, and plays
    /// the ship's transfer animation state.
    /// </summary>
    public class SimGameTravelManager
    {
        private readonly SimGameState sim;

        public bool InTransition { get; private set; }
        public SimGameTravelStatus PostTransitionState { get; private set; }

        public SimGameTravelManager(SimGameState sim)
        {
            this.sim = sim;
            PostTransitionState = SimGameTravelStatus.UNKNOWN;
        }

        public void BeginTransition(SimGameTravelStatus after)
        {
            InTransition = true;
            PostTransitionState = after;
        }

        public void ReturnFromTransferAnim()
        {
            InTransition = false;
            if (PostTransitionState != SimGameTravelStatus.UNKNOWN)
            {
                sim.SetTravelState(PostTransitionState);
                PostTransitionState = SimGameTravelStatus.UNKNOWN;
            }
        }

        /// <summary>
        /// True when entering the ship room finishes a pending transfer: a course set elsewhere is flown from here,
        /// time running the journey.
        /// </summary>
        public bool CheckEnterRoomPendingTravelState()
        {
            if (!InTransition)
            {
                return false;
            }
            sim.SetTimeMoving(true, true);
            ReturnFromTransferAnim();
            return true;
        }
    }

    /// <summary>
    /// Time, travel, star systems, contracts, flashpoints and the career clock.
    /// </summary>
    public partial class SimGameState
    {
        // ---------------------------------------------------------------- time

        public int DaysPassed { get; private set; }
        public int DayRemainingInQuarter { get; private set; }
        /// <summary>With the screens attached, time moves as the ship's time control shows, which its play button sets.</summary>
        public bool TimeMoving { get { return (UXAttached ? RoomManager.TimeMoving() : timeMoving) && !timerPaused; } }
        private bool timeMoving;
        private float dayTimer;
        private bool timerPaused;

        public DateTime CurrentDate
        {
            get
            {
                DateTime start;
                if (!DateTime.TryParse(Constants.Time.CampaignStartDate, out start))
                {
                    start = new DateTime(3025, 3, 14);
                }
                return start.AddDays(DaysPassed);
            }
        }

        public void SetTimeMoving(bool value, bool playSound = true)
        {
            timeMoving = value && !timerPaused;
            if (UXAttached)
            {
                RoomManager.ShipRoom.SetTimeMoving(timeMoving, playSound);
            }
            if (!timeMoving)
            {
                dayTimer = 0f;
            }
        }

        public void PauseTimer()
        {
            timerPaused = true;
            SetTimeMoving(false, false);
        }

        public void ResumeTimer()
        {
            timerPaused = false;
        }

        public void StopPlayMode()
        {
            SetTimeMoving(false, false);
        }

        /// <summary>
        /// One day of the campaign: travel, repairs, healing, upgrades, temporary results,
        /// contract expiry, flashpoints, events, and at the end of a quarter the expenses.
        /// </summary>
        public void OnDayPassed(int timeLapse)
        {
            DaysPassed++;
            DayRemainingInQuarter--;
            UpdateTravel();
            UpdateMechLabWorkQueue(true);
            UpdateMedBay();
            UpdateArgoUpgrade();
            UpdateTemporaryResults();
            UpdateContracts();
            UpdateShop();
            foreach (Flashpoint flashpoint in FlashpointPool.ToList())
            {
                flashpoint.OnDayPassed();
            }
            if (DayRemainingInQuarter <= 0)
            {
                OnNewQuarterBegin();
            }
            // Events show through the interrupt queue on the sim game's screens, so a sim whose scene has not
            // registered them (headless) rolls none; a day without one raises the chance.
            if (CharacterCreation != null && TravelState == SimGameTravelStatus.IN_SYSTEM && !TravelManager.InTransition)
            {
                AttemptEvents(false, true);
            }
            // The career ends on its last day: its score is published and its end screen shows it.
            if (IsCareerMode() && DaysPassed == Constants.CareerMode.GameLength)
            {
                SetTimeMoving(false, false);
                MessageCenter.PublishMessage(new CareerModeCompleteMessage(GetCurrentCareerModeScore(), IsIronmanCampaign));
                InterruptQueue.QueueCareerModeEndScreen();
            }
        }

        /// <summary>
        /// Pays the quarter's expenses, then stops time for the quarter's financial report, whose next page sets the
        /// coming quarter's expenditure level; a company whose funds did not cover them has lost instead.
        /// </summary>
        private void OnNewQuarterBegin()
        {
            int expenses = GetExpenditures(false);
            AddFunds(-expenses, "Expenses", false);
            DayRemainingInQuarter = Constants.Finances.QuarterLength;
            FinancialReportNotification = new WorkOrderEntry_Notification(WorkOrderType.FinancialReport, "FinancialReport", "Financial Report", string.Empty);
            if (ExpenditureMoraleValue.ContainsKey(ExpenditureLevel))
            {
                int morale = Mathf.Clamp(Morale, 0, Constants.Story.MaxMorale);
                CompanyStats.ModifyStat<int>("SimGameState", -1, STAT_MORALE, StatCollection.StatOperation.Set, morale);
            }
            SetTimeMoving(false, false);
            if (Funds < 0) InterruptQueue.QueueLossOutcome();
            else InterruptQueue.QueueFinancialReport();
        }

        // ---------------------------------------------------------------- star systems and travel

        public List<StarSystem> StarSystems { get; private set; }
        public Dictionary<string, StarSystem> StarSystemDictionary { get; private set; }
        public StarSystem CurSystem { get; private set; }
        public SimGameTravelStatus TravelState { get; private set; }
        public int TravelTime { get; private set; }
        public SimGameTravelManager TravelManager { get; private set; }
        public WorkOrderEntry_TravelGeneric TravelOrder { get; private set; }
        public List<string> VisitedStarSystems { get; private set; }
        private List<StarSystemNode> travelPath;
        private int travelIndex;

        private void InitStarSystems()
        {
            StarSystems = new List<StarSystem>();
            StarSystemDictionary = new Dictionary<string, StarSystem>();
            foreach (KeyValuePair<string, StarSystemDef> pair in DataManager.SystemDefs)
            {
                StarSystem system = new StarSystem(pair.Value, this);
                StarSystems.Add(system);
                StarSystemDictionary[system.ID] = system;
            }
            TravelState = SimGameTravelStatus.IN_SYSTEM;
            DayRemainingInQuarter = Constants.Finances.QuarterLength;
        }

        public bool SystemBeenVisited(StarSystem system)
        {
            return VisitedStarSystems.Contains(system.ID);
        }

        /// <summary>
        /// Arrives in a system: marks it visited, tells the star map and the listeners.
        /// </summary>
        public void SetCurrentSystem(StarSystem system, bool force = false, bool timeSkip = false)
        {
            if (system == null || (!force && system == CurSystem))
            {
                return;
            }
            StarSystem previous = CurSystem;
            CurSystem = system;
            if (!VisitedStarSystems.Contains(system.ID))
            {
                VisitedStarSystems.Add(system.ID);
            }
            Context.SetObject(GameContextObjectTagEnum.TargetStarSystem, system);
            SetSystemOwnerReputation();
            if (Starmap != null)
            {
                Starmap.SetCurrentSystem(system);
            }
            if (MessageCenter != null)
            {
                MessageCenter.PublishMessage(new SimStarSystemChangedMessage(system, previous));
            }
        }

        public void SetTravelState(SimGameTravelStatus state)
        {
            TravelState = state;
        }

        /// <summary>
        /// Sets the route (first node is the current system) for the ship to fly once the player is back aboard (its
        /// room's entry ends the transition, and time runs no day while the camera returns); the jumps' cost is paid
        /// now, refused when the funds do not cover it.
        /// </summary>
        public bool StartTravel(List<StarSystemNode> path)
        {
            int cost = Mathf.Max(0, path.Count - 1) * Constants.Finances.JumpShipCost;
            if (cost > Funds)
            {
                return false;
            }
            AddFunds(-cost, "Travel", true);
            travelPath = path;
            travelIndex = 0;
            TravelOrder = new WorkOrderEntry_TravelGeneric("Travel", "Travel to " + path[path.Count - 1].System.Name, Starmap != null ? Starmap.ProjectedTravelTime : 0);
            if (TravelState == SimGameTravelStatus.IN_SYSTEM)
            {
                TravelManager.BeginTransition(SimGameTravelStatus.TRANSIT_TO_JUMP);
                TravelTime = Constants.Travel.InSystemTravelTime;
            }
            else
            {
                TravelManager.BeginTransition(SimGameTravelStatus.WARMING_ENGINES);
                TravelTime = path.Count > 1 ? path[1].Cost : 0;
            }
            return true;
        }

        public void CancelTravel()
        {
            travelPath = null;
            TravelOrder = null;
            if (TravelState != SimGameTravelStatus.IN_SYSTEM)
            {
                TravelState = SimGameTravelStatus.TRANSIT_FROM_JUMP;
                TravelTime = Constants.Travel.InSystemTravelTime;
            }
        }

        /// <summary>
        /// A day of travel: to the jump point, recharging and jumping system by system, then in
        /// to the destination's planet.
        /// </summary>
        private void UpdateTravel()
        {
            if (TravelState == SimGameTravelStatus.IN_SYSTEM || TravelState == SimGameTravelStatus.UNKNOWN)
            {
                return;
            }
            TravelTime = Mathf.Max(0, TravelTime - 1);
            if (TravelTime > 0)
            {
                return;
            }
            switch (TravelState)
            {
                case SimGameTravelStatus.TRANSIT_TO_JUMP:
                case SimGameTravelStatus.AT_JUMP_POINT:
                    if (travelPath != null && travelIndex + 1 < travelPath.Count)
                    {
                        TravelState = SimGameTravelStatus.WARMING_ENGINES;
                        TravelTime = travelPath[travelIndex + 1].Cost;
                    }
                    else
                    {
                        TravelState = SimGameTravelStatus.AT_JUMP_POINT;
                    }
                    break;
                case SimGameTravelStatus.WARMING_ENGINES:
                    travelIndex++;
                    SetCurrentSystem(travelPath[travelIndex].System, false, false);
                    if (travelIndex + 1 < travelPath.Count)
                    {
                        TravelTime = travelPath[travelIndex + 1].Cost;
                    }
                    else
                    {
                        TravelState = SimGameTravelStatus.TRANSIT_FROM_JUMP;
                        TravelTime = Constants.Travel.InSystemTravelTime;
                    }
                    break;
                case SimGameTravelStatus.TRANSIT_FROM_JUMP:
                    TravelState = SimGameTravelStatus.IN_SYSTEM;
                    travelPath = null;
                    TravelOrder = null;
                    SetTimeMoving(false, false);
                    GeneratePotentialContracts(false, null, CurSystem, false);
                    break;
            }
        }

        public void ShowChangeDestinationDuringTransitNotification()
        {
            PauseNotification.Show("Navigation Change", "The ship is already under way. Changing course breaks the current route.", GetCrewPortrait(SimGameCrew.Crew_Sumire), string.Empty, true, null, "OK", null, null);
        }

        // ---------------------------------------------------------------- rooms and characters

        public DropshipLocation CurRoomState { get; private set; }
        public List<string> AlreadyClickedConversationResponses { get; private set; }
        public Dictionary<SimGameCharacterType, string> _conversationList = new Dictionary<SimGameCharacterType, string>();
        private readonly Dictionary<SimGameCharacterType, bool> characterStatus = new Dictionary<SimGameCharacterType, bool>();

        /// <summary>
        /// With the screens attached, the room manager leaves the old room and the camera moves to the new one; the
        /// room is entered when the camera reports that it has arrived.
        /// </summary>
        public void SetSimRoomState(DropshipLocation location)
        {
            CurRoomState = location;
            if (UXAttached)
            {
                RoomManager.ChangeRoom(location);
                CameraController.SetScene(location);
            }
            MessageCenter.PublishMessage(new SimGameRoomChangedMessage(location));
        }

        public void SetConferenceRoom(bool inConference, DropshipMenuType exitLocation = DropshipMenuType.Ship, string exitSubLocation = null)
        {
            CurRoomState = inConference ? DropshipLocation.CONFERENCE : DropshipLocation.SHIP;
        }

        public void SetCharacterVisibility(SimGameCharacterType character, bool visible)
        {
            characterStatus[character] = visible;
            SimGameCharacter.SetCharacter(character, visible);
        }

        public bool GetCharacterStatus(SimGameCharacterType character)
        {
            bool visible;
            return !characterStatus.TryGetValue(character, out visible) || visible;
        }

        /// <summary>
        /// Runs the character creation; once it is done, the pilot created there commands the company.
        /// </summary>
        public void StartCharacterCreation()
        {
            if (CharacterCreation != null)
            {
                CharacterCreation.CreateCharacter(OnCommanderCreated, this);
            }
        }

        /// <summary>
        /// The created pilot takes the place of the commander that the company started with; the results of the
        /// backgrounds chosen apply to the company, each by its scope. The creation has closed (its screens pooled); the
        /// sim game's display (the header's funds, the nav, the timeline, the room) and an open barracks show the new commander.
        /// </summary>
        private void OnCommanderCreated(Pilot pilot)
        {
            // Made by the creation rather than loaded, its def takes the game's data (its portrait, its abilities) now.
            pilot.pilotDef.DataManager = DataManager;
            pilot.pilotDef.ForceRefreshAbilityDefs();
            Commander = pilot;
            ApplySimGameEventResult(CharacterCreation.Results);
            if (UXAttached)
            {
                RoomManager.RefreshDisplay();
                SGBarracksWidget barracks = LazySingletonBehavior<UIManager>.Instance.GetFirstModule<SGBarracksWidget>();
                if (barracks != null && barracks.Visible)
                {
                    barracks.Reset(Commander);
                }
            }
        }

        public void MemorialWallShortcut()
        {
            RoomManager.SetSubRoom(DropshipLocation.BARRACKS, DropshipMenuType.MemorialWall);
        }

        // ---------------------------------------------------------------- contracts

        public Contract SelectedContract { get; private set; }
        public Contract SimulatedContract { get; private set; }
        public Contract ActiveTravelContract { get; private set; }
        public Contract potentialTravelContract;
        public Contract PendingMilestoneContract { get; private set; }
        public List<Contract> GlobalContracts { get; private set; }
        public List<string> ContractDiscardPile { get; private set; }
        public List<string> MapDiscardPile { get; private set; }
        public bool IsSelectedContractForced { get; private set; }
        public string PriorityMissionTitle { get; set; }
        public FactionMissionResultStatementBuckets factionMissionResultStatements = new FactionMissionResultStatementBuckets();
        public Dictionary<int, BaseDescriptionDef> ContractTypeDescriptions = new Dictionary<int, BaseDescriptionDef>();

        public bool HasTravelContract { get { return ActiveTravelContract != null; } }

        public List<Contract> GetAllCurrentlySelectableContracts(bool includeGlobal = true)
        {
            List<Contract> result = CurSystem != null ? new List<Contract>(CurSystem.SystemContracts) : new List<Contract>();
            if (includeGlobal)
            {
                result.AddRange(GlobalContracts.Where(c => !result.Contains(c)));
            }
            return result;
        }

        /// <summary>
        /// Refreshes the contracts on offer in a system, up to MaxContractsPerSystem: each pairs an
        /// encounter of a released procedural map the system allows with a contract override of
        /// that contract type whose difficulty lies within the variance of the system's, for an
        /// employer and a target the system offers.
        /// </summary>
        public void GeneratePotentialContracts(bool clearExisting, Action onContractGenComplete, StarSystem systemOverride = null, bool useWait = false)
        {
            StarSystem system = systemOverride ?? CurSystem;
            if (system == null)
            {
                return;
            }
            if (clearExisting)
            {
                system.ResetContracts();
            }
            system.LastRefreshDay = DaysPassed;
            int difficulty = GetNormalizedDifficulty(system.Def);
            var offers = (from mapAndEncounters in MetadataDatabase.Instance.GetReleasedMapsAndEncountersBySinglePlayerProceduralContractTypeAndTags(system.Def.MapRequiredTags, system.Def.MapExcludedTags, system.Def.SupportedBiomes, true)
                          from encounter in mapAndEncounters.Encounters
                          from entry in DataManager.ContractOverrides
                          where entry.Value.ContractTypeValue.ID == encounter.ContractTypeID && !entry.Value.excludedFromProceduralGeneration
                              && Mathf.Abs(entry.Value.difficulty - difficulty) <= Constants.Story.ContractDifficultyVariance
                          select new { mapAndEncounters.Map, encounter, contractOverride = entry.Value }).ToList();
            List<string> employers = system.Def.ContractEmployerIDs, targets = system.Def.ContractTargetIDs;
            while (system.SystemContracts.Count < Constants.Story.MaxContractsPerSystem && offers.Count > 0 && employers.Count > 0 && targets.Count > 0)
            {
                var offer = offers[NetworkRandom.Int(0, offers.Count)];
                offers.Remove(offer);
                system.SystemContracts.Add(CreateContract(offer.Map, offer.encounter, offer.contractOverride, system, FactionEnumeration.GetFactionByName(employers[NetworkRandom.Int(0, employers.Count)]),
                    FactionEnumeration.GetFactionByName(targets[NetworkRandom.Int(0, targets.Count)]), difficulty));
            }
            if (onContractGenComplete != null)
            {
                onContractGenComplete();
            }
        }

        /// <summary>
        /// A contract of the override on the map's encounter, for the employer against the target in the system: worth its
        /// difficulty's price, scaled by its type's modifier and within the price variance.
        /// </summary>
        private Contract CreateContract(Map_MDD map, EncounterLayer_MDD encounter, ContractOverride contractOverride, StarSystem system, FactionValue employer, FactionValue target, int difficulty)
        {
            FinancesConstantsDef finances = Constants.Finances;
            System.Reflection.FieldInfo typeMod = typeof(FinancesConstantsDef).GetField("ContractTypeMod_" + contractOverride.ContractTypeValue.Name);
            float price = finances.ContractPricePerDifficulty * difficulty * (typeMod != null ? (float)typeMod.GetValue(finances) : 1f)
                * (1f + NetworkRandom.Float(-finances.ContractPriceVariance, finances.ContractPriceVariance));
            Contract contract = new Contract(map.MapName, map.MapPath, encounter.EncounterLayerGUID, contractOverride.ContractTypeValue, BattleTechGame, contractOverride, Context, true, difficulty, Mathf.RoundToInt(price));
            PrepContract(contract, employer, null, target, null, null, null, map.BiomeSkinEntry.BiomeSkin, 0, system);
            contract.SetFinalDifficulty(difficulty);
            // The override takes the contract's factions and difficulty, and the data manager it generates units with.
            contract.SetupContext();
            return contract;
        }

        /// <summary>
        /// Contracts with an expiry lose a day; expired ones leave the offer.
        /// </summary>
        private void UpdateContracts()
        {
            if (CurSystem == null)
            {
                return;
            }
            foreach (Contract contract in CurSystem.SystemContracts.ToList())
            {
                if (contract.UsingExpiration && contract != SelectedContract && contract != ActiveTravelContract)
                {
                    contract.SetExpiration(contract.ExpirationTime - 1);
                    if (contract.ExpirationTime <= 0)
                    {
                        CurSystem.SystemContracts.Remove(contract);
                    }
                }
            }
        }

        /// <summary>
        /// The current system's store restocks every ShopRefreshRate days: the system's own rate, else the default one.
        /// </summary>
        private void UpdateShop()
        {
            if (CurSystem == null)
            {
                return;
            }
            int rate = CurSystem.Def.ShopRefreshRate > 0 ? CurSystem.Def.ShopRefreshRate : Constants.Finances.DefaultShopRefreshRate;
            if (rate > 0 && DaysPassed - CurSystem.SystemShop.LastRefreshDay >= rate)
            {
                CurSystem.SystemShop.RefreshShop();
            }
        }

        public void ClearMapDiscardPile()
        {
            MapDiscardPile.Clear();
        }

        public bool ContractUserMeetsReputation(Contract contract)
        {
            FactionValue employer = contract.GetTeamFaction(EMPLOYER_TEAM_GUID);
            return employer == null || !employer.DoesGainReputation || GetReputation(employer) > SimGameReputation.LOATHED;
        }

        public const string EMPLOYER_TEAM_GUID = "ecc8d4f2-74b4-465d-adf6-84445e5dfc230";
        public const string TARGET_TEAM_GUID = "be77cadd-e245-4240-a93e-b99cc98902a5";

        public int GetScaledCBillValue(int value, float percentage)
        {
            return Mathf.RoundToInt(IsCareerMode() ? percentage * GetClampedCareerModeDifficultyMod() : percentage);
        }

        public int GetScaledCBillValue(int value)
        {
            return GetScaledCBillValue(value, value);
        }

        public bool IsContractOurArrivedAtTravelContract(Contract contract)
        {
            return contract != null && contract == ActiveTravelContract && CurSystem != null && CurSystem.ID == contract.TargetSystem;
        }

        /// <summary>
        /// Accepts a contract: travel contracts (in another system) start the trip there; local
        /// ones are launched.
        /// </summary>
        public void SetSelectedContract(Contract contract, bool isTravelOnly = false)
        {
            SelectedContract = contract;
            IsSelectedContractForced = false;
            if (contract == null)
            {
                return;
            }
            if (CurSystem != null && contract.TargetSystem != CurSystem.ID)
            {
                ActiveTravelContract = contract;
                if (Starmap != null)
                {
                    Starmap.SetSelectedSystem(StarSystemDictionary.ContainsKey(contract.TargetSystem) ? StarSystemDictionary[contract.TargetSystem] : null);
                    Starmap.SetActivePath();
                }
            }
        }

        /// <summary>
        /// A new campaign's prologue: its tutorial mission (the contract of the tutorial's type) is started at once, its
        /// lance configured now, and its success results take the story on. With Skip Prologue (Story.SkipTutorial) the
        /// campaign starts past that mission: its success results apply at once, the summary of what was skipped among them.
        /// </summary>
        private void StartPrologue()
        {
            var prologue = DataManager.ContractOverrides.FirstOrDefault(entry => entry.Value.ContractTypeValue.Name == ContractType.Story_1A_Retreat.ToString());
            if (prologue.Value == null)
            {
                return;
            }
            if (Constants.Story.SkipTutorial)
            {
                // The data manager's override holds the members that a contract's offer reads until it is read in full.
                prologue.Value.FullRehydrate();
                ApplySimGameEventResult(prologue.Value.OnContractSuccessResults);
                return;
            }
            ApplyResultAction(new SimGameResultAction { Type = SimGameResultAction.ActionType.System_StartContract, value = prologue.Key }, null);
        }

        public void SetSelectedContractSimulated(bool simulated)
        {
            if (SelectedContract != null)
            {
                SelectedContract.Simulated = simulated;
                SimulatedContract = simulated ? SelectedContract : null;
            }
        }

        public void PrepareBreadcrumb(Contract contract)
        {
            potentialTravelContract = contract;
        }

        public void OnBreadcrumbCancelledByUser()
        {
            potentialTravelContract = null;
            ActiveTravelContract = null;
        }

        public void CreateBreakContractWarning(Action onAccept, Action onCancel)
        {
            GenericPopupBuilder.Create("Breach of Contract", "Leaving now breaks the contract you accepted. Continue?")
                .AddButton("Cancel", onCancel, true, null)
                .AddButton("Continue", () => { ActiveTravelContract = null; if (onAccept != null) onAccept(); }, true, null)
                .Render();
        }

        /// <summary>
        /// Backing out of a story or chained contract's lance screen drops the contract.
        /// </summary>
        public void CancelStoryOrConsecutiveLanceConfiguration()
        {
            SelectedContract = null;
            SimulatedContract = null;
        }

        /// <summary>
        /// Debug: writes the contracts on offer in every system to a CSV file.
        /// </summary>
        public void GenerateProceduralContractsSampleCSV()
        {
            System.Text.StringBuilder csv = new System.Text.StringBuilder("System,Contract,Difficulty\n");
            foreach (StarSystem system in StarSystems)
            {
                foreach (Contract contract in system.SystemContracts)
                {
                    csv.AppendFormat("{0},{1},{2}\n", system.ID, contract.Name, contract.Difficulty);
                }
            }
            System.IO.Directory.CreateDirectory(DebugSeedFolder);
            System.IO.File.WriteAllText(System.IO.Path.Combine(DebugSeedFolder, "ProceduralContracts.csv"), csv.ToString());
        }

        /// <summary>
        /// Opens the command center's lance configurator for the selected contract, offering the company's mechs and
        /// pilots. A lance deployed for a simulated contract goes to the simulated battle.
        /// </summary>
        public void StartLanceConfiguration()
        {
            if (SelectedContract == null)
            {
                return;
            }
            SetSimRoomState(DropshipLocation.CMD_CENTER);
            if (!UXAttached)
            {
                return;
            }
            SGCmdCenterLanceConfigBG lanceConfig = RoomManager.CmdCenterRoom.lanceConfigBG;
            List<Pilot> pilots = new List<Pilot> { Commander };
            pilots.AddRange(PilotRoster);
            lanceConfig.LC.SetData(this, SelectedContract, TeamDefinition.Player1TeamDefinitionGuid, ActiveMechs.Values.ToList(), pilots, true, false, -1, 4, false, null, null, string.Empty,
                () => OnLanceConfigurationConfirmed(lanceConfig.LC.CreateLanceConfiguration()), () => lanceConfig.ShowLanceConfiguratorScreen(false));
            lanceConfig.ShowLanceConfiguratorScreen(true);
        }

        private void OnLanceConfigurationConfirmed(LanceConfiguration lance)
        {
            RoomManager.CmdCenterRoom.lanceConfigBG.ShowLanceConfiguratorScreen(false);
            Contract contract = SimulatedContract;
            if (contract == null)
            {
                LaunchContract(SelectedContract, lance);
                return;
            }
            BattleSimPanel.Initialize(Constants.Debug, contract, lance.GetLanceUnits(TeamDefinition.Player1TeamDefinitionGuid).Select(u => u.Unit).ToList(), result =>
            {
                BattleSimPanel.Visible = false;
                SimGameBattleSimulator.ResolveBattle(this, contract, lance, result);
            }, () => BattleSimPanel.Visible = false);
            BattleSimPanel.Visible = true;
        }

        /// <summary>
        /// Takes the deployed lance into the contract's combat: once the loading curtain is up, the sim game's screens are
        /// put away and the contract is launched; the curtain stays until the briefing's interstitial has loaded.
        /// </summary>
        private void LaunchContract(Contract contract, LanceConfiguration lance)
        {
            contract.SetLanceConfiguration(lance);
            contract.Accept(false);
            SetTimeMoving(false);
            AudioEventManager.PlayLoadingMusic();
            LoadingCurtain.ExecuteWhenVisible(() =>
            {
                DetatchUX();
                UIManager.Instance.PoolAllModules();
                BattleTechGame.LaunchContract(contract);
            });
            LoadingCurtain.ShowUntil(() => LevelLoader.InterstitialLoaded);
        }

        /// <summary>
        /// Sets up a contract's factions, biome and system before it is played.
        /// </summary>
        public void PrepContract(Contract contract, FactionValue employer, FactionValue employersAlly, FactionValue target, FactionValue targetsAlly, FactionValue neutralToAll, FactionValue hostileToAll, Biome.BIOMESKIN skin, int presetSeed, StarSystem system)
        {
            contract.AddTeamFaction(EMPLOYER_TEAM_GUID, employer.ID);
            contract.AddTeamFaction(TARGET_TEAM_GUID, target.ID);
            contract.SetBiomeSkin(skin);
            contract.SetTargetSystem(system.ID);
            contract.GameContext.SetObject(GameContextObjectTagEnum.TargetStarSystem, system);
        }

        /// <summary>
        /// Pays out a finished contract, updates reputation and the company's record, stores its salvage and brings each
        /// deployed unit's result to the company.
        /// </summary>
        public void OnCompleteContract(Contract contract)
        {
            if (contract == null)
            {
                return;
            }
            AddFunds(contract.MoneyResults, "Contract", true);
            FactionValue employer = contract.GetTeamFaction(EMPLOYER_TEAM_GUID);
            FactionValue target = contract.GetTeamFaction(TARGET_TEAM_GUID);
            if (employer != null && employer.DoesGainReputation)
            {
                AddReputation(employer, contract.EmployerReputationResults, true, "Contract");
            }
            if (target != null && target.DoesGainReputation)
            {
                AddReputation(target, contract.TargetReputationResults, true, "Contract");
            }
            AddReputation(FactionEnumeration.GetMercenaryReviewBoardFactionValue(), contract.MercenaryReviewboardReputationResults, false, "Contract");
            if (contract.TheMissionResult == MissionResult.Victory)
            {
                CompanyStats.ModifyStat<int>("SimGameState", -1, STAT_CONTRACTS_COMPLETED, StatCollection.StatOperation.Int_Add, 1);
                if (CurSystem != null)
                {
                    CurSystem.MissionsCompleted++;
                }
            }
            // The salvage received goes into storage: mech parts by kind, as the salvage and shop
            // screens count them, components by their def type.
            foreach (SalvageDef salvage in contract.SalvageResults ?? new List<SalvageDef>())
            {
                for (int i = 0; i < salvage.Count; i++)
                {
                    if (salvage.Type == SalvageDef.SalvageType.MECH_PART) AddItemStat(salvage.Description.Id, MECH_PART_KIND, salvage.Damaged);
                    else AddItemStat(salvage.Description.Id, GetTypeFromComponent(salvage.ComponentType), salvage.Damaged);
                }
            }
            // Each deployed unit's result reaches the company: its pilot's experience, kills and injuries (the med bay's
            // heal orders follow), its mech's damage, and a mech lost in combat leaves its bay.
            foreach (UnitResult result in contract.PlayerUnitResults ?? new List<UnitResult>())
            {
                ApplyUnitResult(contract, result);
            }
            RefreshInjuries();
            foreach (Pilot pilot in contract.KilledPilots)
            {
                KillPilot(GetCompanyPilot(pilot) ?? pilot);
            }
            if (CurSystem != null)
            {
                CurSystem.SystemContracts.Remove(contract);
            }
            GlobalContracts.Remove(contract);
            if (contract == ActiveTravelContract)
            {
                ActiveTravelContract = null;
            }
            SelectedContract = null;
            SimulatedContract = null;
            // The running flashpoint's contract goes on to its success or failure milestone.
            if (ActiveFlashpoint != null && ActiveFlashpoint.ActiveContract == contract)
            {
                ActiveFlashpoint.CompleteActiveContract(contract.TheMissionResult == MissionResult.Victory);
            }
            // The contract's own results, those that its results screen lists for its success or its failure, apply once the
            // sim game's screens are up: their actions may show them.
            List<SimGameEventResult> results = contract.State == Contract.ContractState.Complete ? contract.Override.OnContractSuccessResults
                : contract.State == Contract.ContractState.Failed || contract.State == Contract.ContractState.Retreated ? contract.Override.OnContractFailureResults : null;
            if (UXAttached) ApplySimGameEventResult(results);
            else MessageCenter.AddFiniteSubscriber(MessageCenterMessageType.SimGameUXAttached, message => { ApplySimGameEventResult(results); return true; });
            MessageCenter.PublishMessage(new SimGameContractCompleteMessage(contract));
        }

        /// <summary>
        /// The company's own pilot that a contract's result names (a combat's result holds a copy).
        /// </summary>
        private Pilot GetCompanyPilot(Pilot pilot)
        {
            return PilotRoster.Concat(new[] { Commander }).FirstOrDefault(p => p != null && p.pilotDef.Description.Id == pilot.pilotDef.Description.Id);
        }

        private void ApplyUnitResult(Contract contract, UnitResult result)
        {
            Pilot pilot = GetCompanyPilot(result.pilot);
            if (pilot != null)
            {
                if (!contract.KilledPilots.Contains(result.pilot)) pilot.AddExperience(0, "Contract", contract.ExperienceEarned);
                // The combat copy's kills and injuries go on the pilot's record as ToPilotDef(true) records them
                // (ForceRefreshDef); his kill stats are zeroed again, so that no later refresh, clone or advancement adds
                // them a second time. A killed pilot's record goes to the memorial wall with them.
                string[] kills = { Pilot.PILOTSTAT_MECHS_KILLED, Pilot.PILOTSTAT_OTHERS_KILLED };
                foreach (string stat in kills) pilot.StatCollection.Set(stat, result.pilot.StatCollection.GetValue<int>(stat));
                pilot.StatCollection.ModifyStat<int>("Contract", 0, Pilot.PILOTSTAT_INJURIES, StatCollection.StatOperation.Set, result.pilot.Injuries);
                pilot.ForceRefreshDef();
                foreach (string stat in kills) pilot.StatCollection.Set(stat, 0);
                pilot.pilotDef.AddMissionsPilotedCount(1);
                if (result.pilot.HasEjected) pilot.pilotDef.AddMissionsEjectedCount(1);
            }
            int bay = ActiveMechs.Where(m => m.Value.GUID == result.mech.GUID).Select(m => m.Key).DefaultIfEmpty(-1).First();
            if (bay < 0)
            {
                return;
            }
            MechDef mech = ActiveMechs[bay];
            if (result.mechLost)
            {
                ActiveMechs.Remove(bay);
                return;
            }
            foreach (LocationLoadoutDef own in new[] { mech.Head, mech.CenterTorso, mech.LeftTorso, mech.RightTorso, mech.LeftArm, mech.RightArm, mech.LeftLeg, mech.RightLeg })
            {
                LocationLoadoutDef location = result.mech.GetLocationLoadoutDef(own.Location);
                own.CurrentArmor = location.CurrentArmor;
                own.CurrentInternalStructure = location.CurrentInternalStructure;
                // A location without rear armor reads -1 in the combat's copy.
                if (location.CurrentRearArmor >= 0f)
                {
                    own.CurrentRearArmor = location.CurrentRearArmor;
                }
            }
            foreach (MechComponentRef part in result.mech.Inventory.Where(c => !string.IsNullOrEmpty(c.SimGameUID)))
            {
                MechComponentRef own = mech.Inventory.FirstOrDefault(c => c.SimGameUID == part.SimGameUID);
                if (own != null)
                {
                    own.DamageLevel = part.DamageLevel;
                }
            }
        }

        public void GetContractTypeIcon(Contract contract, Action<SVGAsset> onLoaded)
        {
            RequestItem<SVGAsset>(contract.Override.ContractTypeValue.Icon, onLoaded, BattleTechResourceType.SVGAsset);
        }

        public void GetContractTypeIllustration(Contract contract, Action<Sprite> onLoaded)
        {
            RequestItem<Sprite>(contract.Override.ContractTypeValue.Illustration, onLoaded, BattleTechResourceType.Sprite);
        }

        // ---------------------------------------------------------------- flashpoints

        public Flashpoint ActiveFlashpoint { get; private set; }
        public List<Flashpoint> FlashpointPool { get; private set; }
        public List<string> CompletedFlashpoints { get; private set; }

        public bool IsInFlashpoint { get { return ActiveFlashpoint != null; } }

        public Flashpoint GetFlashpointInSystem(StarSystem system)
        {
            return FlashpointPool.FirstOrDefault(f => f.CurSystem == system);
        }

        public void SetActiveFlashpoint(Flashpoint flashpoint)
        {
            ActiveFlashpoint = flashpoint;
        }

        public void ClearActiveFlashpoint()
        {
            ActiveFlashpoint = null;
        }

        public void FlashpointMilestoneCheck(bool force)
        {
            if (ActiveFlashpoint != null)
            {
                ActiveFlashpoint.MilestoneCheck(force);
            }
        }

        public void CompleteFlashpoint(Flashpoint flashpoint, FlashpointEndType endType, string rewardMilestoneID, string rewardItemCollectionOverrideID, Action onComplete)
        {
            if (flashpoint != null)
            {
                FlashpointPool.Remove(flashpoint);
                if (endType == FlashpointEndType.Completed)
                {
                    CompletedFlashpoints.Add(flashpoint.Def.Description.Id);
                    // The end screen applies the reward milestone's results and hands out the reward collection.
                    flashpoint.OnFlashpointSucceeded(rewardMilestoneID, rewardItemCollectionOverrideID);
                }
                if (flashpoint == ActiveFlashpoint)
                {
                    ActiveFlashpoint = null;
                }
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }

        /// <summary>
        /// Adds the flashpoint to the pool at the named system, "local" (the current one) or
        /// "random"; null when the def or the system is unknown, or the pool holds that flashpoint
        /// already (its GUID is its def's id).
        /// </summary>
        public Flashpoint GenerateFlashpointCommand(string flashpointDefID, string starSystemDefID)
        {
            StarSystem system = null;
            FlashpointDef def = null;
            if (starSystemDefID == "local")
                system = CurSystem;
            else if (starSystemDefID == "random" && StarSystems.Count > 0)
                system = StarSystems[NetworkRandom.Int(0, StarSystems.Count)];
            else
                StarSystemDictionary.TryGetValue(starSystemDefID ?? string.Empty, out system);
            if (system == null || FlashpointPool.Any(f => f.Def.Description.Id == flashpointDefID) || !DataManager.FlashpointDefs.TryGet(flashpointDefID ?? string.Empty, out def))
            {
                return null;
            }
            Flashpoint flashpoint = new Flashpoint(def, this, system, system.OwnerValue);
            FlashpointPool.Add(flashpoint);
            return flashpoint;
        }

        public string GetFlashpointLengthString(int length)
        {
            FlashpointConstantsDef constants = Constants.Flashpoints;
            switch ((FlashpointDef.EngagementLength)length)
            {
                case FlashpointDef.EngagementLength.SHORT: return constants.ShortEngagementLengthString;
                case FlashpointDef.EngagementLength.MEDIUM: return constants.MediumEngagementLengthString;
                case FlashpointDef.EngagementLength.LONG: return constants.LongEngagementLengthString;
                default: return constants.CampaignEngagementLengthString;
            }
        }

        public void ShowCareerModeFlashpointInformation(Action onComplete)
        {
            if (onComplete != null) onComplete();
        }

        // ---------------------------------------------------------------- career

        public bool IsCareerMode()
        {
            return SimGameMode == SimGameType.CAREER;
        }

        /// <summary>A career is locked, its score final, once its days have run out.</summary>
        public bool IsCareerModeLocked()
        {
            return IsCareerMode() && DaysPassed >= Constants.CareerMode.GameLength;
        }

        public int GetCareerModeDaysRemaining()
        {
            return Mathf.Max(0, Constants.CareerMode.GameLength - DaysPassed);
        }

        public float GetCareerModeOverallDifficultyMod()
        {
            return DifficultySettings != null ? DifficultySettings.GetRawCareerModifier() : 1f;
        }

        public float GetClampedCareerModeDifficultyMod()
        {
            return DifficultySettings != null ? DifficultySettings.GetClampCareerModifier() : 1f;
        }

        public int GetNormalizedDifficulty(StarSystemDef system)
        {
            return Mathf.Clamp(Mathf.RoundToInt(system.Difficulty + GlobalDifficulty), 1, 10);
        }

        /// <summary>
        /// Points earned for a score type, counted as its maximum (GetMaxModifiedCareerModeScore) counts them.
        /// </summary>
        public float GetCareerModeScore(CareerModeScoreTypes type)
        {
            return GetModifiedCareerModeScore(type);
        }

        /// <summary>
        /// Raw amount reached for a score type (C-Bills, contracts, systems...).
        /// </summary>
        private float GetCareerModeAmount(CareerModeScoreTypes type)
        {
            switch (type)
            {
                case CareerModeScoreTypes.CBillScore: return Mathf.Max(0, Funds);
                case CareerModeScoreTypes.MoraleScore: return Morale;
                case CareerModeScoreTypes.ContractScore: return CompanyStats.GetValue<int>(STAT_CONTRACTS_COMPLETED);
                case CareerModeScoreTypes.PilotExperience: return PilotRoster.Sum(p => p.TotalXP);
                case CareerModeScoreTypes.SystemsVisited: return VisitedStarSystems.Count;
                case CareerModeScoreTypes.AllSystems: return StarSystems.Count > 0 && VisitedStarSystems.Count >= StarSystems.Count ? 1 : 0;
                case CareerModeScoreTypes.ChassisScore: return ActiveMechs.Values.Select(m => m.Chassis.Description.Id).Distinct().Count();
                case CareerModeScoreTypes.WeightScore: return ActiveMechs.Values.Sum(m => m.Chassis.Tonnage);
                case CareerModeScoreTypes.ArgoUpgrade: return PurchasedArgoUpgrades.Count;
                case CareerModeScoreTypes.MRBScore: return GetCareerMRBRating();
                default: return 0f;
            }
        }

        private void GetScoreTarget(CareerModeScoreTypes type, out float target, out float perUnit)
        {
            CareerModeConstantsDef c = Constants.CareerMode;
            switch (type)
            {
                case CareerModeScoreTypes.CBillScore: target = c.CBillScoreTarget; perUnit = c.CBillPointsPerUnit; break;
                case CareerModeScoreTypes.MoraleScore: target = c.MoraleScoreTarget; perUnit = c.MoraleScorePerUnit; break;
                case CareerModeScoreTypes.ContractScore: target = c.ContractScoreTarget; perUnit = c.ContractPointsPerUnit; break;
                case CareerModeScoreTypes.PilotExperience: target = c.PilotExperienceTarget; perUnit = c.PilotExperienceScorePerUnit; break;
                case CareerModeScoreTypes.SystemsVisited: target = c.SystemsVisitedTarget; perUnit = c.SystemsVisitedScorePerUnit; break;
                case CareerModeScoreTypes.AllSystems: target = c.AllSystemsTarget; perUnit = c.AllSystemsScorePerUnit; break;
                case CareerModeScoreTypes.ChassisScore: target = c.ChassisScoreTarget; perUnit = c.ChassisPointsPerUnit; break;
                case CareerModeScoreTypes.AllChassis: target = c.AllChassisTarget; perUnit = c.AllChassisScorePerUnit; break;
                case CareerModeScoreTypes.ArgoUpgrade: target = c.ArgoUpgradeTarget; perUnit = c.ArgoUpgradeScorePerUnit; break;
                case CareerModeScoreTypes.AllArgoUpgrade: target = c.AllArgoUpgradeTarget; perUnit = c.AllArgoUpgradeScorePerUnit; break;
                case CareerModeScoreTypes.WeightScore: target = c.WeightScoreTarget; perUnit = c.WeightScorePerUnit; break;
                case CareerModeScoreTypes.MRBScore: target = c.MRBScoreTarget; perUnit = c.MRBScorePerUnit; break;
                case CareerModeScoreTypes.MaxMRBScore: target = c.MaxMRBScoreTarget; perUnit = c.MaxMRBScorePerUnit; break;
                case CareerModeScoreTypes.PositiveReputation: target = c.PositiveReputationTarget; perUnit = c.PositiveReputationScorePerUnit; break;
                case CareerModeScoreTypes.NegativeReputation: target = c.NegativeReputationTarget; perUnit = c.NegativeReputationScorePerUnit; break;
                default: target = c.MaxedReputationTarget; perUnit = c.MaxedReputationScorePerUnit; break;
            }
        }

        /// <summary>
        /// Points earned for a score type: the amount (capped at its target) times the points per
        /// unit, scaled by the difficulty.
        /// </summary>
        public float GetModifiedCareerModeScore(CareerModeScoreTypes type)
        {
            float target, perUnit;
            GetScoreTarget(type, out target, out perUnit);
            return Mathf.Min(GetCareerModeAmount(type), target) * perUnit * GetClampedCareerModeDifficultyMod();
        }

        public float GetMaxModifiedCareerModeScore(CareerModeScoreTypes type)
        {
            float target, perUnit;
            GetScoreTarget(type, out target, out perUnit);
            return target * perUnit * GetClampedCareerModeDifficultyMod();
        }

        public float GetMaxModifiedCareerModeScore()
        {
            return Enum.GetValues(typeof(CareerModeScoreTypes)).Cast<CareerModeScoreTypes>().Sum(t => GetMaxModifiedCareerModeScore(t));
        }

        public float GetCurrentCareerModeScore()
        {
            return Enum.GetValues(typeof(CareerModeScoreTypes)).Cast<CareerModeScoreTypes>().Sum(t => GetModifiedCareerModeScore(t));
        }

        public int GetCurrentCareerModeRankLevel()
        {
            int[] minimums = Constants.CareerMode.CareerRankScoreMinimums;
            float score = GetCurrentCareerModeScore();
            int level = 0;
            while (minimums != null && level + 1 < minimums.Length && score >= minimums[level + 1])
            {
                level++;
            }
            return level;
        }

        public string GetCurrentCareerModeRankLevelString()
        {
            string[] names = Constants.CareerMode.CareerRankNames;
            int level = GetCurrentCareerModeRankLevel();
            return names != null && level < names.Length ? names[level] : level.ToString();
        }

        public void MarkCampaignFailed()
        {
            CampaignFailed = true;
            SetTimeMoving(false, false);
        }
    }
}
