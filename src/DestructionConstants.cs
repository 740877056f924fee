/*
 * Manages how structures and debris in a scene break apart. It keeps registries of the scene's
 * destructible components, tuning constants that it hands to the destructible classes, and a pool
 * of debris particle effects. It also has bake-time helpers that link dependent objects to the
 * structures underneath them. Runtime setup runs once, from the first LateUpdate through
 * InitializeScene, in this order: camera fade groups, default constants, static batching and
 * light-probe proxies, then checking which colliders sit below the terrain. Most readers pick the
 * baked arrays when sceneInstancesBaked is set and the lazily created lists otherwise, and
 * PushBakedListsToArrays moves list contents into those arrays. The VFX pool is built in OnEnable
 * and its parent object is destroyed in OnDisable and OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BattleTech;
using BattleTech.Rendering;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Unity component whose public fields carry the baked registries, pool size and tuning constants,
/// and whose lifecycle methods drive the runtime setup.
/// </summary>
public class DestructionConstants : MonoBehaviour
{
	/// <summary>
	/// The backing field is created on first read, so callers can Add without a null check; the
	/// other registry properties below follow the same pattern. The backing lists are private and
	/// not serialized, so a loaded scene sees them empty unless something registers again;
	/// persistent data lives in the baked arrays instead.
	/// </summary>
	public List<StructureGroup> sceneStructureGroup
	{
		get
		{
			if (this._sceneStructureGroup == null)
			{
				this._sceneStructureGroup = new List<StructureGroup>();
			}
			return this._sceneStructureGroup;
		}
	}

	/// <summary>
	/// Destructible objects registered for the scene; read by StaticCombineBuildings,
	/// VerifyColliders and SetDestructionQuality when the scene is not baked.
	/// </summary>
	public List<DestructibleObject> destructibles
	{
		get
		{
			if (this._destructibles == null)
			{
				this._destructibles = new List<DestructibleObject>();
			}
			return this._destructibles;
		}
	}

	public List<DestructibleObjectGroup> destructibleGroups
	{
		get
		{
			if (this._destructibleGroups == null)
			{
				this._destructibleGroups = new List<DestructibleObjectGroup>();
			}
			return this._destructibleGroups;
		}
	}

	/// <summary>
	/// Kept apart from destructibleGroups although it holds the same type, and copied into
	/// bakedDropships on its own.
	/// </summary>
	public List<DestructibleObjectGroup> dropships
	{
		get
		{
			if (this._dropships == null)
			{
				this._dropships = new List<DestructibleObjectGroup>();
			}
			return this._dropships;
		}
	}

	public List<DestructibleFlimsyGroup> destructibleFlimsyGroups
	{
		get
		{
			if (this._destructibleFlimsyGroups == null)
			{
				this._destructibleFlimsyGroups = new List<DestructibleFlimsyGroup>();
			}
			return this._destructibleFlimsyGroups;
		}
	}

	/// <summary>
	/// Read by VerifyColliders to mark explode children whose boxes start under the terrain.
	/// </summary>
	public List<PhysicsExplodeChildren> physExplodeChildren
	{
		get
		{
			if (this._physExplodeChildren == null)
			{
				this._physExplodeChildren = new List<PhysicsExplodeChildren>();
			}
			return this._physExplodeChildren;
		}
	}

	public List<FacilityParent> facilityParents
	{
		get
		{
			if (this._facilityParents == null)
			{
				this._facilityParents = new List<FacilityParent>();
			}
			return this._facilityParents;
		}
	}

	/// <summary>
	/// Clears fadeGroupsPushed and staticBuildingsSetup, which InitializeScene tests before doing
	/// that work.
	/// </summary>
	private void OnEnable()
	{
		this.fadeGroupsPushed = false;
		this.staticBuildingsSetup = false;
		// In a baked scene collidersVerified keeps its saved value; otherwise it is cleared so the
		// terrain check can run.
		if (this.sceneInstancesBaked)
		{
			Debug.Log("Scene destruction assets baked!");
		}
		else
		{
			this.collidersVerified = false;
		}
		// The pool size falls back to the static default of 32 unless the scene opts to keep its
		// own serialized maxPooledInstanceCount.
		if (!this.overridePoolCountForScene)
		{
			this.maxPooledInstanceCount = DestructionConstants.defaultDestructionVFXPoolCount;
		}
		this.shownCrossedLimitWarning = false;
		this.numberOfVFXPoolOverruns = 0;
		// Must run before any ActivateVFXInstance call, because that method indexes the arrays and
		// lists created here.
		this.SetUpVFXPrefabPool();
	}

	/// <summary>
	/// Destroying the parent also destroys every pooled particle instance parented under it, so the
	/// entries in destructionParticleInstances no longer refer to live objects until OnEnable
	/// builds a new pool.
	/// </summary>
	private void OnDisable()
	{
		UnityEngine.Object.Destroy(this.pooledVFXParent);
	}

	private void OnDestroy()
	{
		UnityEngine.Object.Destroy(this.pooledVFXParent);
		// Overrun particles are not parented to the pool object, so they are destroyed separately.
		this.ClearOverrunParticles();
		this.destructibleGroups.Clear();
	}

	/// <summary>
	/// Setup runs after every Update of the first frame this component is active, and only once,
	/// because InitializeScene sets sceneInitialized before doing anything else.
	/// </summary>
	private void LateUpdate()
	{
		if (!this.sceneInitialized)
		{
			this.InitializeScene();
		}
	}

	private void InitializeScene()
	{
		this.sceneInitialized = true;
		// Each step is guarded by its own flag, so a step that has already run, for example after
		// SetUpStaticBuildings was called directly, is not repeated.
		if (!this.fadeGroupsPushed)
		{
			this.fadeGroupsPushed = true;
			this.PushSceneFadeGroups();
		}
		// SetDefaults overwrites whatever was serialized in constants. UpdateValues then snapshots
		// those values for CheckValues, and PushConstantsUpdate hands them to the three
		// destructible classes.
		if (!this.valuesSet)
		{
			this.valuesSet = true;
			this.SetDefaults();
			this.UpdateValues();
			this.PushConstantsUpdate();
		}
		if (!this.staticBuildingsSetup)
		{
			this.staticBuildingsSetup = true;
			// With bake false this only does work in play mode; see SetUpStaticBuildings.
			this.SetUpStaticBuildings(false);
		}
		// Baked scenes rely on the isInTerrain flags saved at bake time, so the terrain check is
		// skipped.
		if (this.sceneInstancesBaked)
		{
			return;
		}
		if (!this.collidersVerified)
		{
			this.collidersVerified = true;
			this.VerifyColliders(false);
		}
	}

	/// <summary>
	/// Does nothing for a null argument. For each group it calls Initialize and then
	/// GatherMeshRenderers, both with false, before PushSceneFadeGroups reads
	/// structureGroupRenderers from the same groups.
	/// </summary>
	public void GatherStructureMeshRenderers(StructureGroup[] inStructures = null)
	{
		StructureGroup[] array;
		if (inStructures != null)
		{
			array = inStructures;
		}
		else
		{
			return;
		}
		foreach (StructureGroup structureGroup in array)
		{
			structureGroup.Initialize(false);
			structureGroup.GatherMeshRenderers(false);
		}
	}

	/// <summary>
	/// Registers each structure's LOD group and renderers with CameraFadeManager, then attaches the
	/// structure's child destructibles under the fade group that Add returns.
	/// </summary>
	public void PushSceneFadeGroups()
	{
		StructureGroup[] array;
		// Baked groups are used as stored; unbaked groups are snapshotted from the list and have
		// their renderers gathered first.
		if (this.sceneInstancesBaked)
		{
			array = this.bakedStructureGroups;
		}
		else
		{
			if (this.sceneStructureGroup == null)
			{
				return;
			}
			array = this.sceneStructureGroup.ToArray();
		}
		if (!this.sceneInstancesBaked)
		{
			this.GatherStructureMeshRenderers(array);
		}
		for (int i = 0; i < array.Length; i++)
		{
			StructureGroup structureGroup = array[i];
			// Groups lacking either a destructible object or a LOD group are not registered for
			// fading.
			if (structureGroup.destructibleObject != null && structureGroup.lodGroup != null)
			{
				CameraFadeManager.FadeGroup parentGroup = CameraFadeManager.Instance.Add(structureGroup.lodGroup, structureGroup.structureGroupRenderers, false);
				structureGroup.destructibleObject.AddChildrenToFadeManager(parentGroup);
			}
		}
		Debug.Log("Finished pushing fade groups!");
	}

	/// <summary>
	/// Copies every registry into its serialized baked array and then empties the lists, so the
	/// data persists with the scene. Readers use these arrays only while sceneInstancesBaked is
	/// true; with it false they read the now-empty lists.
	/// </summary>
	public void PushBakedListsToArrays()
	{
		this.bakedStructureGroups = this.sceneStructureGroup.ToArray();
		this.bakedDestructibles = this.destructibles.ToArray();
		this.bakedDestructibleGroups = this.destructibleGroups.ToArray();
		this.bakedDestructibleFlimsyGroups = this.destructibleFlimsyGroups.ToArray();
		this.bakedPhysicsExplodeChildren = this.physExplodeChildren.ToArray();
		this.bakedDropships = this.dropships.ToArray();
		this.bakedFacilityParents = this.facilityParents.ToArray();
		this.sceneStructureGroup.Clear();
		this.destructibles.Clear();
		this.destructibleGroups.Clear();
		this.destructibleFlimsyGroups.Clear();
		this.physExplodeChildren.Clear();
		this.dropships.Clear();
		this.facilityParents.Clear();
	}

	/// <summary>
	/// Appends to meshRendererList rather than replacing it, which is why SetUpStaticBuildings
	/// resets that list first. The list can hold duplicates, which DetermineUniqueStructRenderers
	/// removes later. Renderers are split into those that keep light probes, collected in
	/// lightProbeRenderers, and those switched off.
	/// </summary>
	public void VerifyStructureMeshRenderers()
	{
		this.meshRendererList.AddRange(this.GetStructureMeshRenderers());
		this.lightProbeRenderers = new List<MeshRenderer>();
		foreach (MeshRenderer meshRenderer in this.meshRendererList)
		{
			if (!(meshRenderer == null))
			{
				string text = meshRenderer.gameObject.name.ToLower();
				Rigidbody ownRigidbody = meshRenderer.GetComponent<Rigidbody>();
				Rigidbody parentRigidbody = meshRenderer.transform.parent.GetComponent<Rigidbody>();
				bool isLod = text.Contains("lod");
				bool isMerged = text.Contains("merged");
				bool isTerrainChunk = text.Contains("terrainchunk");
				// Kept for probes when neither the renderer nor its parent has a Rigidbody, when
				// the lowercase name contains "lod", or when it contains "merged" but not
				// "terrainchunk". For example, "Crate_01" with a Rigidbody is switched off, while
				// "Wall_merged" is kept.
				if ((ownRigidbody == null && parentRigidbody == null) || isLod || (isMerged && !isTerrainChunk))
				{
					this.lightProbeRenderers.Add(meshRenderer);
				}
				else
				{
					this.TurnOffLightProbe(meshRenderer);
				}
			}
		}
	}

	/// <summary>
	/// Runs the light-probe split first, then attaches each kept renderer to the sub-proxy that
	/// LPPVManager finds for its transform.
	/// </summary>
	private void SetupProxyVolume()
	{
		this.VerifyStructureMeshRenderers();
		foreach (MeshRenderer meshRenderer in this.lightProbeRenderers)
		{
			LPPVManager.SubProxy subProxy = LPPVManager.Instance.FindSubproxy(meshRenderer.transform);
			// A renderer with no matching sub-proxy is logged and gets probes turned off instead
			// of being left unattached.
			if (subProxy == null)
			{
				Debug.LogWarning(string.Format("Renderer attached to [{0}] could not find a Subproxy, so we're skipping it.", meshRenderer.gameObject.name), meshRenderer.gameObject);
				this.TurnOffLightProbe(meshRenderer);
			}
			else
			{
				subProxy.AddRenderer(meshRenderer);
			}
		}
	}

	private void TurnOffLightProbe(MeshRenderer renderer)
	{
		renderer.lightProbeUsage = LightProbeUsage.Off;
	}

	/// <summary>
	/// Decides whether one renderer may be statically batched and, independently, whether it casts
	/// shadows. The two lists are created lazily and only appended to, so repeated calls add
	/// duplicates.
	/// </summary>
	private void ValidateRendererObjectList(MeshRenderer renderer)
	{
		string text = renderer.gameObject.name.ToLower();
		if (this.validStaticRenderObjects == null)
		{
			this.validStaticRenderObjects = new List<GameObject>();
		}
		if (this.validStaticRenderers == null)
		{
			this.validStaticRenderers = new List<Renderer>();
		}
		Rigidbody ownRigidbody = renderer.GetComponent<Rigidbody>();
		Rigidbody parentRigidbody = renderer.transform.parent.GetComponent<Rigidbody>();
		bool isLod = text.Contains("lod");
		bool isMerged = text.Contains("merged");
		bool isTree = text.Contains("tree");
		BTDecal decal = renderer.GetComponent<BTDecal>();
		EnvironmentAnimation ownAnimation = renderer.GetComponent<EnvironmentAnimation>();
		EnvironmentAnimation parentAnimation = renderer.transform.parent.GetComponent<EnvironmentAnimation>();
		ExcludeStaticCombine excludeStaticCombine = renderer.GetComponent<ExcludeStaticCombine>();
		// To qualify, the renderer must have no Rigidbody on it or its parent, or carry "lod" or
		// "merged" in its name. It must also have no BTDecal, no EnvironmentAnimation on it or its
		// parent, and no ExcludeStaticCombine. Finally, it must not already be part of a static
		// batch and its name must not contain "tree".
		if (((ownRigidbody == null && parentRigidbody == null) || isLod || isMerged) && decal == null && ownAnimation == null && parentAnimation == null && excludeStaticCombine == null && !renderer.isPartOfStaticBatch && !isTree)
		{
			this.validStaticRenderers.Add(renderer);
			this.validStaticRenderObjects.Add(renderer.gameObject);
		}
		// This is the diagonal length of the world-space bounding box. A 1x1x1 box gives about
		// 1.73, which is under 2, so shadows are turned off; a box of (2,0,0) gives exactly 2 and
		// keeps its shadows.
		float magnitude = renderer.bounds.size.magnitude;
		if (text.Contains("grbl") || magnitude < 2f)
		{
			renderer.shadowCastingMode = ShadowCastingMode.Off;
		}
	}

	/// <summary>
	/// Returns null only when the baked array is null, and an empty array when there are no groups.
	/// Destroyed groups are skipped, and each remaining group regathers its renderers on every call
	/// before they are concatenated.
	/// </summary>
	public MeshRenderer[] GetStructureMeshRenderers()
	{
		StructureGroup[] array = null;
		if (this.sceneInstancesBaked)
		{
			array = this.bakedStructureGroups;
		}
		else
		{
			array = this.sceneStructureGroup.ToArray();
		}
		if (array == null)
		{
			return null;
		}
		if (array.Length == 0)
		{
			return new MeshRenderer[0];
		}
		List<MeshRenderer> list = new List<MeshRenderer>();
		foreach (StructureGroup structureGroup in array)
		{
			if (!(structureGroup == null))
			{
				structureGroup.GatherMeshRenderers(false);
				if (structureGroup.structureMeshRenderers.Length != 0)
				{
					list.AddRange(structureGroup.structureMeshRenderers);
				}
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// Removes duplicates with List.Contains, which is quadratic but keeps first-seen order. Null
	/// entries are also reduced to one and then skipped. For example, [A, B, A, null, null] becomes
	/// [A, B, null], and only A and B are validated.
	/// </summary>
	public void DetermineUniqueStructRenderers()
	{
		MeshRenderer[] array = this.meshRendererList.ToArray();
		List<MeshRenderer> list = new List<MeshRenderer>();
		MeshRenderer meshRenderer = null;
		for (int i = 0; i < array.Length; i++)
		{
			meshRenderer = array[i];
			if (!list.Contains(meshRenderer))
			{
				list.Add(meshRenderer);
			}
		}
		array = list.ToArray();
		for (int j = 0; j < array.Length; j++)
		{
			MeshRenderer uniqueRenderer = array[j];
			if (!(uniqueRenderer == null))
			{
				this.ValidateRendererObjectList(uniqueRenderer);
			}
		}
	}

	/// <summary>
	/// Builds the static-batching set for the scene. It first validates the structure renderers,
	/// then gathers glass meshes and the static children of destructibles. It adds LOD groups to
	/// the chosen root objects, assigns LPPV materials, and finally batches everything under
	/// staticCombineParent. It expects meshRendererList to have been filled by
	/// VerifyStructureMeshRenderers first.
	/// </summary>
	public void StaticCombineBuildings()
	{
		if (this.staticCombineParent == null)
		{
			this.staticCombineParent = new GameObject("Static_Combine_Parent");
		}
		this.DetermineUniqueStructRenderers();
		DestructibleObject[] array = null;
		if (this.sceneInstancesBaked)
		{
			array = this.bakedDestructibles;
		}
		else
		{
			array = this.destructibles.ToArray();
		}
		// With no destructibles the method ends here, before any materials are set or any batching
		// runs, including for the renderers just validated.
		if (array == null)
		{
			return;
		}
		if (array.Length == 0)
		{
			return;
		}
		this.staticDestructs = new List<DestructibleObject>();
		this.staticRoots = new List<GameObject>();
		List<GameObject> list = new List<GameObject>();
		foreach (DestructibleObject destructibleObject in array)
		{
			if (destructibleObject == null)
			{
				Debug.LogError("Found missing destruct in destruct list when combining buildings!");
			}
			else
			{
				// Glass meshes are batched whether or not the object produces a static child.
				if (destructibleObject.glassMeshObj != null)
				{
					list.Add(destructibleObject.glassMeshObj);
				}
				GameObject staticChild = null;
				// Flimsy structure children never get a static child, so they are not batched or
				// used as roots.
				if (!destructibleObject.flimsyStructureChild)
				{
					staticChild = destructibleObject.SetupStaticChild(false, -1);
				}
				if (staticChild != null)
				{
					if (destructibleObject.mesh == null)
					{
						Debug.LogError(string.Format("Null mesh found on destructibleObject [{0}]", destructibleObject.name), destructibleObject);
					}
					else
					{
						this.staticDestructs.Add(destructibleObject);
						// The combine root is normally the destructible's parent, but an object
						// whose own name contains "destruct" (case-sensitive) is its own root. The
						// animation check still uses the original parent's component.
						GameObject combineRoot = destructibleObject.transform.parent.gameObject;
						EnvironmentAnimation ownAnimation = destructibleObject.gameObject.GetComponent<EnvironmentAnimation>();
						EnvironmentAnimation rootAnimation = combineRoot.GetComponent<EnvironmentAnimation>();
						if (destructibleObject.gameObject.name.Contains("destruct"))
						{
							combineRoot = destructibleObject.gameObject;
						}
						// A root is added once, and only if its parent is missing or not named
						// exactly "Debris", and if neither the destructible nor the original
						// parent has an EnvironmentAnimation.
						if ((combineRoot.transform.parent == null || combineRoot.transform.parent.name != "Debris") && !this.staticRoots.Contains(combineRoot) && ownAnimation == null && rootAnimation == null)
						{
							this.staticRoots.Add(combineRoot);
						}
					}
				}
			}
		}
		// Every accepted static child gets a non-instanced material and joins the batch list,
		// together with its separate shadowcaster object when one exists.
		foreach (DestructibleObject staticDestruct in this.staticDestructs)
		{
			LPPVManager.Instance.SetNonInstanceMaterial(staticDestruct.staticChild.GetComponent<Renderer>());
			list.Add(staticDestruct.staticChild);
			if (staticDestruct.staticChildShadowcaster != null)
			{
				list.Add(staticDestruct.staticChildShadowcaster);
			}
		}
		foreach (GameObject staticRoot in this.staticRoots)
		{
			string nonHashKeyString = staticRoot.name.ToLower();
			// Names are matched in lowercase. Roots are skipped when they contain "_split", equal
			// "_flimsy", contain "_flimsy" without "destruct", or contain "structureflimsyparent".
			// For example, "bldg_flimsy_destruct" gets an LOD group, but "wall_flimsy" does not.
			if (!nonHashKeyString.Contains("_split") && !(nonHashKeyString == "_flimsy"))
			{
				if (!nonHashKeyString.Contains("_flimsy") || nonHashKeyString.Contains("destruct"))
				{
					if (!nonHashKeyString.Contains("structureflimsyparent"))
					{
						Renderer[] componentsInChildren = staticRoot.GetComponentsInChildren<Renderer>();
						List<Renderer> lod1Renderers = new List<Renderer>();
						for (int l = 0; l < componentsInChildren.Length; l++)
						{
							// LOD1 keeps renderers that cast no shadows or whose names lack
							// "staticCombine", so shadow-casting static-combine renderers drop out
							// at the lower detail level. LOD0 uses all renderers.
							if (componentsInChildren[l].shadowCastingMode == ShadowCastingMode.Off || !componentsInChildren[l].name.Contains("staticCombine"))
							{
								lod1Renderers.Add(componentsInChildren[l]);
							}
						}
						LODGroup lodgroup = staticRoot.GetComponent<LODGroup>();
						if (lodgroup == null)
						{
							lodgroup = staticRoot.AddComponent<LODGroup>();
						}
						LOD[] lods = new LOD[2];
						lods[0] = new LOD
						{
							renderers = componentsInChildren
						};
						// This name test is case-sensitive. Roots named with "light" get
						// thresholds divided by 4: LOD0 goes from 0.05 to 0.0125 and LOD1 from
						// 0.02 to 0.005 of screen height. Below the LOD1 threshold the group is
						// culled.
						float lodHeightDivisor = staticRoot.name.Contains("light") ? 4f : 1f;
						lods[0].screenRelativeTransitionHeight = 0.05f / lodHeightDivisor;
						lods[1] = new LOD
						{
							renderers = lod1Renderers.ToArray()
						};
						lods[1].screenRelativeTransitionHeight = 0.02f / lodHeightDivisor;
						lodgroup.SetLODs(lods);
						lodgroup.RecalculateBounds();
						lodgroup.fadeMode = LODFadeMode.CrossFade;
						lodgroup.animateCrossFading = true;
						// LODGroup.size is in local space, so dividing by the largest lossy scale
						// component keeps the world size at 6. For example, a scale of (2,3,1)
						// gives a local size of 6/3 = 2.
						lodgroup.size = 6f / Mathf.Max(Mathf.Max(staticRoot.transform.lossyScale.x, staticRoot.transform.lossyScale.y), staticRoot.transform.lossyScale.z);
					}
				}
			}
		}
		// Materials are assigned before StaticBatchingUtility.Combine runs, because batching works
		// with the materials present at that moment.
		foreach (GameObject combineObject in list)
		{
			MeshRenderer[] combineRenderers = combineObject.GetComponentsInChildren<MeshRenderer>();
			for (int i = 0; i < combineRenderers.Length; i++)
			{
				LPPVManager.Instance.SetMaterials(combineRenderers[i]);
			}
		}
		foreach (GameObject validObject in this.validStaticRenderObjects)
		{
			MeshRenderer[] validRenderers = validObject.GetComponentsInChildren<MeshRenderer>();
			for (int i = 0; i < validRenderers.Length; i++)
			{
				LPPVManager.Instance.SetMaterials(validRenderers[i]);
			}
		}
		// Both sets are batched under the same root, first the destructible-derived objects and
		// then the validated plain renderers.
		StaticBatchingUtility.Combine(list.ToArray(), this.staticCombineParent);
		StaticBatchingUtility.Combine(this.validStaticRenderObjects.ToArray(), this.staticCombineParent);
	}

	/// <summary>
	/// The flag is set even when nothing runs. Work happens only in play mode or when bake is true;
	/// both operands are evaluated because | does not short-circuit.
	/// </summary>
	public void SetUpStaticBuildings(bool bake = false)
	{
		this.staticBuildingsSetup = true;
		if (Application.isPlaying | bake)
		{
			// Reset because VerifyStructureMeshRenderers appends to this list. The proxy setup
			// must run before StaticCombineBuildings, whose duplicate removal reads the renderers
			// collected here.
			this.meshRendererList = new List<MeshRenderer>();
			this.SetupProxyVolume();
			this.StaticCombineBuildings();
		}
	}

	/// <summary>
	/// Resources.Load returns null for a missing asset, so entries can be null. The array order is
	/// small, medium, large.
	/// </summary>
	public void LoadInstantKillParticlePrefabs()
	{
		UnityEngine.Object smallPrefab = Resources.Load("Vfx/vfxPrfPrtl_flimsyStructureCollapse_small");
		UnityEngine.Object mediumPrefab = Resources.Load("Vfx/vfxPrfPrtl_flimsyStructureCollapse_medium");
		UnityEngine.Object largePrefab = Resources.Load("Vfx/vfxPrfPrtl_flimsyStructureCollapse_large");
		this.instantKillParticlePrefabs = new UnityEngine.Object[]
		{
			smallPrefab,
			mediumPrefab,
			largePrefab
		};
	}

	public void LoadGlassBurstPrefabs()
	{
		UnityEngine.Object smallPrefab = Resources.Load("Vfx/vfxPrfPrtl_buildingGlassShatter_sml");
		UnityEngine.Object mediumPrefab = Resources.Load("Vfx/vfxPrfPrtl_buildingGlassShatter_med");
		UnityEngine.Object largePrefab = Resources.Load("Vfx/vfxPrfPrtl_buildingGlassShatter_lrg");
		this.glassBurstPrefabs = new UnityEngine.Object[]
		{
			smallPrefab,
			mediumPrefab,
			largePrefab
		};
	}

	/// <summary>
	/// The loaded prefab is also cached in destructionDecalPrefab. On a missing asset the error is
	/// logged and null is returned, leaving the field null.
	/// </summary>
	public UnityEngine.Object LoadDestructionDecal()
	{
		this.destructionDecalPrefab = Resources.Load("Vfx/vfxPrfDecl_structureDestructionDecal");
		if (this.destructionDecalPrefab != null)
		{
			return this.destructionDecalPrefab;
		}
		Debug.LogError("Unable to load destruction decal prefab from resources!");
		return null;
	}

	/// <summary>
	/// Builds four particle pools whose indexes 0 to 3 match DetermineVFXPool. It also sets up the
	/// parallel arrays of sounds, lifetimes, start times and next-slot indexes. With the default
	/// count of 32 this instantiates 4 × 32 = 128 particle objects under Pooled_VFX_Parent.
	/// </summary>
	public void SetUpVFXPrefabPool()
	{
		this.LoadGlassBurstPrefabs();
		GameObject smallFragments = Resources.Load("Vfx/vfxPrfPrtl_structureFragments_sml") as GameObject;
		GameObject mediumFragments = Resources.Load("Vfx/vfxPrfPrtl_structureFragments_med") as GameObject;
		GameObject largeFragments = Resources.Load("Vfx/vfxPrfPrtl_structureFragments_lrg") as GameObject;
		GameObject hugeFragments = Resources.Load("Vfx/vfxPrfPrtl_structureFragments_huge") as GameObject;
		GameObject[] array = new GameObject[]
		{
			smallFragments,
			mediumFragments,
			largeFragments,
			hugeFragments
		};
		// Parallel to the prefab array by index; the huge pool reuses the large concrete sound.
		this.pooledVfxAudioEvents = new AudioEventList_breakable[]
		{
			AudioEventList_breakable.breakable_concrete_small,
			AudioEventList_breakable.breakable_concrete_medium,
			AudioEventList_breakable.breakable_concrete_large,
			AudioEventList_breakable.breakable_concrete_large
		};
		// Each slot counts as busy for this many seconds after it last played; ActivateVFXInstance
		// compares against these values.
		this.vfxLifetimes = new float[]
		{
			6f,
			6f,
			6f,
			6f
		};
		this.pooledVFXParent = new GameObject("Pooled_VFX_Parent");
		// Starts at zero for every pool, so the first activation of a pool uses slot 1, and slot 0
		// is reached only after wrapping.
		this.indices = new int[array.Length];
		this.vfxStartTimes = new List<float[]>();
		for (int i = 0; i < array.Length; i++)
		{
			// One start time per slot, indexed as vfxStartTimes[poolID][slot], and sized by the
			// pool count at the time of this call.
			this.vfxStartTimes.Add(new float[this.maxPooledInstanceCount]);
		}
		this.destructionParticleInstances = new List<List<ParticleSystem>>();
		for (int j = 0; j < array.Length; j++)
		{
			this.destructionParticleInstances.Add(new List<ParticleSystem>());
			for (int k = 0; k < this.maxPooledInstanceCount; k++)
			{
				GameObject instance = UnityEngine.Object.Instantiate<GameObject>(array[j]);
				instance.transform.parent = this.pooledVFXParent.transform;
				ParticleSystem particles = instance.GetComponent<ParticleSystem>();
				if (particles != null)
				{
					this.destructionParticleInstances[j].Add(particles);
					// Stopped so each pooled copy stays idle until ActivateVFXInstance moves it
					// into place and plays it.
					particles.Stop();
				}
				else
				{
					Debug.LogError("Failed to load particle prefab on desruction constants component.");
				}
			}
		}
		this.overrunParticles = new List<ParticleSystem>();
	}

	/// <summary>
	/// Walks backwards and nulls each slot before destroying its object with DestroyImmediate. The
	/// list keeps its length, with null entries left behind.
	/// </summary>
	private void ClearOverrunParticles()
	{
		ParticleSystem particleSystem = null;
		for (int i = this.overrunParticles.Count - 1; i >= 0; i--)
		{
			particleSystem = this.overrunParticles[i];
			if (!(particleSystem == null))
			{
				GameObject particleObject = particleSystem.gameObject;
				this.overrunParticles[i] = null;
				UnityEngine.Object.DestroyImmediate(particleObject);
			}
		}
		this.overrunParticlesPendingDelete = false;
	}

	/// <summary>
	/// Coroutine that checks once per frame until the level time passes
	/// timeToClearOverrunParticles, then clears the overrun particles.
	/// </summary>
	private IEnumerator TrackOverrunParticles()
	{
		while (Time.timeSinceLevelLoad < this.timeToClearOverrunParticles)
		{
			yield return null;
		}
		this.ClearOverrunParticles();
		yield break;
	}

	/// <summary>
	/// Treats each pool as a ring: the pool's index advances by one and wraps at
	/// maxPooledInstanceCount, so with 32 slots index 31 goes to 0. Returns true when a particle
	/// played.
	/// </summary>
	public bool ActivateVFXInstance(int poolID, Vector3 position, MeshRenderer meshRenderer = null)
	{
		bool result = true;
		int previousIndex = this.indices[poolID];
		int slotIndex = previousIndex + 1;
		if (slotIndex >= this.maxPooledInstanceCount)
		{
			slotIndex = 0;
		}
		this.indices[poolID] = slotIndex;
		AudioEventList_breakable audioEvent = this.pooledVfxAudioEvents[poolID];
		// The slot is still busy if it started less than its lifetime ago. For example, at level
		// time 20 with a lifetime of 6, a slot started at 16 is busy (16 > 14), while one started
		// at 13 is reused. A busy slot logs a warning once and returns false, but the index stays
		// advanced, so the next call tries the following slot.
		if (this.vfxStartTimes[poolID][slotIndex] > Time.timeSinceLevelLoad - this.vfxLifetimes[poolID])
		{
			if (!this.shownCrossedLimitWarning)
			{
				Debug.LogWarning("Maximum vfx pool count reached for DestructionConstants building debris. If you're seeing this a lot, increase the maxPooledInstanceCount.");
				this.shownCrossedLimitWarning = true;
			}
			return false;
		}
		ParticleSystem particleSystem = null;
		if (result)
		{
			particleSystem = this.destructionParticleInstances[poolID][slotIndex];
		}
		else
		{
			particleSystem = UnityEngine.Object.Instantiate<ParticleSystem>(this.destructionParticleInstances[poolID][0]);
			this.indices[poolID] = previousIndex;
			this.overrunParticles.Add(particleSystem);
			if (this.timeToClearOverrunParticles > Time.timeSinceLevelLoad + this.vfxLifetimes[poolID])
			{
				this.timeToClearOverrunParticles = Time.timeSinceLevelLoad + this.vfxLifetimes[poolID];
			}
		}
		// A live particle gets the renderer's VFX multiplier, is moved and played, spawns its
		// sound at the same spot, and has its start time recorded to reserve the slot.
		if (particleSystem != null)
		{
			BTCustomRenderer.SetVFXMultiplier(particleSystem);
			particleSystem.gameObject.transform.position = position;
			particleSystem.Play();
			AudioEventManager.SpawnAudioEmitter(audioEvent, position, false);
			this.vfxStartTimes[poolID][slotIndex] = Time.timeSinceLevelLoad;
			return true;
		}
		// If the slot holds no live particle system, the index rolls back to its previous value so
		// the same slot is tried again next time.
		this.indices[poolID] = previousIndex;
		return false;
	}

	/// <summary>
	/// Maps the enum to a pool index from 0 to 3; any value outside the four named members yields
	/// -1.
	/// </summary>
	public int DetermineVFXPool(DestructionConstants.DestructionPooledParticle type)
	{
		int result = -1;
		switch (type)
		{
		case DestructionConstants.DestructionPooledParticle.concreteBurstSmall:
			result = 0;
			break;
		case DestructionConstants.DestructionPooledParticle.concreteBurstMedium:
			result = 1;
			break;
		case DestructionConstants.DestructionPooledParticle.concreteBurstLarge:
			result = 2;
			break;
		case DestructionConstants.DestructionPooledParticle.concreteBurstHuge:
			result = 3;
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns false for an unmapped type or when the selected slot is still busy or empty.
	/// </summary>
	public bool PlayPooledDestructionVFX(DestructionConstants.DestructionPooledParticle type, Vector3 location, MeshRenderer meshRenderer = null)
	{
		int poolID = this.DetermineVFXPool(type);
		if (poolID >= 0)
		{
			if (this.ActivateVFXInstance(poolID, location, meshRenderer))
			{
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Samples five points on the box's bottom face: the four corners and its center. It returns
	/// true as soon as any point lies below the active terrain's sampled height. The box is
	/// axis-aligned around transform.position plus col.center, using half of col.size. For example,
	/// at position (10,5,10) with size (4,2,4), the bottom is at y = 4 and the corners run from
	/// (8,4,8) to (12,4,12).
	/// </summary>
	public bool CheckBoxCollisionWithTerrain(BoxCollider col, bool bake = false)
	{
		bool result = false;
		Vector3 boxCenter = col.gameObject.transform.position + col.center;
		Vector3 halfSize = col.size * 0.5f;
		Vector3 minXMinZCorner = new Vector3(boxCenter.x - halfSize.x, boxCenter.y - halfSize.y, boxCenter.z - halfSize.z);
		Vector3 minXMaxZCorner = new Vector3(boxCenter.x - halfSize.x, boxCenter.y - halfSize.y, boxCenter.z + halfSize.z);
		Vector3 maxXMinZCorner = new Vector3(boxCenter.x + halfSize.x, boxCenter.y - halfSize.y, boxCenter.z - halfSize.z);
		Vector3 maxXMaxZCorner = new Vector3(boxCenter.x + halfSize.x, boxCenter.y - halfSize.y, boxCenter.z + halfSize.z);
		Vector3 bottomCenter = new Vector3(boxCenter.x, boxCenter.y - halfSize.y, boxCenter.z);
		foreach (Vector3 samplePoint in new Vector3[]
		{
			minXMinZCorner,
			minXMaxZCorner,
			maxXMinZCorner,
			maxXMaxZCorner,
			bottomCenter
		})
		{
			float terrainHeight = Terrain.activeTerrain.SampleHeight(samplePoint);
			if (samplePoint.y < terrainHeight)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Sets isInTerrain on explode children and on non-standalone destructibles whose boxes start
	/// under the terrain. Flags are only ever set to true, never cleared.
	/// </summary>
	public void VerifyColliders(bool bake = false)
	{
		if (this.sceneInstancesBaked && !bake)
		{
			return;
		}
		// Without a TerrainCollider on the active terrain, nothing is marked.
		if (Terrain.activeTerrain.gameObject.GetComponent<TerrainCollider>() == null)
		{
			return;
		}
		for (int i = 0; i < this.physExplodeChildren.Count; i++)
		{
			if (!(this.physExplodeChildren[i] == null))
			{
				// Snapshots are refreshed first so the children array is current before it is
				// walked.
				this.physExplodeChildren[i].UpdateSnapshots(false);
				if (this.physExplodeChildren[i].children.Length != 0)
				{
					for (int j = 0; j < this.physExplodeChildren[i].children.Length; j++)
					{
						if (!(this.physExplodeChildren[i].children[j] == null))
						{
							BoxCollider childCollider = this.physExplodeChildren[i].children[j].childCollider;
							if (!(childCollider == null) && this.CheckBoxCollisionWithTerrain(childCollider, false))
							{
								this.physExplodeChildren[i].children[j].rsIsInTerrain = true;
								if (this.physExplodeChildren[i].children[j].destructibleObj != null)
								{
									this.physExplodeChildren[i].children[j].destructibleObj.isInTerrain = true;
								}
							}
						}
					}
				}
			}
		}
		for (int k = 0; k < this.destructibles.Count; k++)
		{
			// Standalone destructibles are excluded, and only a BoxCollider on the object itself
			// is tested.
			if (!(this.destructibles[k] == null) && this.destructibles[k].destructType != DestructibleObject.DestructType._standalone_)
			{
				BoxCollider component = this.destructibles[k].gameObject.GetComponent<BoxCollider>();
				if (!(component == null) && this.CheckBoxCollisionWithTerrain(component, false))
				{
					this.destructibles[k].isInTerrain = true;
				}
			}
		}
		// Only a bake run records the check as done; InitializeScene sets the flag itself before
		// calling.
		if (bake)
		{
			this.collidersVerified = true;
		}
	}

	/// <summary>
	/// Assigns every field of constants, discarding any serialized edits. InitializeScene pushes
	/// these values to the destructible classes.
	/// </summary>
	public void SetDefaults()
	{
		this.constants.destObjFlimsyStructureChildForce = 500f;
		this.constants.destObjFlimsyObjectForce = 6000f;
		this.constants.destObjFlimsyEmbeddedForce = 1f;
		this.constants.destObjFlimsyEmbeddedUpForce = 0.5f;
		this.constants.destObjMaxFlimsyForce = 7500f;
		this.constants.destObjEmbeddedExplodeForce = 2f;
		this.constants.destObjFlimsyDisableTime = 15f;
		this.constants.destObjMaxForceMagnitude = 7500f;
		this.constants.destObjFlimsyMassBoost = 0.0002f;
		this.constants.destObjGrpSetFlimsyExplodeBaseForce = 750f;
		this.constants.physExplodeChildLifetime = 15f;
		this.constants.physExplodeRotateMaxDegrees = 10f;
		this.constants.physExplodeRotateDuration = 0.25f;
		this.constants.physExplodeFullCollapseRotMult = 0.3f;
		this.constants.physExplodeBaseForce = 100f;
		this.constants.physExplodeExplodeOutBaseForce = 250f;
		this.constants.physExplodeFadeDelayMult = 0.85f;
		this.constants.physExplodeDisableTimeBuffer = 15f;
		this.constants.physExplodeMaxForceMagnitude = 7500f;
	}

	/// <summary>
	/// Snapshots the constants in a fixed order that differs from the struct's field order; for
	/// example, destObjEmbeddedExplodeForce sits at index 4. CheckValues relies on exactly these
	/// indexes, so a new constant must be added to both methods at the same position.
	/// </summary>
	public void UpdateValues()
	{
		this.values = new float[]
		{
			this.constants.destObjFlimsyStructureChildForce,
			this.constants.destObjFlimsyObjectForce,
			this.constants.destObjFlimsyEmbeddedForce,
			this.constants.destObjFlimsyEmbeddedUpForce,
			this.constants.destObjEmbeddedExplodeForce,
			this.constants.destObjFlimsyDisableTime,
			this.constants.destObjMaxFlimsyForce,
			this.constants.destObjMaxForceMagnitude,
			this.constants.destObjFlimsyMassBoost,
			this.constants.destObjGrpSetFlimsyExplodeBaseForce,
			this.constants.physExplodeChildLifetime,
			this.constants.physExplodeRotateMaxDegrees,
			this.constants.physExplodeRotateDuration,
			this.constants.physExplodeFullCollapseRotMult,
			this.constants.physExplodeBaseForce,
			this.constants.physExplodeExplodeOutBaseForce,
			this.constants.physExplodeFadeDelayMult,
			this.constants.physExplodeDisableTimeBuffer,
			this.constants.physExplodeMaxForceMagnitude
		};
	}

	/// <summary>
	/// Returns true when any constant differs exactly from the snapshot taken by UpdateValues. The
	/// snapshot is not refreshed here, so the result stays true until UpdateValues runs again. An
	/// empty snapshot array returns false.
	/// </summary>
	public bool CheckValues()
	{
		this.valuesUpdated = false;
		for (int i = 0; i < this.values.Length; i++)
		{
			if (this.constants.destObjFlimsyStructureChildForce != this.values[0])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.destObjFlimsyObjectForce != this.values[1])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.destObjFlimsyEmbeddedForce != this.values[2])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.destObjFlimsyEmbeddedUpForce != this.values[3])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.destObjEmbeddedExplodeForce != this.values[4])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.destObjFlimsyDisableTime != this.values[5])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.destObjMaxFlimsyForce != this.values[6])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.destObjMaxForceMagnitude != this.values[7])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.destObjFlimsyMassBoost != this.values[8])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.destObjGrpSetFlimsyExplodeBaseForce != this.values[9])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.physExplodeChildLifetime != this.values[10])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.physExplodeRotateMaxDegrees != this.values[11])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.physExplodeRotateDuration != this.values[12])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.physExplodeFullCollapseRotMult != this.values[13])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.physExplodeBaseForce != this.values[14])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.physExplodeExplodeOutBaseForce != this.values[15])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.physExplodeFadeDelayMult != this.values[16])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.physExplodeDisableTimeBuffer != this.values[17])
			{
				this.valuesUpdated = true;
				break;
			}
			if (this.constants.physExplodeMaxForceMagnitude != this.values[18])
			{
				this.valuesUpdated = true;
				break;
			}
		}
		return this.valuesUpdated;
	}

	/// <summary>
	/// Hands the current constants to the static update method of each of the three destructible
	/// classes.
	/// </summary>
	public void PushConstantsUpdate()
	{
		DestructibleObject.UpdateDestructionConstants(this.constants);
		DestructibleObjectGroup.UpdateDestructionConstants(this.constants);
		PhysicsExplodeChildren.UpdateDestructionConstants(this.constants);
	}

	/// <summary>
	/// Picks the collider that represents a structure's volume. It prefers one on the object
	/// itself, then a single child collider, then the first child whose lowercase name contains
	/// "_col", and then the first child collider. With no colliders and no renderers it logs an
	/// error and returns null. With renderers but no collider it adds a BoxCollider to the object
	/// itself.
	/// </summary>
	public Collider FindCollider(GameObject obj)
	{
		Collider component = obj.gameObject.GetComponent<Collider>();
		if (component != null)
		{
			return component;
		}
		Collider[] componentsInChildren = obj.gameObject.GetComponentsInChildren<Collider>();
		if (componentsInChildren.Length == 1)
		{
			return componentsInChildren[0];
		}
		if (componentsInChildren.Length > 1)
		{
			bool foundColNamed = false;
			int extraColNamedCount = 0;
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				// The first matching child is returned immediately.
				if (componentsInChildren[i].gameObject.name.ToLower().Contains("_col"))
				{
					if (foundColNamed)
					{
						extraColNamedCount++;
					}
					foundColNamed = true;
					return componentsInChildren[i];
				}
			}
			// Reached only when several child colliders exist and none carries "_col"; the first
			// one is used after an error is logged.
			if (!foundColNamed || extraColNamedCount > 0)
			{
				Debug.LogError("Found more than one collider for structure. " + obj.gameObject.name);
				return componentsInChildren[0];
			}
			return componentsInChildren[0];
		}
		else
		{
			Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
			if (renderers.Length == 0)
			{
				Debug.LogError("Found no collider and no renderer to use as volume for structure: " + obj.gameObject.name);
				return null;
			}
			// Renderer bounds are merged into a local value only; the returned collider is the
			// newly added BoxCollider.
			Collider collider = obj.gameObject.AddComponent<BoxCollider>();
			Bounds bounds = renderers[0].bounds;
			if (renderers.Length != 1)
			{
				for (int j = 1; j < renderers.Length; j++)
				{
					bounds.Encapsulate(renderers[j].bounds);
				}
				return collider;
			}
			return collider;
		}
	}

	/// <summary>
	/// Finds the nearest structure and the nearest flimsy object underneath a destructible. It
	/// casts five unlimited rays straight down from 100 units above its collider's bounds center:
	/// one at the center and one at each X and Z edge midpoint. Returns null when the object has no
	/// collider or nothing relevant is hit. Otherwise it returns a two-slot array of [structure
	/// collider, flimsy collider], where either slot may be null.
	/// </summary>
	public Collider[] FindUnderlyingCollider(DestructibleObject destructible, ref Dictionary<Collider, StructureGroup> structDictionary, ref Dictionary<Collider, DestructibleObject> flimsyDictionary)
	{
		Collider collider = this.FindCollider(destructible.gameObject);
		if (collider != null)
		{
			bool hitStructure = false;
			bool hitFlimsy = false;
			RaycastHit[] array = new RaycastHit[0];
			RaycastHit raycastHit = default(RaycastHit);
			List<Collider> structureHits = new List<Collider>();
			List<Collider> flimsyHits = new List<Collider>();
			float x = collider.bounds.center.x;
			float z = collider.bounds.center.z;
			float minX = collider.bounds.center.x - collider.bounds.extents.x;
			float maxX = collider.bounds.center.x + collider.bounds.extents.x;
			float minZ = collider.bounds.center.z - collider.bounds.extents.z;
			float maxZ = collider.bounds.center.z + collider.bounds.extents.z;
			float y = collider.bounds.center.y + 100f;
			Vector3 minXOrigin = new Vector3(minX, y, z);
			Vector3 maxXOrigin = new Vector3(maxX, y, z);
			Vector3 maxZOrigin = new Vector3(x, y, maxZ);
			Vector3 minZOrigin = new Vector3(x, y, minZ);
			Vector3 centerOrigin = new Vector3(x, y, z);
			foreach (Vector3 origin in new Vector3[]
			{
				centerOrigin,
				minXOrigin,
				maxXOrigin,
				maxZOrigin,
				minZOrigin
			})
			{
				array = Physics.RaycastAll(new Ray(origin, Vector3.down));
				for (int i = 0; i < array.Length; i++)
				{
					// Hits on the object's own collider are ignored. A collider found in both
					// dictionaries counts as a structure only, because the structure check comes
					// first.
					if (!(array[i].collider == null) && !(array[i].collider == collider))
					{
						if (structDictionary.ContainsKey(array[i].collider))
						{
							raycastHit = array[i];
							structureHits.Add(array[i].collider);
							hitStructure = true;
						}
						else if (flimsyDictionary.ContainsKey(array[i].collider))
						{
							raycastHit = array[i];
							flimsyHits.Add(array[i].collider);
							hitFlimsy = true;
						}
					}
				}
			}
			if (!hitStructure && !hitFlimsy)
			{
				return null;
			}
			Collider nearestCollider = raycastHit.collider;
			Collider[] result = new Collider[2];
			// "Nearest" means the distance between the two GameObjects' transform positions, not
			// the ray hit distance. With distances 12, 5 and 8 the second hit wins. Ties and
			// repeated hits on the same collider keep the earliest entry because the comparison is
			// strict.
			if (hitStructure)
			{
				if (structureHits.Count > 1)
				{
					List<float> structureDistances = new List<float>();
					float nearestDistance = 0f;
					for (int j = 0; j < structureHits.Count; j++)
					{
						float distance = Vector3.Distance(destructible.gameObject.transform.position, structureHits[j].gameObject.transform.position);
						structureDistances.Add(distance);
					}
					int nearestIndex = 0;
					nearestDistance = structureDistances[0];
					for (int k = 0; k < structureDistances.Count; k++)
					{
						if (structureDistances[k] < nearestDistance)
						{
							nearestIndex = k;
							nearestDistance = structureDistances[k];
						}
					}
					nearestCollider = structureHits[nearestIndex];
				}
				else
				{
					nearestCollider = structureHits[0];
				}
				if (structDictionary.ContainsKey(nearestCollider))
				{
					result[0] = nearestCollider;
				}
				else
				{
					Debug.LogError("Collider not set up properly for " + nearestCollider.gameObject.name);
				}
			}
			if (hitFlimsy)
			{
				if (flimsyHits.Count > 1)
				{
					List<float> flimsyDistances = new List<float>();
					float nearestFlimsyDistance = 0f;
					for (int l = 0; l < flimsyHits.Count; l++)
					{
						float flimsyDistance = Vector3.Distance(destructible.gameObject.transform.position, flimsyHits[l].gameObject.transform.position);
						flimsyDistances.Add(flimsyDistance);
					}
					int nearestFlimsyIndex = 0;
					nearestFlimsyDistance = flimsyDistances[0];
					for (int m = 0; m < flimsyDistances.Count; m++)
					{
						if (flimsyDistances[m] < nearestFlimsyDistance)
						{
							nearestFlimsyIndex = m;
							nearestFlimsyDistance = flimsyDistances[m];
						}
					}
					nearestCollider = flimsyHits[nearestFlimsyIndex];
				}
				else
				{
					nearestCollider = flimsyHits[0];
				}
				if (flimsyDictionary.ContainsKey(nearestCollider))
				{
					result[1] = nearestCollider;
				}
				else
				{
					Debug.LogError("Collider not set up properly for " + nearestCollider.gameObject.name);
				}
			}
			return result;
		}
		return null;
	}

	/// <summary>
	/// Assigns each active, still-unassigned caster to the structure and/or flimsy parent found
	/// below it. It appends the caster to that parent's child list and sets isDependentFlimsy.
	/// Assigned casters are nulled in allCasters, so later calls for other encounter layers skip
	/// them.
	/// </summary>
	private void CheckStructureGroupCasters(List<DestructibleObject> allCasters, ref Dictionary<Collider, StructureGroup> structColliderPairs, ref Dictionary<Collider, DestructibleObject> flimsyColliderPairs, ref List<DestructibleObject>[] childStructLists, ref List<DestructibleObject>[] childFlimsyLists)
	{
		for (int i = 0; i < allCasters.Count; i++)
		{
			DestructibleObject destructibleObject = allCasters[i];
			if (!(destructibleObject == null) && destructibleObject.gameObject.activeInHierarchy)
			{
				Collider[] array = this.FindUnderlyingCollider(destructibleObject, ref structColliderPairs, ref flimsyColliderPairs);
				if (array != null && array.Length != 0 && (!(array[0] == null) || !(array[1] == null)))
				{
					bool hasStructure = false;
					bool hasFlimsy = false;
					if (array[0] != null && structColliderPairs.ContainsKey(array[0]))
					{
						hasStructure = true;
					}
					if (array[1] != null && flimsyColliderPairs.ContainsKey(array[1]))
					{
						hasFlimsy = true;
					}
					if (hasStructure || hasFlimsy)
					{
						if (hasStructure)
						{
							Collider key = array[0];
							StructureGroup structureGroup = structColliderPairs[key];
							if (structureGroup != null)
							{
								if (structureGroup.setStructID > childStructLists.Length)
								{
									Debug.LogError("Found out of range child!");
								}
								else
								{
									// setStructID is the parent's index into childStructLists, set
									// by DetermineStructureGroups.
									childStructLists[structureGroup.setStructID].Add(destructibleObject);
									destructibleObject.structureGroupParent = structureGroup;
									destructibleObject.isDependentFlimsy = true;
									allCasters[i] = null;
								}
							}
							else
							{
								Debug.LogError("Cannot find structure component on hit structure when setting up structure groups! " + key.gameObject.name);
							}
						}
						if (hasFlimsy)
						{
							Collider key = array[1];
							DestructibleObject flimsyParent = flimsyColliderPairs[key];
							if (flimsyParent != null)
							{
								// The fence test comes after any structure assignment, so a fence
								// standing on a fence can still become a structure child, just not
								// a flimsy child.
								if (flimsyParent.gameObject.name.ToLower().Contains("fence") && destructibleObject.gameObject.name.ToLower().Contains("fence"))
								{
									continue;
								}
								if (flimsyParent.destructibleSetId > childFlimsyLists.Length)
								{
									Debug.LogError("Found out of range child!");
								}
								else
								{
									childFlimsyLists[flimsyParent.destructibleSetId].Add(destructibleObject);
									destructibleObject.isDependentFlimsy = true;
									allCasters[i] = null;
								}
							}
							else
							{
								Debug.LogError("Couldn't find destructible object associated with collider: " + key.gameObject);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Walks backwards so RemoveAt does not shift entries that have not been visited yet. It drops
	/// null entries, objects whose rubble heights are already set, and those for which
	/// VerifyRubbleHeights succeeds. Anything left over is retried on the next encounter-layer
	/// pass.
	/// </summary>
	private void ProcessDestructibleRubble(ref List<DestructibleObject> destructibleList)
	{
		DestructibleObject destructibleObject = null;
		for (int i = destructibleList.Count - 1; i >= 0; i--)
		{
			destructibleObject = destructibleList[i];
			if (destructibleObject == null)
			{
				destructibleList.RemoveAt(i);
			}
			else if (destructibleObject.rubbleHeightsSet)
			{
				destructibleList.RemoveAt(i);
			}
			else if (destructibleObject.VerifyRubbleHeights())
			{
				destructibleList.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Runs the rubble pass once per encounter layer, or once if there is no layer parent or the
	/// layer list is empty. The previously selected layer is restored afterwards.
	/// </summary>
	public void DetermineSceneRubbleHeights(DestructibleObject[] inDestructibles)
	{
		List<DestructibleObject> list = new List<DestructibleObject>();
		list.AddRange(inDestructibles);
		EncounterLayerParent encounterLayerParent = UnityEngine.Object.FindObjectOfType<EncounterLayerParent>();
		if (encounterLayerParent != null)
		{
			if (encounterLayerParent.EncounterLayerList.Length != 0)
			{
				int selectedEncounterLayerIndex = encounterLayerParent.SelectedEncounterLayerIndex;
				for (int i = 0; i < encounterLayerParent.EncounterLayerList.Length; i++)
				{
					encounterLayerParent.SelectEncounterLayerByIndex(i);
					this.ProcessDestructibleRubble(ref list);
				}
				encounterLayerParent.SelectEncounterLayerByIndex(selectedEncounterLayerIndex);
				return;
			}
			this.ProcessDestructibleRubble(ref list);
		}
		else
		{
			this.ProcessDestructibleRubble(ref list);
		}
	}

	/// <summary>
	/// Links flimsy objects and flimsy structures to the structures and flimsy parents beneath
	/// them. Destructibles come from parent's children, or from inDestructibles only when bake is
	/// true. Objects that already have a structureGroupParent are ignored. Results are written into
	/// StructureGroup.flimsyChildren and DestructibleObject.dependentFlimsies.
	/// </summary>
	public void DetermineStructureGroups(GameObject parent = null, bool bake = false, DestructibleObject[] inDestructibles = null)
	{
		DestructibleObject[] array = null;
		if (parent != null)
		{
			array = parent.GetComponentsInChildren<DestructibleObject>();
		}
		else if (bake && inDestructibles != null)
		{
			array = inDestructibles;
		}
		if (array == null || array.Length == 0)
		{
			Debug.LogWarning("No destructibles found in scene when baking structure group dependencies!");
			return;
		}
		List<DestructibleObject> targetStructs = new List<DestructibleObject>();
		List<DestructibleObject> flimsyStructs = new List<DestructibleObject>();
		List<DestructibleObject> flimsyObjects = new List<DestructibleObject>();
		List<DestructibleObject> standalones = new List<DestructibleObject>();
		for (int i = 0; i < array.Length; i++)
		{
			DestructibleObject destructibleObject = array[i];
			if (!(destructibleObject.structureGroupParent != null))
			{
				// Flimsy objects, and standalones that are not flimsy structure children, are
				// grouped together; standalone flimsy structure children go to their own list.
				if (destructibleObject.destructType == DestructibleObject.DestructType.flimsyObj || (destructibleObject.destructType == DestructibleObject.DestructType._standalone_ && !destructibleObject.flimsyStructureChild))
				{
					flimsyObjects.Add(destructibleObject);
				}
				else if (destructibleObject.destructType == DestructibleObject.DestructType._standalone_)
				{
					standalones.Add(destructibleObject);
				}
				else if (destructibleObject.destructType == DestructibleObject.DestructType.flimsyStruct)
				{
					flimsyStructs.Add(destructibleObject);
				}
				else if (destructibleObject.destructType == DestructibleObject.DestructType.targetStruct)
				{
					targetStructs.Add(destructibleObject);
				}
			}
		}
		List<DestructibleObject> structureParents = new List<DestructibleObject>();
		List<DestructibleObject> flimsyParents = new List<DestructibleObject>();
		List<DestructibleObject> casters = new List<DestructibleObject>();
		// Flimsy structures appear in all three lists: they can hold dependents and can also rest
		// on something. Target structures are parents only and are never casters. For example,
		// with three targets and two flimsy structures, structure indexes 0 to 2 are targets and 3
		// to 4 are flimsy structures.
		structureParents.AddRange(targetStructs.ToArray());
		structureParents.AddRange(flimsyStructs.ToArray());
		flimsyParents.AddRange(flimsyObjects.ToArray());
		flimsyParents.AddRange(flimsyStructs.ToArray());
		casters.AddRange(flimsyStructs.ToArray());
		casters.AddRange(flimsyObjects.ToArray());
		List<DestructibleObject>[] childStructLists = new List<DestructibleObject>[structureParents.Count];
		for (int j = 0; j < childStructLists.Length; j++)
		{
			childStructLists[j] = new List<DestructibleObject>();
		}
		List<DestructibleObject>[] childFlimsyLists = new List<DestructibleObject>[flimsyParents.Count];
		for (int k = 0; k < childFlimsyLists.Length; k++)
		{
			childFlimsyLists[k] = new List<DestructibleObject>();
		}
		Dictionary<Collider, StructureGroup> structColliderPairs = new Dictionary<Collider, StructureGroup>();
		Dictionary<Collider, DestructibleObject> flimsyColliderPairs = new Dictionary<Collider, DestructibleObject>();
		// A missing collider is replaced with a bare BoxCollider after an error is logged. When
		// two parents share a collider, only the first is mapped and gets a StructureGroup with an
		// ID.
		for (int l = 0; l < structureParents.Count; l++)
		{
			GameObject parentObject = structureParents[l].gameObject;
			Collider collider = this.FindCollider(parentObject);
			if (collider == null)
			{
				Debug.LogError("Failed to find or add collider for " + parentObject + " in " + base.gameObject.name);
				collider = parentObject.AddComponent<BoxCollider>();
			}
			if (!structColliderPairs.ContainsKey(collider))
			{
				StructureGroup structureGroup = parentObject.GetComponent<StructureGroup>();
				if (structureGroup == null)
				{
					structureGroup = parentObject.AddComponent<StructureGroup>();
				}
				structureGroup.Initialize(false);
				// Each parent's index doubles as its slot in childStructLists, so
				// CheckStructureGroupCasters can append to the right list.
				structureGroup.setStructID = l;
				structColliderPairs.Add(collider, structureGroup);
			}
		}
		for (int m = 0; m < flimsyParents.Count; m++)
		{
			DestructibleObject flimsyParent = flimsyParents[m];
			Collider flimsyCollider = this.FindCollider(flimsyParent.gameObject);
			if (flimsyCollider == null)
			{
				Debug.LogError("Failed to find or add collider for " + flimsyParent.gameObject + " in " + base.gameObject.name);
				flimsyCollider = flimsyParent.gameObject.AddComponent<BoxCollider>();
			}
			if (!flimsyColliderPairs.ContainsKey(flimsyCollider))
			{
				// destructibleSetId is the index into flimsyParents and the child list array. The results
				// are copied back by that index below.
				flimsyParent.destructibleSetId = m;
				flimsyColliderPairs.Add(flimsyCollider, flimsyParent);
			}
		}
		// Casters are checked once per encounter layer, so an object inactive in one layer can
		// still be assigned while another layer is selected. The original selection is restored
		// afterwards.
		EncounterLayerParent encounterLayerParent = UnityEngine.Object.FindObjectOfType<EncounterLayerParent>();
		if (encounterLayerParent != null)
		{
			if (encounterLayerParent.EncounterLayerList.Length != 0)
			{
				int selectedEncounterLayerIndex = encounterLayerParent.SelectedEncounterLayerIndex;
				for (int n = 0; n < encounterLayerParent.EncounterLayerList.Length; n++)
				{
					encounterLayerParent.SelectEncounterLayerByIndex(n);
					this.CheckStructureGroupCasters(casters, ref structColliderPairs, ref flimsyColliderPairs, ref childStructLists, ref childFlimsyLists);
				}
				encounterLayerParent.SelectEncounterLayerByIndex(selectedEncounterLayerIndex);
			}
			else
			{
				this.CheckStructureGroupCasters(casters, ref structColliderPairs, ref flimsyColliderPairs, ref childStructLists, ref childFlimsyLists);
			}
		}
		else
		{
			this.CheckStructureGroupCasters(casters, ref structColliderPairs, ref flimsyColliderPairs, ref childStructLists, ref childFlimsyLists);
		}
		// Only non-empty results are written back; a parent with no dependents keeps whatever
		// array it had.
		for (int structureIndex = 0; structureIndex < structureParents.Count; structureIndex++)
		{
			if (childStructLists[structureIndex].Count > 0)
			{
				structureParents[structureIndex].gameObject.GetComponent<StructureGroup>().flimsyChildren = childStructLists[structureIndex].ToArray();
			}
		}
		for (int flimsyIndex = 0; flimsyIndex < flimsyParents.Count; flimsyIndex++)
		{
			if (childFlimsyLists[flimsyIndex].Count > 0)
			{
				flimsyParents[flimsyIndex].dependentFlimsies = childFlimsyLists[flimsyIndex].ToArray();
			}
		}
	}

	/// <summary>
	/// Returns the non-null flimsy and target structures from the active registry, or an empty
	/// array when the baked array is null.
	/// </summary>
	private DestructibleObject[] FindStructures()
	{
		DestructibleObject[] array = null;
		if (this.sceneInstancesBaked)
		{
			array = this.bakedDestructibles;
		}
		else
		{
			array = this.destructibles.ToArray();
		}
		if (array == null)
		{
			return new DestructibleObject[0];
		}
		if (array.Length == 0)
		{
			return array;
		}
		List<DestructibleObject> list = new List<DestructibleObject>();
		for (int i = 0; i < array.Length; i++)
		{
			if (!(array[i] == null))
			{
				if (array[i].destructType == DestructibleObject.DestructType.flimsyStruct || array[i].destructType == DestructibleObject.DestructType.targetStruct)
				{
					list.Add(array[i]);
				}
			}
		}
		return list.ToArray();
	}

	private void SetGroupFlimsyVisibility(bool state)
	{
	}

	public void SetDamageVisibilityState(bool[] flags, bool showRubble, bool showDecals)
	{
	}

	public void SetDamageState(string state, bool showRubble, bool showDecals)
	{
	}

	/// <summary>
	/// Maps 1 to low, 2 to medium and 3 to high; any other value gives medium. The result is
	/// applied to every destructible in the active registry.
	/// </summary>
	public void SetDestructionQuality(int quality)
	{
		DestructibleObject.DestructibleQuality destructibleQuality = DestructibleObject.DestructibleQuality.medium;
		if (quality != 1)
		{
			if (quality != 2)
			{
				if (quality == 3)
				{
					destructibleQuality = DestructibleObject.DestructibleQuality.high;
				}
			}
			else
			{
				destructibleQuality = DestructibleObject.DestructibleQuality.medium;
			}
		}
		else
		{
			destructibleQuality = DestructibleObject.DestructibleQuality.low;
		}
		if (this.sceneInstancesBaked)
		{
			for (int i = 0; i < this.bakedDestructibles.Length; i++)
			{
				if (this.bakedDestructibles[i] != null)
				{
					this.bakedDestructibles[i].currentDestructionQuality = destructibleQuality;
				}
			}
			return;
		}
		for (int j = 0; j < this.destructibles.Count; j++)
		{
			this.destructibles[j].currentDestructionQuality = destructibleQuality;
		}
	}

	/// <summary>
	/// Serialized tuning values; SetDefaults overwrites them during the first InitializeScene.
	/// </summary>
	public DestructionConstants.DestructionConstantValues constants;

	/// <summary>
	/// True once the terrain check has run, or when saved as true by a bake.
	/// </summary>
	public bool collidersVerified;

	/// <summary>
	/// Switches most readers from the runtime lists to the baked arrays, and makes runtime setup
	/// skip collider verification.
	/// </summary>
	public bool sceneInstancesBaked;

	public bool staticBuildingsSetup;

	/// <summary>
	/// Set by InitializeScene on its first run; OnEnable does not reset it.
	/// </summary>
	private bool sceneInitialized;

	private bool fadeGroupsPushed;

	private bool valuesSet;

	private bool valuesUpdated;

	/// <summary>
	/// Nineteen-entry snapshot of constants, in the order used by UpdateValues and CheckValues.
	/// </summary>
	private float[] values;

	public GameObject bakedSceneNotifier;

	public StructureGroup[] bakedStructureGroups;

	public DestructibleObject[] bakedDestructibles;

	public DestructibleObjectGroup[] bakedDestructibleGroups;

	public DestructibleFlimsyGroup[] bakedDestructibleFlimsyGroups;

	public PhysicsExplodeChildren[] bakedPhysicsExplodeChildren;

	public DestructibleObjectGroup[] bakedDropships;

	public FacilityParent[] bakedFacilityParents;

	public DestructibleObject[] bakedIndependentFlimsies;

	/// <summary>
	/// Renderers that kept light probes in VerifyStructureMeshRenderers and are handed to
	/// sub-proxies.
	/// </summary>
	public List<MeshRenderer> lightProbeRenderers;

	public List<Renderer> validStaticRenderers;

	/// <summary>
	/// GameObjects of the renderers accepted for static batching; batched in
	/// StaticCombineBuildings.
	/// </summary>
	public List<GameObject> validStaticRenderObjects;

	public GameObject staticCombineParent;

	public LightProbeProxyVolume sceneLPPV;

	public LPPVManager.SubProxy sceneSubProxy;

	public LPPVManager lppvManager;

	public List<DestructibleObject> staticDestructs;

	public List<GameObject> staticGos;

	/// <summary>
	/// Distinct root objects that receive LOD groups in StaticCombineBuildings.
	/// </summary>
	public List<GameObject> staticRoots;

	/// <summary>
	/// Slots per pool. OnEnable resets this to 32 unless overridePoolCountForScene is set.
	/// </summary>
	public int maxPooledInstanceCount = 32;

	/// <summary>
	/// Renderers gathered for light-probe and batching checks; may contain duplicates until
	/// DetermineUniqueStructRenderers runs.
	/// </summary>
	private List<MeshRenderer> meshRendererList = new List<MeshRenderer>();

	private List<StructureGroup> _sceneStructureGroup;

	private List<DestructibleObject> _destructibles;

	private List<DestructibleObjectGroup> _destructibleGroups;

	private List<DestructibleObjectGroup> _dropships;

	private List<DestructibleFlimsyGroup> _destructibleFlimsyGroups;

	private List<PhysicsExplodeChildren> _physExplodeChildren;

	private List<FacilityParent> _facilityParents;

	public UnityEngine.Object[] glassBurstPrefabs;

	public UnityEngine.Object[] instantKillParticlePrefabs;

	public UnityEngine.Object destructionDecalPrefab;

	/// <summary>
	/// Parent of every pooled particle instance, so destroying it removes the whole pool.
	/// </summary>
	public GameObject pooledVFXParent;

	public int numberOfVFXPoolOverruns;

	public UnityEngine.Object[] flimsyBurstParticlePrefabs;

	public List<ParticleSystem> flimsyBurstParticleInstancesSmall;

	public List<ParticleSystem> flimsyBurstParticleInstancesMedium;

	public List<ParticleSystem> flimsyBurstParticleInstancesLarge;

	/// <summary>
	/// Indexed as [poolID][slot]; built in SetUpVFXPrefabPool.
	/// </summary>
	public List<List<ParticleSystem>> destructionParticleInstances;

	public bool overridePoolCountForScene;

	/// <summary>
	/// Particles outside the pool; destroyed by ClearOverrunParticles.
	/// </summary>
	private List<ParticleSystem> overrunParticles;

	private bool overrunParticlesPendingDelete;

	/// <summary>
	/// Level time after which TrackOverrunParticles clears the overrun list.
	/// </summary>
	private float timeToClearOverrunParticles;

	/// <summary>
	/// Last slot used per pool; ActivateVFXInstance advances it before use.
	/// </summary>
	public int[] indices;

	public float[] vfxLifetimes;

	public AudioEventList_breakable[] pooledVfxAudioEvents;

	public List<float[]> vfxStartTimes;

	/// <summary>
	/// Limits the pool-full warning to once per enable.
	/// </summary>
	private bool shownCrossedLimitWarning;

	private static int defaultDestructionVFXPoolCount = 32;

	/// <summary>
	/// Member order matches pool indexes 0 to 3 through DetermineVFXPool.
	/// </summary>
	public enum DestructionPooledParticle
	{
		concreteBurstSmall,
		concreteBurstMedium,
		concreteBurstLarge,
		concreteBurstHuge
	}

	/// <summary>
	/// Tuning values for destructible objects, object groups and explode children. Its field order
	/// differs from the order of the values snapshot.
	/// </summary>
	public struct DestructionConstantValues
	{
		/// <summary>
		/// Assigns all nineteen fields; default(DestructionConstantValues) would leave every one at
		/// zero.
		/// </summary>
		public DestructionConstantValues(string n)
		{
			n = "Destruction Constants";
			this.destObjFlimsyStructureChildForce = 500f;
			this.destObjFlimsyObjectForce = 6000f;
			this.destObjFlimsyEmbeddedForce = 1f;
			this.destObjFlimsyEmbeddedUpForce = 0.5f;
			this.destObjMaxFlimsyForce = 7500f;
			this.destObjEmbeddedExplodeForce = 2f;
			this.destObjFlimsyDisableTime = 15f;
			this.destObjMaxForceMagnitude = 7500f;
			this.destObjFlimsyMassBoost = 0.0002f;
			this.destObjGrpSetFlimsyExplodeBaseForce = 750f;
			this.physExplodeChildLifetime = 15f;
			this.physExplodeRotateMaxDegrees = 10f;
			this.physExplodeRotateDuration = 0.05f;
			this.physExplodeFullCollapseRotMult = 0.3f;
			this.physExplodeBaseForce = 100f;
			this.physExplodeExplodeOutBaseForce = 250f;
			this.physExplodeFadeDelayMult = 0.85f;
			this.physExplodeDisableTimeBuffer = 15f;
			this.physExplodeMaxForceMagnitude = 7500f;
		}

		public float destObjFlimsyStructureChildForce;

		public float destObjFlimsyObjectForce;

		public float destObjFlimsyEmbeddedForce;

		public float destObjEmbeddedExplodeForce;

		public float destObjFlimsyEmbeddedUpForce;

		public float destObjFlimsyDisableTime;

		public float destObjMaxFlimsyForce;

		public float destObjFlimsyMassBoost;

		public float destObjMaxForceMagnitude;

		public float destObjGrpSetFlimsyExplodeBaseForce;

		public float physExplodeBaseForce;

		public float physExplodeChildLifetime;

		public float physExplodeRotateMaxDegrees;

		public float physExplodeRotateDuration;

		public float physExplodeFullCollapseRotMult;

		public float physExplodeExplodeOutBaseForce;

		public float physExplodeFadeDelayMult;

		public float physExplodeDisableTimeBuffer;

		public float physExplodeMaxForceMagnitude;
	}
}
