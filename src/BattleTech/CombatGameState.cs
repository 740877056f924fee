/*
 * Holds the shared state of one combat mission. _Init builds the rules components, directors and
 * managers, Update ticks them each frame, and OnCombatGameDestroyed tears them down and clears
 * static caches. Unit lookups are served from cached lists of actors, mechs, misc combatants and
 * all combatants, filled from the teams held by TurnDirector and rebuilt lazily when
 * combatantAdded is set. A new mission calls FirstTimeInit. A loaded mission needs Hydrate to run
 * first, setting BattleTechGame, ActiveContract and IsLoadingFromSave, and then InitFromSave, so
 * that _Init keeps the deserialized TurnDirector, ItemRegistry and EffectManager instead of
 * replacing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using BattleTech.Rendering;
using static BattleTech.Rendering.BTDecal;
using static BattleTech.Rendering.BTWindZone;
using BattleTech.Rendering.Trees;
using BattleTech.Rendering.UI;
using BattleTech.Rendering.UrbanWarfare;
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using BattleTech.UI;
using DG.Tweening;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech {
    // CombatGameState contains all the information about the current combat.
    //  This is initialized during the Combat scene loading and is used everywhere.
    //  Think of CombatGameState as the container of global information during a combat mission.
    [SerializableContract("CombatGameState")]
    public class CombatGameState : ISaveable, ISaveData, IGuid {
        /// <summary>
        /// Static, so one logger is shared by every instance; it records creation, destruction and
        /// debug-dump times, and the two attributes keep it out of serialized output.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        public static readonly ILog gameInfoLogger = ZENVORIA.Logging.Logger.GetLogger("GameInfo", LogLevel.Log);
        /// <summary>
        /// Format for the UTC timestamps in log lines: abbreviated weekday and month, day, year,
        /// then 24-hour time.
        /// </summary>
        private const string DateTimeFormat = "ddd MMM d yyyy HH:mm:ss";
        /// <summary>
        /// Dehydrate stores the contract in the reference container under this key and Hydrate
        /// reads it back with the same key, so the two must stay in step.
        /// </summary>
        public const string COMBAT_CONTRACT_REFERENCE_KEY = "CombatActiveContract";

        /// <summary>
        /// Fetched from CombatGameConstants.GetInstance in _Init rather than built per combat, then
        /// prewarmed and given cluster tables for this state.
        /// </summary>
        public CombatGameConstants Constants { get; private set; }

        // Components:
        public CritChanceRules CritChance { get; private set; }
        public HitLocation HitLocation { get; private set; }
        public LineOfSight LOS { get; private set; }
        public LOFCache LOFCache { get; private set; }
        public ToHit ToHit { get; private set; }
        public MeleeRules MeleeRules { get; private set; }
        public PilotingRules PilotingRules { get; private set; }
        /// <summary>
        /// Saved with the game and, when loading, kept as deserialized; its TurnActors list is the
        /// source the Teams property filters, so every team-based lookup depends on it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public TurnDirector TurnDirector { get; private set; }

        /// <summary>
        /// Camera position and rotation captured from CameraControl in Dehydrate and exposed
        /// read-only through CombatCamPos and CombatCamRot.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private Vector3 ccPos;
        [SerializableMember(SerializationTarget.SaveGame)]
        private Quaternion ccRot;
        /// <summary>
        /// The three music fields hold audio enum values cast to int in Dehydrate and cast back in
        /// SetAudioFromSaveState; the casts on both sides must use the same enum types.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private int musicCurrentMusicState;
        [SerializableMember(SerializationTarget.SaveGame)]
        private int musicCurrentPlayerState;
        [SerializableMember(SerializationTarget.SaveGame)]
        private int musicCurrentMissionStatus;
        /// <summary>
        /// Built fresh in every Dehydrate and written to both the save game and its metadata.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        private CombatSaveVersion combatSaveVersion;

        /// <summary>
        /// Assigned only through SetGuid.
        /// </summary>
        [SerializableMember(SerializationTarget.MetaData)]
        public string GUID { get; private set; }

        // Used to identify the unique FILE for multiplayer targetting
        [SerializableMember(SerializationTarget.MetaData)]
        public string FileID { get; set; }

        /// <summary>
        /// Its RecordData value is copied into NetworkRandom.RecordHistory in _Init, so it has to
        /// be created before NetworkRandom.
        /// </summary>
        public MultiplayerGameVerification MultiplayerGameVerification { get; private set; }
        public PathingManager PathingManager { get; private set; }
        public AttackDirector AttackDirector { get; private set; }
        public MapMetaData MapMetaData { get; private set; }
        public EncounterLayerData EncounterLayerData { get; private set; }
        public StackManager StackManager { get; private set; }

        /// <summary>
        /// Saved with the game; _Init replaces it only on a fresh start or when a load produced
        /// none.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public EffectManager EffectManager { get; private set; }

        public InvocationHandler InvocationHandler { get; private set; }

        // Shortcuts to GameInstance members that we use a lot.
        public GameInstance BattleTechGame { get; set; }

        /// <summary>
        /// Created anew in every _Init, including loads, so its state is not carried in the save.
        /// </summary>
        public NetworkRandom NetworkRandom { get; private set; }

        /// <summary>
        /// These shortcut properties all read through BattleTechGame, so they work only while it is
        /// set; OnCombatGameDestroyed sets it to null near its end.
        /// </summary>
        public Network.Client.NetworkGameInstance NetworkGameInstance {
            get { return BattleTechGame.NetworkGameInstance; }
        }

        public MessageCenter MessageCenter {
            get { return BattleTechGame.MessageCenter; }
        }

        public MessageRecorder MessageRecorder {
            get { return BattleTechGame.MessageRecorder; }
        }

        public DataManager DataManager {
            get { return BattleTechGame.DataManager; }
        }

        public AIManager AIManager {
            get { return BattleTechGame.AIManager; }
        }

        public GameContext GameContext { get; private set; }
        public Contract ActiveContract { get; private set; }
        public AILogCache AILogCache { get; private set; }

        /// <summary>
        /// Set to a new empty list in _Init, then cleared and nulled on destroy.
        /// </summary>
        public List<RegionGameLogic> RegionsList;

        // Additional Teams functions:
        public List<Team> Teams {
            // Builds a new list on every access by filtering the turn actors for Team, so loops
            // call it once and keep the result in a local.
            get {
                return TurnDirector.TurnActors.FindAll(x => x is Team).ConvertAll(x => x as Team);
            }
        }

        /// <summary>
        /// Cache for LocalPlayerTeam; cleared on destroy.
        /// </summary>
        private Team localPlayerTeam;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string LocalPlayerTeamGuid { get; private set; }

        public Team LocalPlayerTeam {
            get {
                // Looked up on first access by matching LocalPlayerTeamGuid; if no team matches,
                // the field stays null and the search repeats on the next access.
                if (localPlayerTeam == null) {
                    localPlayerTeam = Teams.Find(x => x.GUID == LocalPlayerTeamGuid);
                }
                return localPlayerTeam;
            }
        }

        public bool IsLocalPlayerTeam(TeamController teamController) {
            // True only when both the controller slot and LocalPlayerTeamGuid match one of the two
            // fixed GUID literals, each paired with its own controller.
            return teamController == TeamController.Player1 && LocalPlayerTeamGuid == "bf40fd39-ccf9-47c4-94a6-061809681140"
            || teamController == TeamController.Player2 && LocalPlayerTeamGuid == "757173dd-b4e1-4bb5-9bee-d78e623cc867";
        }

        /// <summary>
        /// Created in _Init only on a fresh start; a loaded game keeps the deserialized registry.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public ItemRegistry ItemRegistry { get; private set; }

        public Rendering.VisualFogOfWar FogOfWarRenderer { get; set; }

        public HostilityMatrix HostilityMatrix { get; private set; }

        public HexGrid HexGrid { get; private set; }

        /// <summary>
        /// Dirty flag for the combatant caches. When set, the getters call RebuildAllLists, which
        /// clears it again.
        /// </summary>
        public bool combatantAdded = false;
        /// <summary>
        /// When true, getters rebuild only after combatantAdded is set; when false, each getter
        /// rebuilds its own list on every call.
        /// </summary>
        private bool USE_NEW_REBUILD = true;

        /// <summary>
        /// Set by FlagECMStateNeedsRefreshing and consumed in Update, so several requests in one
        /// frame cost a single refresh.
        /// </summary>
        private bool _ECMStateNeedsRefreshing;

        /// <summary>
        /// These caches only grow while the combat lives. Rebuilds append entries not yet present
        /// but never remove any, so dead units stay listed and the filtering getters drop them.
        /// </summary>
        private List<ICombatant> allCombatants = new List<ICombatant>();
        /// <summary>
        /// Keyed by the part of the GUID before its first '.'; the other dictionary uses the full
        /// GUID.
        /// </summary>
        private Dictionary<string, ICombatant> allCombatantsDictNoSuffix = new Dictionary<string, ICombatant>();
        private Dictionary<string, ICombatant> allCombatantsDict = new Dictionary<string, ICombatant>();
        private List<ICombatant> allMiscCombatants = new List<ICombatant>();
        private List<Mech> allMechs = new List<Mech>();
        private List<AbstractActor> allActors = new List<AbstractActor>();

        public void FlagECMStateNeedsRefreshing() {
            _ECMStateNeedsRefreshing = true;
        }

        /// <summary>
        /// Actors and misc combatants are rebuilt before RebuildAllCombatants because it merges
        /// those two lists; mechs are gathered on their own from team units.
        /// </summary>
        public void RebuildAllLists() {
            RebuildAllActors();
            RebuildAllMiscCombatants();
            RebuildAllMechs();
            RebuildAllCombatants(); // keep this last!
            combatantAdded = false;
        }

        // Additional Combatant functions:
        public List<ICombatant> GetAllCombatants() {
            // Each getter returns a copy, so callers such as GetAllLivingCombatants can run
            // RemoveAll on the result without changing the cache.
            if (USE_NEW_REBUILD) {
                if (combatantAdded) RebuildAllLists();
            }
            else {
                RebuildAllCombatants();
            }
            return new List<ICombatant>(allCombatants);
        }

        public List<ICombatant> GetAllLivingCombatants() {
            List<ICombatant> ret = GetAllCombatants();
            // Works on the copy from GetAllCombatants, so dropping dead entries leaves the cache
            // intact.
            ret.RemoveAll(x => x.IsDead);
            return ret;
        }

        /// <summary>
        /// Appends actors, then misc combatants, that are not yet listed. Contains is a linear
        /// scan, so each pass costs roughly the square of the combatant count. This is the only
        /// place the two lookup dictionaries are filled, and only newly added combatants are
        /// entered.
        /// </summary>
        private void RebuildAllCombatants() {
            for (int i = 0; i < allActors.Count; i++) {
                if (!allCombatants.Contains(allActors[i])) {
                    allCombatants.Add(allActors[i]);
                    FillAllCombatantDictionaries(allActors[i]);
                }
            }
            for (int i = 0; i < allMiscCombatants.Count; i++) {
                if (!allCombatants.Contains(allMiscCombatants[i])) {
                    allCombatants.Add(allMiscCombatants[i]);
                    FillAllCombatantDictionaries(allMiscCombatants[i]);
                }
            }
        }

        public List<ICombatant> GetAllImporantCombatants() {
            List<ICombatant> ret = GetAllCombatants();
            // Drops dead combatants and buildings that are not tab targets. A living non-building
            // that is not a tab target is kept, and so is a tab-target building.
            ret.RemoveAll(x => x.IsDead || (!x.IsTabTarget && x is Building));
            return ret;
        }

        public List<AbstractActor> GetAllLivingActors() {
            // Reads the actor cache as it stands, without the combatantAdded check the other
            // getters make.
            return allActors.FindAll(actor => !actor.IsDead);
        }

        private void FillAllCombatantDictionaries(ICombatant combatant) {
            // For GUID "abc.2" the prefix key is "abc"; a GUID without '.' is used whole. The
            // first combatant seen with a given prefix owns that key, later ones with the same
            // prefix are only in the full-GUID dictionary, and a duplicate full GUID keeps the
            // first entry.
            string combatantGUID = combatant.GUID.Split('.')[0];
            if (!allCombatantsDictNoSuffix.ContainsKey(combatantGUID)) {
                allCombatantsDictNoSuffix.Add(combatantGUID, combatant);
            }
            if (!allCombatantsDict.ContainsKey(combatant.GUID)) {
                allCombatantsDict.Add(combatant.GUID, combatant);
            }
        }

        public List<ICombatant> GetAllMiscCombatants() {
            // Same lazy rebuild and copy-on-return pattern as GetAllCombatants.
            if (USE_NEW_REBUILD) {
                if (combatantAdded) RebuildAllLists();
            }
            else {
                RebuildAllMiscCombatants();
            }
            return new List<ICombatant>(allMiscCombatants);
        }

        private void RebuildAllMiscCombatants() {
            // Walks each team's miscCombatants, skipping null entries and ones already cached.
            List<Team> teams = Teams;
            for (int i = 0; i < teams.Count; i++) {
                for (int j = 0; j < teams[i].miscCombatants.Count; j++) {
                    ICombatant combatant = teams[i].miscCombatants[j];
                    if (combatant != null && !allMiscCombatants.Contains(combatant)) {
                        allMiscCombatants.Add(combatant);
                    }
                }
            }
        }

        // Additional Mech functions:
        public List<Mech> AllMechs {
            get {
                // Same lazy rebuild and copy-on-return pattern as GetAllCombatants.
                if (USE_NEW_REBUILD) {
                    if (combatantAdded) RebuildAllLists();
                }
                else {
                    RebuildAllMechs();
                }
                return new List<Mech>(allMechs);
            }
        }

        private void RebuildAllMechs() {
            List<Team> teams = Teams;
            for (int i = 0; i < teams.Count; i++) {
                for (int j = 0; j < teams[i].units.Count; j++) {
                    // The as-cast turns non-Mech units into null, so they are skipped.
                    Mech mech = teams[i].units[j] as Mech;
                    if (mech != null && !allMechs.Contains(mech)) {
                        allMechs.Add(mech);
                    }
                }
            }
        }

        // Additional AbstractActor functions:
        public List<AbstractActor> AllActors {
            get {
                // Same lazy rebuild and copy-on-return pattern as GetAllCombatants.
                if (USE_NEW_REBUILD) {
                    if (combatantAdded) RebuildAllLists();
                }
                else {
                    RebuildAllActors();
                }
                return new List<AbstractActor>(allActors);
            }
        }

        private void RebuildAllActors() {
            List<Team> teams = Teams;
            for (int i = 0; i < teams.Count; i++) {
                for (int j = 0; j < teams[i].units.Count; j++) {
                    AbstractActor unit = teams[i].units[j];
                    // Null units and units already cached are skipped; order follows team order,
                    // then unit order within each team.
                    if (unit != null && !allActors.Contains(unit)) {
                        allActors.Add(teams[i].units[j]);
                    }
                }
            }
        }

        /// DEPRECATED!
        public List<AbstractActor> AllEnemies {
            // Hostility is judged against the local player team's GUID through HostilityMatrix,
            // working on the copy AllActors returns.
            get { return AllActors.FindAll(x => HostilityMatrix.IsEnemy(LocalPlayerTeamGuid, x.team.GUID)); }
        }

        // Returns all units who are "actively" playing and "Enemies" of the provided actor
        public List<AbstractActor> GetAllEnemiesOf(AbstractActor actor) {
            if (USE_NEW_REBUILD && combatantAdded) RebuildAllLists();
            // Excludes the actor itself but has no IsDead filter, so dead enemies are included.
            return allActors.FindAll(x => x != actor && x.IsEnemy(actor));
        }

        public List<ICombatant> GetAllTabTargets(AbstractActor actor) {
            List<ICombatant> ret = new List<ICombatant>();
            // This local copy hides the field of the same name; it comes from AllActors, so the
            // rebuild check has already run.
            List<AbstractActor> allActors = AllActors;
            for (int i = 0; i < allActors.Count; i++) {
                // Actors qualify as living enemies of the given actor; misc combatants below also
                // need IsTabTarget and HostilityMatrix.CanShoot from the actor's team. Actors come
                // first in the result.
                if (!allActors[i].IsDead && allActors[i].IsEnemy(actor)) {
                    ret.Add(allActors[i]);
                }
            }
            List<ICombatant> miscCombatants = GetAllMiscCombatants();
            for (int i = 0; i < miscCombatants.Count; i++) {
                ICombatant combatant = miscCombatants[i];
                if (!combatant.IsDead && combatant.IsTabTarget &&
                    HostilityMatrix.CanShoot(actor.team.GUID, combatant.team.GUID)) {
                    ret.Add(combatant);
                }
            }
            return ret;
        }

        // Returns all units who are "actively" playing and "Allies" of the provided actor
        public List<AbstractActor> GetAllAlliesOf(AbstractActor actor) {
            if (USE_NEW_REBUILD && combatantAdded) RebuildAllLists();
            // Excludes the actor itself and, like the enemy version, keeps dead allies.
            return allActors.FindAll(x => x != actor && x.IsFriendly(actor));
        }

        // Returns all units who are "actively" playing and "Enemies" of the provided team
        public List<AbstractActor> GetAllEnemiesOf(Team team) {
            if (USE_NEW_REBUILD && combatantAdded) RebuildAllLists();
            // Compares team to team through each actor's team, with no exclusion of any single
            // actor.
            return allActors.FindAll(x => x.team.IsEnemy(team));
        }

        // Returns all units who are "actively" playing and "Allies" of the provided team
        public List<AbstractActor> GetAllAlliesOf(Team team) {
            if (USE_NEW_REBUILD && combatantAdded) RebuildAllLists();
            return allActors.FindAll(x => x.team.IsFriendly(team));
        }

        // Returns the unit whose GUID matches the search string
        public AbstractActor FindActorByGUID(string GUID) {
            if (USE_NEW_REBUILD && combatantAdded) RebuildAllLists();
            // Linear search on the exact GUID; returns null when nothing matches.
            return allActors.Find(x => x.GUID == GUID);
        }

        // Returns the unit whose GUID matches the search string
        public ICombatant FindCombatantByGUID(string GUID, bool ignoreSuffix = false) {
            // Empty or null input returns null without a lookup. With ignoreSuffix the caller
            // passes the prefix: "abc" finds the first combatant registered under "abc", for
            // example "abc.2". The dictionaries are read as they stand, so a combatant appears
            // only after a rebuild has entered it.
            ICombatant combatant = null;
            if (!string.IsNullOrEmpty(GUID)) {
                Dictionary<string, ICombatant> dict = ignoreSuffix ? allCombatantsDictNoSuffix : allCombatantsDict;
                dict.TryGetValue(GUID, out combatant);
            }
            return combatant;
        }


        // Additional Drop ship functions:
        [SerializableMember(SerializationTarget.SaveGame)]
        List<DropshipGameLogic.SavedDropshipFlybySpawn> dropshipSpawns = new List<DropshipGameLogic.SavedDropshipFlybySpawn>();

        // Constructor:
        public CombatGameState() {
            // Dummy constructor for serialization
        }

        // First-time Constructor:
        public void FirstTimeInit(Contract contract, GameInstance game, string localPlayerTeamGuid) {
            // Used for a new mission; IsLoadingFromSave is false here, so _Init creates a new
            // ItemRegistry, TurnDirector and EffectManager.
            _Init(game, contract, localPlayerTeamGuid);
        }
        
        // Loaded from save file Constructor:
        public void InitFromSave() {
            // Passes back the values Hydrate restored, then runs _InitFromSave after _Init so
            // TurnDirector initializes with the rebuilt components in place.
            _Init(BattleTechGame, ActiveContract, LocalPlayerTeamGuid);
            _InitFromSave();
        }

        // Actual constructor:
        private void _Init(GameInstance game, Contract contract, string localPlayerTeamGuid) {
            this.BattleTechGame = game;
            this.ActiveContract = contract;
            this.LocalPlayerTeamGuid = localPlayerTeamGuid;

            // The story restart save is only requested when the contract asks for it and a
            // non-ironman sim campaign is running; on a load it stays at its default of false.
            if (!IsLoadingFromSave) {
                ItemRegistry = new ItemRegistry();
                NeedsStoryMissionStartSave = ActiveContract.ShouldSaveAtMissionStart &&
                                             game.Simulation != null &&
                                             !game.Simulation.IsIronmanCampaign;
            }

            // Each rules component is built with a reference to this state; Constants then builds
            // its cluster tables against the new state.
            LOS = new LineOfSight(this, game.IsMultiplayer);
            LOFCache = new LOFCache(this);
            ToHit = new ToHit(this);
            CritChance = new CritChanceRules(this);
            MeleeRules = new MeleeRules(this);
            HitLocation = new HitLocation(this);
            PilotingRules = new PilotingRules(this);
            Constants = CombatGameConstants.GetInstance(BattleTechGame);
            Constants.PrewarmVFX();
            Constants.BuildClusterTables(this);

            // When loading, TurnDirector was already restored from the save, so it is kept.
            if (!IsLoadingFromSave) {
                TurnDirector = new TurnDirector(this);
            }
            PathingManager = new PathingManager();
            AttackDirector = new AttackDirector(this);
            StackManager = new StackManager(this);

            if (!IsLoadingFromSave || EffectManager == null) {
                EffectManager = new EffectManager(this);
            }
            InvocationHandler = new InvocationHandler(this);
            AILogCache = new AILogCache(this);
            // Map metadata is loaded from the contract through the game's DataManager.
            MapMetaData = MapMetaData.LoadMapMetaData(contract, game.DataManager);

            // Defaults to single-player play style unless the contract has an override, whose play
            // style then configures HostilityMatrix.
            EncounterPlayStyle encounterMissionType = EncounterPlayStyle.SinglePlayer;
            if (contract.Override != null) {
                encounterMissionType = contract.Override.encounterPlayStyle;
            }
            HostilityMatrix = new HostilityMatrix(this, encounterMissionType);

            // Reset to null so SetEncounterLayerData can accept its single assignment.
            EncounterLayerData = null;

            HexGrid = new HexGrid(this);
            MultiplayerGameVerification = new MultiplayerGameVerification(this);

            NetworkRandom = new NetworkRandom();
            // Ties random-roll history recording to whether verification records data.
            NetworkRandom.RecordHistory = MultiplayerGameVerification.RecordData;

            gameInfoLogger.Log(string.Format("CombatGameState created: {0}", DateTime.UtcNow.ToString(DateTimeFormat)));

            // Logs whether this is a network game and whether it is hosting.
            if (NetworkGameInstance != null && NetworkGameInstance.IsNetworkGameActive()) {
                gameInfoLogger.Log("    Playing multiplayer.");

                if (NetworkGameInstance.State == Network.Client.NetworkGameInstanceState.Server) {
                    gameInfoLogger.Log("    Is hosting.");
                }
                else {
                    gameInfoLogger.Log("    Is not hosting.");
                }

                gameInfoLogger.Log("    Session Token: [redacted]");
            }

            if (MessageCenter != null) {
                // The network flag is read through the UnityGameInstance static rather than this
                // instance's BattleTechGame.
                this.MessageCenter.PublishMessage(new CombatGameCreatedMessage {
                    IsNetworkGame = UnityGameInstance.BattleTechGame.NetworkGameInstance.IsNetworkGameActive()
                });
            }
            if (LazySingletonBehavior<ZENVORIA.DebugConsole.DebugConsole>.HasInstance) {
                // Subscribed here and removed in OnCombatGameDestroyed, so the console does not
                // keep a handler for a destroyed state.
                LazySingletonBehavior<ZENVORIA.DebugConsole.DebugConsole>.Instance.OnBeforeDump += DebugConsoleOnBeforeDump;
            }
            RegionsList = new List<RegionGameLogic>();
            // Runs last, once BattleTechGame and the contract are set.
            InitContext(contract);
        }

        private void InitContext(Contract contract) {
            // Uses a copy of the contract's context, or of the global context with a warning when
            // the contract has none.
            if (contract.GameContext == null) {
                Debug.LogWarning("Contract provided NULL context.");
                GameContext = new GameContext(BattleTechGame.GlobalGameContext);
            }
            else {
                GameContext = new GameContext(contract.GameContext);
            }

            // If the copied context lacks a DataManager object, all members are copied from the
            // global context.
            if (!GameContext.HasObject(GameContextObjectTagEnum.DataManager)) {
                GameContext.MemberwiseCopyFrom(BattleTechGame.GlobalGameContext);
            }
        }

        private void _InitFromSave() {
            // Requires TurnDirector to exist, which a load provides through deserialization or
            // Load.
            TurnDirector.InitFromSave();
        }

        // Destructor.
        public void OnCombatGameDestroyed() {
            // Publishes the destroyed message before the combat-scope subscribers are purged, so
            // listeners still receive it.
            gameInfoLogger.Log(string.Format("CombatGameState Destroyed: {0}", DateTime.UtcNow.ToString(DateTimeFormat)));

            if (MessageCenter != null) {
                MessageCenter.PublishMessage(new CombatGameDestroyedMessage {
                    IsNetworkGame = UnityGameInstance.BattleTechGame.NetworkGameInstance.IsNetworkGameActive()
                });
            }
            // Each component gets its own shutdown call before its reference is dropped.
            if (StackManager != null) {
                StackManager.OnCombatGameDestroyed();
                StackManager = null;
            }
            if (TurnDirector != null) {
                TurnDirector.OnCombatGameDestroyed();
                TurnDirector = null;
            }
            if (InvocationHandler != null) {
                InvocationHandler.OnCombatGameDestroyed();
                InvocationHandler = null;
            }
            if (MessageCenter != null) {
                MessageCenter.PurgeSubscribersForScope(global::MessageCenter.MessageScope.CombatGame);
            }

            if (MultiplayerGameVerification != null) {
                MultiplayerGameVerification.Dispose();
                MultiplayerGameVerification = null;
            }

            if (LazySingletonBehavior<ZENVORIA.DebugConsole.DebugConsole>.HasInstance) {
                LazySingletonBehavior<ZENVORIA.DebugConsole.DebugConsole>.Instance.OnBeforeDump -=
                    DebugConsoleOnBeforeDump;
            }

            if (LazySingletonBehavior<VFXCullingController>.HasInstance) {
                LazySingletonBehavior<VFXCullingController>.Instance.OnCombatSceneEnd();
            }

            // Empties the combatant caches so no unit references outlive the combat.
            allActors.Clear();
            allMechs.Clear();
            allMiscCombatants.Clear();
            allCombatants.Clear();
            allCombatantsDictNoSuffix.Clear();
            allCombatantsDict.Clear();
            RegionsList?.Clear();

            // Static pools and caches outlive this instance, so they are cleared explicitly for
            // the next combat.
            PathNodeGrid.ClearStaticData();// path node asset pool
            DestructibleObject.ClearStaticData();// city assets pools
            DestructibleObjectGroup.ClearStaticData();
            PhysicsExplodeChildren.ClearStaticData();
            FacilityParent.ClearStaticData();
            DestructibleUrbanBuilding.ClearStaticData();
            DestructibleUrbanFlimsy.ClearStaticData();
            UIMovementDot.ClearStaticData();
            CameraFadeManager.FadeGroup.ClearStaticData();
            // Cleanup wind zones.
            BTWindZoneController.ClearZones();

            // Cleanup decal controllers.
            DecalController.ClearStaticData();

            // Clear all our QuadTree instances.
            QuadTreePrototype.ClearStaticData();
            QuadTreeImposter.ClearStaticData();
            RenderTrees.ClearStaticData();
            BTLight.ClearStaticData();

            // Drops queued audio events and pending sound callbacks from the ended combat.
            AudioEventManager.ClearAllQueues();
            AkCallbackManager.FlushCallbacks();

            // These calls dereference ItemRegistry, EffectManager and, through BattleTechGame,
            // AIManager without null checks, so they must run before those references are nulled
            // below.
            ItemRegistry.ClearNonSerializedMembers();
            EffectManager.ClearNonSerializedMembers();
            AIManager.Reset();

            // Drops every component reference; BattleTechGame goes last among them because several
            // properties above read through it.
            localPlayerTeam = null;
            ItemRegistry = null;
            LOS = null;
            LOFCache = null;
            ToHit = null;
            CritChance = null;
            MeleeRules = null;
            HitLocation = null;
            PilotingRules = null;
            TurnDirector = null;
            PathingManager = null;
            AttackDirector = null;
            StackManager = null;
            EffectManager = null;
            InvocationHandler = null;
            AILogCache = null;
            HostilityMatrix = null;
            HexGrid = null;
            MultiplayerGameVerification = null;
            NetworkRandom = null;
            RegionsList = null;
            EncounterLayerData = null;
            BattleTechGame = null;

            // Clears all DOTween tweens.
            DOTween.Clear();

            gameInfoLogger.Log(string.Format("CombatGameState destroyed: {0}", DateTime.UtcNow.ToString(DateTimeFormat)));
        }

        /// <summary>
        /// Throws if encounter data is already set, since _Init resets it and one assignment is
        /// expected per combat; the value is also forwarded to TurnDirector.
        /// </summary>
        public void SetEncounterLayerData(EncounterLayerData encounterLayerData) {
            if (EncounterLayerData != null) {
                throw new InvalidOperationException(
                    "CombatGameState.SetEncounterLayerData() - EncounterLayerData was set more than once. I was only expecting EncounterLayerData to call this function on ContractInitize.");
            }
            EncounterLayerData = encounterLayerData;
            TurnDirector.SetEncounterLayerData(encounterLayerData);
        }

        public void Update() {
            // Per-frame order: stack, turns, pathing, invocations, contract timing, ECM refresh,
            // multiplayer verification, then auto-save. Null checks let Update run safely after
            // destroy has dropped a component.
            if (StackManager != null) {
                StackManager.Update();
            }
            if (TurnDirector != null) {
                TurnDirector.Update();
            }
            if (PathingManager != null) {
                PathingManager.Update();
            }
            if (InvocationHandler != null) {
                InvocationHandler.Update();
            }
            if (ActiveContract != null) {
                ActiveContract.Update(BattleTechGame.DeltaTime);
            }
            if (_ECMStateNeedsRefreshing)
                RefreshECMStates();
                
            if (MultiplayerGameVerification != null) {
                MultiplayerGameVerification.Update();
            }

            // Runs after the frame's state changes, so CanSave sees the current turn and stack.
            TriggerAutoSaving();
        }

        /// <summary>
        /// Static because it acts on the global game's combat, which may be null; UI pooling can be
        /// skipped with the flag.
        /// </summary>
        public static void ShutdownCombatState(bool andPoolAllUI = true) {
            if (UnityGameInstance.BattleTechGame.Combat != null) {
                UnityGameInstance.BattleTechGame.Combat.ClearStackManager();
            }
            ShutdownCombatAudio();
            if (andPoolAllUI) {
                LazySingletonBehavior<UIManager>.Instance.PoolAllModules();
            }
            if (UICameraRenderer.HasInstance) {
                UICameraRenderer.Instance.DisableRenderTexture();
            }
        }

        public static void ShutdownCombatAudio() {
            // Stops audio, clears ambience, then unloads combat sound banks and event definitions.
            SceneSingletonBehavior<WwiseManager>.Instance.StopAllAudio(false);
            AudioEventManager.SetAmbience(AudioState_ambiences.None);
            SceneSingletonBehavior<WwiseManager>.Instance.UnloadCombatBanks();
            AudioEventManager.UnloadAudioEventDefs();
        }

        public void ClearStackManager() {
            // Clears the stack without destroying the manager, unlike OnCombatGameDestroyed.
            if (StackManager != null) {
                StackManager.Clear();
            }
        }

        private void DebugConsoleOnBeforeDump() {
            // Adds a timestamp to the log when the debug console dumps.
            gameInfoLogger.Log(string.Format("CombatGameState detected dump @ : {0}", DateTime.UtcNow.ToString(DateTimeFormat)));
        }

        private void RefreshECMStates() {
            // The flag is cleared before the refresh, which runs passive ECM auras over a copy of
            // all actors.
            _ECMStateNeedsRefreshing = false;
            AuraCache.RefreshECMStates(this.AllActors, EffectTriggerType.Passive);
        }

        // Duplicate By Serialization
        public CombatGameState CloneForSerialization() {
            // Serializes only MetaData members but deserializes with the All target. The clone
            // therefore carries GUID, FileID, IsStory, MissionName and combatSaveVersion, whose
            // SaveGameAndMetaData target matches under HAS_ANY, and leaves everything else at
            // defaults.
            var state = Serializer.Serialize(this, SerializationTarget.MetaData, TargetMaskOperation.HAS_ANY);
            return Serializer.Deserialize<CombatGameState>(state, SerializationTarget.All, TargetMaskOperation.HAS_ANY, null);
        }


        ///////////////////////
        // Added to hook combat Load/Save
        public int Size() {
            // Add the string's size.
            int size = 0;
            // Sums TurnDirector's size and the stored size of the local team GUID, the same two
            // items Save writes.
            size += TurnDirector.Size();
            size += ZENVORIA.Util.Serialization.StorageSpaceString(LocalPlayerTeamGuid);
            return size;
        }

        public bool ShouldSave() {
            return true;
        }

        public void Save(SerializationStream stream) {
            // Order matters: Load reads the TurnDirector first, then the GUID string.
            TurnDirector.Save(stream);
            stream.PutString(LocalPlayerTeamGuid);
        }

        // Read in a Serializable.
        public void Load(SerializationStream stream) {
            // Rebuilds TurnDirector from the stream, then creates fresh directors, handlers and
            // caches that the stream does not carry.
            TurnDirector = new TurnDirector(this);
            TurnDirector.Load(stream);
            LocalPlayerTeamGuid = stream.GetString();
            AttackDirector = new AttackDirector(this);
            InvocationHandler = new InvocationHandler(this);
            MultiplayerGameVerification = new MultiplayerGameVerification(this);
            LOFCache = new LOFCache(this);
        }

        public void LoadComplete() {
            // Forwards completion to TurnDirector once the whole load stream has been read.
            TurnDirector.LoadComplete();
        }

        public void SetGuid(string newGuid) {
            // The only writer of GUID.
            GUID = newGuid;
        }

        /// <summary>
        /// Filled in Dehydrate from EncounterLayerData, which must be set by then.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public byte[] SelectedEncounterLayerDataBytes { get; private set; }

        // Access for save system
        public List<DropshipGameLogic.SavedDropshipFlybySpawn> DropshipSpawns {
            // Returns the live list rather than a copy, so the save system edits the saved spawns
            // directly.
            get { return dropshipSpawns; }
        }

        public Vector3 CombatCamPos {
            get { return ccPos; }
        }

        public Quaternion CombatCamRot {
            get { return ccRot; }
        }

        /// <summary>
        /// Set in Dehydrate, only for sim-game contracts, from IsPriorityContract.
        /// </summary>
        [SerializableMember(SerializationTarget.MetaData)]
        public bool IsStory { get; private set; }

        /// <summary>
        /// Cached by GetMissionName and saved as metadata.
        /// </summary>
        [SerializableMember(SerializationTarget.MetaData)]
        private string MissionName { get; set; }

        /// <summary>
        /// Set in Dehydrate; SetAudioFromSaveState clears it after applying the music state.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool HasAudioEventManagerData { get; private set; }

        /// <summary>
        /// Set by Hydrate and read by _Init to keep deserialized components.
        /// </summary>
        public bool IsLoadingFromSave { get; set; }

        public bool WasFromSave { get; private set; }

        public string FromSaveVersion { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public string PathForRestartSave { get; set; }

        /// <summary>
        /// Cleared after the first restart save, so at most one is made per combat.
        /// </summary>
        private bool NeedsStoryMissionStartSave { get; set; }
        private bool NeedsIronManAutoSave { get; set; }

        public CombatSaveVersion GetCombatSaveVersion() {
            return combatSaveVersion;
        }

        public bool CanSave(bool logDetails) {
            // Saving needs the local team's turn, a stack that allows saving, no local unit stuck
            // mid-activation, no tutorial and no finished mission. For example, a unit that has
            // begun but not completed its activation makes hasBaddieActivatedUnit true and blocks
            // the save.
            bool isInPlayerLocalTurn = LocalPlayerTeam == TurnDirector.ActiveTurnActor;
            bool canSaveStack = StackManager.CanSave(logDetails);
            bool hasBaddieActivatedUnit = false;
            //1. Can't be tutorial.  Must be in player units turn, have all activated units active, and the game must have started.
            bool isTutorial = ActiveContract.IsTutorial;
            bool isMissionOver = TurnDirector.IsMissionOver;
            if (isInPlayerLocalTurn) {
                foreach (AbstractActor unit in LocalPlayerTeam.units) {
                    if (unit.HasBegunActivation && !unit.HasActivatedThisRound) {
                        hasBaddieActivatedUnit = true;
                        break;
                    }
                }
            }
            if (logDetails) {
                gameInfoLogger.Log($"[CanSave] stackPasses {canSaveStack}, activeTeamIsLocal {isInPlayerLocalTurn}, no partial units {!hasBaddieActivatedUnit}, not tutorial {!isTutorial}");
            }
            return canSaveStack && isInPlayerLocalTurn && !hasBaddieActivatedUnit && !isTutorial && !isMissionOver;
        }

        public void BeginSave() {

        }

        public void SaveSerializationComplete() {

        }

        public void SaveComplete() {

        }

        public string GetMissionName() {
            // Computed once and cached: the contract name for sim-game contracts, otherwise the
            // map name.
            if (string.IsNullOrEmpty(MissionName)) {
                if (ActiveContract.SimGameContract) {
                    MissionName = ActiveContract.Name;
                }
                else {
                    MissionName = MapMetaData.mapName;
                }
            }
            return MissionName;
        }

        public void Hydrate(SerializableReferenceContainer references, string saveVersion) {
            // Marks the state as loading so _Init keeps saved components; the contract comes from
            // the reference container and rehydrates before TurnDirector.
            IsLoadingFromSave = true;
            WasFromSave = true;
            FromSaveVersion = saveVersion;
            BattleTechGame = UnityGameInstance.BattleTechGame;
            ActiveContract = references.GetItem<Contract>(CombatGameState.COMBAT_CONTRACT_REFERENCE_KEY);
            ActiveContract.CombatHydrate(references);
            TurnDirector.Hydrate(this, references);
        }

        public void Dehydrate(SerializableReferenceContainer references) {
            // IsStory and MissionName are filled first so they reach the metadata. The contract is
            // registered under its reference key before the contract, effects and turn state
            // dehydrate.
            if (ActiveContract.SimGameContract) {
                IsStory = ActiveContract.IsPriorityContract;
            }
            GetMissionName();
            references.AddItem<Contract>(COMBAT_CONTRACT_REFERENCE_KEY, ActiveContract);
            ActiveContract.Dehydrate(references);
            EffectManager.Dehydrate(references);
            TurnDirector.Dehydrate(references);
            ccPos = CameraControl.Instance.CameraPos;
            ccRot = CameraControl.Instance.CameraRot;
            HasAudioEventManagerData = true;
            musicCurrentMusicState = (int) AudioEventManager.musicCurrentMusicState;
            musicCurrentPlayerState = (int) AudioEventManager.musicCurrentPlayerState;
            musicCurrentMissionStatus = (int) AudioEventManager.musicCurrentMissionStatus;

            // Requires EncounterLayerData to be set.
            SelectedEncounterLayerDataBytes = EncounterLayerData.SaveGameSerialize();

            // A new version record is built on each save from the metadata database and this
            // state.
            combatSaveVersion = new CombatSaveVersion();
            combatSaveVersion.InitializeForSave(Data.MetadataDatabase.Instance, this);
        }

        public void SetAudioFromSaveState() {
            // One-shot: the flag is cleared so the saved music state is applied only once per
            // load.
            if (HasAudioEventManagerData == false) {
                return;
            }
            HasAudioEventManagerData = false;
            AudioEventManager.SetMusicState((AudioState_Music_State) musicCurrentMusicState,
                (AudioSwitch_Mission_Status) musicCurrentMissionStatus, (AudioState_Player_State)musicCurrentPlayerState,false);
        }

        private void TriggerAutoSaving() {
            // Ironman campaigns skip this path entirely.
            if (BattleTechGame.Simulation != null && BattleTechGame.Simulation.IsIronmanCampaign) {
                return;
            }

            // Waits until the game has begun and CanSave passes, then makes one story restart save
            // and clears the request.
            if (NeedsStoryMissionStartSave
                && TurnDirector.GameHasBegun
                && CanSave(false)) {
                NeedsStoryMissionStartSave = false;

                Debug.Log("Creating restart point for story mission!");
                BattleTechGame.Save(BattleTech.Save.SaveGameStructure.SaveReason.COMBAT_SIM_STORY_MISSION_RESTART);
            }
        }

        public Team GetLoadedTeamByGUID(string GUID) {
            Debug.LogError(string.Format("Expected team with GUID {0} not found in loaded Combat State", GUID));
            return null;
        }
    }
}
