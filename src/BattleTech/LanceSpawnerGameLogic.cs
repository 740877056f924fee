/*
 * Runs one lance spawner in an encounter. It registers a Lance for its team and pushes team,
 * lance, behaviour-tree and tag settings down to its child unit spawn points. It reacts to
 * TriggerSpawn, OnEncounterBegin and dropship drop-off messages by spawning units and then playing
 * the chosen arrival style: instantaneous, drop pods or a Leopard dropship. Completion callbacks
 * from the spawn points are counted until every unit has finished; only then are the danger
 * markers cleared and the animation-complete message posted. The normal order is
 * BuildItemRegistry, then ContractInitialize, then OnEnterActive, then spawning. Save and Load
 * must read and write the same fields in the same order, and AfterLoad restores the drop-pod
 * visuals and danger painting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Serialization;
using fastJSON;
using FogOfWar;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("LanceSpawnerGameLogic")]
    public class LanceSpawnerGameLogic : EncounterObjectGameLogic, IAIOrderListContainer
    {
        /// <summary>
        /// Cached dropship reached through LeopardInstance; it stays null until it is looked up or
        /// spawned.
        /// </summary>
        private DropshipGameLogic _leopardInstance;

        [SerializableMember(SerializationTarget.All)]
        public bool spawnUnitsOnActivation = true;

        /// <summary>
        /// GUID of the team whose units this spawner creates; ContractInitialize passes it to every
        /// spawn point.
        /// </summary>
        [ReadOnly] public string teamDefinitionGuid;

        [SerializableMember(SerializationTarget.All)]
        [Tooltip("Spawning from a flying in leopard dropship isn't coded yet.")]
        public SpawnUnitMethodType spawnMethod;

        [SerializableMember(SerializationTarget.All)]
        [Tooltip("If using a dropship to animate, will it be Angled like normal or use the new Vertical animations?")]
        public DropshipAnimationStyle dropshipAnimationStyle;

        [SerializableMember(SerializationTarget.All)]
        public bool autoPaintDangerousLocationForDroppods = true;

        /// <summary>
        /// Saved so AfterLoad can repaint the drop-pod danger markers that were showing when the
        /// game was saved.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        private bool isDangerousLocationPainted;

        [Tooltip("If you want the units that get spawned to immediately act when they spawn, check this box. Useful for ambushes and betrayals.")]
        [SerializableMember(SerializationTarget.All)]
        public bool triggerInterruptPhaseOnSpawn;

        [SerializableMember(SerializationTarget.All)]
        public TagSet spawnEffectTags = new TagSet(BattletechConstants.SpawnEffectTags);

        [SerializableMember(SerializationTarget.All)]
        public BehaviorTreeIDEnum behaviorTree = BehaviorTreeIDEnum.CoreAITree;

        [SerializableMember(SerializationTarget.All)]
        public AIOrderList aiOrderList = new AIOrderList();

        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public LanceVersion lanceVersion;

        /// <summary>
        /// Index of the lance definition picked in the editor; nothing else in this class reads it.
        /// </summary>
        [HideInInspector] public int lanceDefIndex;

        [HideInInspector]
        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        public string lanceDefId;

        [HideInInspector]
        [ContractTemplateExport]
        [Tooltip("This is used to select a difficulty for dynamically generated lance. This difficulty is inherited from the difficulty of the selected contract.")]
        public int lanceDifficulty;

        [HideInInspector]
        [Tooltip("This is used by the contract to adjust the base difficulty of the contract.")]
        public int difficultyAdjustment;

        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.None)]
        public LanceSpawnerRef[] alertLanceList = new LanceSpawnerRef[0];

        [HideInInspector]
        [SerializableMember(SerializationTarget.All)]
        public TagSet lanceTagSet = new TagSet(BattletechConstants.LanceTags);

        [HideInInspector]
        [SerializableMember(SerializationTarget.All)]
        public TagSet excludedLanceTagSet = new TagSet(BattletechConstants.LanceTags);

        [HideInInspector]
        [ContractTemplateExport]
        public int lanceCost;

        /// <summary>
        /// Set only by BuildItemRegistry to "&lt;encounterObjectGuid&gt;.Lance"; it stays empty
        /// when the spawner has no team or the combat is loaded from a save.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private string lanceGuid = string.Empty;

        /// <summary>
        /// When set, OnUnitSpawnComplete alerts the whole lance once the last unit has spawned.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool alertLanceOnSpawn;

        /// <summary>
        /// True from a spawn trigger until the arrival finishes; while it is true,
        /// GetCameraFocusPosition ignores the live units.
        /// </summary>
        [NonSerialized] public bool isSpawning;
        /// <summary>
        /// Counts drop-pod completions against totalUnitsDropPodAnimating; StartDropPodAnimation
        /// resets both.
        /// </summary>
        private int unitDropPodAnimationsComplete;
        private int totalUnitsDropPodAnimating;

        /// <summary>
        /// Half-extents of the dropship outline drawn in OnDrawGizmosSelected: 64 to each side and
        /// 128 forward and back.
        /// </summary>
        private readonly Vector3 leopardGizmoDimensions = new Vector3(64, 48, 128);
        private readonly Vector3 leopardGizmoOffset = new Vector3(0, 24, 24);
        /// <summary>
        /// Seconds between drop-pod landings: the pod at index i starts after i * 0.75 s, so the
        /// fourth pod waits 2.25 s.
        /// </summary>
        private const float timeBetweenDropPods = .75f;
        /// <summary>
        /// Non-null only while a drop-pod sequence runs; it keeps a second StartDropPodAnimation
        /// from starting another sequence.
        /// </summary>
        private GenericAnimationSequence dropPodAnimationSequence = null;

        /// <summary>
        /// Sentinel values compared against lanceDefId by IsManual and IsTagged.
        /// </summary>
        [JsonIgnore] public static readonly string LanceDef_Manual = "Manual";
        [JsonIgnore] public static readonly string LanceDef_Tagged = "Tagged";

        /// <summary>
        /// Looks the dropship up lazily in the item registry under
        /// "&lt;encounterObjectGuid&gt;.Dropship", so a spawner "abc" looks for "abc.Dropship". A
        /// failed lookup is not cached, so the next access searches again.
        /// </summary>
        private DropshipGameLogic LeopardInstance
        {
            get
            {
                if (_leopardInstance != null)
                {
                    return _leopardInstance;
                }

                var dropshipGuid = GetDropshipGuid(encounterObjectGuid);
                var gameItem = Combat.ItemRegistry.GetItemByGUID(dropshipGuid);
                // A direct cast: a registry item under this GUID that is not a DropshipGameLogic
                // throws here instead of returning null.
                _leopardInstance = (DropshipGameLogic) gameItem;
                return _leopardInstance;
            }

            set => _leopardInstance = value;
        }

        public LanceSpawnerGameLogic()
        {
        }

        public bool IsManual => lanceDefId == LanceDef_Manual;

        public bool IsTagged => lanceDefId == LanceDef_Tagged;

        public string GetName()
        {
            return DisplayName;
        }

        public AIOrderList GetAIOrderList()
        {
            return aiOrderList;
        }

        public string LanceGuid => lanceGuid;

        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.DoNotInstantiate | ArraySerializationOptions.MatchElements
        )]
        public UnitSpawnPointGameLogic[] unitSpawnPointGameLogicList
        {
            get => GetDirectChildArray<UnitSpawnPointGameLogic>(this, false);
        }

        [HideInInspector]
        public int unitSpawnerCount
        {
            get => unitSpawnPointGameLogicList.Length;
        }

        public static string GetDropshipGuid(string lanceSpawnerGuid)
        {
            return string.Format("{0}.Dropship", lanceSpawnerGuid);
        }

        /// <summary>
        /// Removes every ".Dropship" in the string, so "abc.Dropship" gives "abc".
        /// </summary>
        public static string GetLanceSpawnerGuidFromDropshipGuid(string dropshipGuid)
        {
            return dropshipGuid.Replace(".Dropship", "");
        }

        public override TaggedObjectType Type => TaggedObjectType.LanceSpawner;

        /// <summary>
        /// Averages the positions of the live units when no spawn is running, otherwise the spawn
        /// points' focus positions, and otherwise falls back to this object's own Position. Live
        /// units at (0,0,0) and (10,0,0) give (5,0,0).
        /// </summary>
        public override Vector3 GetCameraFocusPosition()
        {
            // attempt to focus on the live units
            var totalPos = Vector3.zero;
            var numPositions = 0f;
            var spawnPoints = unitSpawnPointGameLogicList;
            if (!isSpawning)
            {
                for (int i = 0; i < spawnPoints.Length; i++)
                {
                    // Dead units and spawn points that have never spawned are skipped, so they do
                    // not pull the average.
                    var unit = spawnPoints[i].GetLastSpawnedUnit();
                    if (unit != null && !unit.IsDead)
                    {
                        numPositions++;
                        totalPos += unit.CurrentPosition;
                    }
                }
            }

            if (numPositions > 0f)
            {
                totalPos /= numPositions;
                return totalPos;
            }

            // nothing spawned, focus on spawn points
            numPositions = 0f;
            totalPos = Vector3.zero;
            for (int i = 0; i < spawnPoints.Length; i++)
            {
                UnitSpawnPointGameLogic spawnPoint = spawnPoints[i];
                numPositions++;
                totalPos += spawnPoint.GetCameraFocusPosition();
            }

            if (numPositions > 0)
            {
                totalPos /= numPositions;
            }
            else
            {
                // just focus on the position
                totalPos = Position;
            }

            return totalPos;
        }

        /// <summary>
        /// Adds spawner-level checks to the base results and to the results of every child spawn
        /// point, AI order and alert lance reference.
        /// </summary>
        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            var validationResult =
                new List<EncounterObjectValidationEntry>(base.Validate(encounterObjectDict));

            bool teamGuidIsValid = true;

            // Needs an EncounterLayerData ancestor; a selected team index of 0 counts as no team
            // chosen.
            var selectedTeamIndex =
                GetComponentsInParent<EncounterLayerData>(true)[0].GetSelectedTeamIndex(teamDefinitionGuid);
            teamGuidIsValid = selectedTeamIndex != 0;

            if (!Enum.IsDefined(typeof(BehaviorTreeIDEnum), behaviorTree))
            {
                var entry = EncounterObjectValidationEntry.CanNotBeSpecificValue(this, name, "behaviorTree",
                    behaviorTree.ToString());
                validationResult.Add(entry);
            }

            if (string.IsNullOrEmpty(teamDefinitionGuid) || !teamGuidIsValid)
            {
                validationResult.Add(new EncounterObjectValidationEntry
                {
                    encounterObject = this,
                    validationError = string.Format("LanceSpawner [{0}] needs to select a team.", name)
                });
            }

            var units = unitSpawnPointGameLogicList;
            foreach (var unitSpawnPoint in units)
            {
                validationResult.AddRange(unitSpawnPoint.Validate(encounterObjectDict));
            }

            for (int i = 0; i < aiOrderList.Count; i++)
            {
                if (aiOrderList[i] == null)
                {
                    validationResult.Add(new EncounterObjectValidationEntry
                    {
                        encounterObject = this,
                        validationError = string.Format("LanceSpawner [{0}] has a null AI Order.", name)
                    });
                    // A null order is reported and skipped, because calling Validate on it would
                    // throw.
                    continue;
                }

                validationResult.AddRange(aiOrderList[i].Validate(encounterObjectDict, this));
            }

            // A V1 lance may only use instantaneous spawning; any other spawn method is reported.
            if (lanceVersion == LanceVersion.V1 && spawnMethod != SpawnUnitMethodType.Instantaneous)
            {
                validationResult.Add(new EncounterObjectValidationEntry
                {
                    encounterObject = this,
                    validationError = string.Format("LanceSpawner [{0}] needs to be upgraded before selecting different spawn methods.", name)
                });
            }

            for (int i = 0; i < alertLanceList.Length; i++)
            {
                var sharedLanceRef = alertLanceList[i];
                if (sharedLanceRef == null)
                {
                    var entry = EncounterObjectValidationEntry.MissingRequiredField(this, DisplayName,
                        string.Format("Alert Lance [{0}]", i));
                    validationResult.Add(entry);
                    continue;
                }

                validationResult.AddRange(sharedLanceRef.Validate(encounterObjectDict, this, DisplayName,
                    "lanceSpawnerRef." + i));
            }

            return validationResult;
        }

        public void UpgradeLanceVersion()
        {
        }

        public static string GetLanceGuid(string lanceSpawnerGuid)
        {
            return string.Format("{0}.Lance", lanceSpawnerGuid);
        }

        public Lance GetLance()
        {
            return Combat.ItemRegistry.GetItemByGUID<Lance>(GetLanceGuid(encounterObjectGuid));
        }

        /// <summary>
        /// Registers the child spawn points first, then, on a fresh combat with a team set, creates
        /// the lance, registers it and adds it to the team. On a save load the lance and lanceGuid
        /// come from the save instead.
        /// </summary>
        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);

            // build registries for all unit spawn points
            foreach (var unitSpawn in unitSpawnPointGameLogicList)
            {
                unitSpawn.BuildItemRegistry(combat);
            }

            if (!combat.IsLoadingFromSave && !string.IsNullOrEmpty(teamDefinitionGuid))
            {
                var team = Combat.TurnDirector.GetTurnActorByUniqueId(teamDefinitionGuid) as Team;
                // The team's name becomes an encounter tag; ContractInitialize later copies it
                // onto the lance and the spawn points.
                this.encounterTags.Add(team.Name);
                var lance = new Lance(team, alertLanceList);
                lanceGuid = GetLanceGuid(this.encounterObjectGuid);
                lance.lanceGuid = lanceGuid;
                Combat.ItemRegistry.AddItem(lance);
                team.lances.Add(lance);
            }
        }

        /// <summary>
        /// Skipped on a save load. Otherwise it tags the lance, prepares the assets for the spawn
        /// method and configures every spawn point. The team, lance GUID and behaviour tree are set
        /// before each point's own ContractInitialize; the tags and interrupt flag are added after
        /// it.
        /// </summary>
        public override void ContractInitialize()
        {
            base.ContractInitialize();

            if (Combat.IsLoadingFromSave)
            {
                return;
            }

            if (!string.IsNullOrEmpty(lanceGuid))
            {
                Combat.ItemRegistry.GetItemByGUID<Lance>(lanceGuid).SetTags(encounterTags);
            }

            switch (spawnMethod)
            {
                case SpawnUnitMethodType.DropPod:
                    EnsureLandedDropPodPrefab();
                    break;

                case SpawnUnitMethodType.ViaLeopardDropship:
                    EnsureLeopardDropship();
                    break;

                default:
                    break;
            }

            var unitSpawnPoints = unitSpawnPointGameLogicList;
            for (int i = 0; i < unitSpawnPoints.Length; i++)
            {
                unitSpawnPoints[i].SetTeamDefinitionGuid(teamDefinitionGuid);
                unitSpawnPoints[i].SetLanceGuid(lanceGuid);
                unitSpawnPoints[i].SetBehaviorTree(behaviorTree);
                unitSpawnPoints[i].ContractInitialize();
                unitSpawnPoints[i].encounterTags.AddRange(encounterTags);
                unitSpawnPoints[i].spawnEffectTags.AddRange(spawnEffectTags);
                unitSpawnPoints[i].triggerInterruptPhaseOnSpawn = triggerInterruptPhaseOnSpawn;
            }

            if (IsTagged)
            {
                InitializeTaggedLance();
            }

            if (spawnMethod == SpawnUnitMethodType.DropPod && autoPaintDangerousLocationForDroppods)
            {
                // Needs an EncounterChunkGameLogic ancestor. A chunk that starts controlled by the
                // contract gets no markers yet; any other starting status paints them right away.
                if (GetComponentInParent<EncounterChunkGameLogic>().startingStatus ==
                    EncounterObjectStatus.ControlledByContract)
                {
                    PaintDangerousLocationForDroppods(false);
                }
                else
                {
                    PaintDangerousLocationForDroppods(true);
                }
            }
        }

        /// <summary>
        /// Spawns the flyby dropship only when none is cached or registered, so repeated spawn
        /// triggers reuse one dropship.
        /// </summary>
        private void EnsureLeopardDropship()
        {
            if (LeopardInstance == null)
            {
                LeopardInstance = DropshipGameLogic.SpawnDropshipForFlyby(Combat, transform, encounterObjectGuid,
                    GetDropshipGuid(encounterObjectGuid),
                    false, teamDefinitionGuid, dropshipAnimationStyle);
            }
        }

        /// <summary>
        /// Records the state for saving and forwards it to every spawn point.
        /// </summary>
        public void PaintDangerousLocationForDroppods(bool isDangerous)
        {
            isDangerousLocationPainted = isDangerous;
            foreach (var spawnPoint in unitSpawnPointGameLogicList)
            {
                spawnPoint.PaintDangerousLocationForDropPod(isDangerous);
            }
        }

        public override bool ShouldLogUnitData()
        {
            return true;
        }

        /// <summary>
        /// Adds this spawner's lance ID and tag sets to the base unit report, one indent level
        /// deeper.
        /// </summary>
        public override void GetSelectedUnitData(MetadataDatabase mdd, StringBuilder stringBuilder, int indentLevel)
        {
            base.GetSelectedUnitData(mdd, stringBuilder, indentLevel);

            ++indentLevel;

            ContractOverride.AppendLabeledLine(stringBuilder, "Actual Lance", lanceDefId, indentLevel);
            ContractOverride.AppendLabeledLine(stringBuilder, "Lance Tags", lanceTagSet, indentLevel);
            ContractOverride.AppendLabeledLine(stringBuilder, "Excluded Lance Tags", excludedLanceTagSet, indentLevel);
            ContractOverride.AppendLabeledLine(stringBuilder, "Spawn Effect Tags", spawnEffectTags, indentLevel);
        }

        /// <summary>
        /// Registers the three message handlers with messageMemory; SubscribeToMessages then turns
        /// the actual subscriptions on or off.
        /// </summary>
        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);

            messageMemory.TrackMethod(MessageCenterMessageType.OnEncounterBegin,
                OnEncounterBegin);
            messageMemory.TrackMethod(MessageCenterMessageType.OnDropshipDropoffUnits,
                OnDropshipDropoffUnits);
            messageMemory.TrackMethod(MessageCenterMessageType.TriggerSpawn,
                OnTriggerSpawn);
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            // OnEncounterBegin is subscribed only before the game has begun; after that the
            // message has already passed.
            if (!Combat.TurnDirector.GameHasBegun)
            {
                messageMemory
                    .Subscribe(MessageCenterMessageType.OnEncounterBegin, OnEncounterBegin, shouldAdd);
            }

            messageMemory
                .Subscribe(MessageCenterMessageType.TriggerSpawn,
                    OnTriggerSpawn, shouldAdd);
            messageMemory
                .Subscribe(MessageCenterMessageType.OnDropshipDropoffUnits,
                    OnDropshipDropoffUnits, shouldAdd);
            base.SubscribeToMessages(shouldAdd);
        }

        /// <summary>
        /// True as soon as any child spawn point has a unit queued; an empty child list gives
        /// false.
        /// </summary>
        public bool HasUnitToSpawn()
        {
            var unitSpawnList = unitSpawnPointGameLogicList;
            for (int i = 0; i < unitSpawnList.Length; i++)
            {
                var spawnPoint = unitSpawnList[i];
                if (spawnPoint.HasUnitToSpawn)
                {
                    // Has a unit to spawn
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Ignores messages for other spawners and spawners with nothing queued. Otherwise it marks
        /// spawning, picks off-screen placement for drop pods and dropships, and starts the spawn.
        /// Once the encounter is initialized it also plays a music cue for a friendly or an enemy
        /// team.
        /// </summary>
        protected virtual void OnTriggerSpawn(MessageCenterMessage message)
        {
            var triggerSpawn = message as TriggerSpawn;
            if (triggerSpawn == null || triggerSpawn.affectedObjectGuid != encounterObjectGuid ||
                !HasUnitToSpawn())
            {
                return;
            }

            var useOffscreenSpawning = false;
            isSpawning = true;
            switch (spawnMethod)
            {
                case SpawnUnitMethodType.ViaLeopardDropship:
                    // Units are placed off-screen so the dropship or drop-pod animation can bring
                    // them in later.
                    useOffscreenSpawning = true;
                    EnsureLeopardDropship();
                    break;

                case SpawnUnitMethodType.DropPod:
                    useOffscreenSpawning = true;
                    break;

                default:
                    break;
            }

            SpawnUnits(useOffscreenSpawning);

            // Before the encounter is initialized no music cue plays; neutral teams get none at
            // any time.
            if (encounterInitialized)
            {
                var team = Combat.TurnDirector.GetTurnActorByUniqueId(teamDefinitionGuid) as Team;
                if (team == null)
                {
                    return;
                }

                var playerTeam = Combat.LocalPlayerTeam;
                if (team.IsFriendly(playerTeam))
                {
                    AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat",
                        "friendly_reinforcements");
                    return;
                }

                if (team.IsEnemy(playerTeam))
                {
                    AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat",
                        "new_enemy_wave");
                    return;
                }
            }
        }

        /// <summary>
        /// Every point is marked in progress before any spawn starts. A completion callback from
        /// one point therefore still sees the others pending and does not finish the lance early.
        /// </summary>
        protected virtual void SpawnUnits(bool offScreen)
        {
            var unitSpawnPointList = unitSpawnPointGameLogicList;
            for (int i = 0; i < unitSpawnPointList.Length; i++)
            {
                var spawnPoint = unitSpawnPointList[i];
                spawnPoint.MarkUnitSpawnInProgress();
            }

            for (int i = 0; i < unitSpawnPointList.Length; i++)
            {
                var spawnPoint = unitSpawnPointList[i];
                spawnPoint.SpawnUnit(offScreen, OnUnitSpawnComplete);
            }
        }

        /// <summary>
        /// Callback from each spawn point. It returns until no point is spawning or marked in
        /// progress, so the finishing steps run once per spawn wave.
        /// </summary>
        private void OnUnitSpawnComplete()
        {
            bool someonesStillSpawning = false;
            UnitSpawnPointGameLogic[] unitSpawnPointList = unitSpawnPointGameLogicList;
            for (int i = 0; i < unitSpawnPointList.Length; i++)
            {
                UnitSpawnPointGameLogic spawnPoint = unitSpawnPointList[i];
                if (!spawnPoint.IsSpawning && !spawnPoint.unitSpawnInProgress)
                {
                    continue;
                }

                someonesStillSpawning = true;
                break;
            }

            if (someonesStillSpawning)
            {
                return;
            }

            if (autoPaintDangerousLocationForDroppods)
            {
                PaintDangerousLocationForDroppods(false);
            }

            // Instantaneous spawns end here. Dropship and drop-pod arrivals start only after the
            // encounter has begun; before that OnEncounterBegin starts them.
            if (spawnMethod == SpawnUnitMethodType.Instantaneous)
            {
                EncounterLayerParent.EnqueueLoadAwareMessage(
                    new DropshipAnimationCompleteMessage(GetDropshipGuid(encounterObjectGuid)));
                isSpawning = false;
            }
            else if (spawnMethod == SpawnUnitMethodType.ViaLeopardDropship &&
                     EncounterLayerParent.encounterBegan)
            {
                this.LeopardInstance.StartDropoff();
            }
            else if (spawnMethod == SpawnUnitMethodType.DropPod &&
                     EncounterLayerParent.encounterBegan)
            {
                StartDropPodAnimation();
            }

            if (alertLanceOnSpawn)
            {
                GetLance()
                    .AlertLance(true);
            }

            // Passive team effects wait for an initialized and begun encounter; OnEncounterBegin
            // applies them for lances spawned earlier.
            if (!encounterInitialized || !EncounterLayerParent.encounterBegan)
            {
                return;
            }

            InitEffectsOnSpawnedUnits();
        }

        public override void OnStarting()
        {
            base.OnStarting();
        }

        /// <summary>
        /// AI orders go to the lance only when its AI team thinks on this machine. Then every spawn
        /// point is activated and, if spawnUnitsOnActivation is set, a spawn is triggered directly
        /// with a locally built TriggerSpawn.
        /// </summary>
        public override void OnEnterActive()
        {
            var team = Combat.TurnDirector.GetTurnActorByUniqueId(teamDefinitionGuid) as Team;
            if (team is AITeam && ((AITeam) team).ThinksOnThisMachine)
            {
                Lance lance = team.GetLanceByUID(lanceGuid);
                for (int i = 0; i < aiOrderList.Count; i++)
                {
                    lance.IssueAIOrder(aiOrderList[i]);
                }
            }

            var unitSpawnList = unitSpawnPointGameLogicList;
            for (int i = 0; i < unitSpawnList.Length; i++)
            {
                var spawnPoint = unitSpawnList[i];
                // The spawn points copy the spawner's flag before they are activated, so they
                // follow the same activation rule.
                spawnPoint.spawnUnitsOnActivation = spawnUnitsOnActivation;
                spawnPoint.SetState(EncounterObjectStatus.Active);
            }

            base.OnEnterActive();
            if (spawnUnitsOnActivation)
            {
                var triggerSpawn = new TriggerSpawn(encounterObjectGuid);
                OnTriggerSpawn(triggerSpawn);
            }
        }

        /// <summary>
        /// Fires once: the subscription is removed first. Units spawned on activation before the
        /// game began get their effects and their arrival animation here.
        /// </summary>
        private void OnEncounterBegin(MessageCenterMessage message)
        {
            messageMemory.RemoveSubscription(MessageCenterMessageType.OnEncounterBegin,
                OnEncounterBegin);
            if (spawnUnitsOnActivation && IsStatusActive)
            {
                InitEffectsOnSpawnedUnits();
                if (spawnMethod == SpawnUnitMethodType.ViaLeopardDropship)
                {
                    // Clearing the flag stops a later OnEnterActive from triggering a spawn again,
                    // and the spawn points no longer inherit it.
                    spawnUnitsOnActivation = false;
                    LeopardInstance.StartDropoff();
                }
                else if (spawnMethod == SpawnUnitMethodType.DropPod)
                {
                    spawnUnitsOnActivation = false;
                    StartDropPodAnimation();
                }
            }
        }

        /// <summary>
        /// Builds one animation sequence for all pods and pushes it onto the sequence stack. Each
        /// spawn point runs a coroutine with a staggered delay and reports back to
        /// UnitDropPodAnimationComplete.
        /// </summary>
        private void StartDropPodAnimation()
        {
            if (dropPodAnimationSequence != null)
            {
                return;
            }

            var unitSpawnPoints = unitSpawnPointGameLogicList;
            dropPodAnimationSequence = new GenericAnimationSequence(Combat);
            if (Combat.TurnDirector.GameHasBegun)
            {
                // The camera moves only after the game has begun, so pods landing during setup do
                // not pull the view.
                dropPodAnimationSequence.FocusCamera(GUID, DialogCameraDistance.Medium, DialogCameraHeight.High,
                    FogOfWarRevealatron.defaultRadiusMeters);
            }

            EncounterLayerParent.EnqueueLoadAwareMessage(
                new AddSequenceToStackMessage(dropPodAnimationSequence));

            unitDropPodAnimationsComplete = 0;
            totalUnitsDropPodAnimating = unitSpawnPoints.Length;
            for (int i = 0; i < unitSpawnPoints.Length; i++)
            {
                StartCoroutine(unitSpawnPoints[i].StartDropPodAnimation(i * timeBetweenDropPods,
                    UnitDropPodAnimationComplete, dropPodAnimationSequence.SequenceGUID,
                    dropPodAnimationSequence.RootSequenceGUID));
            }

            // With no spawn points no callback would ever arrive, so completion is run once by
            // hand: the count becomes 1 against a total of 0 and the sequence closes.
            if (unitSpawnPoints.Length == 0)
            {
                UnitDropPodAnimationComplete();
            }
        }

        /// <summary>
        /// Counts pod landings. When the count reaches the total, it posts the animation-complete
        /// message, ends spawning and closes the sequence. Clearing the sequence lets a later wave
        /// start a new one.
        /// </summary>
        private void UnitDropPodAnimationComplete()
        {
            unitDropPodAnimationsComplete++;
            if (unitDropPodAnimationsComplete < totalUnitsDropPodAnimating)
            {
                return;
            }

            EncounterLayerParent.EnqueueLoadAwareMessage(
                new DropshipAnimationCompleteMessage(GetDropshipGuid(encounterObjectGuid)));
            isSpawning = false;
            if (dropPodAnimationSequence != null)
            {
                dropPodAnimationSequence.AnimationComplete = true;
                dropPodAnimationSequence = null;
                if (autoPaintDangerousLocationForDroppods)
                {
                    PaintDangerousLocationForDroppods(false);
                }
            }
        }

        /// <summary>
        /// Restores what the save cannot hold: the danger markers that were painted, and the
        /// drop-pod prefabs for a drop-pod spawner.
        /// </summary>
        public override void AfterLoad()
        {
            base.AfterLoad();

            if (isDangerousLocationPainted)
            {
                PaintDangerousLocationForDroppods(true);
            }

            if (spawnMethod == SpawnUnitMethodType.DropPod)
            {
                EnsureLandedDropPodPrefab();
            }
        }

        /// <summary>
        /// Needs an EncounterLayerParent ancestor; if its landed prefab is missing, no spawn point
        /// receives prefabs.
        /// </summary>
        private void EnsureLandedDropPodPrefab()
        {
            var encounterLayer = GetComponentInParent<EncounterLayerParent>();
            var dropPodLandedPrefab = encounterLayer.dropPodLandedPrefab;
            if (dropPodLandedPrefab != null)
            {
                var unitSpawnPointList = unitSpawnPointGameLogicList;
                for (int i = 0; i < unitSpawnPointList.Length; i++)
                {
                    var spawnPoint = unitSpawnPointList[i];
                    spawnPoint.LoadDropPodPrefabs(encounterLayer.DropPodVfxPrefab, encounterLayer.dropPodLandedPrefab);
                }
            }
        }

        /// <summary>
        /// Moves the units to their spawn points only when the message names this spawner's
        /// dropship. isSpawning is cleared on every drop-off message, whichever dropship sent it.
        /// </summary>
        private void OnDropshipDropoffUnits(MessageCenterMessage message)
        {
            var leopardDropoffMessage = message as DropshipDropoffUnitsMessage;
            if (spawnMethod == SpawnUnitMethodType.ViaLeopardDropship &&
                GetDropshipGuid(encounterObjectGuid) == leopardDropoffMessage.affectedObjectGuid)
            {
                TeleportUnitsToSpwanPoints();
            }

            isSpawning = false;
        }

        private void TeleportUnitsToSpwanPoints()
        {
            var unitSpawnList = unitSpawnPointGameLogicList;
            for (int i = 0; i < unitSpawnList.Length; i++)
            {
                var spawnPoint = unitSpawnList[i];
                spawnPoint.TeleportUnitToSpawnPoint();
            }

            // Fog of war is refreshed after the teleport so that visibility matches the units' new
            // positions.
            ZENVORIA.LazySingletonBehavior<FogOfWarView>.Instance.FowSystem.UpdateAllViewers();
        }

        /// <summary>
        /// Skipped on save loads; otherwise each spawn point applies passive team effects to its
        /// spawned units.
        /// </summary>
        public void InitEffectsOnSpawnedUnits()
        {
            if (Combat.IsLoadingFromSave)
            {
                return;
            }

            var unitSpawnList = unitSpawnPointGameLogicList;
            for (int i = 0; i < unitSpawnList.Length; i++)
            {
                var spawnPoint = unitSpawnList[i];
                spawnPoint.InitPassiveTeamEffectsOnSpawnedUnits();
            }
        }

        /// <summary>
        /// Selects a lance definition from the metadata database by the include tags, exclude tags
        /// and lanceDifficulty, and stores its ID in lanceDefId.
        /// </summary>
        public void InitializeTaggedLance()
        {
            var lanceOverrideSelection = LanceOverride.SelectTaggedLanceDef(MetadataDatabase.Instance, lanceTagSet,
                excludedLanceTagSet,
                name, encounterObjectGuid, lanceDifficulty);
            lanceDefId = lanceOverrideSelection.selectedLanceDef_MDD.LanceDefID;
        }

        public override void BuildEncounterObjectDictionary(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.BuildEncounterObjectDictionary(encounterObjectDictionary);
            foreach (var unitGameLogic in unitSpawnPointGameLogicList)
            {
                unitGameLogic.BuildEncounterObjectDictionary(encounterObjectDictionary);
            }
        }

        /// <summary>
        /// Resolves the AI orders' object references through the dictionary, then marks the
        /// component dirty.
        /// </summary>
        public void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            aiOrderList.ReattachReferences(encounterObjectDictionary);
            MakeComponentDirty(this);
        }

        /// <summary>
        /// Draws the dropship footprint only for post-V1 spawners that use the Leopard: a 128 by
        /// 256 rectangle and a 50 m triangle pointing forward. leopardGizmoOffset is added as a
        /// world vector and is not rotated with the transform.
        /// </summary>
        public void OnDrawGizmosSelected()
        {
            Vector3 frontLeft;
            Vector3 frontRight;
            Vector3 backLeft;
            Vector3 backRight;
            if (lanceVersion != LanceVersion.V1 && spawnMethod == SpawnUnitMethodType.ViaLeopardDropship)
            {
                Gizmos.color = Color.green;
                frontLeft = Position + transform.forward * leopardGizmoDimensions.z +
                         transform.right * -leopardGizmoDimensions.x +
                         leopardGizmoOffset;
                frontRight = Position + transform.forward * leopardGizmoDimensions.z +
                          transform.right * leopardGizmoDimensions.x + leopardGizmoOffset;
                backLeft = Position - transform.forward * leopardGizmoDimensions.z +
                          transform.right * -leopardGizmoDimensions.x +
                          leopardGizmoOffset;
                backRight = Position - transform.forward * leopardGizmoDimensions.z +
                          transform.right * leopardGizmoDimensions.x + leopardGizmoOffset;
                Gizmos.DrawLine(frontLeft, frontRight);
                Gizmos.DrawLine(frontRight, backRight);
                Gizmos.DrawLine(backRight, backLeft);
                Gizmos.DrawLine(backLeft, frontLeft);
                Gizmos.DrawLine(Position + transform.right * -50f + leopardGizmoOffset,
                    Position + transform.right * 50f + leopardGizmoOffset);
                Gizmos.DrawLine(Position + transform.right * -50f + leopardGizmoOffset,
                    Position + transform.forward * 50f + leopardGizmoOffset);
                Gizmos.DrawLine(Position + transform.forward * 50f + leopardGizmoOffset,
                    Position + transform.right * 50f + leopardGizmoOffset);
            }
        }

        /// <summary>
        /// The editor Apply button copies the override's difficulty adjustment and lance ID. A
        /// runtime apply uses the difficulty and lance ID already selected on the override. In both
        /// cases the tag sets are copied into new TagSet instances.
        /// </summary>
        public void ApplyContractOverride(LanceOverride lanceOverride,
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary, bool fromEditorApplyButton)
        {
            if (fromEditorApplyButton)
            {
                difficultyAdjustment = lanceOverride.lanceDifficultyAdjustment;
                lanceDefId = lanceOverride.lanceDefId;
            }
            else
            {
                lanceDifficulty = lanceOverride.selectedLanceDifficulty;
                lanceDefId = lanceOverride.selectedLanceDefId;
            }

            lanceTagSet = new TagSet(lanceOverride.lanceTagSet);
            excludedLanceTagSet = new TagSet(lanceOverride.lanceExcludedTagSet);

            spawnEffectTags = new TagSet(lanceOverride.spawnEffectTags);

            // An empty override keeps the current spawn method; a value that does not parse is
            // logged and also keeps it.
            if (!string.IsNullOrEmpty(lanceOverride.overrideSpawnMethod))
            {
                SpawnUnitMethodType spawnUnitMethodType;
                if (Enum.TryParse(lanceOverride.overrideSpawnMethod, out spawnUnitMethodType))
                {
                    spawnMethod = spawnUnitMethodType;
                }
                else
                {
                    LogError(
                        string.Format("Unable to parse overrideSpawnMethod[{0}]", lanceOverride.overrideSpawnMethod));
                }
            }

            // Each unit override is matched to a spawn point by GUID anywhere in the dictionary,
            // not by child order; a GUID that is not found produces a warning.
            for (int i = 0; i < lanceOverride.unitSpawnPointOverrideList.Count; i++)
            {
                var diagnostics = string.Format("{0}.Unit[{1}]", name, i);
                var unitSpawnPointOverride = lanceOverride.unitSpawnPointOverrideList[i];
                var unitSpawnPointGameLogic =
                    EncounterLayerData.SafeGetEncounterObjectByGuid<UnitSpawnPointGameLogic>(
                        encounterObjectDictionary,
                        unitSpawnPointOverride.GUID, diagnostics);
                if (unitSpawnPointGameLogic != null)
                {
                    unitSpawnPointGameLogic.ApplyContractOverride(unitSpawnPointOverride, encounterObjectDictionary,
                        name, i, fromEditorApplyButton);
                    continue;
                }

                EncounterLayerData.ShowMissingContractElementWarning("Unit", diagnostics, unitSpawnPointOverride.GUID);
            }
        }

        /// <summary>
        /// Reports the byte count of this object's save data: the base size, the strings, counters,
        /// bools and enum, plus the sizes the spawn points, AI orders and lance tags report for
        /// themselves.
        /// </summary>
        public override int Size()
        {
            var size = base.Size();
            size += ZENVORIA.Util.Serialization.StorageSpaceString(teamDefinitionGuid);
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            foreach (var unitSpawnPointGameLogic in unitSpawnPointGameLogicList)
            {
                size += unitSpawnPointGameLogic.Size();
            }

            size += ZENVORIA.Util.Serialization.StorageSpaceString(lanceGuid);
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            size += ZENVORIA.Util.Serialization.StorageSpaceEnum(behaviorTree);
            size += aiOrderList.Size();
            size += ZENVORIA.Util.Serialization.StorageSpaceString(lanceDefId);
            size += lanceTagSet.Size();
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;

            return size;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// The write order here must match Load field for field; the two false bools keep the
        /// positions of the later fields fixed.
        /// </summary>
        public override void Save(SerializationStream stream)
        {
            base.Save(stream);

            stream.PutString(teamDefinitionGuid);
            var unitSpawnPointGameLogicList = this.unitSpawnPointGameLogicList;
            stream.PutInt(unitSpawnPointGameLogicList.Length);
            for (int i = 0; i < unitSpawnPointGameLogicList.Length; i++)
            {
                unitSpawnPointGameLogicList[i].Save(stream);
            }

            stream.PutString(lanceGuid);
            stream.PutBool(false);
            stream.PutBool(false);
            stream.PutBool(spawnUnitsOnActivation);
            stream.PutEnum(behaviorTree);
            aiOrderList.Save(stream);
            stream.PutString(lanceDefId);
            lanceTagSet.Save(stream);
            stream.PutInt(lanceDifficulty);
            stream.PutInt(lanceCost);
        }

        /// <summary>
        /// Loads into the existing child spawn points by index, so the object must already have at
        /// least as many children as the saved count.
        /// </summary>
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            teamDefinitionGuid = stream.GetString();
            int count = stream.GetInt();
            UnitSpawnPointGameLogic[] unitSpawnPointGameLogicList = this.unitSpawnPointGameLogicList;
            for (int i = 0; i < count; i++)
            {
                unitSpawnPointGameLogicList[i].Load(stream);
            }

            lanceGuid = stream.GetString();
            // Two bools are read and discarded to stay aligned with the two false values written
            // by Save.
            stream.GetBool();
            stream.GetBool();
            spawnUnitsOnActivation = stream.GetBool();
            behaviorTree = stream.GetEnum<BehaviorTreeIDEnum>();
            aiOrderList.Load(stream);
            lanceDefId = stream.GetString();
            // A new TagSet is created before loading, so the tags saved in the stream replace the
            // current set instead of being merged into it.
            lanceTagSet = new TagSet();
            lanceTagSet.Load(stream);
            lanceDifficulty = stream.GetInt();
            lanceCost = stream.GetInt();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        /// <summary>
        /// Serialises a freshly constructed spawner, so the template holds only the field
        /// initialisers' defaults.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new LanceSpawnerGameLogic());
        }
    }
}
