/*
 * Sets up one combat unit (mech, vehicle or turret) and its pilot at a point in an encounter, then
 * spawns it and brings it onto the map with a drop-pod sequence. During contract setup the unit
 * and pilot ids are filled in: ContractInitialize resolves "Tagged" ids by tag selection, and
 * ApplyContractOverride or OverrideSpawn copy them in from elsewhere. EncounterResume and
 * SpawnUnit queue the needed defs with the data manager, and Spawn builds the actor, joins it to
 * its team and lance, gives AI-run teams a behavior tree and orders, and posts a
 * UnitSpawnedMessage. A unit spawned off screen is moved in by TeleportUnitToSpawnPoint, either
 * from StartDropPodAnimation or from the safety valve that Update runs every frame. Each unit's
 * GUID comes from the encounter GUID plus a saved counter, so lastUnitGuid can find the unit again
 * after a load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;
using JsonIgnore = fastJSON.JsonIgnore;

namespace BattleTech
{
	[SerializableContract("UnitSpawnPointGameLogic")]
	[ExecuteInEditMode]
	public class UnitSpawnPointGameLogic : WorldPointGameLogic, IAIOrderListContainer
	{
		/// <summary>
		/// One logger shared by every spawn point, writing to the "EncounterLogic" channel.
		/// </summary>
		[NonSerialized]
		[JsonIgnore]
		private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic");

		[JsonIgnore]
		public static readonly string BasePrefabPath = "Assets/Level Design/Prefabs/Utility/UnitSpawnPoint.prefab";

		/// <summary>
		/// The _None and _InheritLance ids are sentinels: StaticHasUnitToSpawn returns false for
		/// them, so nothing spawns from this point.
		/// </summary>
		[JsonIgnore]
		public static readonly string MechDef_None = "mechDef_None";

		[JsonIgnore]
		public static readonly string MechDef_InheritLance = "mechDef_InheritLance";

		/// <summary>
		/// All three _Tagged constants hold the same string, so IsTaggedUnit matches "Tagged"
		/// whatever the unit type is. ContractInitialize then swaps it for a concrete def chosen by
		/// tags.
		/// </summary>
		[JsonIgnore]
		public static readonly string MechDef_Tagged = "Tagged";

		[JsonIgnore]
		public static readonly string VehicleDef_None = "vehicleDef_None";

		[JsonIgnore]
		public static readonly string VehicleDef_InheritLance = "vehicleDef_InheritLance";

		[JsonIgnore]
		public static readonly string VehicleDef_Tagged = "Tagged";

		[JsonIgnore]
		public static readonly string TurretDef_None = "turretDef_None";

		[JsonIgnore]
		public static readonly string TurretDef_InheritLance = "turretDef_InheritLance";

		[JsonIgnore]
		public static readonly string TurretDef_Tagged = "Tagged";

		/// <summary>
		/// Used when pilotDefId is empty or the requested pilot is not in the data manager.
		/// EncounterResume also loads it whenever there is no specific pilot.
		/// </summary>
		[JsonIgnore]
		public static readonly string PilotDef_Default = "pilot_default";

		[JsonIgnore]
		public static readonly string PilotDef_Commander = "pilot_commander";

		/// <summary>
		/// ContractInitialize replaces this id with a pilot chosen from pilotTagSet and
		/// pilotExcludedTagSet.
		/// </summary>
		[JsonIgnore]
		public static readonly string PilotDef_Tagged = "Tagged";

		/// <summary>
		/// HasPilotDef is false for this id, so no pilot def is requested for it.
		/// </summary>
		[JsonIgnore]
		public static readonly string PilotDef_InheritLance = "pilotDef_InheritLance";

		public bool showDetectionRangeTwo;

		[Tooltip("When set to 0 or below, it will draw the default detection range instead.")]
		public float estimatedDetectionRangeTwo;

		[ReadOnly]
		[Tooltip("This value is loaded from the combat constants file.")]
		public float defaultDetectionRange;

		/// <summary>
		/// Spawn looks up the Team by this GUID and aborts the spawn if none is found. The team
		/// property reads the parent group's GUID instead of this field.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		private string teamDefinitionGuid;

		/// <summary>
		/// Spawn passes this GUID to team.GetLanceByUID. The lance it returns receives the spawned
		/// unit in initializeActor.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		private string lanceGuid = "";

		/// <summary>
		/// Spawn resets this to CoreAITree if the stored value is not a defined enum member, and
		/// Validate reports such a value.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		private BehaviorTreeIDEnum behaviorTree = BehaviorTreeIDEnum.CoreAITree;

		/// <summary>
		/// Required and excluded tags used by ContractInitialize to pick a def when the unit id is
		/// "Tagged".
		/// </summary>
		[HideInInspector]
		[SerializableMember(SerializationTarget.All)]
		public ZENVORIA.Collections.TagSet unitTagSet = new ZENVORIA.Collections.TagSet(BattletechConstants.UnitTags);

		[HideInInspector]
		[SerializableMember(SerializationTarget.All)]
		public ZENVORIA.Collections.TagSet unitExcludedTagSet = new ZENVORIA.Collections.TagSet(BattletechConstants.UnitTags);

		/// <summary>
		/// Spawn creates one spawn effect on the new actor for each tag in this set.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		public ZENVORIA.Collections.TagSet spawnEffectTags = new ZENVORIA.Collections.TagSet(BattletechConstants.SpawnEffectTags);
		
		/// <summary>
		/// Used only when pilotDefId is "Tagged". ApplyContractOverride rebuilds both pilot tag
		/// sets from the override.
		/// </summary>
		[HideInInspector]
		public ZENVORIA.Collections.TagSet pilotTagSet = new ZENVORIA.Collections.TagSet(BattletechConstants.PilotTags);
		
		[HideInInspector]
		public ZENVORIA.Collections.TagSet pilotExcludedTagSet = new ZENVORIA.Collections.TagSet(BattletechConstants.PilotTags);

		[NonSerialized]
		[HideInInspector]
		public bool spawnUnitsOnActivation;
		/// <summary>
		/// Each order is issued to the spawned unit, in list order, but only when its team is an
		/// AITeam that thinks on this machine.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		public AIOrderList aiOrderList = new AIOrderList();
		
		/// <summary>
		/// Copied to the spawned actor's OverriddenPilotDisplayName.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		public string customUnitName;
		
		/// <summary>
		/// When set, EncounterResume loads this heraldry and Spawn passes it to the actor factory.
		/// Validate checks the id against the resource manifest.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		public string customHeraldryDefId;
		
		[ContractTemplateExport]
		[SerializableMember(SerializationTarget.All)]
		public UnitType unitType;
		
		[HideInInspector]
		[SerializableMember(SerializationTarget.All)]
		public bool triggerInterruptPhaseOnSpawn;
		
		[HideInInspector]
		public int mechDefIndex;
		
		[HideInInspector]
		[ContractTemplateExport]
		[SerializableMember(SerializationTarget.All)]
		public string mechDefId;
		
		/// <summary>
		/// When set, Spawn uses this def directly and skips the lookup, dependency check and
		/// Refresh. For mechs, UnitIsLoaded also counts the unit as loaded.
		/// </summary>
		private MechDef mechDefOverride;
		
		[HideInInspector]
		public int vehicleDefIndex;
		
		[HideInInspector]
		[ContractTemplateExport]
		[SerializableMember(SerializationTarget.All)]
		public string vehicleDefId;
		
		/// <summary>
		/// When set, Spawn uses it in place of the VehicleDefs lookup and skips Refresh.
		/// </summary>
		private VehicleDef vehicleDefOverride;
		
		[HideInInspector]
		public int turretDefIndex;
		
		[HideInInspector]
		[ContractTemplateExport]
		[SerializableMember(SerializationTarget.All)]
		public string turretDefId;
		
		/// <summary>
		/// When set, Spawn uses it in place of the TurretDefs lookup and skips Refresh.
		/// </summary>
		private TurretDef turretDefOverride;
		
		[HideInInspector]
		public int pilotDefIndex;
		
		[HideInInspector]
		[ContractTemplateExport]
		[SerializableMember(SerializationTarget.All)]
		public string pilotDefId;
		
		/// <summary>
		/// When set, Spawn uses this pilot and ignores pilotDefId.
		/// </summary>
		private PilotDef pilotDefOverride;

		private Mesh forwardArrowGizmoMesh;
		
		/// <summary>
		/// GetNextUnitGuid sets this to the GUID of the most recent unit. It is serialized so that
		/// registry lookups can find the unit after a load, and the drop-pod damage pass skips the
		/// unit with this GUID.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		private string lastUnitGuid = string.Empty;
		
		/// <summary>
		/// Seconds of frame time an off-screen unit is allowed once the encounter has begun, before
		/// HandleTeleportSafetyValve starts checking whether it is still outside the map.
		/// </summary>
		private readonly float timeLimitOffScreen = 10f;
		
		/// <summary>
		/// The landed drop-pod prefab is created here, well outside the ±1024 map test, until
		/// TeleportUnitToSpawnPoint moves it to the spawn position.
		/// </summary>
		private readonly Vector3 offscreenDropPodPosition = new Vector3(10000f, 10000f, 10000f);


		public void SetTeamDefinitionGuid(string teamDefinitionGuid)
		{
			this.teamDefinitionGuid = teamDefinitionGuid;
		}

		public void SetLanceGuid(string lanceGuid)
		{
			this.lanceGuid = lanceGuid;
		}

		public void SetBehaviorTree(BehaviorTreeIDEnum behaviorTree)
		{
			this.behaviorTree = behaviorTree;
		}

		/// <summary>
		/// Reads and writes only the transform's yaw. Setting a value also zeroes pitch and roll,
		/// so setting 90 gives Euler (0, 90, 0). initializeActor uses this as the actor's facing,
		/// and it is saved.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		public float facing
		{
			get
			{
				return base.transform.rotation.eulerAngles.y;
			}
			set
			{
				base.transform.rotation = Quaternion.Euler(0f, value, 0f);
			}
		}

		/// <summary>
		/// Maps unitType to the resource type that EncounterResume asks the loader for. Any other
		/// type logs an error.
		/// </summary>
		private BattleTechResourceType unitResourceType
		{
			get
			{
				switch (unitType)
				{
				case UnitType.Mech:
					return BattleTechResourceType.MechDef;
				case UnitType.Vehicle:
					return BattleTechResourceType.VehicleDef;
				case UnitType.Turret:
					return BattleTechResourceType.TurretDef;
				default:
					logger.LogError("Unhandled UnitType. Returning garbage value.");
					return BattleTechResourceType.AbilityDef;
				}
			}
		}

		/// <summary>
		/// Returns only the id that matches the current unitType. Ids stored for other types are
		/// kept but ignored, and UNDEFINED gives an empty string.
		/// </summary>
		public string UnitDefId
		{
			get
			{
				UnitType unitType = this.unitType;
				switch (unitType)
				{
				case UnitType.Mech:
					return mechDefId;
				case UnitType.Vehicle:
					return vehicleDefId;
				case UnitType.Turret:
					return turretDefId;
				default:
					return string.Empty;
				}
			}
		}

		public bool IsTaggedUnit
		{
			get
			{
				return this.UnitDefId == MechDef_Tagged || this.UnitDefId == VehicleDef_Tagged || this.UnitDefId == TurretDef_Tagged;
			}
		}

		/// <summary>
		/// Sets unitType and only the id field for that type, leaving the other ids untouched. For
		/// any other type only unitType changes.
		/// </summary>
		public void SetUnitDefId(string unitDefId, UnitType unitType)
		{
			this.unitType = unitType;
			switch (unitType)
			{
			case UnitType.Mech:
				mechDefId = unitDefId;
				break;
			case UnitType.Vehicle:
				vehicleDefId = unitDefId;
				break;
			case UnitType.Turret:
				turretDefId = unitDefId;
				break;
			}
		}

		/// <summary>
		/// unitSpawnPointGroup is assigned only inside the team getter, so this reads false until
		/// team has been read at least once.
		/// </summary>
		[HideInInspector]
		public bool IsManual
		{
			get
			{
				return unitSpawnPointGroup != null && this.unitSpawnPointGroup.IsManual;
			}
		}

		/// <summary>
		/// For DisplayName "Spawn1" and encounterObjectGuid "abc", this gives "Spawn1-abc".
		/// </summary>
		public string GetName() => $"{DisplayName}-{encounterObjectGuid}";

		public AIOrderList GetAIOrderList()
		{
			return aiOrderList;
		}

		/// <summary>
		/// True from the moment SpawnUnit creates a load request until CompleteSpawnUnit clears it.
		/// </summary>
		public bool IsSpawning
		{
			get
			{
				return this.asyncSpawnRequest != null;
			}
		}

		/// <summary>
		/// Finds the parent LanceSpawnerGameLogic on first use and caches it. The value returned is
		/// the group's team GUID, not this point's teamDefinitionGuid.
		/// </summary>
		public string team
		{
			get
			{
				if (this.unitSpawnPointGroup == null)
				{
					this.unitSpawnPointGroup = GetComponentInParent<LanceSpawnerGameLogic>();
				}
				if (this.unitSpawnPointGroup == null)
				{
					logger.LogError(string.Format("Spawnpoint: {0}[{1}] is not the child of a spawn point group. It needs to be.", this.name, this.encounterObjectGuid));
				}
				return this.unitSpawnPointGroup.teamDefinitionGuid;
			}
		}

		public override TaggedObjectType Type => TaggedObjectType.UnitSpawner;

		private HostilityMatrix HostilityMatrix => Combat.HostilityMatrix;

		/// <summary>
		/// After at least one spawn, the camera focuses on the last unit. If that unit lies beyond
		/// ±3000 on x or z (for example x = 5000), the spawn point's own Position is used instead.
		/// </summary>
		public override Vector3 GetCameraFocusPosition()
		{
			if (this.nextUnitIndex > 0)
			{
				this.lastSpawnedUnit = Combat.ItemRegistry.GetItemByGUID<ICombatant>(this.lastUnitGuid);
				if (this.lastSpawnedUnit.CurrentPosition.x > 3000f || this.lastSpawnedUnit.CurrentPosition.z > 3000f || this.lastSpawnedUnit.CurrentPosition.x < -3000f || this.lastSpawnedUnit.CurrentPosition.z < -3000f)
				{
					return Position;
				}
				return this.lastSpawnedUnit.CurrentPosition;
			}
			return base.GetCameraFocusPosition();
		}

		public override void BuildItemRegistry(CombatGameState combat)
		{
			base.BuildItemRegistry(combat);
		}

		/// <summary>
		/// Does nothing more when loading a save, because the resolved ids then come from the save.
		/// Otherwise "Tagged" ids are replaced with concrete ones, and the load requests and Spawn
		/// use whatever ids are set here.
		/// </summary>
		public override void ContractInitialize()
		{
			base.ContractInitialize();
			if (Combat.IsLoadingFromSave)
			{
				return;
			}
			// The selected def decides unitType, so a point set up as a mech can become a vehicle
			// or turret. The id field for the old type keeps its previous value.
			if (this.IsTaggedUnit)
			{
				UnitDef_MDD unitDefMdd = UnitSpawnPointOverride.SelectTaggedUnitDef(MetadataDatabase.Instance, this.unitTagSet, this.unitExcludedTagSet, this.name, "unknown", -1, null, null);
				switch (unitDefMdd.UnitType)
				{
				case UnitType.Mech:
					this.mechDefId = unitDefMdd.UnitDefID;
					this.unitType = unitDefMdd.UnitType;
					break;
				case UnitType.Vehicle:
					this.vehicleDefId = unitDefMdd.UnitDefID;
					this.unitType = unitDefMdd.UnitType;
					break;
				case UnitType.Turret:
					this.turretDefId = unitDefMdd.UnitDefID;
					this.unitType = unitDefMdd.UnitType;
					break;
				}
			}
			if (this.pilotDefId == UnitSpawnPointGameLogic.PilotDef_Tagged)
			{
				PilotDef_MDD pilotDefMdd = UnitSpawnPointOverride.SelectTaggedPilotDef(MetadataDatabase.Instance, this.pilotTagSet, this.pilotExcludedTagSet, this.name, -1);
				this.pilotDefId = pilotDefMdd.PilotDefID;
			}
		}

		public override bool ShouldLogUnitData()
		{
			return true;
		}

		/// <summary>
		/// Appends this unit's id, its tag sets and its cost one indent deeper than the base entry.
		/// Cost stays 0 when the metadata database has no def for UnitDefId, and it is cast to int
		/// before "N" formatting, which adds group separators.
		/// </summary>
		public override void GetSelectedUnitData(MetadataDatabase mdd, StringBuilder stringBuilder, int indentLevel)
		{
			base.GetSelectedUnitData(mdd, stringBuilder, indentLevel);
			indentLevel++;
			ContractOverride.AppendLabeledLine(stringBuilder, "Actual Unit", this.UnitDefId, indentLevel);
			ContractOverride.AppendLabeledLine(stringBuilder, "Unit Tags", this.unitTagSet, indentLevel);
			ContractOverride.AppendLabeledLine(stringBuilder, "Excluded Unit Tags", this.unitExcludedTagSet, indentLevel);
			ContractOverride.AppendLabeledLine(stringBuilder, "Spawn Effect Tags", this.spawnEffectTags, indentLevel);
			int unitCost = 0;
			UnitDef_MDD unitDefByUnitDefID_MDD = mdd.GetUnitDefByUnitDefID(this.UnitDefId);
			if (unitDefByUnitDefID_MDD != null)
			{
				unitCost = (int)unitDefByUnitDefID_MDD.Cost;
			}
			ContractOverride.AppendLabeledLine(stringBuilder, "Unit Cost", unitCost.ToString("N"), indentLevel);
		}

		/// <summary>
		/// Registers OnTriggerSpawn with the message memory so that SubscribeToMessages can later
		/// add or remove that same handler.
		/// </summary>
		public override void AlwaysInit(CombatGameState combat)
		{
			base.AlwaysInit(combat);
			this.messageMemory.TrackMethod(MessageCenterMessageType.TriggerSpawn, new ReceiveMessageCenterMessage(this.OnTriggerSpawn));
		}

		/// <summary>
		/// Queues the defs a resumed encounter needs. A default pilot is queued instead of a
		/// specific one when there is no pilot def (empty or inherit-lance) or when the id is the
		/// literal "commander". Heraldry is queued only when a custom id is set.
		/// </summary>
		public override void EncounterResume(LoadRequest loadRequest)
		{
			base.EncounterResume(loadRequest);
			if (this.HasUnitToSpawn)
			{
				loadRequest.AddBlindLoadRequest(this.unitResourceType, this.UnitDefId, new bool?(false));
			}
			if (this.HasPilotDef && this.pilotDefId != "commander")
			{
				loadRequest.AddBlindLoadRequest(BattleTechResourceType.PilotDef, this.pilotDefId, new bool?(false));
			}
			else
			{
				loadRequest.AddBlindLoadRequest(BattleTechResourceType.PilotDef, UnitSpawnPointGameLogic.PilotDef_Default, new bool?(false));
			}
			if (!string.IsNullOrEmpty(this.customHeraldryDefId))
			{
				loadRequest.AddBlindLoadRequest(BattleTechResourceType.HeraldryDef, this.customHeraldryDefId, new bool?(false));
			}
		}

		/// <summary>
		/// shouldAdd chooses between subscribing and unsubscribing the TriggerSpawn handler, before
		/// the base class handles its own subscriptions.
		/// </summary>
		protected override void SubscribeToMessages(bool shouldAdd)
		{
			this.messageMemory.Subscribe(MessageCenterMessageType.TriggerSpawn, new ReceiveMessageCenterMessage(this.OnTriggerSpawn), shouldAdd);
			base.SubscribeToMessages(shouldAdd);
		}

		/// <summary>
		/// Acts only on a TriggerSpawn message whose affectedObjectGuid matches this point, and
		/// only when there is a unit to spawn. It spawns on screen with no completion callback.
		/// </summary>
		private void OnTriggerSpawn(MessageCenterMessage message)
		{
			if (!this.HasUnitToSpawn)
			{
				return;
			}
			TriggerSpawn triggerSpawn = message as TriggerSpawn;
			if (triggerSpawn != null && triggerSpawn.affectedObjectGuid == this.encounterObjectGuid)
			{
				this.SpawnUnit(false, null);
			}
		}

		/// <summary>
		/// Queues the def for the current unit type plus the pilot if HasPilotDef. Unlike
		/// EncounterResume, it adds no default-pilot fallback; Spawn handles that fallback itself.
		/// </summary>
		private void RequestUnitData(LoadRequest request)
		{
			switch (this.unitType)
			{
			case UnitType.Mech:
				request.AddBlindLoadRequest(BattleTechResourceType.MechDef, this.UnitDefId, new bool?(false));
				break;
			case UnitType.Vehicle:
				request.AddBlindLoadRequest(BattleTechResourceType.VehicleDef, this.UnitDefId, new bool?(false));
				break;
			case UnitType.Turret:
				request.AddBlindLoadRequest(BattleTechResourceType.TurretDef, this.UnitDefId, new bool?(false));
				break;
			}
			if (this.HasPilotDef)
			{
				request.AddBlindLoadRequest(BattleTechResourceType.PilotDef, this.pilotDefId, new bool?(false));
			}
		}

		public override void OnStarting()
		{
			base.OnStarting();
		}

		public override void OnEnterActive()
		{
			base.OnEnterActive();
		}

		public bool HasUnitToSpawn
		{
			get
			{
				return StaticHasUnitToSpawn(this.unitType, this.mechDefId, this.vehicleDefId, this.turretDefId);
			}
		}

		/// <summary>
		/// Returns false for empty ids and for the None and InheritLance sentinels. Vehicle and
		/// turret ids are also rejected when they equal MechDef_None. UNDEFINED returns false, and
		/// any other enum value throws.
		/// </summary>
		public static bool StaticHasUnitToSpawn(UnitType unitType, string mechDefId, string vehicleDefId, string turretDefId)
		{
			switch (unitType)
			{
			case UnitType.Mech:
				return !string.IsNullOrEmpty(mechDefId) && mechDefId != MechDef_None && mechDefId != MechDef_InheritLance;
			case UnitType.Vehicle:
				return !string.IsNullOrEmpty(vehicleDefId) && vehicleDefId != VehicleDef_None && vehicleDefId != MechDef_None && vehicleDefId != VehicleDef_InheritLance;
			case UnitType.Turret:
				return !string.IsNullOrEmpty(turretDefId) && turretDefId != TurretDef_None && turretDefId != MechDef_None && turretDefId != TurretDef_InheritLance;
			case UnitType.UNDEFINED:
				return false;
			default:
				throw new ArgumentException("UnitSpawnPointGameLocic.hasUnitToSpawn had invalid unitType: " + unitType.ToString());
			}
		}

		/// <summary>
		/// False for an empty id or the inherit-lance sentinel. "Tagged" and "pilot_default" both
		/// count as a pilot def.
		/// </summary>
		public bool HasPilotDef
		{
			get
			{
				return !string.IsNullOrEmpty(this.pilotDefId) && this.pilotDefId != PilotDef_InheritLance;
			}
		}

		public bool HasDefaultPilot
		{
			get
			{
				return this.pilotDefId == UnitSpawnPointGameLogic.PilotDef_Default;
			}
		}

		/// <summary>
		/// True once the def and its dependencies are in the data manager, so SpawnUnit can spawn
		/// at once. A def that is missing makes this false and starts a load. Unhandled types
		/// return true, and Spawn then returns early.
		/// </summary>
		private bool UnitIsLoaded()
		{
			UnitType unitType = this.unitType;
			switch (unitType)
			{
			case UnitType.Mech:
				return this.mechDefOverride != null || this.UnitDependenciesLoaded(Combat.DataManager.Get(BattleTechResourceType.MechDef, this.UnitDefId) as DataManager.ILoadDependencies);
			case UnitType.Vehicle:
				return this.UnitDependenciesLoaded(Combat.DataManager.Get(BattleTechResourceType.VehicleDef, this.UnitDefId) as DataManager.ILoadDependencies);
			case UnitType.Turret:
				return this.UnitDependenciesLoaded(Combat.DataManager.Get(BattleTechResourceType.TurretDef, this.UnitDefId) as DataManager.ILoadDependencies);
			default:
				return true;
			}
		}

		/// <summary>
		/// A null def, either missing or not castable to ILoadDependencies, counts as not loaded.
		/// </summary>
		private bool UnitDependenciesLoaded(DataManager.ILoadDependencies unit)
		{
			return unit != null && unit.DependenciesLoaded(1000U);
		}

		/// <summary>
		/// Set by callers before a spawn begins. SpawnUnit clears it on entry.
		/// </summary>
		public void MarkUnitSpawnInProgress()
		{
			this.unitSpawnInProgress = true;
		}

		/// <summary>
		/// The off-screen flag and the callback are stored in fields because CompleteSpawnUnit may
		/// run later, from the load callback. A point holds only one pending spawn, so a second
		/// call before completion overwrites the stored flag and callback.
		/// </summary>
		public void SpawnUnit(bool spawnOffScreen, Action onComplete = null)
		{
			this.unitSpawnInProgress = false;
			this.asyncSpawnOffscreen = spawnOffScreen;
			this.asyncSpawnAction = onComplete;
			if (this.UnitIsLoaded())
			{
				this.CompleteSpawnUnit();
				return;
			}
			this.asyncSpawnRequest = Combat.DataManager.CreateLoadRequest(delegate(LoadRequest loadRequest)
			{
				this.CompleteSpawnUnit();
			}, false);
			this.RequestUnitData(this.asyncSpawnRequest);
			this.asyncSpawnRequest.ProcessRequests(1000U);
		}

		/// <summary>
		/// Clearing the request makes IsSpawning false. The callback runs once and is then dropped,
		/// and it runs even when Spawn returned early because of an error.
		/// </summary>
		private void CompleteSpawnUnit()
		{
			this.Spawn(this.asyncSpawnOffscreen);
			this.asyncSpawnRequest = null;
			if (this.asyncSpawnAction != null)
			{
				this.asyncSpawnAction();
			}
			this.asyncSpawnAction = null;
		}

		/// <summary>
		/// Builds the actor from the defs already in the data manager. It returns without spawning
		/// when there is no unit, no valid team, or a def that is missing or not loaded.
		/// </summary>
		private void Spawn(bool spawnOffScreen)
		{
			if (!HasUnitToSpawn)
			{
				return;
			}
			Team team = Combat.TurnDirector.GetTurnActorByUniqueId(this.teamDefinitionGuid) as Team;
			if (this.teamDefinitionGuid == "421027ec-8480-4cc6-bf01-369f84a22012" || team == null)
			{
				logger.LogError($"Invalid teamIndex for SpawnPoint [{name}][{encounterObjectGuid}] - TeamIndex[{teamDefinitionGuid}]");
				return;
			}
			PilotDef pilotDef = null;
			HeraldryDef heraldryDef = null;
			// A custom heraldry id that cannot be found is logged, and the spawn goes on with
			// heraldryDef left null.
			if (!string.IsNullOrEmpty(this.customHeraldryDefId) && !this.Combat.DataManager.Heraldries.TryGet(this.customHeraldryDefId, out heraldryDef))
			{
				LogError("Invalid custom heraldry id: " + this.customHeraldryDefId, false);
			}
			if (this.pilotDefOverride != null)
			{
				pilotDef = this.pilotDefOverride;
			}
			else
			{
				// An empty pilot id means the default pilot. A pilot that was never loaded also
				// falls back to the default, which then has to be present in the store.
				string id = string.IsNullOrEmpty(this.pilotDefId) ? UnitSpawnPointGameLogic.PilotDef_Default : this.pilotDefId;
				if (!this.Combat.DataManager.PilotDefs.TryGet(id, out pilotDef))
				{
					LogError(string.Format("PilotDef [{0}] not previously requested. Falling back to [{1}]", id, UnitSpawnPointGameLogic.PilotDef_Default), true);
					pilotDef = this.Combat.DataManager.PilotDefs.Get(UnitSpawnPointGameLogic.PilotDef_Default);
				}
			}
			
			Lance lanceByUID = team.GetLanceByUID(lanceGuid);
			string chassisId = string.Empty;
			AbstractActor spawnedActor;
			switch (unitType)
			{
				case UnitType.Mech:
				{
					// Without an override, a mech must be in the store and have its dependencies
					// loaded. Refresh is called only on a def taken from the store.
					MechDef mechDef = null;
					if (this.mechDefOverride != null)
					{
						mechDef = this.mechDefOverride;
					}
					else
					{
						if (!this.Combat.DataManager.MechDefs.TryGet(this.mechDefId, out mechDef))
						{
							LogError(string.Format("MechDef [{0}] not previously requested. Aborting unit spawn.", this.mechDefId), true);
							return;
						}
						if (!mechDef.DependenciesLoaded(1000U))
						{
							logger.LogError($"Invalid mechdef for SpawnPoint [{this.name}][{this.encounterObjectGuid}] - [{this.mechDefId}]", this.gameObject);
							return;
						}
						mechDef.Refresh();
					}
					chassisId = mechDef.ChassisID;
					spawnedActor = this.SpawnMech(mechDef, pilotDef, team, lanceByUID, heraldryDef);
					break;
				}
				case UnitType.Vehicle:
				{
					// Vehicles and turrets check only that the def is in the store, with no
					// dependency check here.
					VehicleDef vehicleDef = this.vehicleDefOverride;
					if (vehicleDef == null)
					{
						if (!this.Combat.DataManager.VehicleDefs.TryGet(this.vehicleDefId, out vehicleDef))
						{
							this.LogError(string.Format("VehicleDef [{0}] not previously requested. Aborting unit spawn.", this.vehicleDefId), true);
							return;
						}
						vehicleDef.Refresh();
					}
					chassisId = vehicleDef.ChassisID;
					spawnedActor = this.SpawnVehicle(vehicleDef, pilotDef, team, lanceByUID, heraldryDef);
					break;
				}
				case UnitType.Turret:
				{
					TurretDef turretDef = this.turretDefOverride;
					if (turretDef == null)
					{
						if (!this.Combat.DataManager.TurretDefs.TryGet(this.turretDefId, out turretDef))
						{
							this.LogError(string.Format("TurretDef [{0}] not previously requested. Aborting unit spawn.", this.turretDefId), true);
							return;
						}
						turretDef.Refresh();
					}
					chassisId = turretDef.ChassisID;
					spawnedActor = this.SpawnTurret(turretDef, pilotDef, team, lanceByUID, heraldryDef);
					break;
				}
				default:
					throw new ArgumentException("UnitSpawnPointGameLocic.SpawnUnit had invalid unitType: " + unitType.ToString());
			}
			string spawnMessage = $"Spawning unit - Team [{team.DisplayName}], UnitId [{spawnedActor.GUID}], ChassisId [{chassisId}], PilotId [{pilotDefId}]";
			this.LogMessage(spawnMessage);
			// customUnitName may be null or empty; it is assigned exactly as stored.
			spawnedActor.OverriddenPilotDisplayName = this.customUnitName;
			this.lastSpawnedUnit = spawnedActor;
			// The actor is parked far from the map and the off-screen timer restarts.
			// HandleTeleportSafetyValve counts from this point.
			if (spawnOffScreen)
			{
				spawnedActor.PlaceFarAwayFromMap();
				this.spawningOffScreen = true;
				this.timePlacedOffScreen = 0f;
			}
			AITeam aiteam = team as AITeam;
			if (aiteam != null && aiteam.ThinksOnThisMachine)
			{
				// A stale or out-of-range tree id saved earlier is replaced by CoreAITree before
				// the tree is built.
				if (!Enum.IsDefined(typeof(BehaviorTreeIDEnum), (int)this.behaviorTree))
				{
					this.behaviorTree = BehaviorTreeIDEnum.CoreAITree;
				}
				spawnedActor.BehaviorTree = BehaviorTreeFactory.MakeBehaviorTree(Combat.BattleTechGame, spawnedActor, this.behaviorTree);
				for (int i = 0; i < this.aiOrderList.Count; i++)
				{
					spawnedActor.IssueAIOrder(this.aiOrderList[i]);
				}
			}
			for (int j = 0; j < this.spawnEffectTags.Count; j++)
			{
				spawnedActor.CreateSpawnEffectByTag(this.spawnEffectTags[j], null);
			}
			// The message index of this load-aware message is what InsertInterruptPhase uses to
			// place the team's interrupt phase.
			UnitSpawnedMessage unitSpawnedMessage = new UnitSpawnedMessage(this.encounterObjectGuid, spawnedActor.GUID);
			EncounterLayerParent.EnqueueLoadAwareMessage(unitSpawnedMessage);
			if (this.triggerInterruptPhaseOnSpawn)
			{
				spawnedActor.IsInterruptActor = true;
				this.Combat.StackManager.InsertInterruptPhase(team.GUID, unitSpawnedMessage.messageIndex);
			}
		}

		/// <summary>
		/// A null set is ignored. When encounterTags does not exist yet it is created from the
		/// incoming set, and then the incoming set is merged in.
		/// </summary>
		internal void AddTagset(TagSet tagSet)
		{
			if (tagSet == null)
			{
				return;
			}
			if (this.encounterTags == null)
			{
				this.encounterTags = new TagSet(tagSet);
			}
			this.encounterTags.AddRange(tagSet);
		}

		/// <summary>
		/// Looks up the last unit by its GUID. If the unit is not registered yet but one should
		/// exist, the force flag makes HandleTeleportSafetyValve retry every frame until the
		/// teleport succeeds. With nothing to spawn, it does nothing.
		/// </summary>
		public void TeleportUnitToSpawnPoint()
		{
			AbstractActor unit = this.Combat.ItemRegistry.GetItemByGUID<AbstractActor>(this.lastUnitGuid);
			if (unit != null)
			{
				this.TeleportUnitToSpawnPoint(unit);
				return;
			}
			if (this.HasUnitToSpawn)
			{
				this.LogError("We have a unit to spawn but it wasn't ready when TeleportUnitToSpawnPoint was called. Engaging safety-teleport", false);
				this.forceTeleportUnitToSpawnPoint = true;
			}
		}

		/// <summary>
		/// Moves the landed pod prefab and the unit to the spawn position, fades the unit in over
		/// one second, and clears both safety flags, which ends the per-frame retries.
		/// </summary>
		public void TeleportUnitToSpawnPoint(AbstractActor unit)
		{
			Vector3 spawnPosition = this.GetSpawnPosition();
			if (this.dropPodLandedPrefab != null)
			{
				this.dropPodLandedPrefab.transform.position = spawnPosition;
				this.dropPodLandedPrefab.transform.rotation = base.transform.rotation;
			}
			unit.TeleportActor(spawnPosition);
			unit.GameRep.FadeIn(1f);
			this.forceTeleportUnitToSpawnPoint = false;
			this.spawningOffScreen = false;
		}

		/// <summary>
		/// Affects only the most recently spawned unit found through lastUnitGuid; earlier units
		/// from this point are not touched.
		/// </summary>
		public void InitPassiveTeamEffectsOnSpawnedUnits()
		{
			AbstractActor unit = this.Combat.ItemRegistry.GetItemByGUID<AbstractActor>(this.lastUnitGuid);
			if (unit != null)
			{
				unit.InitPassiveTeamEffects();
			}
		}

		/// <summary>
		/// Copies only the unit and pilot overrides, the ids and the unit type. Tag sets, names,
		/// heraldry and orders stay as they were.
		/// </summary>
		public void OverrideSpawn(UnitSpawnPointGameLogic logic)
		{
			this.mechDefOverride = logic.mechDefOverride;
			this.mechDefId = logic.mechDefId;
			this.vehicleDefOverride = logic.vehicleDefOverride;
			this.vehicleDefId = logic.vehicleDefId;
			this.turretDefOverride = logic.turretDefOverride;
			this.turretDefId = logic.turretDefId;
			this.pilotDefOverride = logic.pilotDefOverride;
			this.pilotDefId = logic.pilotDefId;
			this.unitType = logic.unitType;
		}

		/// <summary>
		/// The same UnitId is written into all three def-id fields, so it is read whichever
		/// unitType is active.
		/// </summary>
		public void OverrideSpawn(SpawnableUnit spawnableUnit)
		{
			this.mechDefOverride = spawnableUnit.Unit;
			this.mechDefId = spawnableUnit.UnitId;
			this.vehicleDefOverride = spawnableUnit.VUnit;
			this.vehicleDefId = spawnableUnit.UnitId;
			this.turretDefOverride = spawnableUnit.TUnit;
			this.turretDefId = spawnableUnit.UnitId;
			this.pilotDefOverride = spawnableUnit.Pilot;
			this.pilotDefId = spawnableUnit.PilotId;
			this.unitType = spawnableUnit.unitType;
		}

		/// <summary>
		/// Replaces y with the cached height of the map cell under pos and leaves x and z
		/// unchanged.
		/// </summary>
		private Vector3 snapToGround(Vector3 pos)
		{
			Vector3 result = pos;
			result.y = this.Combat.MapMetaData.GetCellAt(pos).cachedHeight;
			return result;
		}

		/// <summary>
		/// GetNextUnitGuid consumes the next index and updates lastUnitGuid before the actor
		/// exists.
		/// </summary>
		public Mech SpawnMech(MechDef mDef, PilotDef pilot, Team team, Lance lance, HeraldryDef customHeraldryDef)
		{
			Mech mech = ActorFactory.CreateMech(mDef, pilot, this.encounterTags, this.Combat, this.GetNextUnitGuid(), this.encounterObjectGuid, customHeraldryDef);
			this.initializeActor(mech, team, lance);
			return mech;
		}

		public Vehicle SpawnVehicle(VehicleDef vDef, PilotDef pilot, Team team, Lance lance, HeraldryDef overridenHeraldryDef)
		{
			// The vehicle is initialized at the spawn point first and then aligned to the ground
			// under its game representation.
			Vehicle vehicle = ActorFactory.CreateVehicle(vDef, pilot, this.encounterTags, this.Combat, this.GetNextUnitGuid(), this.encounterObjectGuid, overridenHeraldryDef);
			this.initializeActor(vehicle, team, lance);
			ActorMovementSequence.AlignVehicleToGround(vehicle.GameRep.transform, 100f);
			return vehicle;
		}

		/// <summary>
		/// Any exception from creation or initialization is logged with this point's name, GUID and
		/// turret id, then rethrown, so the spawn fails at the caller. The GUID index has already
		/// been consumed by then.
		/// </summary>
		public Turret SpawnTurret(TurretDef tDef, PilotDef pilot, Team team, Lance lance, HeraldryDef overridenHeraldryDef)
		{
			Turret turret = null;
			try
			{
				turret = ActorFactory.CreateTurret(tDef, pilot, this.encounterTags, this.Combat, this.GetNextUnitGuid(), this.encounterObjectGuid, overridenHeraldryDef);
				this.initializeActor(turret, team, lance);
			}
			catch (Exception innerException)
			{
				logger.LogException(innerException);
				logger.LogError(string.Format("{0} [{1}] [{2}] couldn't spawn turret. Make sure you've requested the resource in ContractGenerator's SpawnOverrides or the dynamic level loading stuff is somehow failing.", this.name, this.encounterObjectGuid, this.turretDefId));
				throw;
			}
			return turret;
		}

		/// <summary>
		/// Turrets sit 2 units below the point, so a Position.y of 10 gives 8. Other units snap to
		/// the hex center, with y interpolated from the map height there.
		/// </summary>
		private Vector3 GetSpawnPosition()
		{
			Vector3 spawnPosition;
			if (this.unitType == UnitType.Turret)
			{
				spawnPosition = this.Position - Vector3.up * 2f;
			}
			else
			{
				this.UpdateHexPosition();
				spawnPosition = this.hexPosition;
				spawnPosition.y = this.Combat.MapMetaData.GetLerpedHeightAt(spawnPosition, false);
			}
			return spawnPosition;
		}

		/// <summary>
		/// Order matters: the actor is given its position and facing, then its game representation,
		/// then its team and lance. A unit on a team not friendly to the local player, and unseen
		/// by that player, is told it is invisible so that it starts hidden.
		/// </summary>
		private void initializeActor(AbstractActor actor, Team team, Lance lance)
		{
			Vector3 spawnPosition = this.GetSpawnPosition();
			this.LogMessage(spawnPosition.ToString());
			actor.Init(spawnPosition, this.facing, true);
			actor.InitGameRep(null);
			team.AddUnit(actor);
			lance.AddUnitGUID(actor.GUID);
			actor.AddToLance(lance);
			if (!this.HostilityMatrix.IsLocalPlayerFriendly(team) && this.Combat.LocalPlayerTeam.VisibilityToTarget(actor) == VisibilityLevel.None)
			{
				actor.OnPlayerVisibilityChanged(VisibilityLevel.None);
			}
		}

		/// <summary>
		/// With encounterObjectGuid "abc" and nextUnitIndex 2, this returns "abc.2" and leaves the
		/// index at 3. The index is saved, so numbering continues after a load.
		/// </summary>
		private string GetNextUnitGuid()
		{
			string unitGuid = string.Format("{0}.{1}", this.encounterObjectGuid, this.nextUnitIndex);
			this.lastUnitGuid = unitGuid;
			this.nextUnitIndex++;
			return unitGuid;
		}

		/// <summary>
		/// The cached reference is rebuilt from the registry through lastUnitGuid when it is null,
		/// for example after a load that saved only the GUID.
		/// </summary>
		public ICombatant GetLastSpawnedUnit()
		{
			if (this.lastSpawnedUnit == null && this.Combat != null && this.Combat.ItemRegistry != null)
			{
				this.lastSpawnedUnit = this.Combat.ItemRegistry.GetItemByGUID<ICombatant>(this.lastUnitGuid);
			}
			return this.lastSpawnedUnit;
		}

		/// <summary>
		/// Only points that have already spawned something subscribe, so they can check once, when
		/// the encounter begins, whether their unit was left outside the map.
		/// </summary>
		public override void AfterLoad()
		{
			base.AfterLoad();
			if (this.nextUnitIndex > 0)
			{
				this.checkForOutOfBoundsMechs = true;
				this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnEncounterBegin, new ReceiveMessageCenterMessage(this.OnEncounterBegin));
			}
		}

		/// <summary>
		/// Teleports the last unit back if it is outside the map, then unsubscribes so the check
		/// runs only once.
		/// </summary>
		private void OnEncounterBegin(MessageCenterMessage message)
		{
			if (this.checkForOutOfBoundsMechs)
			{
				ICombatant lastSpawnedUnit = this.GetLastSpawnedUnit();
				if (lastSpawnedUnit != null && this.IsOutsideMap(lastSpawnedUnit))
				{
					this.TeleportUnitToSpawnPoint();
				}
			}
			this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnEncounterBegin, new ReceiveMessageCenterMessage(this.OnEncounterBegin));
		}

		/// <summary>
		/// The bounds are inclusive at ±1024 on x and z, so x = 1024 counts as outside and x =
		/// 1023.9 as inside.
		/// </summary>
		private bool IsOutsideMap(ICombatant lastUnit)
		{
			Vector3 currentPosition = lastUnit.CurrentPosition;
			return currentPosition.x <= -1024f || currentPosition.x >= 1024f || currentPosition.z <= -1024f || currentPosition.z >= 1024f;
		}

		/// <summary>
		/// ExecuteInEditMode makes Unity call this in the editor as well as in play.
		/// </summary>
		public virtual void Update()
		{
			this.HandleTeleportSafetyValve();
		}

		/// <summary>
		/// btrl is static, so destroying any one spawn point clears it for all of them. Validate
		/// recreates it when needed.
		/// </summary>
		private void OnDestroy()
		{
			UnitSpawnPointGameLogic.btrl = null;
		}

		/// <summary>
		/// Once the encounter has begun, an off-screen unit is given timeLimitOffScreen seconds of
		/// frame time. After that, every frame checks whether the unit is still outside the map
		/// and, if so, forces a teleport, which clears spawningOffScreen and stops the checks.
		/// </summary>
		public void HandleTeleportSafetyValve()
		{
			if (EncounterLayerParent.encounterBegan && this.spawningOffScreen)
			{
				if (this.timePlacedOffScreen < this.timeLimitOffScreen)
				{
					this.timePlacedOffScreen += Time.deltaTime;
				}
				else
				{
					ICombatant lastSpawnedUnit = this.GetLastSpawnedUnit();
					if (lastSpawnedUnit != null && this.IsOutsideMap(lastSpawnedUnit))
					{
						this.LogError("TRIGGERING OFFSCREEN SAFETY", false);
						this.forceTeleportUnitToSpawnPoint = true;
					}
				}
			}
			if (this.forceTeleportUnitToSpawnPoint)
			{
				this.TeleportUnitToSpawnPoint();
			}
		}

		/// <summary>
		/// Red by default, green for any of four fixed GUIDs, yellow for one other fixed GUID.
		/// </summary>
		public static Color GetPlayerHostilityColor(string otherPlayerGUID)
		{
			Color result = Color.red;
			if (otherPlayerGUID == "bf40fd39-ccf9-47c4-94a6-061809681140" || otherPlayerGUID == "9ed02e70-beff-4131-952e-49d366e2f7cc" || otherPlayerGUID == "ec3652ee-2f77-4a96-a9ee-55309fbf3d8d" || otherPlayerGUID == "757173dd-b4e1-4bb5-9bee-d78e623cc867")
			{
				result = Color.green;
			}
			else if (otherPlayerGUID == "61612bb3-abf9-4586-952a-0559fa9dcd75")
			{
				result = Color.yellow;
			}
			return result;
		}

		/// <summary>
		/// Adds entries for an undefined behavior tree and for a custom heraldry id missing from
		/// the manifest. A position outside the encounter bounds is an entry only under a
		/// PlayerLanceSpawnerGameLogic; elsewhere it is just a warning.
		/// </summary>
		public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
		{
			List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict);
			if (!Enum.IsDefined(typeof(BehaviorTreeIDEnum), (int)this.behaviorTree))
			{
				EncounterObjectValidationEntry behaviorTreeEntry = EncounterObjectValidationEntry.CanNotBeSpecificValue(this, base.name, "behaviorTree", this.behaviorTree.ToString());
				list.Add(behaviorTreeEntry);
			}
			if (!string.IsNullOrEmpty(this.customHeraldryDefId))
			{
				// The resource locator is created once and shared by every instance until an
				// OnDestroy clears it.
				if (UnitSpawnPointGameLogic.btrl == null)
				{
					UnitSpawnPointGameLogic.btrl = new BattleTechResourceLocator();
				}
				VersionManifestEntry[] heraldryEntries = UnitSpawnPointGameLogic.btrl.AllEntriesOfResource(BattleTechResourceType.HeraldryDef, false);
				bool found = false;
				foreach (VersionManifestEntry versionManifestEntry in heraldryEntries)
				{
					if (versionManifestEntry.Id == this.customHeraldryDefId)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					EncounterObjectValidationEntry heraldryEntry = EncounterObjectValidationEntry.CanNotBeSpecificValue(this, base.name, "customHeraldryDefId", this.customHeraldryDefId);
					list.Add(heraldryEntry);
				}
			}
			EncounterLayerData encounterLayerData = base.GetComponentInParent<EncounterLayerData>();
			Vector3 position = this.Position;
			if (!encounterLayerData.IsInEncounterBounds(position))
			{
				LanceSpawnerGameLogic lanceSpawner = base.GetComponentInParent<LanceSpawnerGameLogic>();
				EncounterObjectValidationEntry encounterObjectValidationEntry = new EncounterObjectValidationEntry();
				encounterObjectValidationEntry.encounterObject = this;
				encounterObjectValidationEntry.validationError = this.BuildLogMessage("is outside of the encounter bounds.");
				if (lanceSpawner as PlayerLanceSpawnerGameLogic != null)
				{
					list.Add(encounterObjectValidationEntry);
				}
				else
				{
					logger.LogWarning("WARNING " + encounterObjectValidationEntry.validationError, this);
				}
			}
			return list;
		}

		/// <summary>
		/// Rebinds the AI orders to encounter objects by GUID and marks this component dirty.
		/// </summary>
		public void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
		{
			this.aiOrderList.ReattachReferences(encounterObjectDictionary);
			EncounterObjectGameLogic.MakeComponentDirty(this);
		}

		/// <summary>
		/// The editor apply button uses the override's raw ids, which may still be "Tagged". Other
		/// callers use the ids the override has already selected. All five tag sets are replaced
		/// with new TagSets built from the override's sets.
		/// </summary>
		public void ApplyContractOverride(UnitSpawnPointOverride unitOverride, Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary, string lanceName, int index, bool fromEditorApplyButton)
		{
			this.customUnitName = unitOverride.customUnitName;
			this.customHeraldryDefId = unitOverride.customHeraldryDefId;
			if (fromEditorApplyButton)
			{
				this.SetUnitDefId(unitOverride.unitDefId, unitOverride.unitType);
				this.pilotDefId = unitOverride.pilotDefId;
			}
			else
			{
				this.SetUnitDefId(unitOverride.selectedUnitDefId, unitOverride.selectedUnitType);
				this.pilotDefId = unitOverride.selectedPilotDefId;
			}
			this.unitTagSet = new ZENVORIA.Collections.TagSet(unitOverride.unitTagSet);
			this.unitExcludedTagSet = new ZENVORIA.Collections.TagSet(unitOverride.unitExcludedTagSet);
			this.spawnEffectTags = new ZENVORIA.Collections.TagSet(unitOverride.spawnEffectTags);
			this.pilotTagSet = new ZENVORIA.Collections.TagSet(unitOverride.pilotTagSet);
			this.pilotExcludedTagSet = new ZENVORIA.Collections.TagSet(unitOverride.pilotExcludedTagSet);
		}

		/// <summary>
		/// The VFX copy is parented to this point at the hex position, then paused and cleared so
		/// it stays idle until StartDropPodAnimation plays it. The landed pod is parked at the
		/// off-screen position.
		/// </summary>
		public void LoadDropPodPrefabs(ParticleSystem dropPodVfxPrefab, GameObject dropPodLandedPrefab)
		{
			if (dropPodVfxPrefab != null)
			{
				this.dropPodVfxPrefab = UnityEngine.Object.Instantiate<ParticleSystem>(dropPodVfxPrefab, base.transform);
				this.dropPodVfxPrefab.transform.position = this.hexPosition;
				this.dropPodVfxPrefab.Pause();
				this.dropPodVfxPrefab.Clear();
			}
			if (dropPodLandedPrefab != null)
			{
				this.dropPodLandedPrefab = UnityEngine.Object.Instantiate<GameObject>(dropPodLandedPrefab, this.offscreenDropPodPosition, Quaternion.identity);
			}
		}

		/// <summary>
		/// Waits for the encounter to begin, then a random 0.5 to 1.75 seconds plus initialDelay
		/// (an initialDelay of 2 gives 2.5 to 3.75 s). After that come the projectile sound and
		/// VFX, a 1 s impact, squash damage, 3 s, the teleport and 2 s. The completion callback
		/// runs even when there is no unit to spawn.
		/// </summary>
		public IEnumerator StartDropPodAnimation(float initialDelay, Action unitDropPodAnimationComplete, int sequenceGUID, int rootSequenceGUID)
		{
			if (this.HasUnitToSpawn)
			{
				while (!EncounterLayerParent.encounterBegan)
				{
					yield return null;
				}
				float delay = UnityEngine.Random.Range(0.5f, 1.75f) + initialDelay;
				yield return new WaitForSeconds(delay);
				WwiseManager.PostEvent<AudioEventList_play>(AudioEventList_play.play_dropPod_projectile, WwiseManager.GlobalAudioObject, null, null);
				if (this.dropPodVfxPrefab != null)
				{
					this.dropPodVfxPrefab.Simulate(0f);
					this.dropPodVfxPrefab.Play();
				}
				else
				{
					this.LogError("Null drop pod animation for this biome.", false);
				}
				yield return new WaitForSeconds(1f);
				WwiseManager.PostEvent<AudioEventList_play>(AudioEventList_play.play_dropPod_impact, WwiseManager.GlobalAudioObject, null, null);
				// Unity runs a yielded IEnumerator as a nested coroutine, so the teleport waits
				// until every squashed unit has been damaged.
				yield return this.ApplyDropPodDamageToSquashedUnits(sequenceGUID, rootSequenceGUID);
				yield return new WaitForSeconds(3f);
				this.TeleportUnitToSpawnPoint();
				yield return new WaitForSeconds(2f);
			}
			unitDropPodAnimationComplete();
			yield break;
		}

		/// <summary>
		/// Any unit whose first occupied cell maps to one of the nine landing cells takes 10000
		/// damage to every location. The new unit is excluded by a case-insensitive GUID match.
		/// Only units that occupy cells count toward the frame yields, which happen at indices 0,
		/// 4, 8 and so on.
		/// </summary>
		public IEnumerator ApplyDropPodDamageToSquashedUnits(int sequenceGUID, int rootSequenceGUID)
		{
			List<ITaggedItem> taggedItemList = this.Combat.ItemRegistry.GetObjectsOfType(TaggedObjectType.Unit);
			for (int i = 0; i < taggedItemList.Count; i++)
			{
				AbstractActor abstractActor = taggedItemList[i] as AbstractActor;
				if (abstractActor.occupiedEncounterLayerCells != null && abstractActor.occupiedEncounterLayerCells.Count > 0)
				{
					MapEncounterLayerDataCell mapEncounterLayerDataCell = abstractActor.occupiedEncounterLayerCells[0];
					MapTerrainDataCell terrainCell = (mapEncounterLayerDataCell != null) ? mapEncounterLayerDataCell.relatedTerrainCell : null;
					
					if (this.DangerousLocationCellsList.Contains(terrainCell) && string.Compare(abstractActor.GUID, this.lastUnitGuid, StringComparison.OrdinalIgnoreCase) != 0)
					{
						DamageOrderUtility.ApplyDamageToAllLocations(this.GUID, sequenceGUID, rootSequenceGUID, abstractActor, 10000, 10000, AttackDirection.FromFront, DamageType.DropPod);
					}
					if (i % 4 == 0)
					{
						yield return null;
					}
				}
			}
			yield return null;
			yield break;
		}

		/// <summary>
		/// Counting through the property makes sure the cell list is built before the backing field
		/// is indexed.
		/// </summary>
		public void PaintDangerousLocationForDropPod(bool isDangerous)
		{
			for (int i = 0; i < this.DangerousLocationCellsList.Count; i++)
			{
				MapTerrainDataCell mapTerrainDataCell = this.dangerousLocationCellList[i];
				if (isDangerous)
				{
					mapTerrainDataCell.AddTerrainMask(TerrainMaskFlags.DropPodLandingZone);
				}
				else
				{
					mapTerrainDataCell.RemoveTerrainMask(TerrainMaskFlags.DropPodLandingZone);
				}
			}
		}

		/// <summary>
		/// Builds and caches the 3x3 block of terrain cells centered on the cell under hexPosition.
		/// Because the list is cached, later changes to hexPosition are not reflected.
		/// </summary>
		private List<MapTerrainDataCell> DangerousLocationCellsList
		{
			get
			{
				if (this.dangerousLocationCellList == null)
				{
					this.dangerousLocationCellList = new List<MapTerrainDataCell>(9);
					int xindex = this.Combat.MapMetaData.GetXIndex(this.hexPosition.x);
					int zindex = this.Combat.MapMetaData.GetZIndex(this.hexPosition.z);
					this.dangerousLocationCellList.Add(this.Combat.MapMetaData.GetCellAt(xindex, zindex));
					this.dangerousLocationCellList.Add(this.Combat.MapMetaData.GetCellAt(xindex, zindex + 1));
					this.dangerousLocationCellList.Add(this.Combat.MapMetaData.GetCellAt(xindex, zindex - 1));
					this.dangerousLocationCellList.Add(this.Combat.MapMetaData.GetCellAt(xindex + 1, zindex));
					this.dangerousLocationCellList.Add(this.Combat.MapMetaData.GetCellAt(xindex + 1, zindex + 1));
					this.dangerousLocationCellList.Add(this.Combat.MapMetaData.GetCellAt(xindex + 1, zindex - 1));
					this.dangerousLocationCellList.Add(this.Combat.MapMetaData.GetCellAt(xindex - 1, zindex));
					this.dangerousLocationCellList.Add(this.Combat.MapMetaData.GetCellAt(xindex - 1, zindex + 1));
					this.dangerousLocationCellList.Add(this.Combat.MapMetaData.GetCellAt(xindex - 1, zindex - 1));
				}
				return this.dangerousLocationCellList;
			}
		}

		/// <summary>
		/// Together with asyncSpawnAction, this carries SpawnUnit's arguments across the
		/// asynchronous load to CompleteSpawnUnit.
		/// </summary>
		private bool asyncSpawnOffscreen;

		private Action asyncSpawnAction;

		private LoadRequest asyncSpawnRequest;

		private LanceSpawnerGameLogic unitSpawnPointGroup;

		public bool unitSpawnInProgress;

		/// <summary>
		/// Set when a teleport is needed but the unit is missing or off the map.
		/// HandleTeleportSafetyValve retries every frame until TeleportUnitToSpawnPoint clears it.
		/// </summary>
		private bool forceTeleportUnitToSpawnPoint;

		/// <summary>
		/// The next suffix for GetNextUnitGuid. A value above 0 means this point has spawned at
		/// least once.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		private int nextUnitIndex;

		private ICombatant lastSpawnedUnit;

		/// <summary>
		/// Set in AfterLoad and read once by OnEncounterBegin.
		/// </summary>
		private bool checkForOutOfBoundsMechs;

		/// <summary>
		/// True between an off-screen spawn and the teleport that brings the unit onto the map.
		/// </summary>
		private bool spawningOffScreen;

		private float timePlacedOffScreen;

		private static BattleTechResourceLocator btrl;

		private const float dropPodImpact = 1f;

		private const float dropPodSpawnDelay = 3f;

		private GameObject dropPodLandedPrefab;

		private ParticleSystem dropPodVfxPrefab;

		private List<MapTerrainDataCell> dangerousLocationCellList;
		
		/// <summary>
		/// Must add up the same fields that Save writes, in step with it: one float, seven strings
		/// and enums, one int, the orders and the unit tags.
		/// </summary>
		public override int Size()
		{
			return base.Size() +
			       ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
			       ZENVORIA.Util.Serialization.StorageSpaceString(this.unitType.ToString()) +
			       ZENVORIA.Util.Serialization.StorageSpaceString(this.mechDefId) +
			       ZENVORIA.Util.Serialization.StorageSpaceString(this.vehicleDefId) +
			       ZENVORIA.Util.Serialization.StorageSpaceString(this.turretDefId) +
			       ZENVORIA.Util.Serialization.StorageSpaceString(this.pilotDefId) +
			       ZENVORIA.Util.Serialization.StorageSpaceString(this.lanceGuid) +
			       ZENVORIA.Util.Serialization.StorageSpaceEnum<BehaviorTreeIDEnum>(this.behaviorTree) +
			       ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
			       this.aiOrderList.Size() + this.unitTagSet.Size();
		}

		public override bool ShouldSave()
		{
			return true;
		}

		/// <summary>
		/// Load reads these fields back in the same order, so any change here must be mirrored
		/// there and in Size. teamDefinitionGuid and lastUnitGuid are not written by this stream.
		/// </summary>
		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			stream.PutFloat(this.facing);
			stream.PutString(this.unitType.ToString());
			stream.PutString(this.mechDefId);
			stream.PutString(this.vehicleDefId);
			stream.PutString(this.turretDefId);
			stream.PutString(this.pilotDefId);
			stream.PutString(this.lanceGuid);
			stream.PutEnum<BehaviorTreeIDEnum>(this.behaviorTree);
			stream.PutInt(this.nextUnitIndex);
			this.aiOrderList.Save(stream);
			this.unitTagSet.Save(stream);
		}

		/// <summary>
		/// Setting facing rotates the transform. The unit type is parsed from its enum name, and
		/// Enum.Parse throws on a name it does not know. unitTagSet is replaced with an empty set
		/// before it is filled from the stream.
		/// </summary>
		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			this.facing = stream.GetFloat();
			this.unitType = (UnitType)Enum.Parse(typeof(UnitType), stream.GetString());
			this.mechDefId = stream.GetString();
			this.vehicleDefId = stream.GetString();
			this.turretDefId = stream.GetString();
			this.pilotDefId = stream.GetString();
			this.lanceGuid = stream.GetString();
			this.behaviorTree = stream.GetEnum<BehaviorTreeIDEnum>();
			this.nextUnitIndex = stream.GetInt();
			this.aiOrderList.Load(stream);
			this.unitTagSet = new ZENVORIA.Collections.TagSet();
			this.unitTagSet.Load(stream);
		}

		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<UnitSpawnPointGameLogic>(this);
		}

		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<UnitSpawnPointGameLogic>(this, json);
		}

		/// <summary>
		/// Serializes a freshly constructed instance, so the template shows the field defaults.
		/// </summary>
		public override string GenerateJSONTemplate()
		{
			UnitSpawnPointGameLogic t = new UnitSpawnPointGameLogic();
			return JSONSerializationUtility.ToJSON<UnitSpawnPointGameLogic>(t);
		}
	}
}
