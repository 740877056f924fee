/*
 * A scene singleton that finds every EncounterLayerData below it and keeps at most one layer's
 * GameObject active at a time. It also keeps a name list with "NONE" in slot 0. In the editor,
 * Update makes sure that only one layer is active. During play, Start subscribes to the
 * contract-init and encounter-begin messages. InitializeContract activates the contract's layer
 * and then either starts it fresh or restores it from save in two passes. The second pass runs
 * once a DataManager load request finishes. Messages queued through the static
 * EnqueueLoadAwareMessage are published one per Update, and only while the DataManager is not
 * loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BattleTech.Rendering;
using BattleTech.Rendering.Mood;
using BattleTech.StringInterpolation;
using UnityEngine;
using ZENVORIA.Extensions;
using BattleTech.Serialization;
using fastJSON;

using BattleTech.Data;
using ZENVORIA.DebugConsole;
using ZENVORIA.Logging;
using BattleTech.Framework;

namespace BattleTech
{
    // attach as a component to a gameobject that encapsulates the top of your hiearchy containing level data.
    [ExecuteInEditMode]
    public class EncounterLayerParent : ZENVORIA.SceneSingletonBehavior<EncounterLayerParent>
    {
        /// <summary>
        /// Static logger shared by every instance, under the "EncounterLogic" channel.
        /// </summary>
        [NonSerialized, JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic");

        /// <summary>
        /// Assigned only in Start during play. Until then the message queue is never drained.
        /// </summary>
        private DataManager dataManager;

        /// <summary>
        /// Starts out empty, so the loops over it are harmless before the first
        /// UpdateEncounterLayerList call, which replaces it.
        /// </summary>
        private EncounterLayerData[] encounterLayerList = new EncounterLayerData[0];
        /// <summary>
        /// Always holds one more entry than encounterLayerList, so a name index equals the layer
        /// index plus one.
        /// </summary>
        private string[] encounterLayerNameList = new string[0];

        private MessageCenter messageCenter;
        /// <summary>
        /// The queue is static, so it is shared by all instances and keeps its messages across an
        /// instance's destruction.
        /// </summary>
        private static Queue<MessageCenterMessage> messageQueue = new Queue<MessageCenterMessage>();

        private ParticleSystem _dropPodVfxPrefab;
        public ParticleSystem DropPodVfxPrefab
        {
            get
            {
                // Filled on first use from the active terrain's TerrainGenerator biome, so an
                // active terrain with that component must exist. It is fetched again whenever the
                // cached object compares equal to null.
                if (_dropPodVfxPrefab == null)
                {
                    TerrainGenerator terrain = Terrain.activeTerrain.GetComponent<TerrainGenerator>();
                    _dropPodVfxPrefab = terrain.biome.dropPodVfxPrefab;
                }
                return _dropPodVfxPrefab;
            }
        }

        public GameObject dropPodLandedPrefab;

        public EncounterLayerData GetSelectedEncounterLayerData()
        {
            // Nothing is selected yet, so the first layer whose own GameObject is active gets
            // selected, and the others are deactivated. If no layer is active, the method returns
            // null.
            if (selectedEncounterLayerData == null)
            { // we don't have a valid selection yet - auto-select one
                UpdateEncounterLayerList();
                for (int i = 0; i < encounterLayerList.Length; i++)
                { // ensure we pick a valid one, if there are any
                    if (encounterLayerList[i].gameObject.activeSelf)
                    {
                        SelectEncounterLayerByIndex(i);
                        break;
                    }
                }
            }
            return selectedEncounterLayerData;
        }

        public EncounterLayerData GetLayerByGuid(string layerGuid)
        {
            // Searches the children again on each call, including inactive ones, and leaves the
            // cached list and the selection alone. The first guid match wins.
            EncounterLayerData[] layers = this.gameObject.GetComponentsInChildren<EncounterLayerData>(true);
            foreach (EncounterLayerData eyele in layers)
            {
                if (eyele.encounterObjectGuid == layerGuid)
                {
                    return eyele;
                }
            }
            return null;
        }

        public void ValidateAllLayers()
        {
            // Validate runs on each layer while that layer is the only active one, because
            // selecting a layer deactivates the rest. Afterwards the original selection is
            // restored. An original index of -1 leaves all layers inactive.
            int originalIndex = SelectedEncounterLayerIndex;
            EncounterLayerData[] layers = EncounterLayerList;
            for (int i = 0; i < layers.Length; i++)
            {
                EncounterLayerData encounterLayerDataToValidate = SelectEncounterLayerByIndex(i);
                // A new dictionary for each layer, so nothing collected while validating one layer
                // is seen by the next.
                Dictionary<string, EncounterObjectGameLogic> gameLogicObjects = new Dictionary<string, EncounterObjectGameLogic>();
                EncounterLayerParent.logger.Log("Validating layer " + encounterLayerDataToValidate.DisplayName, encounterLayerDataToValidate);
                LogValidationErrors(encounterLayerDataToValidate, encounterLayerDataToValidate.Validate(gameLogicObjects));
            }

            SelectEncounterLayerByIndex(originalIndex);
        }

        public void RevertEncounterLayerPrefabValues()
        {
            int originalIndex = SelectedEncounterLayerIndex;

            EncounterLayerData[] layers = EncounterLayerList;
            for (int i = 0; i < layers.Length; i++)
            {
                // Same select, act and restore pattern as ValidateAllLayers. Each layer is
                // reverted while it is the only active one.
                SelectEncounterLayerByIndex(i).RevertMyPrefabValues();
            }

            SelectEncounterLayerByIndex(originalIndex);
        }

        private void LogValidationErrors(EncounterLayerData encounterLayerData, List<EncounterObjectValidationEntry> validationErrorList)
        {
            // A clean layer gives one info line. Otherwise each entry is logged as an error, with
            // its own encounter object as the log context.
            if (validationErrorList.Count == 0)
            {
                EncounterLayerParent.logger.Log(encounterLayerData.DisplayName + " - No validation errors detected.", encounterLayerData);
            }
            else
            {
                for (int i = 0; i < validationErrorList.Count; i++)
                {
                    EncounterLayerParent.logger.LogError(encounterLayerData.DisplayName + " - " + validationErrorList[i].validationError, validationErrorList[i].encounterObject);
                }
            }
        }

        [SerializeField]
        private int selectedEncounterLayerIndex = 0;
        /// <summary>
        /// Not serialized, so after a reload it is null until a select call or
        /// GetSelectedEncounterLayerData fills it again.
        /// </summary>
        private EncounterLayerData selectedEncounterLayerData;

        public int SelectedEncounterLayerIndex
        {
            get
            {
                return selectedEncounterLayerIndex;
            }
        }

        public int SelectedEncounterLayerNameIndex
        {
            get
            {
                // For example, layer index 2 gives name index 3, and no selection (-1) gives 0,
                // the "NONE" entry.
                return selectedEncounterLayerIndex + 1;
            }
        }

        public string SelectedEncounterLayerGuid
        {
            get
            {
                if (selectedEncounterLayerData != null)
                {
                    return selectedEncounterLayerData.encounterObjectGuid;
                }
                else
                {
                    // An empty string stands for no selection.
                    return String.Empty;
                }
            }
        }

        public string[] EncounterLayerNameList
        {
            get
            {
                // Returns the live array, which is replaced on every UpdateEncounterLayerList
                // call.
                return encounterLayerNameList;
            }
        }

        public EncounterLayerData[] EncounterLayerList
        {
            get
            {
                return encounterLayerList;
            }
        }

        // set selected encounter layer by encounter layer name
        public EncounterLayerData SelectEncounterLayerByIndex(int index)
        {
            // The range check uses the list as it was before the refresh below. Any out-of-range
            // index, including -1 from the "NONE" name, selects nothing.
            if (index < 0 || index >= encounterLayerList.Length)
            {
                selectedEncounterLayerIndex = -1;
            }
            else
            {
                selectedEncounterLayerIndex = index;
            }

            // Cleared first, so the method returns null when no layer ends up selected.
            selectedEncounterLayerData = null;

            UpdateEncounterLayerList();
            for (int i = 0; i < encounterLayerList.Length; i++)
            {
                // Every layer is deactivated before the chosen one is switched on, so afterwards
                // exactly one layer is active, or none.
                encounterLayerList[i].gameObject.SetActive(false);
            }

            if (selectedEncounterLayerIndex >= 0)
            {
                encounterLayerList[selectedEncounterLayerIndex].gameObject.SetActive(true);
                selectedEncounterLayerData = encounterLayerList[selectedEncounterLayerIndex];
                // OverridePlots runs each time a layer is selected, not only the first time.
                selectedEncounterLayerData.OverridePlots();
            }
            return selectedEncounterLayerData;
        }

        public EncounterLayerData SelectEncounterLayerByNameIndex(int nameIndex)
        {

            // Name index 0 ("NONE") becomes -1 and selects nothing. Name index 3 selects layer 2.
            return SelectEncounterLayerByIndex(nameIndex - 1);
        }

        public EncounterLayerData SelectEncounterLayerByGuid(string guid)
        {
            // When no guid matches, every layer ends up inactive, the data is null and the index
            // reads 0 rather than -1.
            selectedEncounterLayerData = null;
            selectedEncounterLayerIndex = 0;

            UpdateEncounterLayerList();
            for (int i = 0; i < encounterLayerList.Length; i++)
            {
                encounterLayerList[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < encounterLayerList.Length; i++)
            {
                if (encounterLayerList[i].encounterObjectGuid == guid)
                {
                    selectedEncounterLayerData = encounterLayerList[i];
                    selectedEncounterLayerData.gameObject.SetActive(true);
                    selectedEncounterLayerIndex = i;
                    selectedEncounterLayerData.OverridePlots();
                    break;
                }
            }
            return selectedEncounterLayerData;
        }

        public void UpdateEncounterLayerList()
        {
            // Includes inactive children, because inactive layers still have to be listed and
            // switchable.
            encounterLayerList = GetComponentsInChildren<EncounterLayerData>(true);
            encounterLayerNameList = new string[encounterLayerList.Length + 1];
            // Slot 0 is reserved for "NONE", so layer i is named at slot i + 1.
            encounterLayerNameList[0] = "NONE";
            for (int i = 0; i < encounterLayerList.Length; i++)
            {
                encounterLayerNameList[i + 1] = encounterLayerList[i].name;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            // Runs only outside play mode. A failing refresh is logged with its stack trace
            // instead of being thrown out of Awake.
            if (Application.isPlaying == false)
            {
                try
                {
                    UpdateEncounterLayerList();
					
                    for (int i = 0; i < encounterLayerList.Length; i++)
                    {
                        if (encounterLayerList[i].gameObject.activeInHierarchy)
                        {
                            break;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    logger.LogError("UpdateEncounterLayerList Threw Exception " + e.Message + "\nStackTracke\n" + e.StackTrace);
                }
            }
        }

        private DebugConsole debugConsole;

        private void Start()
        {
            // Subscribes to the debug console's dump event once per instance. OnDestroy removes
            // the subscription.
            if (this.debugConsole == null)
            {
                debugConsole = DebugConsole.Instance;
                if (debugConsole != null)
                {
                    debugConsole.OnDumpFile += this.OnDumpFile;
                }
            }

            if (Application.isPlaying)
            {
                // Both references are needed before UpdateLoadAwareMessageQueue publishes
                // anything. Each handler removes its own subscription when it first runs.
                dataManager = UnityGameInstance.BattleTechGame.DataManager;
                messageCenter = UnityGameInstance.BattleTechGame.MessageCenter;
                messageCenter.AddSubscriber(MessageCenterMessageType.OnInitializeContract, new ReceiveMessageCenterMessage(InitializeContract));
                messageCenter.AddSubscriber(MessageCenterMessageType.OnEncounterBegin, new ReceiveMessageCenterMessage(OnEncounterBegin));
            }
        }

        private void OnDumpFile(string fullGenericPathAndFileName, string fileNameToReplace)
        {
            try
            {
                // Generate path and file name
                string fullPathAndFileName = fullGenericPathAndFileName.Replace(fileNameToReplace, "ContractInformation");

                // Get Data
                string data = GetContractData(MetadataDatabase.Instance);

                // Write to File
                File.WriteAllText(fullPathAndFileName, data);
            }
            catch (Exception e)
            {
                // Any failure while building or writing the dump is logged here and does not
                // propagate to the console.
                Debug.LogException(e, this);
            }
        }

        public void Update()
        {
            if (Application.isPlaying == false)
            {
                // In the editor this runs every frame: the layer list is refreshed and extra
                // active layers are switched off. During play, each frame publishes at most one
                // queued message.
                EnforceExactlyOneActiveLayer();
            }
            else
            {
                UpdateLoadAwareMessageQueue();
            }
        }

        /// <summary>
        /// Keeps the first active layer and, once a second active one turns up, reselects the first
        /// by guid, which deactivates all the others. For example, with A inactive, B active and C
        /// active, only B stays on. With zero or one active layer, nothing changes.
        /// </summary>
        private void EnforceExactlyOneActiveLayer()
        {
            this.UpdateEncounterLayerList();
            bool foundActiveLayer = false;
            EncounterLayerData encounterLayerToEmulate = null;

            // Prefabs will already have all game objects active and set one to inactive
            // This fixes it so when we switch layers, we only show one and hide the rest
            for (int i = 0; i < encounterLayerList.Length; i++)
            {
                if (encounterLayerList[i].gameObject.activeSelf)
                {
                    if (foundActiveLayer)
                    {
                        SelectEncounterLayerByGuid(encounterLayerToEmulate.encounterObjectGuid);
                        break;
                    }
                    else
                    {
                        foundActiveLayer = true;
                        encounterLayerToEmulate = encounterLayerList[i];
                    }
                }
            }
        }

        private void InitializeContract(MessageCenterMessage message)
        {
            // Cleared here so the lighting flag stays false until OnEncounterBegin arrives for
            // this contract.
            encounterBegan = false;

            UnityGameInstance.BattleTechGame.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnInitializeContract, new ReceiveMessageCenterMessage(InitializeContract));

            InitializeContractMessage initializeContractMessage = message as InitializeContractMessage;

            CombatGameState combat = initializeContractMessage.combat;

            Contract contract = combat.ActiveContract;
            string selectedLayer = contract.encounterObjectGuid;

            this.UpdateEncounterLayerList();

            // All layers are switched off before the contract's layer is found and switched on.
            foreach (var layer in encounterLayerList)
            {
                layer.gameObject.SetActive(false);
            }

            this.selectedEncounterLayerData = GetLayerByGuid(selectedLayer);

            // When the contract's guid matches no layer, the error is logged and initialization
            // stops with every layer inactive.
            if (this.selectedEncounterLayerData == null)
            {
                EncounterLayerParent.logger.LogError("no Encounter Layer" + selectedLayer);
                return;
            }
            else
            {
                this.selectedEncounterLayerData.gameObject.SetActive(true);
                // Needs a MapMetaDataExporter on this same GameObject.
                this.GetComponent<MapMetaDataExporter>().LoadMapMetaDataV2(combat.MapMetaData, selectedLayer, combat.DataManager);
            }

            EncounterLayerParent.logger.Log("init contract for layer data");
            // Selecting by guid sets the index, keeps this layer as the only active one and runs
            // OverridePlots.
            this.SelectEncounterLayerByGuid(selectedLayer);

            // The fog of war follows the combat's units from their spawn on, drawn by the map camera's fog renderer.
            combat.FogOfWarRenderer = FindObjectOfType<VisualFogOfWar>();
            ZENVORIA.LazySingletonBehavior<FogOfWar.FogOfWarView>.Instance.InitializeCombat(combat);

            // For a save load, dropships are spawned and WillLoadFromSave runs before AlwaysInit.
            // AlwaysInit runs on both paths.
            if (combat.IsLoadingFromSave)
            {
                this.selectedEncounterLayerData.SpawnDropshipsFromSave(combat);
                this.selectedEncounterLayerData.WillLoadFromSave();
            }

            this.selectedEncounterLayerData.AlwaysInit(combat);

            // Stored before GetContractData so that the logged report includes the override.
            contractOverride = contract.Override;

            logger.Log(GetContractData(MetadataDatabase.Instance));

            if (combat.IsLoadingFromSave)
            {
                logger.Log("Initializing from save!");
                this.InitializeFromSave(combat);
            }
            else
            {
                logger.Log("FirstTime Initialize");
                // Fresh start order: build the item registry, apply the override and team factions
                // when there is one, run ContractInitialize, then EncounterStart.
                this.selectedEncounterLayerData.BuildItemRegistry(initializeContractMessage.combat);
                if (contractOverride != null)
                {
                    this.selectedEncounterLayerData.ApplyContractOverride(contractOverride, false);
                    this.selectedEncounterLayerData.OverrideTeamFactions(contract.Override, combat.TurnDirector);
                }
                this.selectedEncounterLayerData.ContractInitialize();

                if (combat.DataManager.IsLoading)
                {
                    combat.MessageCenter.AddFiniteSubscriber(MessageCenterMessageType.DataManagerLoadCompleteMessage, (MessageCenterMessage loadCompleteMessage) =>
                    {
                        // While the DataManager is still loading, the handler does nothing and
                        // returns false. Once loading is done, it starts the encounter, queues the
                        // completion message and returns true.
                        if (combat.DataManager.IsLoading) return false;

                        FirstTimeInitialization();
                        // Queued rather than published, so it goes out from Update only when the
                        // DataManager is not loading.
                        EnqueueLoadAwareMessage(new InitializeContractCompleteMessage());
                        return true;
                    });
                }
                else
                {
                    FirstTimeInitialization();
                    EnqueueLoadAwareMessage(new InitializeContractCompleteMessage());
                }
            }
        }

        /// <summary>
        /// Build Metadata From Contract
        /// </summary>
        /// <param name="mdd"></param>
        /// <returns></returns>
        public string GetContractData(MetadataDatabase mdd)
        {
            // The report has a map section (version, UTC time, map, layer name), then the contract
            // override's unit data or an error line, then the layer's unit data. It dereferences
            // the selected layer, so a layer must be selected.
            StringBuilder sb = new StringBuilder();
            int indentLevel = 0;
            ContractOverride.AppendLine(sb, "----------------------- Map Data -----------------------", indentLevel);
            ContractOverride.AppendLabeledLine(sb, "Version Name", VersionInfo.GetFormattedName(), indentLevel);
            ContractOverride.AppendLabeledLine(sb, "Version Info", VersionInfo.GetFormattedInfo(), indentLevel);
            // The "g" format gives the current culture's short date and short time.
            ContractOverride.AppendLabeledLine(sb, "UTD Date/Time", System.DateTime.UtcNow.ToString("g"), indentLevel);
            ContractOverride.AppendLabeledLine(sb, "Map", MapMetaDataExporter.GetMapName(), indentLevel);
            ContractOverride.AppendLabeledLine(sb, "EncounterLayer", selectedEncounterLayerData.DisplayName, indentLevel);
            sb.AppendLine();
            ContractOverride.AppendLine(sb, "--------------------- Contract Data --------------------", indentLevel);
            if (contractOverride != null)
            {
                contractOverride.GetSelectedUnitData(sb, 0);
            }
            else
            {
                ContractOverride.AppendLabeledLine(sb, "ERROR", "No Contract Override Specified", indentLevel);
            }
            ContractOverride.AppendLine(sb, "---------------------- Layer Data ----------------------", indentLevel);
            this.selectedEncounterLayerData.GetSelectedUnitData(mdd, sb, 0);
            return sb.ToString();
        }

        private void InitializeFromSave(CombatGameState combat)
        {
            InitFromSavePassOne(combat);
        }

        private void InitFromSavePassOne(CombatGameState combat)
        {
            // its really important to make sure everyone in the item registry is accounted for:
            ItemRegistry itemRegistry = combat.ItemRegistry;
            this.selectedEncounterLayerData.BuildItemRegistry(combat);
            this.selectedEncounterLayerData.ContractInitialize();
            // this loads all the save data, including pathing data, unit data, team data
            this.selectedEncounterLayerData.SaveGameDeserialize(combat.SelectedEncounterLayerDataBytes, combat.ActiveContract.Override);
            itemRegistry.Nuclear();
            // glue any spare object rendering logic back into the item registry
            this.selectedEncounterLayerData.FromSaveBuildItemRegistry();
            itemRegistry.InitFromSave(combat);

            // Pass two runs in this callback, once the request finishes loading. EncounterResume
            // gets the request before ProcessRequests starts it.
            LoadRequest loadRequest = combat.DataManager.CreateLoadRequest(delegate (LoadRequest request)
            {
                Debug.Log("DataManager done loading");
                InitFromSavePassTwo(combat);
            }, false);

            this.selectedEncounterLayerData.EncounterResume(loadRequest);
            loadRequest.ProcessRequests(1000u);
        }

        private void InitFromSavePassTwo(CombatGameState combat)
        {
            // Pass two runs in this order: layer data on the combat, teams, buildings, actors,
            // visibility, pathing, lances, dialogues and finally the queued messages.
            combat.SetEncounterLayerData(selectedEncounterLayerData);
            // let the teams initialize
            foreach (Team team in combat.Teams)
            {
                team.InitFromSave();
            }

            // make sure everyone gets their gamereps to get the lighting setup
            foreach (ICombatant combatant in combat.GetAllMiscCombatants())
            {
                // Buildings get their save state and, if already dead, their death visuals. Any
                // other combatant is only logged as a warning.
                Building building = combatant as Building;
                if (building != null)
                {
                    this.selectedEncounterLayerData.InitBuildingFromSave(building);
                    if (building.HasHandledDeath)
                    {
                        building.GameRep.HandleDeath(building.DeathMethod, building.DeathLocation);
                    }
                }
                else
                {
                    if (combatant == null)
                    {
                        Debug.LogWarning("NULL COMBATANT");
                    }
                    else
                    {
                        Debug.LogWarning("Unexpected Combatant " + combatant.GetType().Name);
                    }
                }
            }

            foreach (AbstractActor unit in combat.AllActors)
            {
                // The yaw is read before InitFromSave and Init, then passed to Init, so the unit
                // keeps its saved facing.
                float currentRotation = unit.CurrentRotation.eulerAngles.y;
                Mech mech = unit as Mech;
                Vehicle vehicle = unit as Vehicle;
                Turret turret = unit as Turret;
                unit.InitFromSave(UnityGameInstance.BattleTechGame.DataManager);
                unit.Init(unit.CurrentPosition, currentRotation, unit.thisUnitChecksEncounterCells);
                unit.InitGameRep(null);
                unit.SecondaryInit();

                // Death visuals are applied after InitGameRep has created the representations.
                // Mechs use HandleDeathOnLoad; vehicles and turrets go through their game rep.
                if (mech != null && mech.HasHandledDeath)
                {
                    mech.HandleDeathOnLoad();
                }
                else if (vehicle != null && vehicle.HasHandledDeath)
                {
                    vehicle.GameRep.HandleDeath(vehicle.DeathMethod, vehicle.DeathLocation);
                }
                else if (turret != null && turret.HasHandledDeath)
                {
                    turret.GameRep.HandleDeath(turret.DeathMethod, turret.DeathLocation);
                }
            }

            // Visibility is rebuilt only for living actors, after every actor has its position and
            // rep, against the important combatants.
            List<AbstractActor> livingActors = combat.GetAllLivingActors();
            var miscCombatants = combat.GetAllImporantCombatants();
            for (int i = 0; i < livingActors.Count; i++)
            {
                livingActors[i].RebuildVisibilityCache(miscCombatants);
            }

            foreach (AbstractActor unit in combat.AllActors)
            {
                unit.ResetPathing(false);   // need to calculate all pathing after unit location has been set
            }

            foreach (Team team in combat.Teams)
            {
                foreach (Lance lance in team.lances)
                {
                    lance.InitFromSave();
                }
            }

            // Dialogue logic is reinitialized from save; every other encounter object is skipped.
            this.selectedEncounterLayerData.OperateOnAllEncounterObjectGameLogic((EncounterObjectGameLogic eogl) =>
            {
                DialogueGameLogic dialogue = (eogl as DialogueGameLogic);
                if (dialogue == null)
                    return;
                dialogue.InitializeFromSave();
            });

            if (combat.TurnDirector.IsInterleaved)
            {
                // Queued before the completion message, and the queue is first-in first-out, so it
                // is published first.
                EnqueueLoadAwareMessage(new InterleaveChangedMessage());
            }

            EnqueueLoadAwareMessage(new InitializeContractCompleteMessage());
        }

        private void FirstTimeInitialization()
        {
            // A fresh start calls EncounterStart on the selected layer.
            this.selectedEncounterLayerData.EncounterStart();
        }

        private void OnEncounterBegin(MessageCenterMessage message)
        {
            // Unsubscribes so that only the first encounter-begin message sets the flag.
            UnityGameInstance.BattleTechGame.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnEncounterBegin, new ReceiveMessageCenterMessage(OnEncounterBegin));
            encounterBegan = true; // used to control initial lighting so we don't get bright flashes before the level is ready to be rendered
        }

        protected override void OnDestroy()
        {
            // The static flag is reset so the next scene starts with encounterBegan false.
            encounterBegan = false;
            base.OnDestroy();

            if (this.debugConsole != null)
            {
                this.debugConsole.OnDumpFile -= this.OnDumpFile;
                this.debugConsole = null;
            }
        }

        private void GenerateUnitsComplete(ContractOverride contractOverride)
        {
            // Applies the override with the same false argument that InitializeContract uses.
            this.selectedEncounterLayerData.ApplyContractOverride(contractOverride, false);
        }

        public static bool showTagsInGame = false;
        [NonSerialized, JsonIgnore]
        public ContractOverride contractOverride = null;

        public byte[] GetBytesForSaveGame()
        {
            // BeforeSave runs before serialization. Only the selected layer is serialized, with
            // the save-game target and the HAS_ANY mask, so a layer must be selected.
            selectedEncounterLayerData.BeforeSave();
            return Serializer.Serialize<EncounterLayerData>(this.selectedEncounterLayerData, SerializationTarget.SaveGame, TargetMaskOperation.HAS_ANY);
        }

        public void UpdateAllEncounterLayerVersionMetaData()
        {
            UpdateEncounterLayerList();
            for (int i = 0; i < this.EncounterLayerList.Length; i++)
            {
                this.EncounterLayerList[i].UpdateEncounterLayerVersionMetaData();
            }
            logger.Log("Update Encounter Layer Version Meta Data - Complete");
        }

        public int GetMessageQueueCount()
        {
            // Returns 0 instead of throwing if the static queue is ever null.
            if (messageQueue == null)
            {
                return 0;
            }
            return messageQueue.Count;
        }

        [NonSerialized, JsonIgnore]
        public static bool encounterBegan = false;

        private void UpdateLoadAwareMessageQueue()
        {
            // Publishes at most one message per call. Nothing is dequeued while references are
            // missing, the queue is empty or the DataManager is loading.
            if (messageCenter == null || dataManager == null) return;
            if (messageQueue.Count == 0 || dataManager.IsLoading) return;
            messageCenter.PublishMessage(messageQueue.Dequeue());
        }

        public static void EnqueueLoadAwareMessage(MessageCenterMessage message)
        {
            // Static, so any code can queue a message without an instance. It waits until a
            // playing instance drains it.
            messageQueue.Enqueue(message);
        }
    }
}
