/*
 * Models a destructible building as a combatant with a single structure stat and no armor,
 * movement or effects. It is wired to a CombatGameState in one of two ways: the full constructor,
 * or Hydrate followed by InitFromSave for a restored building. Either way it subscribes to
 * message-center events, and Init then sets position, head position and stats. Incoming damage is
 * subtracted from the Structure stat and mirrored onto the destructible and urban visual groups.
 * Once structure is gone the building is flagged for death, and HandleDeath publishes its
 * destruction, kills linked units and asks for pathing near it to be recomputed. Dehydrate and
 * Hydrate move runtime-only fields such as death flags, team id, LOS points and spawners to and
 * from saved forms.
 */
using BattleTech.Rendering.UrbanWarfare;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using fastJSON;
using BattleTech.Data;
using BattleTech.Framework;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Data;
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

namespace BattleTech
{
    /// <summary>
    /// Members marked SerializableMember with the SaveGame target are the ones this class expects
    /// to persist. Runtime-only fields such as buildingDef, linkedSpawners and _team are rebuilt by
    /// Hydrate or InitFromSave.
    /// </summary>
    [SerializableContract("Building")]
    public class Building 
        : ICombatant
        , ITaggedItem
        , IGuid
    {
        #region Logging / Debug 

        /// <summary>
        /// Shared by every building for attack and death messages. The damage paths check
        /// IsLogEnabled before building their strings.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        public static readonly ILog attackLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Attacking", LogLevel.Warning);

        #endregion

        /// <summary>
        /// Within this class it is assigned by the full constructor and by Hydrate. Every message
        /// subscription, registry lookup and data-manager load goes through it.
        /// </summary>
        public CombatGameState Combat { get; protected set; }

        #region Serialized Members 

        // Fields to be Serialized 
        [SerializableMember(SerializationTarget.SaveGame)]
        private string buildingDefID;
        /// <summary>
        /// Not saved. InitFromSave reloads it from the data manager using buildingDefID, which the
        /// BuildingDef setter keeps in step.
        /// </summary>
        private BuildingDef buildingDef;

        /// <summary>
        /// Fixed at construction. It gates ShouldShowFlags and NeedsWorldActorElements.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private bool isObjectiveTarget;

        /// <summary>
        /// Recomputed from scratch by OnObjectiveUpdated whenever an objective message arrives or
        /// an objective is attached.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private bool isObjectiveActive;

        /// <summary>
        /// Saved form of linkedSpawners. Dehydrate fills it with each spawner's
        /// encounterObjectGuid, and InitFromSave resolves those GUIDs back against the
        /// obstruction's spawners.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private List<String> linkedSpawnerGUIDS = new List<string>();

        /// <summary>
        /// Units whose spawnerGUID matches one of linkedSpawners. AddUnitIfLinked fills it, it is
        /// saved through the reference container, and KillLinkedUnits kills every entry when this
        /// building dies.
        /// </summary>
        public List<AbstractActor> _linkedUnits = new List<AbstractActor>();
        /// <summary>
        /// Cached result, not saved. AddUnitIfLinked sets it, and RecalculateHasLivingLinkedUnits
        /// recomputes it on actor deaths and after loading.
        /// </summary>
        private bool hasLivingLinkedUnitsPrivate;

        /// <summary>
        /// World-space line-of-sight target points. Unity vectors are kept out of the save and
        /// copied through serializableProtectedLOSTargetPositions instead.
        /// </summary>
        [JsonIgnore]
        protected UnityEngine.Vector3[] protectedLOSTargetPositions;

        [SerializableMember(SerializationTarget.SaveGame)]
        private FakeVector3[] serializableProtectedLOSTargetPositions;

        /// <summary>
        /// Runtime spawner references. The constructor replaces null with an empty array so
        /// AddUnitIfLinked can loop over it directly.
        /// </summary>
        private UnitSpawnPointGameLogic[] linkedSpawners;

        /// <summary>
        /// GUIDs of attached objectives. Each is looked up in the item registry every time
        /// objective state is recomputed.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> objectiveGUIDS = new List<string>();

        [SerializableMember(SerializationTarget.SaveGame)]
        public string overrideBuildingName;

        /// <summary>
        /// Used instead of the def's structure points in InitStats when greater than zero.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int overrideStructurePoints;

        /// <summary>
        /// Holds the Structure and DamageLevel stats added by InitStats. Damage goes through
        /// ModifyStat, so each change carries its source id and stack item.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        protected StatCollection statCollection = new StatCollection();

        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        protected Vector3 currentPosition;

        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        protected Quaternion currentRotation;

        [UnityEngine.SerializeField]
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        protected TagSet encounterTags = new TagSet();

        // Constants 
        private const string STRUCTURE_STAT_NAME = "Structure";

        // Death Serializable fields
        [UnityEngine.SerializeField]
        [JsonSerialized]
        protected bool _flaggedForDeath;

        /// <summary>
        /// Save mirrors of the death flags. Dehydrate copies the runtime fields in and Hydrate
        /// copies them back out, so the two must run as a pair.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private bool serializableFlaggedForDeath;

        [UnityEngine.SerializeField]
        [JsonSerialized]
        protected bool _hasHandledDeath;

        [SerializableMember(SerializationTarget.SaveGame)]
        private bool serializableHasHandledDeath;

        [SerializableMember(SerializationTarget.SaveGame)]
        protected DeathMethod deathMethod;

        /// <summary>
        /// Location recorded by FlagForDeath. Weapon and debug damage pass 1, while DestroyActor
        /// passes 0.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        protected int deathLocation;

        // Team Serializable fields
        [SerializableMember(SerializationTarget.SaveGame)]
        protected String serializableTeamId;

        /// <summary>
        /// Set by AddToTeam and emptied by RemoveFromTeam, then mirrored into serializableTeamId
        /// for saves. The Team object itself is restored through the reference container.
        /// </summary>
        [UnityEngine.SerializeField]
        [JsonSerialized]
        private String _teamId;
        private Team _team;
        public Team team
        {
            get { return _team; }
        }



        /// <summary>
        /// Optional visual destruction groups. Damage and destruction calls skip each one when it
        /// is null, and OnCombatGameDestroyed clears both.
        /// </summary>
        public DestructibleObjectGroup DestructibleObjectGroup;
        public UrbanBuildingGroup UrbanDestructible;


        #endregion

        #region Public Diagnostic Properties 

        public PilotableActorDef PilotableActorDef
        {
            get { return null; }
        }

        public string LogDisplayName
        {
            // Combines the display name and GUID. For example, a building named Tower with GUID
            // abc gives "Tower (abc)".
            get { return $"{DisplayName} ({GUID})"; }
        }

        #endregion 

        #region Public Data Management Properties 
        public BuildingDef BuildingDef
        {
            get { return buildingDef; }

            // Setting the def also stores its description id, or null when the def is cleared.
            // This id is what a save records and InitFromSave reloads from.
            protected set
            {
                buildingDef = value; 
                if(buildingDef != null)
                {
                    buildingDefID = buildingDef.Description.Id; 
                } else
                {
                    buildingDefID = null; 
                }
            }
        }

        /// <summary>
        /// Requires BuildingDef to be set. DisplayName's null check covers only a def whose
        /// Description is null.
        /// </summary>
        public DescriptionDef Description { get { return BuildingDef.Description; } }

        #endregion 

        #region Public Representation Properties 
        /// <summary>
        /// GameRep and BuildingRep point at the same representation. The constructor and
        /// InitFromSave set them together, and OnCombatGameDestroyed clears them together.
        /// </summary>
        public GameRepresentation GameRep { get; protected set; }
        public BuildingRepresentation BuildingRep { get; protected set; }

        #endregion 

        #region Public Visibility Properties 
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsForcedVisible { get; set; }


        /// <summary>
        /// Used to determine if we should render a purple indicator reticle
        /// </summary>
        public bool IsTabTarget
        {
            get { return ShouldShowFlags; }
        }

        /// <summary>
        /// Used to determine if this building's flags should be rendered (if they are in any regard)
        /// </summary>
        public bool ShouldShowFlags
        {
            get
            {
                // Flags show only for objective targets. Even then, they show only while an
                // attached objective is active and incomplete, or while linked units are still
                // alive.
                if(isObjectiveTarget && isObjectiveActive)
                {
                    return true;
                } else if(isObjectiveTarget && HasLivingLinkedUnits)
                {
                    return true;
                }
                return false;
            }
        }


        public bool HasLivingLinkedUnits
        {
            get
            {
                // Needs a non-empty spawner array as well as the cached flag. A building with no
                // spawners reports false even if the flag was set.
                return linkedSpawners != null && linkedSpawners.Length > 0 && hasLivingLinkedUnitsPrivate;
            }
        }

        /// <summary>
        /// If we are included in any objectives which will require us to have our WorldActorElements instantiated (for LOS calculations, etc)
        /// </summary>
        public bool NeedsWorldActorElements
        {
            get
            {
                // Any objective target needs its world actor elements, whether or not its
                // objectives are currently active.
                return isObjectiveTarget;
            }
        }

        #endregion 

        #region Public LOS Properties and Methods 
        public UnityEngine.Vector3[] LOSTargetPositions
        {
            get { return protectedLOSTargetPositions; }
        }

        /// <summary>
        /// Position and rotation are ignored, because buildings do not move. The stored points are
        /// returned as they are.
        /// </summary>
        public UnityEngine.Vector3[] GetLOSTargetPositions(UnityEngine.Vector3 position, UnityEngine.Quaternion rotation)
        {
            return protectedLOSTargetPositions;
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public UnityEngine.Vector3 HeadPosition { get; private set; }

        #endregion 

        #region Public Logical Properties and Methods 
        public UnitType UnitType
        {
            get { return UnitType.Building; }
        }

        public bool IsPilotable
        {
            get { return false; }
        }

        public Pilot GetPilot()
        {
            return null;
        }

        public List<AbstractActor> LinkedUnits
        {
            get
            {
                return _linkedUnits;
            }
        }

        public void AttachBuildingToObjective(Framework.ObjectiveGameLogic objective)
        {
            // Null objectives and objectives already attached are ignored, so repeated calls add
            // no duplicate GUIDs. A new attachment immediately recomputes isObjectiveActive.
            if (objective == null || this.objectiveGUIDS.Contains(objective.GUID))
            {
                return;
            }
            objectiveGUIDS.Add(objective.GUID);
            OnObjectiveUpdated(null);
        }

        public StatCollection StatCollection
        {
            get
            {
                return this.statCollection;
            }
        }

        /// <summary>
        /// Buildings carry no effects and belong to no region, so these members report false or do
        /// nothing.
        /// </summary>
        public bool IsInRegion(string regionGuid)
        {
            return false;
        }

        public bool CreateEffect(EffectData effect, Ability fromAbility, string sourceID, int stackItemUID, AbstractActor creator, bool skipLogging = false)
        {
            return false;
        }

        public bool CreateEffect(EffectData effect, Ability fromAbility, string sourceID, int stackItemUID, Team creator, bool skipLogging = false)
        {
            return false;
        }

        public void CancelEffect(Effect effect, bool skipLogging = false)
        {
        }

        public void OnEffectEnd(Effect effect)
        {
        }
        #endregion 

        #region ITaggedItem Implementation 
        /// <summary>
        /// Alias for GUID required by the tagged-item interface. The constructor assigns the
        /// building's id through it.
        /// </summary>
        public string uid
        {
            get { return this.GUID; }
            set { this.GUID = value; }
        }
        public virtual TaggedObjectType Type { get { return TaggedObjectType.Building; } }
        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; set; }

        public string DisplayName
        {
            get
            {
                // Names resolve in this order: a non-empty override first, then a placeholder when
                // the def has no description, then the description name.
                if (!String.IsNullOrEmpty(overrideBuildingName))
                {
                    return overrideBuildingName;
                }
                if (Description == null)
                {
                    return "NO DESC";
                }
                return Description.Name;
            }
        }

        public TagSet EncounterTags
        {
            get { return encounterTags; }
        }

        public Vector3 CurrentPosition
        {
            get { return currentPosition; }
            set { currentPosition = value; }
        }

        public Quaternion CurrentRotation
        {
            get { return currentRotation; }
            set { currentRotation = value; }
        }

        public Vector3 TargetPosition
        {
            // The aim point sits 10 units above the building origin. For example, a building at
            // (4, 0, 7) is targeted at (4, 10, 7).
            get { return currentPosition + new Vector3(0.0f, 10.0f, 0.0f); }
        }


        #endregion 

        #region ICombatant Implementation 

        /// <summary>
        /// Buildings never dodge, so the chance is zero for any attacker and weapon.
        /// </summary>
        public float DodgeChance(AbstractActor attacker, Weapon weapon)
        {
            return 0f;
        }

        #endregion 



        #region Constructors, Initialization, Destruction 

        /// <summary>
        /// Leaves Combat and all runtime references unset. Hydrate and InitFromSave are the members
        /// that fill them for a restored building.
        /// </summary>
        public Building() { }

        /// <summary>
        /// BuildingDef is set through its property so buildingDefID is recorded for saving.
        /// Messages are subscribed before the first OnObjectiveUpdated call, which passes a null
        /// message because the handler never reads its argument. Init must still be called
        /// afterwards to set position, head position and stats.
        /// </summary>
        public Building(BuildingDef bDef, TagSet additionalTags, bool isObjectiveTarget, CombatGameState combat, string UID, BuildingRepresentation buildingRepresentation, UnitSpawnPointGameLogic[] linkedSpawners, Vector3[] losTargetPositions, string overrideBuildingName = null, int overrideStructurePoints = 0)
        {
            Combat = combat;

            BuildingDef = bDef;

            this.isObjectiveTarget = isObjectiveTarget;
            if (additionalTags != null)
            {
                encounterTags.AddRange(additionalTags);
            }

            this.uid = UID;

            this.GameRep = buildingRepresentation;
            this.BuildingRep = buildingRepresentation;
            this.linkedSpawners = linkedSpawners;
            if (this.linkedSpawners == null)
            {
                this.linkedSpawners = new UnitSpawnPointGameLogic[0];
            }

            this.overrideBuildingName = overrideBuildingName;
            this.overrideStructurePoints = overrideStructurePoints;

            protectedLOSTargetPositions = losTargetPositions;

            // Only this constructor creates the dictionary; the parameterless constructor leaves
            // it unset.
            this.LastTargetedPhaseNumberByAttackerGUID = new Dictionary<string, int>();

            SubscribeToMessages(true);
            OnObjectiveUpdated(null);
        }

        /// <summary>
        /// Handles destroy requests whose target GUID is this building and ignores all others.
        /// FlagForDeath must come first, because HandleDeath returns early for unflagged buildings.
        /// Structure is then forced to zero so IsDead and the summary values agree. Finally the
        /// destructible group is shattered with the configured force multiplier.
        /// </summary>
        private void DestroyActor(MessageCenterMessage message)
        {
            DestroyActorMessage destroyActorMessage = message as DestroyActorMessage;
            if (destroyActorMessage.affectedObjectGuid == this.GUID)
            {
                FlagForDeath("DestroyUnitResult", DeathMethod.VitalComponentDestroyed, DamageType.Unknown, 0, -1, "", false);
                HandleDeath("0");
                this.statCollection.Set<float>(Building.STRUCTURE_STAT_NAME, 0f);
                if (this.DestructibleObjectGroup != null)
                {
                    this.DestructibleObjectGroup.DestroyAll(this.Combat.Constants.ResolutionConstants.BuildingDestructionForceMultiplier);
                }
            }
        }

        /// <summary>
        /// Passing true subscribes and false unsubscribes the same handlers, so
        /// OnCombatGameDestroyed can undo what the constructor and InitFromSave set up. The four
        /// objective message types all route to OnObjectiveUpdated.
        /// </summary>
        public void SubscribeToMessages(bool shouldAdd)
        {
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.DestroyActor, new ReceiveMessageCenterMessage(DestroyActor), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnEncounterBegin, new ReceiveMessageCenterMessage(CheckForSpawnedLinkedUnits), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnUnitSpawned, new ReceiveMessageCenterMessage(OnUnitSpawned), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnObjectiveUpdated, new ReceiveMessageCenterMessage(OnObjectiveUpdated), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnObjectiveActivated, new ReceiveMessageCenterMessage(OnObjectiveUpdated), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnObjectiveSucceeded, new ReceiveMessageCenterMessage(OnObjectiveUpdated), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnObjectiveFailed, new ReceiveMessageCenterMessage(OnObjectiveUpdated), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnObstructionCellsUpdated, new ReceiveMessageCenterMessage(OnObstructionCellsUpdated), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnActorDestroyed, new ReceiveMessageCenterMessage(OnActorDestroyed), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnCombatGameDestroyed, new ReceiveMessageCenterMessage(OnCombatGameDestroyed), shouldAdd);
        }

        /// <summary>
        /// Unsubscribes first, so no handler runs against the representation and group references
        /// cleared right after.
        /// </summary>
        public virtual void OnCombatGameDestroyed(MessageCenterMessage msg)
        {
            SubscribeToMessages(false);
            GameRep = null;
            BuildingRep = null;
            _linkedUnits.Clear();
            UrbanDestructible = null;
            DestructibleObjectGroup = null;
        }

        /// <summary>
        /// Order matters here. currentPosition must be set before GetHeadPosition copies its x and
        /// z. InitStats needs BuildingDef unless structure is overridden. Facing is a yaw in
        /// degrees around the vertical axis.
        /// </summary>
        public virtual void Init(Vector3 position, float facing)
        {
            currentPosition = position;
            currentRotation = Quaternion.Euler(0.0f, facing, 0.0f);
            HeadPosition = GetHeadPosition();
            InitStats();
            _linkedUnits.Clear();
        }
  
        /// <summary>
        /// Picks the highest LOS target point and moves it over the building origin. For example,
        /// points at heights 3, 12 and 7 with the building at (50, 0, 20) give (50, 12, 20). With
        /// no points the height stays at -99999.9, and the array must not be null.
        /// </summary>
        private Vector3 GetHeadPosition()
        {
            Vector3 point = new Vector3(0.0f, -99999.9f, 0.0f);
            for (int index = 0; index < protectedLOSTargetPositions.Length; ++index)
            {
                if (protectedLOSTargetPositions[index].y > (double)point.y)
                {
                    point = protectedLOSTargetPositions[index];
                }
            }
            point.x = currentPosition.x;
            point.z = currentPosition.z;
            return point;
        }

        #region Stat and Location Related Members 

        /// <summary>
        /// Read from the stat collection on every access, so damage applied through ModifyStat
        /// shows up immediately.
        /// </summary>
        public float CurrentStructure { get { return statCollection.GetValue<float>(Building.STRUCTURE_STAT_NAME); } }
        public LocationDamageLevel DamageLevel { get { return statCollection.GetValue<LocationDamageLevel>("DamageLevel"); } }

        /// <summary>
        /// Structure comes from overrideStructurePoints when positive, otherwise from the def. For
        /// example, override 0 with def 400 gives 400, and override 250 gives 250.
        /// StartingStructure is read back from the stat once it exists, making it the maximum for
        /// HealthAsRatio and the summary values.
        /// </summary>
        protected virtual void InitStats()
        {
            if (overrideStructurePoints > 0)
            {
                statCollection.AddStatistic<float>(STRUCTURE_STAT_NAME, this.overrideStructurePoints);
            }
            else
            {
                statCollection.AddStatistic<float>(STRUCTURE_STAT_NAME, this.BuildingDef.StructurePoints);
            }
            statCollection.AddStatistic<LocationDamageLevel>("DamageLevel", LocationDamageLevel.Functional);
            this.StartingStructure = CurrentStructure;
            Collider[] componentsInChildren = GameRep.GetComponentsInChildren<Collider>();
            int length = componentsInChildren.Length;
            bool sawFirstCollider = length > 0;
            for (int index = 1; index < length; ++index)
            {
            }
        }

        #endregion 

        #region Spawning and AI-Driving

        /// <summary>
        /// At encounter begin, scans every unit on every team. This catches linked units that exist
        /// without an OnUnitSpawned message having reached this building.
        /// </summary>
        private void CheckForSpawnedLinkedUnits(MessageCenterMessage msg)
        {
            for (var iTeam = 0; iTeam < Combat.Teams.Count; iTeam++)
            {
                Team team = Combat.Teams[iTeam];
                for (var iUnit = 0; iUnit < team.unitCount; iUnit++)
                {
                    AbstractActor unit = team.units[iUnit];
                    AddUnitIfLinked(unit);
                }
            }
        }

        /// <summary>
        /// A unit is linked when its spawnerGUID equals the encounterObjectGuid of one of
        /// linkedSpawners. Null actors and units already in the list are ignored. A new match marks
        /// the building as having living linked units without checking IsDead.
        /// </summary>
        private void AddUnitIfLinked(AbstractActor actor)
        {
            if (actor == null)
            {
                return;
            }
            if (this._linkedUnits.Contains(actor))
            {
                return;
            }
            for (int i = 0; i < this.linkedSpawners.Length; i++)
            {
                if (actor.spawnerGUID == this.linkedSpawners[i].encounterObjectGuid)
                {
                    _linkedUnits.Add(actor);
                    this.hasLivingLinkedUnitsPrivate = true;
                }
            }
        }

        /// <summary>
        /// Messages of another type leave the list unchanged. A null lookup result is ignored by
        /// AddUnitIfLinked.
        /// </summary>
        private void OnUnitSpawned(MessageCenterMessage message)
        {
            UnitSpawnedMessage unitSpawnedMessage = message as UnitSpawnedMessage;
            if (unitSpawnedMessage != null)
            {
                AbstractActor actor = Combat.FindActorByGUID(unitSpawnedMessage.UnitSpawnedGuid);
                AddUnitIfLinked(actor);
            }
        }
        #endregion 
        /// <summary>
        /// Starts from false and becomes true if any attached objective is active and not complete.
        /// GUIDs the registry cannot resolve to an objective are logged and skipped. The message
        /// argument is never read, so internal callers pass null.
        /// </summary>
        private void OnObjectiveUpdated(MessageCenterMessage message)
        {
            this.isObjectiveActive = false;
            foreach (String objectiveGUID in this.objectiveGUIDS)
            {
                Framework.ObjectiveGameLogic item = Combat.ItemRegistry.GetItemByGUID(objectiveGUID) as BattleTech.Framework.ObjectiveGameLogic;
                if (item == null)
                {
                    BattleTech.CombatGameState.gameInfoLogger.LogError("Unable to grab ObjectiveGameLogic from Item Registry with GUID " + objectiveGUID);
                } else if(item.IsObjectiveActive && !item.IsComplete)
                {
                    isObjectiveActive = true;
                }
            }
        }


        #region Stat and Location Related members 

        /// <summary>
        /// Uses a prefix match: the building reacts when its GUID starts with the updated
        /// obstruction's GUID, then republishes the pathing area around itself.
        /// </summary>
        private void OnObstructionCellsUpdated(MessageCenterMessage message)
        {
            ObstructionCellsUpdatedMesage cellsUpdatedMesage = message as ObstructionCellsUpdatedMesage;
            if (this.GUID.StartsWith(cellsUpdatedMesage.ObstructionGuid))
                this.RecomputePathingNearMe();
        }

        /// <summary>
        /// Any actor's destruction triggers a full recount, because the message is not checked
        /// against the linked list.
        /// </summary>
        private void OnActorDestroyed(MessageCenterMessage message)
        {
            RecalculateHasLivingLinkedUnits();
        }

        /// <summary>
        /// True as soon as one linked unit is not dead. An empty list gives false.
        /// </summary>
        private void RecalculateHasLivingLinkedUnits()
        {
            if (_linkedUnits != null)
            {
                for(int i = 0;i < this._linkedUnits.Count;i++)
                {
                    if (!_linkedUnits[i].IsDead)
                    {
                        this.hasLivingLinkedUnitsPrivate = true;
                        return;
                    }
                }
            }
            this.hasLivingLinkedUnitsPrivate = false;
        }
        #endregion 

        #endregion 

        #region Death Flagging, Serialization, and Handling 

        public bool IsFlaggedForDeath { get { return _flaggedForDeath; } }
        public bool HasHandledDeath { get { return _hasHandledDeath; } }
        public DeathMethod DeathMethod { get { return deathMethod; } }
        public int DeathLocation { get { return deathLocation; } }
        public string TeamId { get { return _teamId; } }

        /// <summary>
        /// Requires GameRep, which is asked to tint the building in the team's highlight color.
        /// </summary>
        public void AddToTeam(Team team)
        {
            this._team = team;
            this._teamId = team.GUID;
            this.GameRep.SetHighlightColor(Combat, team);
        }

        /// <summary>
        /// Clears the id to an empty string rather than null, so a later Dehydrate saves an empty
        /// team id.
        /// </summary>
        public virtual void RemoveFromTeam()
        {
            _team = null;
            _teamId = string.Empty;
        }

        /// <summary>
        /// Buildings have no armor. Armor values are zero and all damage goes straight to
        /// structure.
        /// </summary>
        public float StartingArmor
        {
            get
            {
                return 0f;
            }
        }

        public float CurrentArmor
        {
            get
            {
                return 0f;
            }
        }

        public float SummaryArmorCurrent => 0f;

        public float SummaryArmorMax => 0f;

        public float SummaryStructureCurrent => CurrentStructure;

        public float SummaryStructureMax => StartingStructure;

        public bool IsAnyStructureExposed
        {
            get
            {
                return true;
            }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public float StartingStructure { get; protected set; }

        /// <summary>
        /// Current structure divided by starting structure. For example, 150 left of 300 gives 0.5.
        /// </summary>
        public float HealthAsRatio
        {
            get
            {
                return this.CurrentStructure / this.StartingStructure;
            }
        }

        public float ArmorForLocation(int loc)
        {
            return 0f;
        }

        public float MaxArmorForLocation(int loc)
        {
            return 1f;
        }

        /// <summary>
        /// Location numbers are ignored, because the whole building is one location sharing the
        /// single structure stat.
        /// </summary>
        public float StructureForLocation(int loc)
        {
            return this.CurrentStructure;
        }

        public float MaxStructureForLocation(int loc)
        {
            return this.StartingStructure;
        }

        /// <summary>
        /// Dead once structure is at or below zero or death has been handled. So a damaged building
        /// can read as dead before HandleDeath runs.
        /// </summary>
        public bool IsDead
        {
            get
            {
                return this.CurrentStructure <= 0f || this.HasHandledDeath;
            }
        }

        public bool IsOperational
        {
            get
            {
                return !this.IsDead;
            }
        }

        public bool CanMove
        {
            get
            {
                return false;
            }
        }
        public bool IsProne
        {
            get
            {
                return false;
            }
        }

        public bool IsShutDown
        {
            get
            {
                return false;
            }
        }

        public void HandleKnockdown(int previousStackID, string sourceID, Vector2 attackDirection, SequenceFinished fallSequenceCompletedCallback)
        {

        }

        /// <summary>
        /// Only the first call records anything; later reasons, methods and locations are dropped.
        /// The damage type, stack item, attacker and silent flag are not stored.
        /// </summary>
        public void FlagForDeath(string reason, DeathMethod deathMethod, DamageType damageType, int location, int stackItemID, string attackerID, bool isSilent)
        {
            if (_flaggedForDeath == false)
            {
                attackLogger.Log(this.Description.Name + " FLAGGED FOR DEATH! Reason: " + reason);
                _flaggedForDeath = true;
                this.deathMethod = deathMethod;
                this.deathLocation = location;
            }
        }

        /// <summary>
        /// Delegates to the obstruction found for this building in the item registry.
        /// </summary>
        public bool IsDropship()
        {
            return ObstructionGameLogic.GetObstructionFromBuilding(this, Combat.ItemRegistry).IsDropship();
        }

        /// <summary>
        /// Does its work once per building. It needs a prior FlagForDeath and marks death as
        /// handled before anything else, so any later call returns early. The destroyed message
        /// goes out before the dropship check. A dropship therefore still counts as destroyed, but
        /// its visuals, linked units and nearby pathing are left alone.
        /// </summary>
        public void HandleDeath(string attackerGUID)
        {
            if (IsFlaggedForDeath == false || HasHandledDeath == true)
            {
                return;
            }

            _hasHandledDeath = true;
            Combat.MessageCenter.PublishMessage(new ActorDestroyedMessage(attackerGUID, GUID));

            attackLogger.Log(this.Description.Name + " HAS DIED. EXPLOSIONS GO HERE");
            if (this.IsDropship())
            {
                return;
            }
            if (this.GameRep != null)
            {
                this.GameRep.HandleDeath(DeathMethod, this.deathLocation);
            }

            KillLinkedUnits(attackerGUID);
            RecomputePathingNearMe();
        }

        /// <summary>
        /// Invalidates a 512 by 512 square on the ground plane, centred on the representation's
        /// position. For example, a building at x 100, z 40 covers x -156 to 356 and z -216 to 296.
        /// GameRep must be set.
        /// </summary>
        public void RecomputePathingNearMe()
        {
            List<Rect> invalidatedMapMetaDataRects = new List<Rect>();
            invalidatedMapMetaDataRects.Add(Rect.MinMaxRect(this.GameRep.transform.position.x - 256f, this.GameRep.transform.position.z - 256f, this.GameRep.transform.position.x + 256f, this.GameRep.transform.position.z + 256f));
            this.Combat.MessageCenter.PublishMessage(new RecomputePathingMessage(this.GUID, invalidatedMapMetaDataRects));
        }
        /// <summary>
        /// Every linked unit is flagged as an ammo explosion at location 1. Each is then handled
        /// with the same attacker GUID that destroyed the building.
        /// </summary>
        private void KillLinkedUnits(string attackerGUID)
        {
            for (int i = 0; i < this.LinkedUnits.Count; i++)
            {
                LinkedUnits[i].FlagForDeath("Linked Building Destroyed", DeathMethod.AmmoExplosion, DamageType.AmmoExplosion, 1, -1, "", false);
                LinkedUnits[i].HandleDeath(attackerGUID);
            }
        }

        #endregion 

        #region Weapon Attack Sequence Resolution 

        [SerializableMember(SerializationTarget.SaveGame)]
        public int LastTargetedPhaseNumber { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public Dictionary<string, int> LastTargetedPhaseNumberByAttackerGUID { get; set; }

        /// <summary>
        /// With no armor, normal and direct-structure damage are summed and applied together; for
        /// example, 20 plus 5 removes 25 structure. Death is only flagged here, and HandleDeath is
        /// a separate step.
        /// </summary>
        public void TakeWeaponDamage(WeaponHitInfo hitInfo, int hitLocation, Weapon weapon, float damageAmount, float directStructureDamage, int hitIndex, DamageType damageType)
        {
            if (attackLogger.IsLogEnabled)
            {
                attackLogger.Log("SEQ:" + hitInfo.attackSequenceId + ": WEAP:" + hitInfo.attackWeaponIndex + " Base Damage: " + damageAmount);
            }
            DamageBuilding(hitInfo, hitIndex, weapon, damageAmount + directStructureDamage);
            ResolveWeaponDamage(hitInfo);
        }

        /// <summary>
        /// Flags death only once structure is gone. The melee overload below adds nothing beyond
        /// this check.
        /// </summary>
        public void ResolveWeaponDamage(WeaponHitInfo hitInfo)
        {
            if (this.IsDead)
            {
                this.FlagForDeath("Building Destroyed", DeathMethod.CenterTorsoDestruction, DamageType.Weapon, 1, hitInfo.stackItemUID, hitInfo.attackerId, false);
            }
        }

        public void ResolveWeaponDamage(WeaponHitInfo hitInfo, Weapon weapon, MeleeAttackType meleeAttackType)
        {
            this.ResolveWeaponDamage(hitInfo);
        }

        /// <summary>
        /// Publishes the damage, then subtracts it from the Structure stat under the attacker id
        /// and stack item. The push direction runs from the attacking unit to the first hit
        /// position, normalized, while the impact point uses the hit at hitIndex. The group's force
        /// is damage plus the multiplier, so 25 damage with a multiplier of 10 gives 35 while
        /// structure damage stays 25. weapon.parent must be set.
        /// </summary>
        protected void DamageBuilding(WeaponHitInfo hitInfo, int hitIndex, Weapon weapon, float totalDamage)
        {
            if (attackLogger.IsLogEnabled)
            {
                attackLogger.Log("SEQ:" + hitInfo.attackSequenceId + ": WEAP:" + hitInfo.attackWeaponIndex + " Structure damage: " + totalDamage);
            }
            Combat.MessageCenter.PublishMessage(new TakeDamageMessage(hitInfo.attackerId, this.GUID, totalDamage));
            this.statCollection.ModifyStat<float>(hitInfo.attackerId, hitInfo.stackItemUID, Building.STRUCTURE_STAT_NAME, StatCollection.StatOperation.Float_Subtract, totalDamage, -1, true);
            AbstractActor attackerAa = weapon.parent;
            Vector3 dirVector = hitInfo.hitPositions[0] - attackerAa.CurrentPosition;
            dirVector.Normalize();
            if (this.DestructibleObjectGroup != null)
            {
                this.DestructibleObjectGroup.TakeDamage(hitInfo.hitPositions[hitIndex], dirVector, totalDamage + this.Combat.Constants.ResolutionConstants.BuildingDestructionForceMultiplier, totalDamage);
            }
            if (this.UrbanDestructible != null)
            {
                this.UrbanDestructible.TakeDamage(hitInfo, hitIndex, weapon, dirVector, totalDamage);
            }
        }

        /// <summary>
        /// Applies damage without a weapon and does nothing for a disabled building. It credits the
        /// given attacker or "DEBUG", uses stack item 0, pushes straight up from the building
        /// origin and skips the urban group. Unlike TakeWeaponDamage, it flags death itself, with
        /// artillery as the damage type.
        /// </summary>
        public void DEBUG_DamageBuilding(float totalDamage,AbstractActor attacker = null)
        {
            if (attackLogger.IsLogEnabled)
            {
                attackLogger.Log(string.Format("DEBUG_DamageBuilding Structure damage: {0}", totalDamage));
            }

            ObstructionGameLogic buildingObstruction = ObstructionGameLogic.GetObstructionFromBuilding(this, Combat.ItemRegistry);

            if (buildingObstruction.IsBuildingEnabled == false)
            {
                if (attackLogger.IsLogEnabled)
                {
                    attackLogger.Log(string.Format("DEBUG_DamageBuilding Building is not enabled, so we aren't applying this damage: {0}", totalDamage));
                }
                return;
            }

            var attackerID = attacker == null ? "DEBUG" : attacker.GUID;
            int structureStackUID = 0;

            Combat.MessageCenter.PublishMessage(new TakeDamageMessage(attackerID, this.GUID, totalDamage));
            this.statCollection.ModifyStat<float>(attackerID, structureStackUID, Building.STRUCTURE_STAT_NAME, StatCollection.StatOperation.Float_Subtract, totalDamage, -1, true);


            Vector3 dirVector = Vector3.up;

            if (this.DestructibleObjectGroup != null)
            {
                this.DestructibleObjectGroup.TakeDamage(this.currentPosition, dirVector, totalDamage + this.Combat.Constants.ResolutionConstants.BuildingDestructionForceMultiplier, totalDamage);
            }

            if (this.IsDead)
            {
                this.FlagForDeath("Building Destroyed", DeathMethod.CenterTorsoDestruction, DamageType.Artillery, 1, structureStackUID, attackerID, false);
            }
        }

        /// <summary>
        /// Every hit lands on location 1, the only location a building has, whatever the roll or
        /// called shot.
        /// </summary>
        public int GetHitLocation(AbstractActor attacker, float hitLocationRoll, int calledShotLocation, float bonusMultiplier)
        {
            return 1;
        }

        public int GetHitLocation(AbstractActor attacker, Vector3 attackPosition, float hitLocationRoll, int calledShotLocation, float bonusMultiplier)
        {
            return 1;
        }

        public List<int> GetPossibleHitLocations(AbstractActor attacker)
        {
            return new List<int>(1)
            {
        1
            };
        }

        public int GetAdjacentHitLocation(Vector3 attackPosition, float randomRoll, int previousHitLocation, float originalMultiplier = 1f, float adjacentMultiplier = 1f)
        {
            return 1;
        }
        /// <summary>
        /// Impact resolution is handed to the combat LOS system. It can rewrite the hit location,
        /// direction and secondary target through the ref arguments.
        /// </summary>
        public Vector3 GetImpactPosition(AbstractActor attacker, Vector3 attackPosition, Weapon weapon, ref int hitLocation, ref AttackDirection attackDirection, ref string secondaryTargetId, ref int secondaryHitLocation)
        {
            return this.Combat.LOS.GetImpactPosition(attacker, this, attackPosition, weapon, ref hitLocation, ref attackDirection, ref secondaryTargetId, ref secondaryHitLocation);
        }
        #endregion 

        #region Attack Sequence Resolution 

        public void ResolveAttackSequence(string sourceID, int sequenceID, int stackItemID, AttackDirection attackDirection)
        {
            // Do nothing in this base-class implementation 
        }
        #endregion

        #region Misc / Deprecated 

        public void SetGuid(string newGuid)
        {
            GUID = newGuid;
        }

        /// <summary>
        /// True only when the building's obstruction exists and its explode settings are present
        /// with explode set.
        /// </summary>
        public bool IsExplodingBuilding()
        {
            ObstructionGameLogic obstructionFromBuilding = ObstructionGameLogic.GetObstructionFromBuilding(this, this.Combat.ItemRegistry);
            if (obstructionFromBuilding != null && obstructionFromBuilding.explodeBuildingSettings != null && obstructionFromBuilding.explodeBuildingSettings.explode)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns null under the same conditions that make IsExplodingBuilding false.
        /// </summary>
        public ExplodeBuildingSettings GetExplodeBuildingSettings()
        {
            ObstructionGameLogic obstructionFromBuilding = ObstructionGameLogic.GetObstructionFromBuilding(this, this.Combat.ItemRegistry);
            if (obstructionFromBuilding != null && obstructionFromBuilding.explodeBuildingSettings != null && obstructionFromBuilding.explodeBuildingSettings.explode)
            {
                return obstructionFromBuilding.explodeBuildingSettings;
            }
            return null;
        }
        #endregion 

        #region Game State Load From Save 

        /// <summary>
        /// Rebuilds runtime state for a restored building, using the Combat that Hydrate assigns.
        /// It reloads the def from buildingDefID, aligns the destructible group with the saved
        /// structure, initializes the urban group and resolves spawners from saved GUIDs. The
        /// living-units flag is recomputed before handlers are subscribed again.
        /// </summary>
        public void InitFromSave(ObstructionGameLogic obstruction, DestructibleObjectGroup destructibleObjectGroup, BuildingRepresentation buildingRepresentation)
        {
            this.DestructibleObjectGroup = destructibleObjectGroup;

            if (!String.IsNullOrEmpty(buildingDefID))
            {
                this.BuildingDef = (BuildingDef)Combat.DataManager.Get(BattleTechResourceType.BuildingDef, buildingDefID);
            }

            // Health is rewritten only on a mismatch, and fullHealth is updated alongside it. For
            // example, a saved structure of 120 out of 300 sets the group to 120 and 300.
            if (DestructibleObjectGroup != null && DestructibleObjectGroup.health != CurrentStructure)
            {
                this.DestructibleObjectGroup.health = CurrentStructure;
                destructibleObjectGroup.fullHealth = StartingStructure;
            }

            if (this.DestructibleObjectGroup != null && this.DestructibleObjectGroup.urbanBuildingGroup != null)
            {
                UrbanDestructible = DestructibleObjectGroup.urbanBuildingGroup;
                UrbanDestructible.ContractInitialize(Combat, this, obstruction);
            }

            // Spawners are filled in the order of linkedSpawnerGUIDS. A saved GUID with no
            // matching spawner leaves the array's last slots null and is reported by the count
            // check. If either list is missing, linkedSpawners stays null and HasLivingLinkedUnits
            // reads false.
            this.linkedSpawners = null;
            UnitSpawnPointGameLogic[] allLinkedSpawners = obstruction.linkedSpawners;
            if (linkedSpawnerGUIDS != null && allLinkedSpawners != null)
            {
                int i = 0;
                this.linkedSpawners = new UnitSpawnPointGameLogic[this.linkedSpawnerGUIDS.Count];
                foreach (String serializedLinkedSpawnerGUID in this.linkedSpawnerGUIDS)
                {
                    foreach (UnitSpawnPointGameLogic allLinkedSpawner in allLinkedSpawners)
                    {
                        if (allLinkedSpawner.encounterObjectGuid != serializedLinkedSpawnerGUID)
                        {
                            continue;
                        }
                        this.linkedSpawners[i] = allLinkedSpawner;
                        i++;
                    }
                }

                if (i != this.linkedSpawners.Length)
                {
                    BattleTech.CombatGameState.gameInfoLogger.LogError(string.Format("Expected {0} linked spawners, got {1}", this.linkedSpawners.Length, i));
                }
            }

            this.BuildingRep = buildingRepresentation;
            this.GameRep = buildingRepresentation;

            RecalculateHasLivingLinkedUnits();
            SubscribeToMessages(true);
        }

        /// <summary>
        /// Hydrate the Unit from a SerializableReferenceContainer 
        /// </summary>
        /// <param name="references"></param>
        /// <param name="combat"></param>
        public void Hydrate(SerializableReferenceContainer references, CombatGameState combat)
        {
            // Must run before InitFromSave, which reads Combat and the restored references. Death
            // flags and team id are copied back from their save mirrors. Linked units and team are
            // fetched under the same keys Dehydrate wrote. LOS points are rebuilt from FakeVector3
            // values, and a null saved array stays null.
            Combat = combat;

            DataManager dataManager = Combat.DataManager;

            //== Misc ==
            this._flaggedForDeath = this.serializableFlaggedForDeath;
            this._hasHandledDeath = this.serializableHasHandledDeath;
            this._teamId = this.serializableTeamId;


            //== References ==
            this._linkedUnits = references.GetItemList<AbstractActor>(this, "_linkedUnits");
            this._team = references.GetItem<Team>(this, "team");


            if (serializableProtectedLOSTargetPositions == null)
            {
                this.protectedLOSTargetPositions = null;
            }
            else
            {
                int len = serializableProtectedLOSTargetPositions.Length;
                this.protectedLOSTargetPositions = new Vector3[len];
                for (int i = 0; i < len; i++)
                {
                    FakeVector3 savedPoint = serializableProtectedLOSTargetPositions[i];
                    Vector3 point = new Vector3(savedPoint.x, savedPoint.y, savedPoint.z);
                    this.protectedLOSTargetPositions[i] = point;
                }
            }
        }

        /// <summary>
        /// Dehydrate the Unit to a supplied SerializableReferenceContainer
        /// </summary>
        /// <param name="references"></param>
        public void Dehydrate(SerializableReferenceContainer references)
        {
            //== Misc ==
            this.serializableFlaggedForDeath = this._flaggedForDeath;
            // Copies runtime-only state into serialized mirrors before saving: death flags, team
            // id, LOS points as FakeVector3 and spawners as their encounter GUIDs. The reference
            // keys "_linkedUnits" and "team" pair with the ones Hydrate reads.
            this.serializableHasHandledDeath = this._hasHandledDeath;
            this.serializableTeamId = this._teamId;


            if (protectedLOSTargetPositions == null)
            {
                this.serializableProtectedLOSTargetPositions = null;
            }
            else
            {
                this.serializableProtectedLOSTargetPositions = new FakeVector3[protectedLOSTargetPositions.Length];
                for (int i = 0; i < protectedLOSTargetPositions.Length; i++)
                {
                    Vector3 point = protectedLOSTargetPositions[i];
                    FakeVector3 savedPoint = new FakeVector3()
                    {
                        x = point.x,
                        y = point.y,
                        z = point.z
                    };
                    serializableProtectedLOSTargetPositions[i] = savedPoint;
                }
            }

            // A null spawner array saves as a null GUID list. InitFromSave then leaves
            // linkedSpawners null for that building.
            if (linkedSpawners == null)
            {
                linkedSpawnerGUIDS = null;
            }
            else
            {
                this.linkedSpawnerGUIDS = new List<string>(linkedSpawners.Length);
                foreach (UnitSpawnPointGameLogic linkedSpawner in linkedSpawners)
                {
                    linkedSpawnerGUIDS.Add(linkedSpawner.encounterObjectGuid);
                }
            }

            //== References ==
            references.AddItemList<AbstractActor>(this, "_linkedUnits", this._linkedUnits);
            references.AddItem(this, "team", this._team);
        }
        #endregion 
    }
}
