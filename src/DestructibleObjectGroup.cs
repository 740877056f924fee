/*
 * Runtime controller for a destructible building or dropship: gathers child DestructibleObject and
 * DestructibleUrbanBuilding components, tracks one shared health pool, and turns damage into
 * per-object damage or a full collapse. Setup happens either once in OnEnable or ahead of time
 * through BakeDestructionAssets; the sceneInstancesBaked and assetSetupRun flags keep it from
 * running twice. Non-dropship groups split flimsies from structural pieces and register with the
 * terrain's DestructionConstants; dropships instead pre-spawn hidden wreck and VFX instances.
 * TakeDamage lowers health, and when it reaches zero PlayFullCollapseRoutine runs once as a
 * coroutine, guarded by fullCollapseRun.
 */
using BattleTech;
using BattleTech.Rendering;
using BattleTech.Rendering.MechCustomization;
using BattleTech.Rendering.UI;
using BattleTech.Rendering.UrbanWarfare;
using BattleTech.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[SerializableContract("DestructibleObjectGroup")]
public class DestructibleObjectGroup : MonoBehaviour, IArrayIdentifiable
{
	[SerializableMember(SerializationTarget.SaveGame)]
	public int state;

	/// <summary>
	/// Starts at 20 and is normally overwritten by InitHealth; fullHealth is copied from it during
	/// setup so later ratios start at 1.
	/// </summary>
	[TooltipAttribute("This value is only accurate at runtime. It means nothing in editor mode. See ObstructionGameLogic component for Structure Points.")]
	[SerializableMember(SerializationTarget.SaveGame)]
	public float health = 20f;

	[SerializableMember(SerializationTarget.SaveGame)]
	public float fullHealth;

	/// <summary>
	/// Set just before the collapse coroutine starts; after that TakeDamage only clamps health to
	/// zero.
	/// </summary>
	[SerializableMember(SerializationTarget.SaveGame)]
	public bool fullCollapseRun;

	/// <summary>
	/// Saved with the game but not written anywhere in this class.
	/// </summary>
	[SerializableMember(SerializationTarget.SaveGame)]
	public float statePercent = 1f;

	public bool debugTest;

	/// <summary>
	/// Seconds accumulated by the debugTest damage loop in Update; reset to zero after each
	/// automatic hit.
	/// </summary>
	public float timeToDamage;

	public bool isDropship;

	public UnityEngine.Object dropShipDestroyedPrefab;

	public UnityEngine.Object dropShipDestroyVFXPrefab;

	public UnityEngine.Object dropShipPersistentVFXPrefab;

	public PhysicsExplodeChildren[] dropShipDamagedInstances;

	public GameObject dropShipDestroyedInstance;

	public GameObject dropShipDestroyVFXObjInstance;

	public GameObject dropShipPersistentVFXObjInstance;

	public bool dropShipSetUp;

	public AudioEventList_aircraft dropshipCollapseAudioEvent;

	public EnvironmentAnimation[] animatedChildren;

	public bool hasAnimatedChildren;

	public bool animatedChildrenStopped;

	public ParticleSystem[] ambientVFXChildren;

	public bool hasAmbientVFX;

	public bool ambientParticlesStopped;

	public DestructibleObject[] destructibles;

	/// <summary>
	/// Loose flimsy props split out of destructibles by SetUpFlimsies; these collapse by distance
	/// or height rather than through the group's health.
	/// </summary>
	public List<DestructibleObject> flimsies;

	public MechEdgeSelection edgeSelection;

	public UICreep uiCreep;

	public GameObject edgeOutlineObject;

	public DestructibleUrbanBuilding[] destructibleUrbanBuildings;

	/// <summary>
	/// Largest per-axis half extent over all child renderers; its maximum component scales the
	/// flimsy collapse force.
	/// </summary>
	public Vector3 footprint;

	public GameObject[] flimsySetChildren;

	public bool registered;

	public bool sceneInstancesBaked;

	public bool assetSetupRun;

	public bool highlightMeshesBuilt;

	public bool simpleDestructionOnly;

	public UrbanBuildingGroup urbanBuildingGroup;

	/// <summary>
	/// Cached component from the active terrain; cleared by ClearStaticData and OnDestroy so the
	/// next scene looks it up again.
	/// </summary>
	private static DestructionConstants _destructionConstantsComponent;

	public DestructionConstants.DestructionConstantValues destructionConstants;

	/// <summary>
	/// Found lazily on the active terrain and cached; it stays null when no terrain is active, and
	/// callers then skip registration or constant updates.
	/// </summary>
	private static DestructionConstants destructionConstantsComponent
	{
		get
		{
			if (_destructionConstantsComponent == null && Terrain.activeTerrain != null)
			{
				_destructionConstantsComponent = Terrain.activeTerrain.GetComponent<DestructionConstants>();
			}
			return _destructionConstantsComponent;
		}
	}

	/// <summary>
	/// Base impulse for flimsy collapse, multiplied by the largest footprint extent in
	/// PlayFullCollapseRoutine.
	/// </summary>
	public static float setFlimsyExplodeBaseForce = 750f;

	[SerializableMember(SerializationTarget.SaveGame)]

	public string ArrayIdentifiableGuid
	{
		get;
		set;
	}

	/// <summary>
	/// On resume only per-object starting health is restored; the gather and register steps are not
	/// repeated.
	/// </summary>
	public void EncounterResume()
	{
		SetStartingHealth();
	}

	/// <summary>
	/// registered stays false when no DestructionConstants component can be found.
	/// </summary>
	private void RegisterDestructibleGroup()
	{
		if (destructionConstantsComponent != null)
		{
			destructionConstantsComponent.destructibleGroups.Add(this);
			registered = true;
		}
	}

	private void RegisterDropship()
	{
		if (destructionConstantsComponent != null)
		{
			destructionConstantsComponent.dropships.Add(this);
			registered = true;
		}
	}

	/// <summary>
	/// assetSetupRun makes this run once per instance; when the scene was baked, the gather and
	/// setup steps already ran in BakeDestructionAssets and only the flag is set.
	/// </summary>
	private void OnEnable()
	{
		if (assetSetupRun)
		{
			return;
		}
		if (!sceneInstancesBaked)
		{
			GatherDestructibleObjects();
			GatherDestructibleUrbanBuildings();
			// Dropships skip flimsy and footprint setup and only pre-spawn their wreck if the
			// starting animation state allows destruction.
			if (!isDropship)
			{
				GatherDynamicChildren();
				SetUpFlimsies();
				SetFootprint();
				fullHealth = health;
				RegisterDestructibleGroup();
			}
			else
			{
				if (IsDestroyableDropship())
				{
					SetUpDropship(false);
				}
				RegisterDropship();
			}
		}
		assetSetupRun = true;
	}

	private void OnDestroy()
	{
		// Clears each building's back-reference first, so no building keeps pointing at this
		// destroyed group.
		for (int i = 0; i < this.destructibleUrbanBuildings.Length; i++)
		{
			if (this.destructibleUrbanBuildings[i])
			{
				this.destructibleUrbanBuildings[i].destructibleGroup = null;
			}
		}
		this.destructibleUrbanBuildings = null;
		this.urbanBuildingGroup = null;

		this.destructibles = null;
		_destructionConstantsComponent = null;
		this.flimsySetChildren = null;
		this.flimsies.Clear();
		this.uiCreep = null;
	}

	/// <summary>
	/// Debug-only self damage: with debugTest on, every 2 seconds a random destructible takes a hit
	/// of fullHealth/60, so a group with fullHealth 20 loses about 0.33 per hit and needs 60 hits.
	/// </summary>
	private void Update()
	{
		if (debugTest && (destructibles.Length != 0) && (health > 0f))
		{
			if (timeToDamage >= 2f)
			{
				Vector3 hitLocation = Vector3.zero;
				Vector3 hitDirection = Vector3.zero;
				DestructibleObject destructibleObject = destructibles[Mathf.FloorToInt(UnityEngine.Random.Range(0, destructibles.Length))];
				BoxCollider component = destructibleObject.GetComponent<BoxCollider>();
				// Without a BoxCollider the bounds are grown from all child renderers; the default
				// bounds begin at the origin, so that point is always inside them.
				Bounds bounds = default(Bounds);
				if (component)
				{
					bounds = component.bounds;
				}
				else
				{
					Renderer[] componentsInChildren = destructibleObject.GetComponentsInChildren<Renderer>();
					for (int i = 0; i < componentsInChildren.Length; i++)
					{
						bounds.Encapsulate(componentsInChildren[i].bounds);
					}
				}
				hitLocation = Vector3.zero;
				// x and z fall in ±half size and y in 0 to half size, which keeps the hit in the
				// upper half of the box.
				hitLocation.x = ((UnityEngine.Random.value - 0.5f) * 2f) * (bounds.size.x / 2f);
				hitLocation.y = UnityEngine.Random.value * (bounds.size.y / 2f);
				hitLocation.z = ((UnityEngine.Random.value - 0.5f) * 2f) * (bounds.size.z / 2f);
				// With a collider the offset is local to the collider and is moved to world space;
				// the direction then points from the hit toward the collider centre.
				if (component)
				{
					hitLocation += component.center;
					hitLocation = component.transform.TransformPoint(hitLocation);
					hitDirection = component.center - hitLocation;
				}
				else
				{
					hitDirection = (bounds.center - hitLocation);
				}
				hitDirection.Normalize();
				float damageAmount = fullHealth / 60f;
				TakeDamage(hitLocation, hitDirection, UnityEngine.Random.value, damageAmount);
				timeToDamage = 0f;
			}
			else
			{
				timeToDamage += Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// A dropship can be destroyed only if it has DropshipGameLogic and its starting state is not
	/// Dropoff, TakingOff or INVALID_UNSET.
	/// </summary>
	private bool IsDestroyableDropship()
	{
		DropshipGameLogic component = base.gameObject.GetComponent<DropshipGameLogic>();
		if (component == null)
		{
			return false;
		}
		if (component.startingAnimationState == DropshipAnimationState.Dropoff)
		{
			return false;
		}
		if (component.startingAnimationState == DropshipAnimationState.INVALID_UNSET)
		{
			return false;
		}
		if (component.startingAnimationState == DropshipAnimationState.TakingOff)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Hides every renderer under this object, leaving the spawned wreck as the only visible
	/// dropship.
	/// </summary>
	public void DisableRenderers()
	{
		Renderer[] componentsInChildren = base.gameObject.GetComponentsInChildren<Renderer>();
		Renderer[] array = componentsInChildren;
		foreach (Renderer renderer in array)
		{
			renderer.enabled = false;
		}
	}

	/// <summary>
	/// Reapplies saved health: a dead dropship shows its persistent fire and an inactive wreck,
	/// then each structural child gets the group's health as a percentage.
	/// </summary>
	public void SetStartingHealth()
	{
		if (isDropship && health <= 0f)
		{
			if (dropShipPersistentVFXObjInstance != null)
			{
				dropShipPersistentVFXObjInstance.SetActive(true);
				ActivateChildSystems(dropShipPersistentVFXObjInstance);
			}
			if (dropShipDestroyedInstance != null)
			{
				dropShipDestroyedInstance.SetActive(true);
				// Turns off the physics debris pieces, so the restored wreck shows no replay of
				// the explosion.
				PhysicsExplodeChild[] componentsInChildren = dropShipDestroyedInstance.GetComponentsInChildren<PhysicsExplodeChild>();
				foreach (PhysicsExplodeChild pec in componentsInChildren)
				{
					pec.gameObject.SetActive(false);
				}
				DisableRenderers();
			}
		}
		// Example: health 15 of fullHealth 20 gives 75; values within 0.01 of full snap to exactly
		// 100 to avoid float drift.
		float healthPercent = health / fullHealth;
		healthPercent *= 100f;
		if (Mathf.Abs(health - fullHealth) <= 0.01f)
		{
			healthPercent = 100f;
		}
		for (int j = 0; j < destructibles.Length; j++)
		{
			// Only flimsyStruct and targetStruct children receive starting health; other destruct
			// types keep their own state.
			if (destructibles[j].destructType == DestructibleObject.DestructType.flimsyStruct || destructibles[j].destructType == DestructibleObject.DestructType.targetStruct)
			{
				destructibles[j].SetStartingHealth(healthPercent);
			}
		}
	}

	/// <summary>
	/// The passed constants are replaced by the terrain component's values; without that component
	/// nothing changes.
	/// </summary>
	public static void UpdateDestructionConstants(DestructionConstants.DestructionConstantValues constants)
	{
		if (destructionConstantsComponent != null)
		{
			constants = destructionConstantsComponent.constants;
		}
		else
		{
			return;
		}
		setFlimsyExplodeBaseForce = constants.destObjGrpSetFlimsyExplodeBaseForce;
	}

	public static void ClearStaticData()
	{
		_destructionConstantsComponent = null;
	}

	public void GatherAllDestructibleObjects()
	{
		GatherDestructibleObjects();
		GatherDestructibleUrbanBuildings();
	}

	/// <summary>
	/// Editor-time variant of OnEnable's setup; it sets sceneInstancesBaked, which makes the
	/// runtime OnEnable skip gathering.
	/// </summary>
	public void BakeDestructionAssets()
	{
		GatherDestructibleObjects();
		GatherDestructibleUrbanBuildings();
		if (!isDropship)
		{
			GatherDynamicChildren();
			SetUpFlimsies();
			SetFootprint();
			fullHealth = health;
			RegisterDestructibleGroup();
			// Reset so highlight meshes are rebuilt against the newly gathered destructibles.
			highlightMeshesBuilt = false;
			sceneInstancesBaked = true;
			return;
		}
		if (IsDestroyableDropship())
		{
			SetUpDropship(true);
		}
		RegisterDropship();
		sceneInstancesBaked = true;
	}

	/// <summary>
	/// bake forces the prefabs to be reloaded from Resources even if already assigned; existing
	/// instances are kept and only repositioned.
	/// </summary>
	public void SetUpDropship(bool bake = false)
	{
		DropshipGameLogic component = GetComponent<DropshipGameLogic>();
		if (component == null)
		{
			// Logs and returns without marking dropShipSetUp.
			Debug.LogError("Found dropship destructible that isn't set up as a dropship!", base.gameObject);
			return;
		}
		// Leopard and Union each select their own collapse audio event and wreck, explosion and
		// fire prefabs; other types keep the assigned prefabs.
		if (component.dropshipType == DropshipType.Leopard)
		{
			dropshipCollapseAudioEvent = AudioEventList_aircraft.aircraft_leopard_destruction;
			if (dropShipDestroyedPrefab == null || bake)
			{
				dropShipDestroyedPrefab = Resources.Load("Vfx/envPrfFset_dropshipLeopardDestoyed");
			}
			if (dropShipDestroyVFXPrefab == null || bake)
			{
				dropShipDestroyVFXPrefab = Resources.Load("Vfx/vfxPrfPrtl_dropshipExplosionLeopard");
			}
			if (dropShipPersistentVFXPrefab == null || bake)
			{
				dropShipPersistentVFXPrefab = Resources.Load("Vfx/vfxPrfPrtl_dropshipFirePersistentLeopard");
			}
		}
		if (component.dropshipType == DropshipType.Union)
		{
			dropshipCollapseAudioEvent = AudioEventList_aircraft.aircraft_union_destruction;
			if (dropShipDestroyedPrefab == null || bake)
			{
				dropShipDestroyedPrefab = Resources.Load("Vfx/envPrfFset_dropshipUnionDestoyed");
			}
			if (dropShipDestroyVFXPrefab == null || bake)
			{
				dropShipDestroyVFXPrefab = Resources.Load("Vfx/vfxPrfPrtl_dropshipExplosionUnion");
			}
			if (dropShipPersistentVFXPrefab == null || bake)
			{
				dropShipPersistentVFXPrefab = Resources.Load("Vfx/vfxPrfPrtl_dropshipFiresPersistentUnion");
			}
		}
		List<GameObject> list = new List<GameObject>();
		if (dropShipDestroyedPrefab != null)
		{
			if (dropShipDestroyedInstance == null)
			{
				dropShipDestroyedInstance = (GameObject.Instantiate(dropShipDestroyedPrefab) as GameObject);
			}
			// Debris snapshots are refreshed so a later FullCollapse starts from the wreck's
			// current pose.
			dropShipDamagedInstances = dropShipDestroyedInstance.GetComponentsInChildren<PhysicsExplodeChildren>();
			int i = 0;
			for (int count = dropShipDamagedInstances.Length; i < count; i++)
			{
				dropShipDamagedInstances[i].UpdateSnapshots();
			}
			// Each spawned instance copies this object's position, rotation and scale, shares its
			// parent, and starts inactive until collapse or restore.
			dropShipDestroyedInstance.transform.position = base.gameObject.transform.position;
			dropShipDestroyedInstance.transform.rotation = base.gameObject.transform.rotation;
			dropShipDestroyedInstance.transform.localScale = base.gameObject.transform.localScale;
			dropShipDestroyedInstance.transform.parent = base.gameObject.transform.parent;
			dropShipDestroyedInstance.SetActive(false);
			list.Add(dropShipDestroyedInstance);
		}
		if (dropShipDestroyVFXPrefab != null)
		{
			if (dropShipDestroyVFXObjInstance == null)
			{
				dropShipDestroyVFXObjInstance = (GameObject.Instantiate(dropShipDestroyVFXPrefab) as GameObject);
			}
			dropShipDestroyVFXObjInstance.transform.position = base.gameObject.transform.position;
			dropShipDestroyVFXObjInstance.transform.rotation = base.gameObject.transform.rotation;
			dropShipDestroyVFXObjInstance.transform.parent = base.gameObject.transform.parent;
			dropShipDestroyVFXObjInstance.transform.localScale = base.gameObject.transform.localScale;
			dropShipDestroyVFXObjInstance.SetActive(false);
			list.Add(dropShipDestroyVFXObjInstance);
		}
		if (dropShipPersistentVFXPrefab != null)
		{
			if (dropShipPersistentVFXObjInstance == null)
			{
				dropShipPersistentVFXObjInstance = (GameObject.Instantiate(dropShipPersistentVFXPrefab) as GameObject);
			}
			dropShipPersistentVFXObjInstance.transform.position = base.gameObject.transform.position;
			dropShipPersistentVFXObjInstance.transform.rotation = base.gameObject.transform.rotation;
			dropShipPersistentVFXObjInstance.transform.parent = base.gameObject.transform.parent;
			dropShipPersistentVFXObjInstance.transform.localScale = base.gameObject.transform.localScale;
			dropShipPersistentVFXObjInstance.SetActive(false);
			list.Add(dropShipPersistentVFXObjInstance);
		}
		dropShipSetUp = true;
	}

	/// <summary>
	/// Copies paint and decals onto the wreck only when the dropship has patterns and a pattern
	/// index above zero, then bakes the emblem.
	/// </summary>
	private void CopyHeraldrySettings()
	{
		MechCustomization component = base.GetComponent<DropshipGameLogic>().gameObject.GetComponent<MechCustomization>();
		if (component != null && component.paintPatterns.Length != 0 && component.patternIndex > 0)
		{
			MechCustomization mechCustomization = this.dropShipDestroyedInstance.gameObject.AddComponent<MechCustomization>();
			mechCustomization.paintPatterns = component.paintPatterns;
			mechCustomization.paintScheme = component.paintScheme;
			mechCustomization.emblemScheme = component.emblemScheme;
			mechCustomization.decal0 = component.decal0;
			mechCustomization.decal1 = component.decal1;
			mechCustomization.decal2 = component.decal2;
			mechCustomization.decal3 = component.decal3;
			mechCustomization.decal4 = component.decal4;
			mechCustomization.decal5 = component.decal5;
			mechCustomization.SetPatternIndex(component.patternIndex);
			mechCustomization.BakeEmblem();
		}
	}

	/// <summary>
	/// Renderer bounds are in world space and footprint only grows; a renderer with extents
	/// (4,10,6) after a zero footprint leaves (4,10,6).
	/// </summary>
	private void SetFootprint()
	{
		Renderer[] componentsInChildren = base.gameObject.GetComponentsInChildren<Renderer>();
		Renderer[] array = componentsInChildren;
		foreach (Renderer renderer in array)
		{
			if (renderer.bounds.extents.x > footprint.x)
			{
				footprint.x = renderer.bounds.extents.x;
			}
			if (renderer.bounds.extents.y > footprint.y)
			{
				footprint.y = renderer.bounds.extents.y;
			}
			if (renderer.bounds.extents.z > footprint.z)
			{
				footprint.z = renderer.bounds.extents.z;
			}
		}
	}

	/// <summary>
	/// A destructible counts as a loose flimsy only if it is flimsy and not embedded, not
	/// instant-kill and not a child of a flimsy structure; every other one stays in destructibles.
	/// </summary>
	private void SetUpFlimsies()
	{
		flimsies = new List<DestructibleObject>();
		List<DestructibleObject> nonFlimsies = new List<DestructibleObject>();
		if (destructibles.Length != 0)
		{
			for (int i = 0; i < destructibles.Length; i++)
			{
				if (destructibles[i].isFlimsy && !destructibles[i].embeddedFlimsy && !destructibles[i].instantKillFlimsy && !destructibles[i].flimsyStructureChild)
				{
					flimsies.Add(destructibles[i]);
				}
				else
				{
					nonFlimsies.Add(destructibles[i]);
				}
			}
			if (flimsies.Count > 0)
			{
				List<GameObject> flimsyObjects = new List<GameObject>();
				int j = 0;
				for (int count = flimsies.Count; j < count; j++)
				{
					flimsyObjects.Add(flimsies[j].gameObject);
				}
				flimsySetChildren = flimsyObjects.ToArray();
			}
			// If every destructible is a loose flimsy, destructibles keeps its full array,
			// flimsies included.
			if (nonFlimsies.Count > 0)
			{
				destructibles = nonFlimsies.ToArray();
			}
		}
	}

	public void GatherDynamicChildren()
	{
		animatedChildren = base.gameObject.GetComponentsInChildren<EnvironmentAnimation>();
		if (animatedChildren.Length != 0)
		{
			hasAnimatedChildren = true;
		}
		ambientVFXChildren = base.gameObject.GetComponentsInChildren<ParticleSystem>();
		if (ambientVFXChildren.Length != 0)
		{
			hasAmbientVFX = true;
		}
	}

	/// <summary>
	/// Dropships keep no destructibles array; for others each child gets a back-reference to this
	/// group so its events reach the shared health.
	/// </summary>
	public void GatherDestructibleObjects()
	{
		if (isDropship)
		{
			return;
		}
		destructibles = base.gameObject.GetComponentsInChildren<DestructibleObject>();
		if (destructibles.Length == 0)
		{
			Debug.LogWarning("Destructible Group " + base.gameObject.name + " has no destructible children!", base.gameObject);
			return;
		}
		int i = 0;
		for (int count = destructibles.Length; i < count; i++)
		{
			destructibles[i].destructibleGroup = this;
		}
	}

	/// <summary>
	/// Same gathering as for destructibles, only for urban buildings; a missing one is logged at
	/// info level, not as a warning.
	/// </summary>
	public void GatherDestructibleUrbanBuildings()
	{
		if (isDropship)
		{
			return;
		}
		destructibleUrbanBuildings = base.gameObject.GetComponentsInChildren<DestructibleUrbanBuilding>();
		if (destructibleUrbanBuildings.Length == 0)
		{
			Debug.Log("Destructible Group " + base.gameObject.name + " has no DestructibleUrbanBuilding children!", base.gameObject);
			return;
		}
		int i = 0;
		for (int count = destructibleUrbanBuildings.Length; i < count; i++)
		{
			destructibleUrbanBuildings[i].destructibleGroup = this;
		}
	}

	private void ActivateChildSystems(GameObject parent)
	{
		ParticleSystem[] componentsInChildren = parent.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem particleSystem in componentsInChildren)
		{
			if (particleSystem != null)
			{
				BTCustomRenderer.SetVFXMultiplier(particleSystem);
				particleSystem.Play();
			}
		}
	}

	/// <summary>
	/// Collapse runs across frames. Example: footprint (4,10,6) gives a flimsy force of 750 × 10 =
	/// 7500. A dropship swaps in its wreck and effects and ends after one frame; urban buildings
	/// are polled each frame until every enabled one reaches Complete; otherwise each structural
	/// piece collapses one per frame, then all flimsies at once.
	/// </summary>
	public IEnumerator PlayFullCollapseRoutine(Vector3 damageForce, float forceMagnitude)
	{
		bool collapseComplete = false;
		health = 0f;
		float[] footprintSizes = new float[3] { footprint.x, footprint.y, footprint.z };
		float flimsyCollapseForce = setFlimsyExplodeBaseForce * Mathf.Max(footprintSizes);
		if (isDropship && gameObject.activeSelf)
		{
			AudioEventManager.SpawnAudioEmitter(dropshipCollapseAudioEvent, gameObject.transform.position);

			if (dropShipDestroyedInstance != null)
			{
				CopyHeraldrySettings();
				DisableRenderers();
				dropShipDestroyedInstance.SetActive(true);
			}
			for (int i = 0; i < dropShipDamagedInstances.Length; i++)
			{
				dropShipDamagedInstances[i].FullCollapse(Vector3.down, 100f, false);
			}
			if (dropShipDestroyVFXObjInstance != null)
			{
				dropShipDestroyVFXObjInstance.SetActive(true);
				ActivateChildSystems(dropShipDestroyVFXObjInstance);
			}
			if (dropShipPersistentVFXObjInstance != null)
			{
				dropShipPersistentVFXObjInstance.SetActive(true);
				ActivateChildSystems(dropShipPersistentVFXObjInstance);
			}
			collapseComplete = true;
			yield return null;
		}
		bool useUrbanBuildingDestruction = destructibleUrbanBuildings.Length > 0;
		while (!collapseComplete)
		{
			if (useUrbanBuildingDestruction)
			{
				bool ubCollapseCompleted = true;
				for (int j = 0, length = destructibleUrbanBuildings.Length; j < length; j++)
				{
					// Skips entries that are null or destroyed; disabled buildings do not hold up
					// completion.
					if (destructibleUrbanBuildings[j] != null && !destructibleUrbanBuildings[j].Equals(null)
						&& destructibleUrbanBuildings[j].enabled && destructibleUrbanBuildings[j].destructionStatus < DestructionStatus.Complete)
					{
						ubCollapseCompleted = false;
						break;
					}
				}
				collapseComplete = ubCollapseCompleted;
			}
			else
			{
				for (int j = 0, length = destructibles.Length; j < length; j++)
				{
					if (destructibles[j] != null && !destructibles[j].Equals(null) && !destructibles[j].isCollapsed && destructibles[j].enabled)
					{
						// With building death effects disabled, structural pieces are flagged
						// collapsed and hidden instead of animating.
						if (DebugBridge.DisableBuildingDeathFX && destructibles[j].destructType == DestructibleObject.DestructType.targetStruct)
						{
							destructibles[j].isCollapsed = true;
							destructibles[j].structureCollapsed = true;
							if (destructibles[j].damagedInstance != null && !destructibles[j].Equals(null))
							{
								destructibles[j].damagedInstance.gameObject.SetActive(false);
								destructibles[j].gameObject.SetActive(false);
							}
							continue;
						}
						if (destructibles[j].destructType == DestructibleObject.DestructType.flimsyObj)
						{
							destructibles[j].health = 0f;
							destructibles[j].SimpleFlimsyCollapse(damageForce, flimsyCollapseForce);
						}
						else if (destructibles[j].destructType == DestructibleObject.DestructType.targetStruct || destructibles[j].destructType == DestructibleObject.DestructType.flimsyStruct)
						{
							destructibles[j].health = 0f;
							destructibles[j].Collapse(damageForce, forceMagnitude);
						}
						yield return null;
					}
				}
				if (flimsies.Count > 0)
				{
					for (int k = 0; k < flimsies.Count; k++)
					{
						if (flimsies[k] != null && !flimsies[k].Equals(null))
						{
							// Flimsies are pushed away from the group's own position, not along
							// the damage direction.
							flimsies[k].SimpleFlimsyCollapse(gameObject.transform.position, flimsyCollapseForce);
						}
					}
					yield return null;
				}
				collapseComplete = true;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Called on the first hit so ambient particles and animations stop once the group is damaged.
	/// </summary>
	public void StopDynamicChildren()
	{
		if (hasAmbientVFX)
		{
			for (int i = 0; i < ambientVFXChildren.Length; i++)
			{
				if (ambientVFXChildren[i] != null)
				{
					ambientVFXChildren[i].Stop();
				}
			}
			ambientParticlesStopped = true;
		}
		if (hasAnimatedChildren)
		{
			for (int j = 0; j < animatedChildren.Length; j++)
			{
				if (animatedChildren[j] != null)
				{
					animatedChildren[j].Disable();
				}
			}
			animatedChildrenStopped = true;
		}
	}

	/// <summary>
	/// Damage is ignored once collapse began or health hit zero. While health stays positive, each
	/// intact targetStruct child takes the hit and shows damage effects scaled by the remaining
	/// ratio; simpleDestructionOnly skips those and only collapses at zero.
	/// </summary>
	public void TakeDamage(Vector3 damageLocation, Vector3 damageForce, float forceMagnitude, float damageAmount)
	{
		if (fullCollapseRun || health <= 0f)
		{
			health = 0f;
			return;
		}
		if (!ambientParticlesStopped)
		{
			StopDynamicChildren();
		}
		health -= damageAmount;
		float healthRatio = health / fullHealth;
		if (!simpleDestructionOnly)
		{
			if (health > 0f)
			{
				for (int i = 0; i < destructibles.Length; i++)
				{
					if (!(destructibles[i] == null) && !destructibles[i].isCollapsed && destructibles[i].destructType == DestructibleObject.DestructType.targetStruct)
					{
						destructibles[i].TakeDamage(damageLocation, damageForce, forceMagnitude);
						destructibles[i].SpawnDamageFX(healthRatio);
					}
				}
			}
			else
			{
				if (!fullCollapseRun)
				{
					fullCollapseRun = true;
					StartCoroutine(PlayFullCollapseRoutine(damageForce, forceMagnitude));
				}
			}
		}
		else if (health <= 0f && !fullCollapseRun)
		{
			fullCollapseRun = true;
			StartCoroutine(PlayFullCollapseRoutine(damageForce, forceMagnitude));
		}
	}

	internal void InitHealth(int structurePoints)
	{
		health = fullHealth = structurePoints;
	}

	/// <summary>
	/// Collapses intact, enabled flimsies within impactRadius of the impact, then passes the same
	/// impact to the urban building group.
	/// </summary>
	public void DestroyFlimsiesNearImpact(Vector3 impactPosition, Vector3 impactDirection, float impactRadius, float impactForce)
	{
		if (flimsies != null)
		{
			for (int i = 0; i < flimsies.Count; i++)
			{
				if (!(flimsies[i] == null) && !flimsies[i].Equals(null) && !flimsies[i].isCollapsed && flimsies[i].enabled && Vector3.Distance(flimsies[i].transform.position, impactPosition) <= impactRadius)
				{
					flimsies[i].SimpleFlimsyCollapse(impactPosition, impactForce);
				}
			}
		}
		if (urbanBuildingGroup != null)
		{
			urbanBuildingGroup.DestroyFlimsiesNearImpact(impactPosition, impactDirection, impactRadius, impactForce);
		}
	}

	/// <summary>
	/// Height is compared with each flimsy's world y; flimsies at or above it are pushed away from
	/// basePosition.
	/// </summary>
	public void DestroyFlimsiesAboveCollapse(Vector3 basePosition, float height, float impactForce)
	{
		if (flimsies != null)
		{
			for (int i = 0; i < flimsies.Count; i++)
			{
				if (!(flimsies[i] == null) && !flimsies[i].Equals(null) && !flimsies[i].isCollapsed && flimsies[i].enabled && flimsies[i].transform.position.y >= height)
				{
					flimsies[i].SimpleFlimsyCollapse(basePosition, impactForce);
				}
			}
		}
		if (urbanBuildingGroup != null)
		{
			urbanBuildingGroup.DestroyFlimsiesAboveCollapse(basePosition, height, impactForce);
		}
	}

	/// <summary>
	/// Forces immediate collapse with a downward force and the base flimsy force as magnitude; a
	/// second call does nothing once fullCollapseRun is set.
	/// </summary>
	internal void DestroyAll(float buildingDestructionForceMultiplier)
	{
		health = 0f;
		if (!fullCollapseRun)
		{
			fullCollapseRun = true;
			StartCoroutine(PlayFullCollapseRoutine(Vector3.down, setFlimsyExplodeBaseForce));
		}
	}
}
