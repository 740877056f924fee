/*
 * Turns a scene object into something that can break apart. At setup or bake time this Unity
 * component builds hidden damaged copies, building shells, glass shatter systems, rubble piles,
 * decals and collapse effects, then swaps them in when the object is hit. Setup runs from OnEnable
 * or BakeDestructionAssets into AssetSetup, which registers with a DestructionConstants component
 * fetched from the active terrain; tuning forces and a stipple material cache are static and
 * shared by all instances. At runtime TakeDamage, Collapse and the trigger and particle callbacks
 * branch on DestructType into SimpleFlimsyCollapse, ToggleInstantKillFlimsy or the full structure
 * path, and these spread to dependent flimsies and structure-group children. Progress flags such
 * as isCollapsed and instantKillDamaged are set when the work starts and checked on entry, so a
 * repeated hit does not redo it; coroutines later freeze physics pieces, fade objects out and fade
 * rubble in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BattleTech;
using BattleTech.Rendering;
using BattleTech.UI;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Most state lives in public fields that are written during setup and read during destruction. The
/// flags isCollapsed, instantKillDamaged, glassDestroyed, flimsyChildrenReleased and
/// structureCollapsed record how far destruction has gone, and the collapse methods check them
/// before doing any work.
/// </summary>
public class DestructibleObject : MonoBehaviour
{
    /// <summary>
    /// Selects the pooled concrete burst that replaces a large piece in SimpleFlimsyCollapse. The
    /// switch there has no case for tiny, so a tiny large piece is hidden without any burst.
    /// </summary>
    public enum PieceSize
    {
        tiny,
        small,
        medium,
        large,
        huge
    }
    
    /// <summary>
    /// Chosen in SetUpBuildingShell from the product of a split child's renderer extents: below 10
    /// is small, 10 to 100 is medium and above 100 is large. For example, extents 2, 3 and 1 give
    /// 6, which is small.
    /// </summary>
    public enum FlimsyBurstParticleSize
    {
        small,
        medium,
        large
    }
    
    /// <summary>
    /// Set from structSize for flimsy structures in SetupDamageFX; unset and small map to small.
    /// Huge has no case there, so the value already stored stays.
    /// </summary>
    public enum RubbleImpactParticleSize
    {
        small,
        medium,
        large
    }
    
    /// <summary>
    /// Indexes the three-entry prefab tables, with small at 0, medium at 1 and large at 2. Unset
    /// and huge match none of those branches, so they load no glass or instant-kill prefab. Huge
    /// also widens the destroyed-decal count range from 1–5 to 3–8.
    /// </summary>
    public enum DestructibleSize
    {
        unset,
        small,
        medium,
        large,
        huge
    }

    /// <summary>
    /// The only assignment in this class is vehicle, made by SetUpFlimsyGroups.
    /// </summary>
    public enum DestructibleMaterial
    {
        unset,
        mixed,
        stone,
        metal,
        glass,
        fence,
        radiotower,
        vehicle,
        electronic
    }
    
    /// <summary>
    /// Decides which setup and destruction path the object takes. flimsyStruct and targetStruct get
    /// destruction parents, shells, decals, rubble and glass; flimsyChild stops AssetSetup early;
    /// flimsyGroup collects its child destructibles; flimsyShell skips spawning a damaged instance.
    /// </summary>
    public enum DestructType
    {
        flimsyChild = 0,
        flimsyObj = 1,
        flimsyStruct = 2,
        flimsyShell = 3,
        targetStruct = 4,
        flimsyGroup = 5,
        _standalone_ = 6,
    }

    /// <summary>
    /// At low quality a collapsing structure fades its shell away. At low and medium quality a
    /// flimsyShell fades out in ToggleInstantKillFlimsy instead of breaking.
    /// </summary>
    public enum DestructibleQuality
    {
        low = 0,
        medium = 1,
        high = 2
    }

    /// <summary>
    /// Seconds that WaitToCollapseFlimsy waits before knocking down the structure's children.
    /// instantCollapseStructure overwrites this field with 0, and the value is not restored
    /// afterwards.
    /// </summary>
    public float collapseWaitTime = 1f;

    public float collapseTime = 0.5f;

    /// <summary>
    /// Copied to fullHealth in AssetSetup. SetStartingHealth scales it by a percentage and
    /// WaitToCollapseFlimsy sets it to zero.
    /// </summary>
    public float health = 3f;

    /// <summary>
    /// Makes Collapse multiply its force by embeddedExplodeForce, which is 2 by default. It also
    /// lets SpawnDamageFX show partial-damage effects on types other than targetStruct.
    /// </summary>
    public bool explosive = false;

    /// <summary>
    /// Copied onto damagedInstance.fakeCollapse when the damaged instance is spawned.
    /// </summary>
    public bool useFakeCollapse;

    /// <summary>
    /// When set, SpawnDamageFX returns at once. SetStartingHealth hides the shell, split shell and
    /// rubble for this object, and ToggleInstantKillFlimsy does not show the shell.
    /// </summary>
    public bool isDependentFlimsy;
    
    /// <summary>
    /// Set by SetUpFlimsyGroups for object names containing "crane". It makes
    /// ToggleInstantKillFlimsy knock over every entry of flimsyGroupChildren with randomised points
    /// and forces.
    /// </summary>
    public bool instantCollapseFlimsyGroup = false;
    
    /// <summary>
    /// When above zero, scales every destroyed decal after the first one; the first, centred decal
    /// keeps its footprint-based size.
    /// </summary>
    public float decalScaleMultiplier = 0f;

    /// <summary>
    /// Upper bound on glass burst systems per object; SetUpGlassParticles clamps its vertex-based
    /// count to this value.
    /// </summary>
    public static int maxGlassSystems = 6;

    public DestructibleObject.DestructibleSize structSize;

    public DestructibleObject.DestructibleMaterial structMaterial;

    public DestructibleObject.DestructType destructType;
    
    public FlimsyDestructType flimsyDestructType;

    /// <summary>
    /// Root created by SetUpDestructionParents. It holds vfxParent, structureFlimsyParent and
    /// destroyedDecalParent, and AssetSetup reparents the damaged, shell and split instances under
    /// it. MoveDestructionParent detaches it to the scene root, and OnEnable keeps it inactive
    /// until damage activates it.
    /// </summary>
    public GameObject destructionParent;

    public PhysicsExplodeChildren damagedPrefab;

    /// <summary>
    /// Spawned from damagedPrefab and kept inactive until damage. SetStartingHealth walks its
    /// children to scale their health and pre-tilt them, and the collapse paths call Impact or
    /// FullCollapse on it.
    /// </summary>
    public PhysicsExplodeChildren damagedInstance;

    public UnityEngine.Object shellPrefab;

    /// <summary>
    /// Inactive copy of shellPrefab placed at this object's pose. It is shown by damage and
    /// collapse and faded out at low quality.
    /// </summary>
    public GameObject shellInstance;

    public PhysicsExplodeChildren shellSplitPrefab;

    /// <summary>
    /// Instantiated from the shell's own damagedPrefab and assigned as the shell's damagedInstance.
    /// This lets the shell break into pieces in turn.
    /// </summary>
    public PhysicsExplodeChildren shellSplitInstance;

    /// <summary>
    /// Three slots filled by SetupDamageFX from the damage asset group's small, medium and large
    /// partial-damage effects.
    /// </summary>
    public UnityEngine.Object[] damageParticlePrefabs = new UnityEngine.GameObject[3];

    /// <summary>
    /// Three slots filled by SetupDamageFX from the damage asset group's rubble piles A, B and C.
    /// </summary>
    public UnityEngine.Object[] rubblePilePrefabs = new UnityEngine.GameObject[3];

    /// <summary>
    /// For a flimsy group this is the "_flimsy" holder that the mesh parts are moved into. For a
    /// structure, Collapse collects the destructibles under it and knocks them over. AssetSetup
    /// moves it to this object's parent, so it stays in the scene when this object is hidden.
    /// </summary>
    public GameObject flimsyChild;
    
    public GameObject flimsyParent;

    /// <summary>
    /// When present, ToggleInstantKillFlimsy hides this and shows flimsyChild, swapping a combined
    /// mesh for the separate parts.
    /// </summary>
    public GameObject mergedFlimsyChild;
    
    public Renderer mergedFlimsyRenderer;
    
    /// <summary>
    /// The average of its three sizes becomes the explosion radius in ExplodeFlimsyChildrenInstant.
    /// For example, a size of 3 by 6 by 9 gives 6.
    /// </summary>
    public Bounds mergedFlimsyBounds;

    /// <summary>
    /// Pieces inside the object that are thrown out on collapse. Kinematic ones are collapsed and
    /// later frozen again, pieces without a rigidbody are hidden, and SetStartingHealth hides all
    /// of them when the object starts destroyed.
    /// </summary>
    public List<DestructibleObject> embeddedFlimsyChildren;

    /// <summary>
    /// Set by AssetSetup on each destructible piece of a flimsy structure's damaged instance,
    /// pointing back at the structure.
    /// </summary>
    public GameObject flimsyStructureParent;

    /// <summary>
    /// Rigidbodies of the damaged-instance pieces of a flimsy structure. A rigidbody is added to
    /// any piece that lacks one.
    /// </summary>
    public List<Rigidbody> flimsyStructureChildren;
    
    /// <summary>
    /// Its first child is taken as the glass mesh object that SetUpGlassParticles builds shatter
    /// systems from.
    /// </summary>
    public GameObject glassChild;

    public GameObject glassVfxParent;

    public GameObject vfxParent;

    /// <summary>
    /// Created inactive under destructionParent and activated by TakeDamage, Collapse,
    /// ToggleInstantKillFlimsy and a partial SetStartingHealth.
    /// </summary>
    public GameObject structureFlimsyParent;

    public DestructibleObjectGroup destructibleGroup;

    public DestructibleFlimsyGroup destructibleFlimsyGroup;

    /// <summary>
    /// Starts at high. It is read by Collapse, WaitToCollapseFlimsy and ToggleInstantKillFlimsy to
    /// decide whether to fade pieces instead of keeping them.
    /// </summary>
    public DestructibleObject.DestructibleQuality currentDestructionQuality = DestructibleObject.DestructibleQuality.high;

    public Rigidbody rb;

    /// <summary>
    /// Its flimsyChildren are knocked down or hidden together with this structure.
    /// RegisterDestructible and AssetSetup fill in its back-references and initialise it.
    /// </summary>
    public StructureGroup structureGroup;

    /// <summary>
    /// When non-null, a flimsy object that starts destroyed hides its shell, split shell and rubble
    /// instead of showing rubble.
    /// </summary>
    public StructureGroup structureGroupParent;

    /// <summary>
    /// Objects knocked over when this one falls. CollapseDependentFlimsies empties the array
    /// afterwards so that a later call does nothing.
    /// </summary>
    public DestructibleObject[] dependentFlimsies;

    /// <summary>
    /// Every DestructibleObject below a flimsy group other than the group itself, gathered in
    /// AssetSetup.
    /// </summary>
    public DestructibleObject[] flimsyGroupChildren;

    public List<ParticleSystem> dependentRubbleVFX;

    public Collider mainCollider;

    /// <summary>
    /// Effect objects switched off whenever this object starts to collapse or break.
    /// </summary>
    public List<GameObject> dependentPersistentFX;

    /// <summary>
    /// Large pieces are hidden and replaced by a pooled concrete burst instead of being simulated
    /// by physics.
    /// </summary>
    public bool isLargePiece;

    public int destructibleSetId;

    public int structID;

    public bool hasAmbientVFXChildren;

    public bool hasAmbientAnimComponent;

    public Vector2[] debrisPositions;

    /// <summary>
    /// Half-extents of the combined renderer bounds, filled by SetFootprint. For example, bounds 40
    /// by 20 by 30 give (20, 10, 15). Decal and rubble spreads and their counts are derived from x
    /// and z.
    /// </summary>
    public Vector3 footprint;

    /// <summary>
    /// World centre of the combined renderer bounds. A zero vector makes
    /// ExplodeFlimsyChildrenInstant compute the footprint first.
    /// </summary>
    public Vector3 center;

    public Vector3 startingPosition;

    public GameObject destroyedDecalParent;

    public List<UnityEngine.GameObject> decalObjects;

    public DamageAssetGroup damageAssetGroup;
    
    public bool isFlimsy;

    /// <summary>
    /// Routes a hit into ToggleInstantKillFlimsy instead of a physics collapse. SetUpFlimsyGroups
    /// and SetUpBuildingShell set it on vehicles and on split shell pieces.
    /// </summary>
    public bool instantKillFlimsy;

    /// <summary>
    /// When set, WaitToCollapseFlimsy zeroes collapseWaitTime so the structure's children fall at
    /// once.
    /// </summary>
    public bool instantCollapseStructure;

    public bool flimsyStructureChild;
    
    public bool flimsyGroupChild;

    public bool embeddedFlimsy;

    public bool isFlimsyShell;

    public bool isRubble;

    public bool isRubbleVFX;
    
    /// <summary>
    /// Set when a collapse starts and checked at the top of Collapse, SimpleFlimsyCollapse and the
    /// collision callbacks. FlimsyActiveState clears it again once a piece has settled.
    /// </summary>
    public bool isCollapsed = false;

    public bool simpleFlimsyCollapse;

    /// <summary>
    /// Health at setup time, copied from health in AssetSetup.
    /// </summary>
    public float fullHealth;

    /// <summary>
    /// One-shot guard for ToggleInstantKillFlimsy. SetStartingHealth also sets it for non-target
    /// objects that start damaged, so they cannot be instant-killed again.
    /// </summary>
    public bool instantKillDamaged = false;

    /// <summary>
    /// Set once embedded or structure children have been thrown out. Collapse and
    /// WaitToCollapseFlimsy then skip ExplodeFlimsyChildrenInstant.
    /// </summary>
    public bool flimsyChildrenReleased;

    public bool structureCollapsed;
    
    /// <summary>
    /// Set by DestroyGlass and SetStartingHealth so the glass shatters at most once.
    /// </summary>
    public bool glassDestroyed;

    /// <summary>
    /// Number of glass burst particle systems built by SetUpGlassParticles. It always lies between
    /// 1 and maxGlassSystems once that method gets past its early returns.
    /// </summary>
    public int numGlassSystems;

    public GameObject glassMeshObj;

    public MeshRenderer glassRenderer;

    public List<UnityEngine.Object> glassBurstParticlePrefabs;
    
    public List<ParticleSystem> glassBurstParticleInstances;

    public UnityEngine.Object glassPrefab;

    public ParticleSystem glassParticleSys;
    
    public UnityEngine.Object instantKillParticlePrefab;

    public ParticleSystem instantKillParticleInstance;
    
    public ParticleSystem rubbleImpactParticleA;

    public ParticleSystem rubbleImpactParticleB;

    public ParticleSystem rubbleImpactParticleC;

    public ParticleSystem flimsyBurstParticleConcrete1;

    public ParticleSystem flimsyBurstParticleConcrete2;
    
    public ParticleSystem flimsyBurstParticleConcrete3;

    public ParticleSystem flimsyStructImpactParticle;

    public UnityEngine.Object collapseFXPrefab;
    
    public GameObject collapseFXObject;

    public ParticleSystem collapseFXInstance;

    public ParticleSystem partialDamageFX;

    public List<ParticleSystem> partialDamageVFXInstances;

	/// <summary>
	/// Set by VerifyRubbleHeights when it runs on an active object.
	/// </summary>
	public bool rubbleHeightsSet;
	
    /// <summary>
    /// Rubble piles spawned by SetupDamageFX under vfxParent. VerifyRubbleHeights drops them onto
    /// the ground and hides them; collapse later fades them in.
    /// </summary>
    public List<GameObject> rubbleInstances;

    public List<BTDecalSpawner> decalSpawners;

    public bool burningAudioStarted;

    public AudioEventList_collapse collapseAudioEvent;

    public AudioEventList_fire burningAudioEvent;

    public AudioEventList_breakable flimsyStructInitialImpact;

    public AudioEventList_small flimsyStructInitialCollapse;

    public AudioEventList_small collapseSmallAudioEvent;

    public AudioEventList_collapse collapseLargeAudioEvent;

    public PhysicsExplodeChild physExplodeChildComponent;

    public MeshRenderer thisRenderer;

    /// <summary>
    /// Copy of this renderer created by SetupStaticChild with shadows off, while the original
    /// renderer is disabled. ToggleStaticChild destroys it and re-enables the original.
    /// </summary>
    public GameObject staticChild;

    /// <summary>
    /// Shadows-only twin created by SetupStaticChild when the original renderer casts shadows.
    /// </summary>
    public GameObject staticChildShadowcaster;

    public Mesh mesh;

    public bool simpleDestructionOnly;

    public DestructibleObject.FlimsyBurstParticleSize flimsyBurstParticleSize;

    public DestructibleObject.RubbleImpactParticleSize rubbleImpactParticleSize;

    public DestructibleObject.PieceSize pieceSize;

    /// <summary>
    /// Stipple-fade copies of materials, keyed by the source material and shared by all instances.
    /// ClearStaticData destroys the copies and empties the map.
    /// </summary>
    public static Dictionary<Material, Material> materialDictInstance = new Dictionary<Material, Material>();

    /// <summary>
    /// The force statics below start at these defaults and are overwritten by
    /// UpdateDestructionConstants when a DestructionConstants component exists.
    /// </summary>
    private static float flimsyStructureChildForce = 500f;

    private static float flimsyObjectForce = 6000f; 
    
    private static float flimsyEmbeddedForce = 1f;
    
    private static float flimsyEmbeddedUpForce = 0.5f;

    private static float embeddedExplodeForce = 2f;

    /// <summary>
    /// Seconds FlimsyActiveState waits before freezing pieces that have fallen.
    /// </summary>
    private static float flimsyDisableTime = 15f;
    
    /// <summary>
    /// Cap used in ExplodeFlimsyChildrenInstant on the scaled embedded force.
    /// </summary>
    private static float maxFlimsyForce = 7500f;

    /// <summary>
    /// Cap applied to incoming force in TakeDamage, Collapse and ToggleInstantKillFlimsy.
    /// </summary>
    private static float maxForceMagnitude = 7500f;
    
    /// <summary>
    /// Minimum force for simple collapses started by TakeDamage and Collapse, so weak hits still
    /// knock pieces over.
    /// </summary>
    public static float simpleFlimsyCollapseMinForce = 3500f;

    private static DestructionConstants _destructionConstantsComponent;

    /// <summary>
    /// Looks up the component lazily on the active terrain and caches it. With no active terrain it
    /// returns null and tries again on the next access; ClearStaticData drops the cache.
    /// </summary>
    private static DestructionConstants destructionConstantsComponent
    {
        get
        {
            if (_destructionConstantsComponent == null 
                && Terrain.activeTerrain != null)
            {
                _destructionConstantsComponent = Terrain.activeTerrain.GetComponent<DestructionConstants>();
            }

            return _destructionConstantsComponent;
        }
    }

    /// <summary>
    /// Combined world bounds of all child renderers, filled by GetFlimsyObjBounds.
    /// </summary>
    public Bounds flimsyObjBounds = new Bounds();

    /// <summary>
    /// Three quarters of the flimsy object's height. OnTriggerEnter raises the explosion point by
    /// this amount above the intruder's position.
    /// </summary>
    public float flimsyTippingPoint;

    /// <summary>
    /// Set by RegisterDestructible even when no constants component exists, so OnEnable does not
    /// try to register again.
    /// </summary>
    public bool registered;

    public bool isInTerrain;

    /// <summary>
    /// Set by BakeDestructionAssets. Baked objects skip runtime setup in OnEnable and only detach
    /// their destruction parent in Start.
    /// </summary>
    public bool sceneInstancesBaked;
    
    /// <summary>
    /// Makes OnEnable run setup only once, even if the object is disabled and enabled again.
    /// </summary>
    public bool assetSetupRun;
    
    public List<Renderer> fadeGroupRenderers;

    public List<DestructibleObject> destructList;
    
    private LODGroup _lodGroup;

    /// <summary>
    /// Fetched lazily and cached; it is passed to the StructureGroup and used to leave LOD
    /// renderers out of the fade group.
    /// </summary>
    public LODGroup lodGroup
    {
        get
        {
            if (_lodGroup == null)
            {
                _lodGroup = GetComponent<LODGroup>();
            }
            return _lodGroup;
        }
    }

    /// <summary>
    /// Fade group that AddChildrenToFadeManager hands to children, and that SetupStaticChild adds
    /// its new renderer to.
    /// </summary>
    public CameraFadeManager.FadeGroup fadeGroup;

    /// <summary>
    /// Baked objects already own their destruction assets, so they only need the parent detached
    /// from the hierarchy.
    /// </summary>
    private void Start()
    {
        if (!sceneInstancesBaked) return;
        MoveDestructionParent();
    }

    /// <summary>
    /// Runtime setup path for objects that were not baked; assetSetupRun keeps it from running
    /// twice.
    /// </summary>
    private void OnEnable()
    {
        if (assetSetupRun) return;
        
        if (!sceneInstancesBaked)
        {
            // The fade renderer list is cleared here before AssetSetup fills it through
            // GetFadeGroupRenderers.
            if (destructType == DestructType.flimsyStruct || destructType == DestructType.targetStruct)
            {
                structureGroup = gameObject.GetComponent<StructureGroup>();
                InitFadeGroupRenderers();
            }

            AssetSetup();
            // MoveDestructionParent activates and detaches the parent, and the next step hides it
            // again. It stays hidden until TakeDamage activates the damaged instance together with
            // all its parents.
            MoveDestructionParent();

            if (destructionParent != null)
            {
                destructionParent.SetActive(false);
            }
            
            assetSetupRun = true;

            if (!registered)
            {
                RegisterDestructible();
            }
        }
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Clears the shared statics, for example between scenes. The cached stipple materials are
    /// destroyed immediately, so any renderer still using them loses its material.
    /// </summary>
    public static void ClearStaticData()
    {
        _destructionConstantsComponent = null;
        
        if (materialDictInstance != null)
        {
            foreach (KeyValuePair<Material, Material> val in materialDictInstance)
            {
                UnityEngine.Object.DestroyImmediate(val.Value);
            }
            materialDictInstance.Clear();
        }
    }

    private void OnDestructionParentDestroyed(GameObject destroyedObject)
    {
    }

    /// <summary>
    /// Editor-time setup. Objects whose name contains "Tree" get no assets, but are still flagged
    /// as baked, so OnEnable skips them as well.
    /// </summary>
    public void BakeDestructionAssets()
    {
        if (!gameObject.name.Contains("Tree"))
        {
            AssetSetup(true);
            RegisterDestructible(true);
        }

        sceneInstancesBaked = true;
    }

    /// <summary>
    /// Merges every child renderer's world bounds, starting from the first one; with no renderers
    /// the previous value is kept.
    /// </summary>
    public void GetFlimsyObjBounds()
    {
        Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>();
        if (rends.Length == 0) return;

        Bounds bounds = rends[0].bounds;

        if (rends.Length != 0)
        {
            for (int i = 1; i < rends.Length; i++)
            {
                bounds.Encapsulate(rends[i].bounds);
            }
        }
        
        flimsyObjBounds = bounds;
    }

    private void MoveDestructionParent()
    {
        if (destructType == DestructType.flimsyStruct || destructType == DestructType.targetStruct)
        {
            if (destructionParent != null)
            {
                destructionParent.SetActive(true);
                destructionParent.transform.SetParent(null);
            }
        }
    }

    /// <summary>
    /// Example: an object 4 units tall gets a tipping point of 3. A zero-sized bounds leaves the
    /// previous value in place.
    /// </summary>
    public void SetFlimsyTipPoint()
    {
        GetFlimsyObjBounds();
        if (flimsyObjBounds.size.x != 0 && flimsyObjBounds.size.y != 0 && flimsyObjBounds.size.x != 0)
        {
            flimsyTippingPoint = flimsyObjBounds.size.y * 0.75f;
        }
    }

    /// <summary>
    /// Reuses the existing list when there is one, so references held elsewhere stay valid;
    /// GetFadeGroupRenderers later replaces it.
    /// </summary>
    public void InitFadeGroupRenderers(bool bake=false)
    {
        if (fadeGroupRenderers != null)
        {
            fadeGroupRenderers.Clear();
        }
        else
        {
            fadeGroupRenderers = new List<Renderer>();
        }
    }

    /// <summary>
    /// Baked objects hand the fade group to structure children and damaged pieces. Unbaked objects
    /// hand it to destructList, which is expected to be non-null on that path.
    /// </summary>
    public void AddChildrenToFadeManager(CameraFadeManager.FadeGroup fadeGroup)
    {
        if (sceneInstancesBaked)
        {
            if (structureGroup != null)
            {
                for (int i = 0; i < structureGroup.flimsyChildren.Length; i++)
                {
                    structureGroup.flimsyChildren[i].fadeGroup = fadeGroup;
                    // The glass renderer is added once per structure child, so a structure with
                    // several children adds it several times.
                    if (glassRenderer != null)
                    {
                        fadeGroup.AddRenderer(glassRenderer);
                    }
                }
            }

            if (damagedInstance != null)
            {
                // Snapshots of the damaged pieces are refreshed before they join the fade group.
                damagedInstance.UpdateSnapshots(true);
                for (int i = 0; i < damagedInstance.children.Length; i++)
                {
                    damagedInstance.children[i].fadeGroup = fadeGroup;
                }
            }
        }
        else
        {
            for (int i = 0; i < destructList.Count; i++)
            {
                destructList[i].fadeGroup = fadeGroup;
            }
        }
    }

    /// <summary>
    /// Adds this object to the scene-wide destructible list. Structures also initialise their
    /// StructureGroup and append it to sceneStructureGroup, and structID is the index of that
    /// entry. The method returns false only when there is no constants component.
    /// </summary>
    public bool RegisterDestructible(bool bake = false)
    {
        if (destructionConstantsComponent == null) { registered = true; return false; }
        destructionConstantsComponent.destructibles.Add(this);

        if (destructType == DestructType.targetStruct
            || destructType == DestructType.flimsyStruct)
        {
            if (structureGroup == null)
            {
                structureGroup = gameObject.GetComponent<StructureGroup>();
            }

            if (structureGroup != null)
            {
                structureGroup.Initialize();
                structureGroup.structName = gameObject.name;
                structureGroup.destructibleObject = this;
                structureGroup.lodGroup = lodGroup;
                structureGroup.destructionParent = destructionParent;
                destructionConstantsComponent.sceneStructureGroup.Add(structureGroup);
                structID = destructionConstantsComponent.sceneStructureGroup.Count - 1;
            }
        }

        registered = true;
        return true;
    }

    /// <summary>
    /// The static forces are read from the terrain component's constants, which replace the
    /// argument before use. With no component the defaults stay.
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
        
        flimsyStructureChildForce = constants.destObjFlimsyStructureChildForce;
        flimsyObjectForce = constants.destObjFlimsyObjectForce;
        flimsyEmbeddedForce =constants.destObjFlimsyEmbeddedForce;
        flimsyEmbeddedUpForce = constants.destObjFlimsyEmbeddedUpForce;
        maxFlimsyForce = constants.destObjMaxFlimsyForce;
        embeddedExplodeForce = constants.destObjEmbeddedExplodeForce;
        flimsyDisableTime = constants.destObjFlimsyDisableTime;
        maxForceMagnitude = constants.destObjMaxForceMagnitude;
    }

    /// <summary>
    /// Builds the destruction hierarchy once for structures. Each node copies this object's pose
    /// and is attached with world position kept. The whole set is then placed beside this object
    /// under its parent, with unit scale, so hiding this object does not hide the pieces.
    /// </summary>
    private void SetUpDestructionParents(bool bake = false)
    {
        if (destructionParent == null && (
                destructType == (DestructibleObject.DestructType.flimsyStruct)
                || destructType == (DestructibleObject.DestructType.targetStruct))
            && destructionParent == null
            )
        {
            destructionParent = new GameObject(name + "_destructionParent");
            destructionParent.transform.position = gameObject.transform.position;
            destructionParent.transform.rotation = gameObject.transform.rotation;
            // DestructionNotification reports destruction of the parent to
            // OnDestructionParentDestroyed, which takes no action.
            destructionParent.AddComponent<DestructionNotification>().SetDestructionCallback(OnDestructionParentDestroyed);
            
            vfxParent = new GameObject(name + "_vfx_Parent");
            vfxParent.transform.position = gameObject.transform.position;
            vfxParent.transform.rotation = gameObject.transform.rotation;
            vfxParent.transform.SetParent(destructionParent.transform, true);

            structureFlimsyParent = new GameObject(name + "_structureFlimsyParent");
            structureFlimsyParent.transform.position = gameObject.transform.position;
            structureFlimsyParent.transform.rotation = gameObject.transform.rotation;
            structureFlimsyParent.transform.SetParent(destructionParent.transform, true);
            structureFlimsyParent.SetActive(false);
            
            destroyedDecalParent = new GameObject(name + "_destroyedDecalParent");
            destroyedDecalParent.transform.position = gameObject.transform.position;
            destroyedDecalParent.transform.rotation = gameObject.transform.rotation;
            destroyedDecalParent.transform.SetParent(destructionParent.transform, true);

            if (gameObject.transform.parent != null)
            {
                destructionParent.transform.SetParent(gameObject.transform.parent, true);
                destructionParent.transform.localScale = Vector3.one;
            }
            else
            {
                Debug.LogWarning("Destructible Object has no parent! " + gameObject.name);
            }
        }
    }
    
    /// <summary>
    /// Collects the renderers that should fade with the camera and stores them in
    /// fadeGroupRenderers. This object's own renderers are added only when an LODGroup exists, and
    /// then only those not listed in any LOD level. Renderers under flimsyChild and the damaged
    /// instance are added in every case.
    /// </summary>
    public Renderer[] GetFadeGroupRenderers(bool bake = false)
    {
        List<Renderer> renderers = new List<Renderer>();
        
        Renderer[] fadeRenderers = GetComponentsInChildren<Renderer>();

        // Remove the LOD renderers.
        if (lodGroup != null)
        {
            List<Renderer> lodRenderers = GetLODRenderers(lodGroup);
            for (int i = 0; i < fadeRenderers.Length; i++)
            {
                if (!lodRenderers.Contains(fadeRenderers[i]))
                {
                    renderers.Add(fadeRenderers[i]);
                }
            }
        }

        if (flimsyChild != null)
        {
            Renderer[] flimsyRenderers = flimsyChild.GetComponentsInChildren<Renderer>();
            if (flimsyRenderers.Length != 0)
            {
                renderers.AddRange(flimsyRenderers);
            }
        }

        if (damagedInstance != null)
        {
            Renderer[] damagedRenderers = damagedInstance.gameObject.GetComponentsInChildren<Renderer>();
            if (damagedRenderers.Length != 0)
            {
                renderers.AddRange(damagedRenderers);
            }
        }
        
        fadeGroupRenderers = renderers;

        return renderers.ToArray();
    }

    /// <summary>
    /// Converts a plain object into a flimsy-group vehicle. It configures the component, moves
    /// every descendant under a new "_flimsy" holder and sizes a box collider to the parts. The
    /// method returns false when the object has no transforms or already has a collider that is not
    /// a box. An object that already has a flimsy child keeps its hierarchy and returns true.
    /// </summary>
    public static bool SetUpFlimsyGroups(GameObject obj)
    {
        Transform[] children = obj.GetComponentsInChildren<Transform>();
        if (children.Length == 0)
        {
            Debug.LogWarning("Vehicle " + obj.name + " has no children!", obj);
            return false;
        }
        
        DestructibleObject destructibleObject = obj.GetComponent<DestructibleObject>();
        if (destructibleObject == null)
        {
            destructibleObject = obj.AddComponent<DestructibleObject>();
        }

        destructibleObject.destructType = DestructType.flimsyGroup;
        destructibleObject.structSize = DestructibleSize.small;
        destructibleObject.structMaterial = DestructibleMaterial.vehicle;
        destructibleObject.damageAssetGroup = null;
        destructibleObject.isFlimsy = true;
        destructibleObject.instantKillFlimsy = true;
        destructibleObject.flimsyBurstParticleSize = DestructibleObject.FlimsyBurstParticleSize.small;
        destructibleObject.embeddedFlimsyChildren = new List<DestructibleObject>();

        if (destructibleObject.gameObject.name.Contains("crane"))
        {
            destructibleObject.instantCollapseFlimsyGroup = true;
        }

        if (destructibleObject.flimsyChild != null)
        {
            Debug.Log("Object " + obj.name + " is already set up as deco style vehicle!", obj);
            return true;
        }
        
        destructibleObject.flimsyChild = new GameObject("_flimsy");
        destructibleObject.flimsyChild.transform.SetParent(obj.transform);
        destructibleObject.flimsyChild.transform.localPosition = new Vector3(0, 0, 0);
        destructibleObject.flimsyChild.transform.localRotation = new Quaternion(0, 0, 0, 0);
        
        BoxCollider boxCollider = obj.GetComponent<BoxCollider>();
        // When this check fails, the "_flimsy" holder has already been created but the parts are
        // not moved into it.
        if (obj.GetComponent<Collider>() != null && boxCollider == null)
        {
            Debug.Log("Object " + obj.name + " already has a collider, not adding!");
            return false;
        }
            
        if (boxCollider == null)
        {
            boxCollider = obj.AddComponent<BoxCollider>();
        }
        
        // Mesh bounds are in each mesh's own space, and the union starts from an empty box at the
        // origin, so the collider always contains the parent's local origin.
        Bounds mergedBounds = new Bounds();
        for (int index = 0; index < children.Length; ++index)
        {
            Transform child = children[index];
            if (!(child == obj.transform) && !(child == destructibleObject.flimsyChild.transform))
            {
                child.SetParent(destructibleObject.flimsyChild.transform);
                MeshFilter mf = child.gameObject.GetComponent<MeshFilter>();
                if (!(mf == null) && !(mf.sharedMesh == null))
                {
                    mergedBounds.Encapsulate(mf.sharedMesh.bounds);
                    DestructibleObject destructibleChild = child.gameObject.GetComponent<DestructibleObject>();
                    if (!(destructibleChild == null))
                    {
                        destructibleChild.flimsyGroupChild = true;
                    }
                }
            }
        }
        
        // Set the box collider to match the mesh bounds of the merged objects.
        boxCollider.size = mergedBounds.size;
        boxCollider.center = mergedBounds.center;
        return true;
    }

    /// <summary>
    /// Builds all runtime and baked assets. The order of steps matters: destruction parents must
    /// exist before the shell, decals, rubble and effects are parented under them. SetFootprint
    /// must run before the decal and damage setup, which size themselves from it. The damaged
    /// instance must be spawned before glass setup, which parents its effect under that instance.
    /// </summary>
    private void AssetSetup(bool bake = false)
    {
        assetSetupRun = true;
        fullHealth = health;
        isCollapsed = false;

        if (destructType == DestructType.flimsyObj)
        {
            SetFlimsyTipPoint();
        }

        if (isFlimsy)
        {
            rb = GetComponent<Rigidbody>();
            if (rb == null)
            {
                rb = gameObject.AddComponent<Rigidbody>();
            }

            rb.isKinematic = true;
            // The rigidbody stays kinematic until a collapse releases it; the drag values shrink
            // as mass grows.
            rb.drag = Mathf.Min(0.9f, 1 / rb.mass);
            rb.angularDrag = Mathf.Min(0.9f / rb.mass);
        }
        
        if (destructType == DestructType.flimsyChild)
        {
            if (this.flimsyStructureChild)
            {
                physExplodeChildComponent = gameObject.GetComponent<PhysicsExplodeChild>();
            }
            // Flimsy children need only a rigidbody and the piece link, so the structure setup
            // below is skipped.
            return;
        }

        if (damagedPrefab != null
            && destructType != (DestructibleObject.DestructType.flimsyShell)
           )
        {
            SpawnDamagedObject(bake);

            if (damagedInstance != null)
            {
                damagedInstance.gameObject.SetActive(false);
                
                damagedInstance.UpdateSnapshots(false);
                
                if (!(this.isFlimsy || this.instantKillFlimsy))
                {
                    Bounds bounds = PhysicsExplodeChildren.CalculateBounds(
                        damagedInstance.gameObject.GetComponentsInChildren<Renderer>());
                    // The radius is ten times the diagonal of the pieces' combined bounds; for
                    // example, a diagonal of 12 gives 120.
                    damagedInstance.radius = bounds.size.magnitude * 10f;
                }

                if (useFakeCollapse)
                {
                    damagedInstance.fakeCollapse = true;
                }
            }
        }

        if (destructType == DestructType.targetStruct 
            || destructType == DestructType.flimsyStruct)
        {
            SetUpDestructionParents(bake);

            structureGroup = gameObject.GetComponent<StructureGroup>();
            if (structureGroup == null)
            {
                structureGroup = gameObject.AddComponent<StructureGroup>();
            }

            structureGroup.Initialize();
            
            // Setup fade group data and assets
            InitFadeGroupRenderers(true);

            if (damageAssetGroup == null)
            {
                // Structures without an assigned damage set fall back to a generic set loaded from
                // Resources.
                damageAssetGroup = Resources.Load("Vfx/DamageAssetGroup/utlDmgSets_generic") as DamageAssetGroup;
            }
            
            SetUpBuildingShell(bake);
            SetFootprint(bake);
            SetUpDestroyedDecal(bake);
            SetupDamageFX(bake);

            if (glassChild != null && glassChild.transform.childCount > 0)
            {
                SetUpGlassParticles(bake);
            }
        }

        if (destructType == DestructType.flimsyGroup)
        {
            DestructibleObject[] destructibleChildren = 
                gameObject.GetComponentsInChildren<DestructibleObject>();
            
            List<DestructibleObject> children = new List<DestructibleObject>();

            for (int i = 0; i < destructibleChildren.Length; i++)
            {
                if (destructibleChildren[i] != this)
                {
                    children.Add(destructibleChildren[i]);
                }
            }

            flimsyGroupChildren = children.ToArray();
        }

        // The flimsy holder becomes a sibling, so disabling this object leaves the parts in the
        // scene.
        if (flimsyChild != null)
        {
            flimsyChild.transform.SetParent(gameObject.transform.parent);
        }

        // Setup flimsy structure children
        if ((destructType == DestructType.flimsyStruct)
            && damagedInstance != null
            && destructType != (DestructibleObject.DestructType.flimsyShell)
           )
        {
            // Each destructible piece in a flimsy structure's damaged copy is linked back to this
            // structure and given a rigidbody for physics.
            DestructibleObject[] destructibleChildren = 
                damagedInstance.gameObject.GetComponentsInChildren<DestructibleObject>();
            this.flimsyStructureChildren = new List<Rigidbody>();
            for (int i = 0; i < destructibleChildren.Length; i++)
            {
                if (destructibleChildren[i].gameObject == damagedInstance.gameObject) continue;
                
                destructibleChildren[i].flimsyStructureChild = true;
                destructibleChildren[i].flimsyStructureParent = this.gameObject;
                
                Rigidbody childRb = destructibleChildren[i].gameObject.GetComponent<Rigidbody>();
                if (childRb == null)
                {
                    childRb = (destructibleChildren[i].gameObject.AddComponent<Rigidbody>());
                }

                if (childRb != null)
                {
                    this.flimsyStructureChildren.Add(childRb);
                }
            }
        }
        
        // Set up destruction parents
        if (destructType == DestructType.flimsyStruct || destructType == DestructType.targetStruct)
        {
            if (damagedInstance != null)
            {
                damagedInstance.gameObject.transform.SetParent(destructionParent.transform);
                damagedInstance.gameObject.transform.localScale = Vector3.one;
            }

            if (shellInstance != null)
            {
                shellInstance.transform.SetParent(destructionParent.transform);
                shellInstance.transform.localScale = Vector3.one;
            }

            if (shellSplitInstance != null)
            {
                shellSplitInstance.gameObject.transform.SetParent(destructionParent.transform);
                shellSplitInstance.gameObject.transform.localScale = Vector3.one;
            }
            
            if (glassVfxParent != null)
            {
                glassVfxParent.transform.SetParent(vfxParent.transform);
                glassVfxParent.transform.localScale = Vector3.one;
            }

            if (collapseFXInstance != null)
            {
               collapseFXInstance.gameObject.transform.SetParent(vfxParent.transform);
               collapseFXInstance.gameObject.transform.localScale = Vector3.one;
            }

            if (destroyedDecalParent != null)
            {
                destroyedDecalParent.SetActive(false);
            }
            
            GetFadeGroupRenderers(bake);
            
            // The glass mesh is moved to this object's parent so it can be hidden on its own,
            // independently of this object.
            if (glassMeshObj != null)
            {
                glassMeshObj.transform.SetParent(gameObject.transform.parent.transform);
                glassMeshObj.transform.localScale = Vector3.one;
            }
        }
    }
    
    /// <summary>
    /// Polls Time.time for one second and then fades every rubble pile in with no further delay.
    /// </summary>
    public IEnumerator EnableRubblePiles()
    {
        var waitTime = 1f;
        var t = Time.time;
        while (waitTime > (Time.time - t))
        {
            yield return null;
        }

        for (int i = 0; i < rubbleInstances.Count; i++)
        {
            StartCoroutine(FadeRoutine(rubbleInstances[i], true, true));
        }
    }
    
    /// <summary>
    /// Applies a starting damage level given in percent from 0 to 100, unlike SpawnDamageFX, which
    /// takes a 0–1 fraction. It applies only to structures. At 100 or above nothing changes, and
    /// objects flagged simpleDestructionOnly accept only 0. Example: 40 percent turns health 3 into
    /// 1.2. For a target structure it shows the damaged pieces with up to 3 degrees of tilt, which
    /// is 5 × (1 − 0.4).
    /// </summary>
    public void SetStartingHealth(float healthPercent)
    {
        if (destructType != DestructType.targetStruct && destructType != DestructType.flimsyStruct) return;
        
        if (healthPercent >= 100) return;

        if (simpleDestructionOnly && healthPercent > 0) return;
        
        // adjust health
        float percent = healthPercent * 0.01f;
        health *= percent;
        
        DisableRenderers();
        DisableSetDynamicChildren();
        DisableDependentPersistentFX();
        glassDestroyed = true;
        
        if (glassMeshObj != null)
        {
            glassMeshObj.SetActive(false);
        }

        if (glassChild != null)
        {
            glassChild.SetActive(false);
        }

        // Target structures keep their shell; zero percent shows decals and rubble and hides
        // everything else, while partial damage shows the tilted pieces.
        if (destructType == DestructType.targetStruct)
        {
            if (shellInstance != null)
            {
                shellInstance.SetActive(true);
            }

            if (percent <= 0)
            {
                structureCollapsed = true;
                isCollapsed = true;
                DisableCollision();
                if (structureGroup != null)
                {
                    if (structureGroup.flimsyChildren != null
                        && structureGroup.flimsyChildren.Length != 0)
                    {
                        for (int i = 0; i < structureGroup.flimsyChildren.Length; i++)
                        {
                            structureGroup.flimsyChildren[i].gameObject.SetActive(false);
                        }
                    }
                }
                
                if (embeddedFlimsyChildren.Count > 0)
                {
                    for (int i = 0; i < embeddedFlimsyChildren.Count; i++)
                    {
                        if (embeddedFlimsyChildren[i] != null)
                        {
                            if (embeddedFlimsyChildren[i].rb != null)
                            {
                                embeddedFlimsyChildren[i].rb.isKinematic = true;    
                            }
                            embeddedFlimsyChildren[i].gameObject.SetActive(false);
                        }
                    }
                }
                
                flimsyChildrenReleased = true;

                if (destroyedDecalParent != null)
                {
                    destroyedDecalParent.SetActive(true);
                }

                if (dependentFlimsies != null)
                {
                    for (int i = 0; i < dependentFlimsies.Length; i++)
                    {
                        dependentFlimsies[i].gameObject.SetActive(false);
                    }
                }

                if (rubbleInstances.Count > 0)
                {
                    for (int i = 0; i < rubbleInstances.Count; i++)
                    {
                        rubbleInstances[i].SetActive(true);
                    }
                }
            }
            else
            {
                if (damagedInstance != null)
                {
                    damagedInstance.gameObject.SetActive(true);
                }

                if (structureFlimsyParent != null)
                {
                    structureFlimsyParent.SetActive(true);
                }

                if (damagedInstance.children.Length != 0)
                {
                    for (int i = 0; i < damagedInstance.children.Length; i++)
                    {
                        // Each damaged piece keeps its scaled health and the random tilt it was
                        // given.
                        Transform transform = damagedInstance.children[i].rsRigidbody.gameObject.transform;

                        // adjust health
                        damagedInstance.children[i].rsHealth *= percent;

                        // Assign rotation
                        float maxTilt = 5f * (1f - percent);
                        Quaternion quaternion = Quaternion.Euler(new Vector3(UnityEngine.Random.Range(0, maxTilt),
                            UnityEngine.Random.Range(0, maxTilt), UnityEngine.Random.Range(0, maxTilt)));
                        damagedInstance.children[i].rsRotation = quaternion;
                        transform.localRotation = quaternion;
                    }
                }
            }
        }
        else
        {
            structureCollapsed = true;
            isCollapsed = true;
            instantKillDamaged = true;
            
            // Disable the root object
            gameObject.SetActive(false);

            if (damagedInstance != null)
            {
                damagedInstance.gameObject.SetActive(false);
            }

            if (this.structureGroup != null)
            {
                if (this.structureGroup.flimsyChildren != null
                    && this.structureGroup.flimsyChildren.Length != 0)
                {
                    for (int i = 0; i < structureGroup.flimsyChildren.Length; i++)
                    {
                        structureGroup.flimsyChildren[i].gameObject.SetActive(false);
                    }
                }
            }
            
            if (embeddedFlimsyChildren.Count > 0)
            {
                for (int i = 0; i < embeddedFlimsyChildren.Count; i++)
                {
                    if (embeddedFlimsyChildren[i] != null)
                    {
                        if (embeddedFlimsyChildren[i].rb != null)
                        {
                            embeddedFlimsyChildren[i].rb.isKinematic = true;    
                        }
                        embeddedFlimsyChildren[i].gameObject.SetActive(false);
                    }
                }
            }
            
            flimsyChildrenReleased = true;

            if (destroyedDecalParent != null)
            {
                destroyedDecalParent.SetActive(true);
            }

            for (int i = 0; i < dependentFlimsies.Length; i++)
            {
                dependentFlimsies[i].gameObject.SetActive(false);
            }

            // Objects inside another structure, or dependent flimsies, leave no rubble or shell of
            // their own; standalone ones show their rubble.
            if (structureGroupParent != null || isDependentFlimsy)
            {
                if (shellInstance != null)
                {
                    shellInstance.SetActive(false);
                }
                
                if (shellSplitInstance != null)
                {
                    shellSplitInstance.gameObject.SetActive(false);
                }
                
                if (rubbleInstances.Count > 0)
                {
                    for (int i = 0; i < rubbleInstances.Count; i++)
                    {
                        rubbleInstances[i].SetActive(false);
                    }
                }
            }
            else if (rubbleInstances.Count > 0)
            {
                for (int i = 0; i < rubbleInstances.Count; i++)
                {
                    rubbleInstances[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Creates a renderer child that copies this flimsy's mesh and materials with shadows off and
    /// disables the original renderer. When the original cast shadows, a shadows-only twin with
    /// shadow materials from LPPVManager is also created. The method returns null for non-flimsy
    /// objects, objects with children, fences, names containing "split", objects without a
    /// MeshRenderer, and objects marked ExcludeStaticCombine. ToggleStaticChild undoes this on
    /// collapse.
    /// </summary>
    public GameObject SetupStaticChild(bool bake = false, int structureIndex = -1)
    {
        if (!isFlimsy) { return null; }
        if (transform.childCount > 0) { return null; }
        if (gameObject.name.ToLower().Contains("fence")) { return null; }
        if (gameObject.name.Contains("split")) { return null; }

        thisRenderer = GetComponent<MeshRenderer>();
        if (thisRenderer == null) { return null; }
        if (thisRenderer.GetComponent<ExcludeStaticCombine>() != null) { return null; }

        GameObject newStaticChild = new GameObject();
        newStaticChild.transform.SetParent(transform);
        newStaticChild.transform.localPosition = Vector3.zero;
        newStaticChild.transform.localRotation = Quaternion.identity;
        newStaticChild.transform.localScale = Vector3.one;
        newStaticChild.name = gameObject.name + "_staticCombine";

        MeshFilter mf = GetComponent<MeshFilter>();
        newStaticChild.AddComponent<MeshFilter>().sharedMesh = mf.sharedMesh;
        MeshRenderer newMR = newStaticChild.AddComponent<MeshRenderer>();
        newMR.sharedMaterials = thisRenderer.sharedMaterials;
        newMR.shadowCastingMode = ShadowCastingMode.Off;
        newMR.lightProbeUsage = thisRenderer.lightProbeUsage;
        thisRenderer.enabled = false;

        newStaticChild.layer = LayerMask.NameToLayer("Default");

        // The new renderer is added to the sub-proxy LPPVManager finds for its transform, if there
        // is one.
        LPPVManager.SubProxy subProxy = LPPVManager.Instance.FindSubproxy(newMR.transform);
        if (subProxy != null)
        {
            subProxy.AddRenderer(newMR);
        }

        if (fadeGroup != null)
        {
            fadeGroup.AddRenderer(newMR);
        }
        
        if (thisRenderer.shadowCastingMode == ShadowCastingMode.On)
        {
            GameObject newStaticChildShadowcaster = new GameObject();
            newStaticChildShadowcaster.transform.SetParent(transform);
            newStaticChildShadowcaster.transform.localPosition = Vector3.zero;
            newStaticChildShadowcaster.transform.localRotation = Quaternion.identity;
            newStaticChildShadowcaster.transform.localScale = Vector3.one;
            newStaticChildShadowcaster.name = gameObject.name + "_staticCombine_shadow";
            
            mf = GetComponent<MeshFilter>();
            newStaticChildShadowcaster.AddComponent<MeshFilter>().sharedMesh = mf.sharedMesh;
            newMR = newStaticChildShadowcaster.AddComponent<MeshRenderer>();
            newMR.sharedMaterials = LPPVManager.GetShadowcastingMats(thisRenderer.sharedMaterials);
            newMR.shadowCastingMode = ShadowCastingMode.ShadowsOnly;
            newMR.lightProbeUsage = LightProbeUsage.Off;
            this.staticChildShadowcaster = newStaticChildShadowcaster;
            newStaticChildShadowcaster.layer = LayerMask.NameToLayer("Default");
        }

        staticChild = newStaticChild;
        mesh = mf.sharedMesh;
        return newStaticChild;
    }

    /// <summary>
    /// Picks the glass shatter prefab for small, medium or large structures. It prefers the
    /// constants component's table, reloading the table when it is missing or does not hold three
    /// entries. It falls back to Resources paths when the table gives nothing. Unset and huge sizes
    /// match no branch, so glassPrefab keeps its previous value.
    /// </summary>
    public void LoadGlassBurstPrefabs()
    {
        if (destructionConstantsComponent != null)
        {
            if (destructionConstantsComponent.glassBurstPrefabs == null)
            {
                destructionConstantsComponent.LoadGlassBurstPrefabs();
            }

            if (destructionConstantsComponent.glassBurstPrefabs.Length != 3)
            {
                destructionConstantsComponent.LoadGlassBurstPrefabs();
            }

            if (destructionConstantsComponent.glassBurstPrefabs != null)
            {
                if (this.structSize == DestructibleObject.DestructibleSize.small)
                {
                    glassPrefab = destructionConstantsComponent.glassBurstPrefabs[0];
                }
                else if (this.structSize == DestructibleObject.DestructibleSize.medium)
                {
                    glassPrefab = destructionConstantsComponent.glassBurstPrefabs[1];
                }
                else if (this.structSize == DestructibleObject.DestructibleSize.large)
                {
                    glassPrefab = destructionConstantsComponent.glassBurstPrefabs[2];
                }

                if (glassPrefab != null) { return; }
            }
        }

        if (this.structSize == DestructibleObject.DestructibleSize.small)
        {
            glassPrefab = Resources.Load("Vfx/vfxPrfPrtl_buildingGlassShatter_sml");
        }
        else if (this.structSize == DestructibleObject.DestructibleSize.medium)
        {
            glassPrefab = Resources.Load("Vfx/vfxPrfPrtl_buildingGlassShatter_med");
        }
        else if (this.structSize == DestructibleObject.DestructibleSize.large)
        {
            glassPrefab = Resources.Load("Vfx/vfxPrfPrtl_buildingGlassShatter_lrg");
        }
    }

    /// <summary>
    /// Baked objects keep their stored footprint unless this is the bake pass itself.
    /// </summary>
    private void SetFootprint(bool bake = false)
    {
        if (sceneInstancesBaked && !bake) return;

        Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>();
        if (rends.Length == 0)
        {
            Debug.LogError(
                $"Tried to set footprint of building that has no renderer! Check {gameObject.name}"
            );
            // Without renderers, a fixed footprint centred on the transform is used so the decal
            // and rubble setup still has sizes to work with.
            footprint = new Vector3(10, 10, 10);
            center = gameObject.transform.position;
            return;
        }

        Bounds bounds = new Bounds();
        bounds.center = rends[0].bounds.center;
        bounds.max = rends[0].bounds.max;
        for (int i = 1; i < rends.Length; i++)
        {
            bounds.Encapsulate(rends[i].bounds);
        }

        footprint.x = bounds.extents.x;
        footprint.y = bounds.extents.y;
        footprint.z =  bounds.extents.z;
        center = bounds.center;
    }

    /// <summary>
    /// Converts world x and z into the terrain's 0–1 coordinates, treating the terrain as centred
    /// on the world origin. Example: on a terrain 1000 units wide, x = −250 maps to (−250 + 500) /
    /// 1000 = 0.25.
    /// </summary>
    private float GetHeightAtPosition(Vector2 position)
    {
        TerrainData terrainData = Terrain.activeTerrain.terrainData;
        Vector3 terrainSize = terrainData.size;
        float x = position.x;
        float y = position.y;
        float x1 = (float)(((double)x + terrainSize.x * 0.5) / terrainSize.x);
        float y1 = (float)(((double)y + terrainSize.z * 0.5) / terrainSize.z);

        return terrainData.GetInterpolatedHeight(x1, y1);
    }

    /// <summary>
    /// Returns a height at which to place a rubble pile, or −10000 when none is usable. The ray
    /// starts three quarters of the renderer's half-height above its centre and first tests the
    /// obstruction layer. A single hit that is not this object, or the highest of several hits
    /// ignoring this object, is used. Otherwise the terrain layer is tried.
    /// </summary>
    private float FindGroundHeight(Renderer renderer)
    {
        if (renderer == null) { return -10000f; }

        float x = renderer.bounds.center.x;
        float z = renderer.bounds.center.z;

        float result = -10000f;
        float sampleOffset = 5f;

        bool terrain = false;
        bool building = false;

        Vector3 origin = new Vector3(x, renderer.bounds.center.y + (renderer.bounds.extents.y * 0.75f), z);

        RaycastHit hitInfo = default(RaycastHit);

        int terrainLayerMask = 1 << LayerMask.NameToLayer("Terrain");
        int buildingLayerMask = 1 << LayerMask.NameToLayer("Obstruction");

        RaycastHit[] hits = Physics.RaycastAll(new Ray(origin, Vector3.down), Mathf.Infinity, buildingLayerMask);

        // A single hit on this object itself falls through to the terrain test.
        if (hits.Length == 1 && hits[0].collider.gameObject != gameObject)
        {
            building = true;
            hitInfo = hits[0];
        }
        else if (hits.Length > 1)
        {
            building = true;
            float tempY = -10000f;

            foreach (RaycastHit hit in hits)
            {
                if (hit.collider.gameObject != gameObject)
                {
                    if (hit.point.y > tempY)
                    {
                        tempY = hit.point.y;
                        hitInfo = hit;
                    }
                }
            }
        }
        else
        {
            hits = Physics.RaycastAll(new Ray(origin, Vector3.down), Mathf.Infinity, terrainLayerMask);
            if (hits.Length > 0)
            {
                terrain = true;
                hitInfo = hits[0];
            }
        }

        if (hitInfo.collider == null) { return result; }
        
        if (building) //Place the decal on top of the building
        {
            if (destructType == DestructType.flimsyStruct)
            {
                result = hitInfo.point.y;
            }
            else
            {
                result = hitInfo.point.y;
            }
        }
        else if (terrain)
        {
            // start with center
            float cx = renderer.transform.position.x;
            // Terrain heights come from the renderer's transform position. If any of the four
            // samples 5 units away differs from the centre by more than 10, the slope is treated
            // as unusable and the sentinel is returned.
            float cz = renderer.transform.position.z;
            result = GetHeightAtPosition(new Vector2(cx, cz));

            Vector2[] testLocations = new Vector2[]
            {
                new Vector2(cx + sampleOffset, cz),
                new Vector2(cx - sampleOffset, cz),
                new Vector2(cx         , cz + sampleOffset),
                new Vector2(cx         , cz - sampleOffset)
            };

            for (int i = 0; i < testLocations.Length; i++)
            {
                if (Mathf.Abs(GetHeightAtPosition(new Vector2(testLocations[i].x, testLocations[i].y)) - result) > 10f)
                {
                    result = -10000f;
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Drops each rubble pile onto the ground beneath it and hides it for later fading in. Piles
    /// with no usable ground are destroyed and removed from the list. The method returns false only
    /// when this object is inactive in the hierarchy, and in that case rubbleHeightsSet stays as it
    /// was.
    /// </summary>
    public bool VerifyRubbleHeights()
    {
        if (!gameObject.activeInHierarchy) { return false; }
        
        rubbleHeightsSet = true;
        
        if (rubbleInstances == null || rubbleInstances.Count == 0) return true;

        if (rubbleInstances.Count > 0)
        {
            GameObject rubblePile;
            float groundHeight;
            List<Renderer> renderers = new List<Renderer>();
            Renderer renderer = null;
            
            // Walking backwards lets RemoveAt drop entries without skipping the next one.
            for (int i = rubbleInstances.Count - 1; i >= 0; i--)
            {
                rubblePile = rubbleInstances[i];
                if (rubblePile == null)
                {
                    rubbleInstances.RemoveAt(i);
                    continue;
                }

                renderers.Clear();
                renderer = null;
                renderers.AddRange( rubblePile.GetComponentsInChildren<Renderer>() );
                if (renderers.Count == 0)
                {
                    Debug.LogError("Found no renderer for Rubble Pile!");
                }
                else if (renderers.Count == 1)
                {
                    renderer = renderers[0];
                }
                else
                {
                    // With several renderers, the one whose name contains "LOD0" is measured; if
                    // none does, the first renderer is used.
                    foreach (Renderer _renderer in renderers)
                    {
                        if (_renderer == null) continue;
                        
                        if (_renderer.name.Contains("LOD0"))
                        {
                            renderer = _renderer;
                        }
                    }

                    if (renderer == null)
                    {
                        renderer = renderers[0];
                    }
                }
                
                if (renderer == null)
                {
                    Debug.LogError("Found no renderer for Rubble Pile!");
                }
                
                groundHeight = FindGroundHeight(renderer);
                if (groundHeight == -10000f)
                {
                    rubbleInstances.RemoveAt(i);
                    UnityEngine.Object.DestroyImmediate(rubblePile);
                }
                else
                {
                    rubblePile.transform.position = new Vector3(rubblePile.transform.position.x, groundHeight, rubblePile.transform.position.z);
                    rubblePile.SetActive(false);
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Sets default collapse and fire audio, creates the instant-kill effect for flimsy structures,
    /// and then, from the damage asset group, spawns hidden partial-damage effects, rubble piles
    /// and the collapse effect under vfxParent. It finally picks audio by damage type and size.
    /// Everything after the instant-kill effect needs a damage asset group.
    /// </summary>
    private void SetupDamageFX(bool bake = false)
    {
        // Init default audio events
        collapseAudioEvent = AudioEventList_collapse.collapse_medium;
        burningAudioStarted = false;
        burningAudioEvent = AudioEventList_fire.fire_medium_180seconds;

        if (destructType == DestructType.flimsyStruct)
        {
            SetUpInstantKillParticle(bake);
        }

        if (damageAssetGroup == null) { return; }

        List<GameObject> particles = new List<GameObject>();
        List<GameObject> rubbleList = new List<GameObject>();

        this.collapseFXPrefab = damageAssetGroup.rubbleVFX.collapseEffect as GameObject;

        damageParticlePrefabs[0] = damageAssetGroup.rubbleVFX.partialdamageSmall as GameObject;
        damageParticlePrefabs[1] = damageAssetGroup.rubbleVFX.partialdamageMedium as GameObject;
        damageParticlePrefabs[2] = damageAssetGroup.rubbleVFX.partialdamageLarge as GameObject;

        this.rubblePilePrefabs[0] = damageAssetGroup.rubblePiles.pileA as GameObject;
        this.rubblePilePrefabs[1] = damageAssetGroup.rubblePiles.pileB as GameObject;
        this.rubblePilePrefabs[2] = damageAssetGroup.rubblePiles.pileC as GameObject;

        foreach (GameObject damageParticlePrefab in damageParticlePrefabs)
        {
            particles.Add(damageParticlePrefab.gameObject);
        }

        foreach (GameObject rubblePilePrefab in rubblePilePrefabs)
        {
            rubbleList.Add(rubblePilePrefab);
        }

        if (particles.Count == 0 || rubbleList.Count == 0)
        {
            Debug.LogWarning($"Damage VFX or Rubble Not Found in Damage Set for {base.name}!");
            return;
        }
        
        // Partial damage VFX
        partialDamageVFXInstances = new List<ParticleSystem>();
        rubbleInstances = new List<GameObject>();
        int footprintL = 0;
        int footprintW = 0;

        // Counts and spread come from three quarters of the footprint. Example: footprint x 20 and
        // z 16 give 15 by 12, area 180, so 180/50 = 3 effects and 180/10 = 18 rubble piles, capped
        // at 8.
        footprintL = Mathf.FloorToInt(footprint.x * 0.75f);
        footprintW = Mathf.FloorToInt(footprint.z * 0.75f);
        int footprintArea = footprintL * footprintW;
        
        Vector3 pos;
        float modX;
        float modZ;
        
        // set up particles
        int particlesToSpawn = footprintArea / 50;
        if (particlesToSpawn > 4) { particlesToSpawn = 4; }
        if (particlesToSpawn < 1) { particlesToSpawn = 1; }

        for (int i = 0; i < particlesToSpawn; i++)
        {
            modX = UnityEngine.Random.Range(-1f, 1f);
            modZ = UnityEngine.Random.Range(-1f, 1f);
            
            pos = new Vector3(footprintL * modX, 0, footprintW * modZ);

            GameObject newParticle = null;
            if (newParticle == null)
            {
                // Random.Range with integer bounds excludes the upper bound, so with three prefabs
                // this picks index 1 or 2.
                newParticle = UnityEngine.Object.Instantiate(particles[UnityEngine.Random.Range(1, particles.Count)]);
            }

            newParticle.transform.SetParent(this.vfxParent.transform);
            newParticle.SetActive(false);
            newParticle.transform.localPosition = pos;

            ParticleSystem newParticleScript = newParticle.GetComponent<ParticleSystem>();
            partialDamageVFXInstances.Add(newParticleScript);
        }
        
        int rubblesToSpawn = footprintArea / 10;
        if (rubblesToSpawn > 8) { rubblesToSpawn = 8; }
        if (rubblesToSpawn < 2) { rubblesToSpawn = 2; }

        for (int i = 0; i < rubblesToSpawn; i++)
        {
            // Rubble stays within half the scaled footprint around the centre, while
            // partial-damage effects may reach its full edge.
            modX = UnityEngine.Random.Range(-1f, 1f) * 0.5f;
            modZ = UnityEngine.Random.Range(-1f, 1f) * 0.5f;
            
            pos = new Vector3(footprintL * modX, 0, footprintW * modZ);

            GameObject newRubbleObj = null;
            if (newRubbleObj == null)
            {
                newRubbleObj = UnityEngine.Object.Instantiate(rubbleList[UnityEngine.Random.Range(1, rubbleList.Count)]);
            }

            newRubbleObj.gameObject.transform.SetParent(this.vfxParent.transform);
            newRubbleObj.transform.localPosition = pos;
            newRubbleObj.transform.localRotation = Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0f, 360f)));
            
            rubbleInstances.Add(newRubbleObj.gameObject);
        }

        // Set up collapse effect
        if (collapseFXPrefab != null)
        {
            GameObject collapseFXObjectToChange = null;
            if (collapseFXObjectToChange == null)
            {
                collapseFXObjectToChange = UnityEngine.Object.Instantiate(collapseFXPrefab) as GameObject;
            }

            if (collapseFXObjectToChange == null)
            {
                return;
            }
            
            this.collapseFXInstance = collapseFXObjectToChange.GetComponent<ParticleSystem>();
            collapseFXObjectToChange.transform.SetParent(this.vfxParent.transform);
            collapseFXObjectToChange.transform.localPosition = new Vector3(0, 0, 0);
            collapseFXObjectToChange.gameObject.SetActive(false);
            this.collapseFXObject = collapseFXObjectToChange;
        }

        // Set up audio
        switch (damageAssetGroup.type)
        {
            case DamageAssetGroup.DamageType.giantMixed:
                collapseAudioEvent = AudioEventList_collapse.collapse_large;
                burningAudioEvent = AudioEventList_fire.fire_large_180seconds;
                break;
            case DamageAssetGroup.DamageType.largeStone:
            case DamageAssetGroup.DamageType.largeMetal:
            case DamageAssetGroup.DamageType.largeMixed:
                collapseAudioEvent = AudioEventList_collapse.collapse_large;
                burningAudioEvent = AudioEventList_fire.fire_large_180seconds;
                break;
            case DamageAssetGroup.DamageType.largeStoneFire:
            case DamageAssetGroup.DamageType.largeMetalFire:
            case DamageAssetGroup.DamageType.largeMixedFire:
                collapseAudioEvent = AudioEventList_collapse.collapse_large_fiery;
                burningAudioEvent = AudioEventList_fire.fire_large_180seconds;
                break;
            case DamageAssetGroup.DamageType.medStone:
            case DamageAssetGroup.DamageType.medMetal:
            case DamageAssetGroup.DamageType.medMixed:
                collapseAudioEvent = AudioEventList_collapse.collapse_medium;
                burningAudioEvent = AudioEventList_fire.fire_medium_180seconds;
                break;
            case DamageAssetGroup.DamageType.medStoneFire:
            case DamageAssetGroup.DamageType.medMetalFire:
            case DamageAssetGroup.DamageType.medMixedFire:
                collapseAudioEvent = AudioEventList_collapse.collapse_medium_fiery;
                burningAudioEvent = AudioEventList_fire.fire_medium_180seconds;
                break;
            case DamageAssetGroup.DamageType.smallStone:
            case DamageAssetGroup.DamageType.smallMetal:
            case DamageAssetGroup.DamageType.smallMixed:
                collapseAudioEvent = AudioEventList_collapse.collapse_short;
                burningAudioEvent = AudioEventList_fire.fire_small_180seconds;
                break;
            case DamageAssetGroup.DamageType.smallStoneFire:
            case DamageAssetGroup.DamageType.smallMetalFire:
            case DamageAssetGroup.DamageType.smallMixedFire:
                collapseAudioEvent = AudioEventList_collapse.collapse_short_fiery;
                burningAudioEvent = AudioEventList_fire.fire_small_180seconds;
                break;
            default:
                collapseAudioEvent = AudioEventList_collapse.collapse_medium;
                burningAudioEvent = AudioEventList_fire.fire_medium_180seconds;
                break;
        }

        // Flimsy structures also get an impact sound and a collapse sound and rubble-impact size
        // by structSize; huge matches no case and keeps the earlier values.
        if (destructType == DestructibleObject.DestructType.flimsyStruct)
        {
            flimsyStructInitialImpact = AudioEventList_breakable.breakable_concrete_large;

            switch (this.structSize)
            {
                case DestructibleObject.DestructibleSize.unset:
                case DestructibleObject.DestructibleSize.small:
                    rubbleImpactParticleSize = DestructibleObject.RubbleImpactParticleSize.small;
                    flimsyStructInitialCollapse = AudioEventList_small.small_building_collapse_tiny;
                    break;
                case DestructibleObject.DestructibleSize.medium:
                    rubbleImpactParticleSize = DestructibleObject.RubbleImpactParticleSize.medium;
                    flimsyStructInitialCollapse = AudioEventList_small.small_building_collapse_small;
                    break;
                case DestructibleObject.DestructibleSize.large:
                    rubbleImpactParticleSize = DestructibleObject.RubbleImpactParticleSize.large;
                    flimsyStructInitialCollapse = AudioEventList_small.small_building_collapse_med;
                    break;
            }
        }
    }

    /// <summary>
    /// Spawns destroyed-ground decals under the inactive destroyedDecalParent. The count is
    /// footprint x × z / 40, clamped to 3–8 for huge structures and 1–5 otherwise. Example:
    /// footprint 20 by 16 gives 320/40 = 8, clamped to 5. The first decal sits at the centre,
    /// scaled to 1.25 × min(x + z, 50), which is 45 here. Each other decal lands randomly within
    /// the footprint, with a scale between 9 and 36 capped at 30.
    /// </summary>
    public void SetUpDestroyedDecal(bool bake = false)
    {
        UnityEngine.Object decalPrefab = destructionConstantsComponent.destructionDecalPrefab;
        if (decalPrefab == null)
        {
            // Try to load the destruction decal
            decalPrefab = destructionConstantsComponent.LoadDestructionDecal();
            
            if(decalPrefab == null) return;
        }

        int decalsToSpawn = Mathf.FloorToInt((footprint.x * footprint.z) / 40);

        if (structSize == DestructibleSize.huge)
        {
            decalsToSpawn = Mathf.Clamp(decalsToSpawn, 3, 8);
        }
        else
        {
            decalsToSpawn = Mathf.Clamp(decalsToSpawn, 1, 5);
        }

        for (int i = 0; i < decalsToSpawn; i++)
        {
            GameObject newDecalObj = null;
            if (newDecalObj == null)
            {
                newDecalObj = UnityEngine.Object.Instantiate(decalPrefab) as GameObject;
            }

            if (newDecalObj == null)
            {
                return;
            }

            if (destroyedDecalParent != null)
            {
                newDecalObj.transform.SetParent(destroyedDecalParent.transform);
                newDecalObj.transform.localScale = Vector3.one;
            }
            else
            {
                Debug.LogError($"No destroyed decal parent found for {this.gameObject.name}");
            }
            
            decalObjects.Add(newDecalObj);

            float avg = Mathf.Min(footprint.x + footprint.z, 50f);

            if (i == 0)
            {
                newDecalObj.transform.localPosition = new Vector3(0, 0, 0);
                newDecalObj.transform.localScale = new Vector3(avg * 1.25f, avg * 1.25f, avg * 1.25f);
            }
            else
            {
                newDecalObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(footprint.x * -1,footprint.x), 0, UnityEngine.Random.Range(footprint.z * -1, footprint.z));
                float newScale = Mathf.Min(UnityEngine.Random.Range(avg * 0.25f, avg), 30);
                newDecalObj.transform.localScale = new Vector3(newScale, newScale, newScale);
            }

            if (decalScaleMultiplier > 0 && i > 0)
            {
                newDecalObj.transform.localScale *= decalScaleMultiplier;
            }

            Vector3 rotation = new Vector3(0, UnityEngine.Random.Range(0f, 360f));
            newDecalObj.transform.localRotation = Quaternion.Euler( rotation );

            BTDecalSpawner decalSpawner = newDecalObj.GetComponent<BTDecalSpawner>();
            if (decalSpawner != null)
            {
                decalSpawners.Add(decalSpawner);
            }
        }
    }

    /// <summary>
    /// Creates the inactive shell copy once. If the shell carries its own DestructibleObject, its
    /// rigidbody is frozen, and its damaged prefab is spawned as a split instance under
    /// destructionParent and assigned to the shell. With no split instance, the shell is set to
    /// behave as a solid, non-flimsy object.
    /// </summary>
    public void SetUpBuildingShell(bool bake = false)
    {
        if (shellInstance == null && shellPrefab != null)
        {
            GameObject newShellObj = null;
            if (newShellObj == null)
            {
                newShellObj = UnityEngine.Object.Instantiate(shellPrefab) as GameObject;
            }

            if (newShellObj == null)
            {
                Debug.LogWarning("No damage shell could be spawned for " + this.name + ", but object has shell assigned!");
                return;
            }

            newShellObj.transform.position = this.gameObject.transform.position;
            newShellObj.transform.rotation = this.gameObject.transform.rotation;
            newShellObj.gameObject.SetActive(false);
            this.shellInstance = newShellObj;
            
            DestructibleObject destructible = shellInstance.GetComponent<DestructibleObject>();
            
            if (destructible != null)
            {
                Rigidbody shellRb = shellInstance.GetComponent<Rigidbody>();
                if (shellRb != null)
                {
                    shellRb.isKinematic = true;
                }
                
                shellSplitPrefab = shellInstance.GetComponent<DestructibleObject>().damagedPrefab;
                
                if (shellSplitPrefab != null && shellSplitInstance == null)
                {
                    shellSplitInstance = UnityEngine.Object.Instantiate(shellSplitPrefab);
                }

                if (shellSplitInstance == null)
                {
                    DestructibleObject shellDest = shellInstance.GetComponent<DestructibleObject>();
                    shellDest.isFlimsy = false;
                    shellDest.isFlimsyShell = false;
                    shellDest.instantKillFlimsy = false;
                    return;
                }
                
                destructible.damagedInstance = this.shellSplitInstance;
                shellSplitInstance.gameObject.transform.position = this.gameObject.transform.position;
                shellSplitInstance.gameObject.transform.rotation = this.gameObject.transform.rotation;
                shellSplitInstance.gameObject.transform.SetParent(this.destructionParent.transform);
                shellSplitInstance.destructible = destructible;
                
                shellSplitInstance.gameObject.gameObject.SetActive(false);

                // Each split piece is set to die instantly. The burst size is written to this
                // object's own field, so after the loop it holds the class of the last piece.
                foreach (DestructibleObject child in shellSplitInstance.gameObject.GetComponentsInChildren<DestructibleObject>())
                {
                    child.instantKillFlimsy = true;
                    Bounds bounds = child.gameObject.GetComponent<Renderer>().bounds;
                    float boundsMag = bounds.extents.x * bounds.extents.y * bounds.extents.z;
                    if (boundsMag < 10)
                    {
                        flimsyBurstParticleSize = DestructibleObject.FlimsyBurstParticleSize.small;
                    }
                    if (boundsMag >= 10 && boundsMag <= 100)
                    {
                        flimsyBurstParticleSize = DestructibleObject.FlimsyBurstParticleSize.medium;
                    }
                    if (boundsMag > 100)
                    {
                        flimsyBurstParticleSize = DestructibleObject.FlimsyBurstParticleSize.large;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Flattens the renderers of all LOD levels into one list so GetFadeGroupRenderers can leave
    /// them out.
    /// </summary>
    private List<Renderer> GetLODRenderers(LODGroup lod)
    {
        LOD[] lods = lod.GetLODs();

        List<Renderer> lodRenderers = new List<Renderer>();

        for (int i = 0; i < lods.Length; i++)
        {
            lodRenderers.AddRange(lods[i].renderers);
        }

        return lodRenderers;
    }

    /// <summary>
    /// Merges every child mesh into one mesh on go, with one submesh per distinct material, and
    /// then disables the source parts. Index values are offset by the vertices merged so far; for
    /// example, after a 100-vertex mesh, index 5 of the next mesh becomes 105. The method returns
    /// false without attaching anything when go already has a MeshRenderer or MeshFilter.
    /// </summary>
    public static bool MeshCombine(GameObject go, bool bake)
    {
        List<Vector3> vertices = new List<Vector3>();
        List<Vector2> uv1 = new List<Vector2>();
        List<Vector2> uv2 = new List<Vector2>();
        List<Color> colors = new List<Color>();
        List<int> triangles = new List<int>();
        List<Vector3> normals = new List<Vector3>();
        List<Vector4> tangents = new List<Vector4>();

        List<Vector3> vertices_merged = new List<Vector3>();
        List<Vector2> uv1_merged = new List<Vector2>();
        List<Vector2> uv2_merged = new List<Vector2>();
        List<Color> colors_merged = new List<Color>();
        List<Vector3> normals_merged = new List<Vector3>();
        List<Vector4> tangents_merged = new List<Vector4>();
        Dictionary<Material, List<int>> submeshs = new Dictionary<Material, List<int>>();
        List<Material> subMaterials = new List<Material>();

        MeshFilter[] mfs = go.GetComponentsInChildren<MeshFilter>();

        List<GameObject> parts = new List<GameObject>();

        int numberOfVerts = 0;
        for (int i = 0; i < mfs.Length; i++)
        {
            Mesh m = mfs[i].sharedMesh;
            if (mfs[i].sharedMesh == null)

            {
                continue;
            }

            parts.Add(mfs[i].gameObject);
            MeshRenderer mr = mfs[i].GetComponent<MeshRenderer>();
            // Meshes that are already in a static batch are skipped for merging, but they were
            // added to parts above and are still disabled at the end.
            if (mr.isPartOfStaticBatch)
            {
                continue;
            }

            m.GetVertices(vertices);
            m.GetUVs(0, uv1);
            m.GetUVs(1, uv2);
            m.GetColors(colors);
            m.GetNormals(normals);
            m.GetTangents(tangents);

            // Missing colours and second UVs are padded with black and zero, so every merged
            // channel stays the same length as the vertex list.
            if (colors.Count != vertices.Count)
            {
                colors.Clear();
                for (int j = 0; j < vertices.Count; j++)
                {
                    colors.Add(Color.black);
                }
            }

            if (uv2.Count != vertices.Count)
            {
                uv2.Clear();
                for (int j = 0; j < vertices.Count; j++)
                {
                    uv2.Add(Vector2.zero);
                }
            }

            vertices_merged.AddRange(vertices);
            uv1_merged.AddRange(uv1);
            uv2_merged.AddRange(uv2);
            colors_merged.AddRange(colors);
            normals_merged.AddRange(normals);
            tangents_merged.AddRange(tangents);

            Material[] mats = mr.sharedMaterials;

            for (int j = 0; j < mats.Length; j++)
            {
                Material mat = mats[j];

                m.GetIndices(triangles, j);

                List<int> indicesList;
                // Submeshes that share a material from different parts are appended to the same
                // index list.
                if (!submeshs.TryGetValue(mat, out indicesList))
                {
                    indicesList = new List<int>();
                    submeshs.Add(mat, indicesList);
                    subMaterials.Add(mat);
                }

                for (int k = 0; k < triangles.Count; k++)
                {
                    indicesList.Add(
                        triangles[k] + numberOfVerts
                    );
                }
            }

            numberOfVerts += vertices.Count;
        }

        //Build the mesh;
        Mesh mesh = new Mesh();
        mesh.name = "Combined Mesh";
        mesh.subMeshCount = subMaterials.Count;
        mesh.SetVertices(vertices_merged);
        mesh.SetUVs(0, uv1_merged);
        mesh.SetUVs(1, uv2_merged);
        mesh.SetColors(colors_merged);
        mesh.SetNormals(normals_merged);
        mesh.SetTangents(tangents_merged);

        //Build submeshes
        for (int i = 0; i < subMaterials.Count; i++)
        {
            mesh.SetTriangles(submeshs[subMaterials[i]], i);
        }

        MeshRenderer mrCheck = go.GetComponent<MeshRenderer>();
        if (mrCheck != null)
        {
            Debug.LogWarning($"Object {go.name} has mesh renderer on parent and should not! Skipping!");
            return false;
        }

        MeshRenderer meshRenderer = go.AddComponent<MeshRenderer>();
        MeshFilter meshFilter = go.GetComponent<MeshFilter>();
        if (meshFilter != null)
        {
            Debug.LogWarning($"Object {go.name} has mesh filter on parent and should not! Skipping!");
            return false;
        }

        meshFilter = go.AddComponent<MeshFilter>();
        meshFilter.sharedMesh = mesh;
        go.SetActive(true);
        go.name = go.name + "_merged";
        meshRenderer.sharedMaterials = subMaterials.ToArray();

        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].SetActive(false);
        }

        return true;
    }

    /// <summary>
    /// Builds the glass shatter systems from the first child of glassChild. It loads the burst
    /// prefab for this size, decides how many systems to make from the glass vertex count, and
    /// instantiates them under a hidden glassVfxParent placed on the damaged instance when one
    /// exists. Every child system that emits from a mesh shape is pointed at the glass mesh.
    /// </summary>
    private void SetUpGlassParticles(bool bake)
    {
        if (glassChild.transform.childCount > 0)
        {
            this.glassMeshObj = this.glassChild.transform.GetChild(0).gameObject;
        }
        else { return; }


        // Load the base glass particle
        if (this.glassMeshObj != null)
        {
            this.LoadGlassBurstPrefabs();
        }
        else { return; }

        Mesh glassMesh = null;
        numGlassSystems = 1;
        int verticesPerParticle = 500;

        // Determine the number of glass systems from the glass mesh vertex count
        if (this.glassMeshObj != null)
        {
            if (this.glassMeshObj != null)
            {
                glassMesh = this.glassMeshObj.GetComponent<MeshFilter>().sharedMesh;
            }
            else if (glassChild.transform.childCount == 1)
            {
                glassMesh = this.glassChild.transform.GetChild(0).gameObject.GetComponent<MeshFilter>().sharedMesh;
            }

            int vertexCount = glassMesh.vertexCount;
            // The division is integer division and happens before RoundToInt. For example, 1700
            // vertices give 3 systems, 400 give 0, which is raised to 1, and 4000 give 8, which
            // the default cap cuts to 6.
            numGlassSystems = (Mathf.RoundToInt(vertexCount / verticesPerParticle));
            if (numGlassSystems == 0) { numGlassSystems = 1; }

            if (numGlassSystems > maxGlassSystems) { numGlassSystems = maxGlassSystems; }
        }
        else
        {
            Debug.LogWarning($"Glass mesh merge failed on {this.name}!");
        }

        if (this.glassMeshObj != null)
        {
            MeshRenderer meshRenderer = this.glassMeshObj.GetComponent<MeshRenderer>();

            if (this.glassMeshObj != null)
            {
                if (meshRenderer != null)
                {
                    this.glassRenderer = meshRenderer;
                }
            }

            this.glassBurstParticleInstances = new List<ParticleSystem>();

            // Mesh particle prefab
            ParticleSystem particleSystemToChange = null;

            // Set up the glass VFX parent
            GameObject newGlassVFXParent = new GameObject();
            this.glassVfxParent = newGlassVFXParent;
            this.glassVfxParent.SetActive(false);

            if (damagedInstance != null)
            {
                this.glassVfxParent.name = $"{this.name}_glassParent";
                this.glassVfxParent.transform.SetParent(damagedInstance.gameObject.transform);
                this.glassVfxParent.transform.localPosition = new Vector3(0, 0, 0);
                this.glassVfxParent.transform.localRotation = new Quaternion(0, 0, 0, 0);
            }
            else
            {
                this.glassVfxParent.name = $"{this.name}_glassParent";
                this.glassVfxParent.transform.position = this.gameObject.transform.position;
                this.glassVfxParent.transform.rotation = this.gameObject.transform.rotation;
            }

            // Particle system and mesh setup
            for (int i = 0; i < this.numGlassSystems; i++)
            {
                GameObject newGlassVFX = null;

                if (newGlassVFX == null)
                {
                    newGlassVFX = UnityEngine.Object.Instantiate(glassPrefab) as GameObject;
                }

                if (newGlassVFX != null)
                {
                    particleSystemToChange = newGlassVFX.GetComponent<ParticleSystem>();

                    if (particleSystemToChange == null)
                    {
                        Debug.LogError(
                            $"Unable to load particle system on instantiated glass particles for {this.gameObject.name}",
                            this.gameObject
                        );
                        // A prefab without a ParticleSystem stops setup; systems already created
                        // stay in the list.
                        return;
                    }
                    
                    particleSystemToChange.gameObject.name = glassPrefab.name;
                    this.glassBurstParticleInstances.Add(particleSystemToChange);

                    // Adjust to the right location
                    particleSystemToChange.gameObject.transform.position = this.gameObject.transform.position;
                    particleSystemToChange.gameObject.transform.rotation = this.gameObject.transform.rotation;
                    
                    // Set combined glass prefab within the destroyed object
                    if (this.glassVfxParent != null)
                    {
                        particleSystemToChange.gameObject.transform.SetParent(this.glassVfxParent.transform);            
                    }

                    if (glassMesh != null && particleSystemToChange != null)
                    {
                        ParticleSystem.ShapeModule shapeModule;
                        
                        // Use the glass mesh as the particle emission shape
                        Mesh singleGlassMesh = this.glassMeshObj.GetComponent<MeshFilter>().sharedMesh;

                        // Get the particle system glass child components
                        ParticleSystem[] childParticleSystems =
                            particleSystemToChange.gameObject.GetComponentsInChildren<ParticleSystem>();
                        
                        if (childParticleSystems.Length > 0)
                        {
                            for (int j = 0; j < childParticleSystems.Length; j++)
                            {
                                shapeModule = childParticleSystems[j].shape;
                                if (childParticleSystems[j].shape.shapeType == ParticleSystemShapeType.Mesh)
                                {
                                    shapeModule.mesh = singleGlassMesh;
                                }
                            }
                        }
                    }
                }
            }
        }

    }

    // Instant kill particles
    private void LoadInstantKillParticlePrefabs()
    {
        if (destructionConstantsComponent != null)
        {
            if (destructionConstantsComponent.instantKillParticlePrefabs == null)
            {
                destructionConstantsComponent.LoadInstantKillParticlePrefabs();
            }

            if (destructionConstantsComponent.instantKillParticlePrefabs.Length != 3)
            {
                destructionConstantsComponent.LoadInstantKillParticlePrefabs();
            }

            if (destructionConstantsComponent.instantKillParticlePrefabs != null)
            {
                if (this.structSize == DestructibleObject.DestructibleSize.small)
                {
                    instantKillParticlePrefab =
                        destructionConstantsComponent.instantKillParticlePrefabs[0];
                }
                else if (this.structSize == DestructibleObject.DestructibleSize.medium)
                {
                    instantKillParticlePrefab =
                        destructionConstantsComponent.instantKillParticlePrefabs[1];
                }
                else if (this.structSize == DestructibleObject.DestructibleSize.large)
                {
                    instantKillParticlePrefab =
                        destructionConstantsComponent.instantKillParticlePrefabs[2];
                }

                if (instantKillParticlePrefab != null) { return; }
            }
        }

        if (structSize == DestructibleSize.small)
        {
            instantKillParticlePrefab = Resources.Load("Vfx/vfxPrfPrtl_flimsyStructureCollapse_small");
        }
        else if (structSize == DestructibleSize.medium)
        {
            instantKillParticlePrefab = Resources.Load("Vfx/vfxPrfPrtl_flimsyStructureCollapse_medium");
        }
        else if (structSize == DestructibleSize.large)
        {
            instantKillParticlePrefab = Resources.Load("Vfx/vfxPrfPrtl_flimsyStructureCollapse_large");
        }
    }

    /// <summary>
    /// Creates the collapse burst for a flimsy structure at this object's pose, under vfxParent
    /// when that exists, and hides it until PlayCollapseFX.
    /// </summary>
    private void SetUpInstantKillParticle(bool bake = false)
    {
        LoadInstantKillParticlePrefabs();
        
        if (instantKillParticlePrefab != null)
        {
            GameObject newGameObject = null;
            if (newGameObject == null)
            {
                newGameObject = UnityEngine.Object.Instantiate(instantKillParticlePrefab) as GameObject;
            }

            if (newGameObject != null)
            {
                this.instantKillParticleInstance = newGameObject.GetComponent<ParticleSystem>();
            }

            if (this.instantKillParticleInstance != null)
            {
                // Adjust to the right location
                newGameObject.transform.position = this.gameObject.transform.position;
                newGameObject.transform.rotation = this.gameObject.transform.rotation;

                if (vfxParent != null)
                {
                    newGameObject.transform.SetParent(vfxParent.transform);
                    newGameObject.transform.localScale = Vector3.one;
                }

                this.instantKillParticleInstance.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// An existing instance is reused and only repositioned. The copy takes this object's position,
    /// rotation and local scale, and it points back here through destructible.
    /// </summary>
    private void SpawnDamagedObject(bool bake = false)
    {
        if (this.damagedPrefab == null)
            return;
        
        if (this.damagedInstance == null)
        {
            this.damagedInstance = UnityEngine.Object.Instantiate(this.damagedPrefab);
        }

        if (this.damagedInstance == null)
            return;
        
        // Adjust to the right location
        this.damagedInstance.gameObject.transform.position = this.gameObject.transform.position;
        this.damagedInstance.gameObject.transform.rotation = this.gameObject.transform.rotation;
        this.damagedInstance.gameObject.transform.localScale = this.gameObject.transform.localScale;
        damagedInstance.destructible = this;
    }

    /// <summary>
    /// Undoes SetupStaticChild: the original renderer is shown again and the copies are destroyed.
    /// </summary>
    private void ToggleStaticChild()
    {
        if (staticChild != null)
        {
            thisRenderer.enabled = true;
            UnityEngine.Object.Destroy(staticChild);
        }

        if (staticChildShadowcaster != null)
        {
            UnityEngine.Object.Destroy(staticChildShadowcaster);
        }
    }

    /// <summary>
    /// Shatters the glass once: it shows the burst systems and their parent, plays a glass sound 10
    /// units above the object and hides the glass mesh.
    /// </summary>
    public void DestroyGlass(float forceMagnitude)
    {
        if (glassMeshObj == null) { return; }
        if (glassMeshObj.Equals(null)) { return; }
        if (glassDestroyed) { return; }

        if (glassVfxParent != null)
        {
            if (!glassVfxParent.Equals(null))
            { 
                glassVfxParent.SetActive(true);
            }
        }

        // Play audio
        Vector3 audioPosition = this.gameObject.transform.position + new Vector3(0, 10, 0);
        AudioEventManager.SpawnAudioEmitter<AudioEventList_breakable>(AudioEventList_breakable.breakable_glass, audioPosition, false);

        // Play VFX
        if (glassBurstParticleInstances != null)
        {
            for (int i = 0; i < glassBurstParticleInstances.Count; i++)
            {
                if (glassBurstParticleInstances[i] != null)
                {
                    if (!glassBurstParticleInstances[i].Equals(null))
                    {
                        glassBurstParticleInstances[i].gameObject.SetActive(true);
                    }
                }
            }
        }

        if (glassMeshObj.gameObject != null)
        {
            if (!glassMeshObj.gameObject.Equals(null))
            {
                glassMeshObj.gameObject.SetActive(false);
            }
        }
        
        glassDestroyed = true;
    }

    public void FadeInDecals()
    {
        if (destroyedDecalParent != null && decalSpawners != null)
        {
            destroyedDecalParent.SetActive(true);
        }
    }

    /// <summary>
    /// Target structures show their collapse effect, while flimsy structures play the instant-kill
    /// burst scaled by the renderer's VFX multiplier. Both then fade in decals and play collapse
    /// audio when the event's value is above zero.
    /// </summary>
    public void PlayCollapseFX()
    {
        if (destructType == DestructType.targetStruct)
        {
            if (collapseFXInstance != null)
            {
                this.collapseFXInstance.gameObject.SetActive(true);
            }
        }
        else if (destructType == DestructibleObject.DestructType.flimsyStruct)
        {
            if (this.instantKillParticleInstance != null)
            {
                this.instantKillParticleInstance.gameObject.SetActive(true);
                BattleTech.Rendering.BTCustomRenderer.SetVFXMultiplier(this.instantKillParticleInstance);
                this.instantKillParticleInstance.Play();
            }
        }

        if (destroyedDecalParent != null)
        {
            this.FadeInDecals();
        }

        if ((int) this.collapseAudioEvent > 0)
        {
            AudioEventManager.SpawnAudioEmitter(this.collapseAudioEvent, this.gameObject.transform.position, true);
        }
    }

    /// <summary>
    /// After waitTime seconds, freezes each given rigidbody and moves it to the VFXPhysics layer.
    /// Destroyed or missing bodies are skipped. This object's own body clears isCollapsed; other
    /// bodies that ended more than 20 units from startingPosition fade out after the default
    /// 15-second delay.
    /// </summary>
    public IEnumerator FlimsyActiveState(Rigidbody[] flimsies, float waitTime)
    {
        var t = Time.time;
        while (waitTime > (Time.time - t))
        {
            yield return null;
        }

        
        foreach (Rigidbody flimsyCheck in flimsies)
        {
            if (flimsyCheck == null) continue;

            if (flimsyCheck.gameObject == null) continue;

            if (flimsyCheck.gameObject.Equals(null)) continue;
            
            flimsyCheck.isKinematic = true;
            flimsyCheck.gameObject.layer = LayerMask.NameToLayer("VFXPhysics");

            if (flimsyCheck == rb)
            {
                isCollapsed = false;
            }
            else
            {
                DestructibleObject destructibleObject = gameObject.GetComponent<DestructibleObject>();
                if (destructibleObject != null)
                {
                    destructibleObject.isCollapsed = false;
                }
                
                if (Vector3.Distance(flimsyCheck.position, destructibleObject.startingPosition) > 20f)
                {
                    StartCoroutine(FadeRoutine(flimsyCheck.gameObject, false, false));
                }
            }
        }

        yield break;
    }

    /// <summary>
    /// Shows partial-damage effects in proportion to damage for target or explosive structures, and
    /// starts the fire loop once. At zero health it also plays the collapse effect and starts
    /// fading in rubble.
    /// </summary>
    public void SpawnDamageFX(float healthPercent)
    {
        if (isDependentFlimsy) return;
        
        if (partialDamageVFXInstances != null)
        {
            if (destructType == (DestructibleObject.DestructType.targetStruct) || explosive)
            {
                if (partialDamageVFXInstances.Count > 0)
                {
                    // Example with 4 effects: healthPercent 0.6 gives 4 − floor(2.4) = 2, so
                    // effects 0 and 1 show. Index 1 is shown on any call that reaches this loop.
                    int partialIndex = partialDamageVFXInstances.Count -
                                       Mathf.FloorToInt(healthPercent * partialDamageVFXInstances.Count);

                    for (int i = 0; i < partialDamageVFXInstances.Count; i++)
                    {
                        if (partialDamageVFXInstances[i] == null) continue;
                        
                        if (partialDamageVFXInstances[i].Equals(null)) continue;
                        
                        if (i == 1 || i < partialIndex || healthPercent <= 0)
                        {
                            if (!(partialDamageVFXInstances[i].gameObject.activeSelf))
                            {
                                partialDamageVFXInstances[i].gameObject.SetActive(true);
                            }
                        }
                    }

                    if (!burningAudioStarted)
                    {
                        burningAudioStarted = true;
                        AudioEventManager.SpawnUniqueAudioEvent<AudioEventList_fire>(burningAudioEvent, base.gameObject.transform.position);
                    }
                }
            }
        }

        if (healthPercent <= 0)
        {
            PlayCollapseFX();
            
            if (rubbleInstances != null && rubbleInstances.Count > 0)
            {
                for (int i = 0; i < rubbleInstances.Count; i++)
                {
                    if (rubbleInstances[i] == null) continue;
                    
                    if (rubbleInstances[i].Equals(null)) continue;
                    
                    StartCoroutine(EnableRubblePiles());
                }
            }
        }
    }

    /// <summary>
    /// Each source material gets one shared copy with the stipple keyword enabled, created on first
    /// use and reused afterwards.
    /// </summary>
    private Material GetStippleMaterial(Material oldMat)
    {
        Material newMat;
        if (!materialDictInstance.TryGetValue(oldMat, out newMat))
        {
            newMat = new Material(oldMat);
            newMat.EnableKeyword("_STIPPLE_FADE");

            materialDictInstance.Add(oldMat, newMat);
        }
        return newMat;
    }

    /// <summary>
    /// Fades every renderer under obj out or in with the stipple shader value. The fade starts
    /// after 15 seconds unless noDelay is set and lasts 2 seconds. Each renderer's time is
    /// shortened by up to 0.3 seconds so they do not vanish together. Example: with a time of 1.8
    /// at t = 1, fading out gives 1 − 1/1.8 ≈ 0.44. After a further 2 seconds, a fade-out disables
    /// every renderer and deactivates obj.
    /// </summary>
    public IEnumerator FadeRoutine(GameObject obj, bool fadeIn = false, bool noDelay = false)
    {
        var totalDelay = 0f;
        if (!noDelay)
        {
            totalDelay = 15f;
        }
        
        float fadeTime = 2f;

        yield return new WaitForSeconds(totalDelay);

        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        MaterialPropertyBlock mpb = new MaterialPropertyBlock();

        float[] childFadeTimes = new float[renderers.Length];

        if (!fadeIn)
        {
            mpb.SetFloat("_StippleFade", 1f);
        }
        else
        {
            mpb.SetFloat("_StippleFade", 0f);
        }

        if (fadeIn)
        {
            // Fading in activates obj first so its renderers can be seen as they appear.
            obj.SetActive(true);
        }

        for (int i = renderers.Length - 1; i >= 0; i--)
        {
            if (!renderers[i].enabled)
            {
                renderers[i].enabled = true;
            }

            childFadeTimes[i] = fadeTime - UnityEngine.Random.value * 0.3f;
        }
                
        float t = 0f;
        while (t < fadeTime)
        {
            for (int i = renderers.Length - 1; i >= 0; i--)
            {
                Material[] materials = renderers[i].sharedMaterials;

                for (int j = 0; j < materials.Length; j++)
                {
                    // Materials are swapped for their stipple copies each frame, because only
                    // those respond to the fade value.
                    if (!materials[j].IsKeywordEnabled("_STIPPLE_FADE"))
                    {
                        materials[j] = GetStippleMaterial(materials[j]);
                    }
                }

                renderers[i].sharedMaterials = materials;

                if (!fadeIn)
                {
                    float stippleVal = (1 - (t / childFadeTimes[i]));
                    if (stippleVal <= 0)
                    {
                        renderers[i].enabled = false;
                    }
                    else
                    {
                        mpb.SetFloat("_StippleAlpha", stippleVal);
                        renderers[i].SetPropertyBlock(mpb);
                    }
                }
                else
                {
                    float stippleVal = (t / childFadeTimes[i]);
                    mpb.SetFloat("_StippleAlpha", stippleVal);
                    renderers[i].SetPropertyBlock(mpb);
                }
            }

            yield return null;
            t += Time.deltaTime;
        }

        yield return new WaitForSeconds(2f);

        if (!fadeIn)
        {
            for (int i = renderers.Length - 1; i >= 0; i--)
            {
                renderers[i].enabled = false;
            }

            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Throws out the kinematic embedded flimsies and all structure-group children from this
    /// structure's centre. The force is the incoming force times flimsyEmbeddedForce, capped at
    /// maxFlimsyForce, and the upward part is that force times flimsyEmbeddedUpForce. Example with
    /// defaults: 9000 becomes 7500, with 3750 upward. Embedded pieces without a rigidbody are
    /// hidden; the thrown ones are frozen again after flimsyDisableTime.
    /// </summary>
    public void ExplodeFlimsyChildrenInstant(Vector3 damageLocation, GameObject parentStruct, float forceMagnitude)
    {
        float overallSize = (mergedFlimsyBounds.size.x + mergedFlimsyBounds.size.y + mergedFlimsyBounds.size.z) / 3;
        if (center.x == 0 && center.y == 0 && center.z == 0) { SetFootprint(); }

        var forceMag = Mathf.Min(maxFlimsyForce, forceMagnitude * flimsyEmbeddedForce);
        
        List<Rigidbody> kinematicEmbeddedFlimsy = new List<Rigidbody>();
        for (int i = 0; i < this.embeddedFlimsyChildren.Count; i++)
        {
            if (this.embeddedFlimsyChildren[i].rb != null)
            {
                if (this.embeddedFlimsyChildren[i].rb.isKinematic)
                {
                    kinematicEmbeddedFlimsy.Add(this.embeddedFlimsyChildren[i].rb);
                    this.embeddedFlimsyChildren[i].SimpleFlimsyCollapse(this.center, forceMag, overallSize, forceMag * flimsyEmbeddedUpForce);
                }
            }
            else
            {
                this.embeddedFlimsyChildren[i].gameObject.SetActive(false);
            }
        }
        
        if (this.structureGroup != null)
        {
            for (int i = 0; i < this.structureGroup.flimsyChildren.Length; i++)
            {
                structureGroup.flimsyChildren[i].SimpleFlimsyCollapse(this.center, forceMag, overallSize, forceMag * flimsyEmbeddedUpForce);
            }
        }
        
        StartCoroutine(FlimsyActiveState(kinematicEmbeddedFlimsy.ToArray(), flimsyDisableTime));
        flimsyChildrenReleased = true;
    }

    /// <summary>
    /// Activates the transform and every ancestor, because a child cannot be active in the
    /// hierarchy under an inactive parent.
    /// </summary>
    public static void EnableThisAndAllParentGameObjects(Transform transform)
    {
        for (; transform != null; transform = transform.parent)
        {
            transform.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Main damage entry point. It shows the shell, damaged instance and structure pieces, stops
    /// dynamic children and caps the force. It then splits by type: target structures shatter glass
    /// and hand the impact to the damaged instance, flimsy structures or shells not yet killed die
    /// instantly, and everything else collapses with at least the minimum force. Exceptions are
    /// logged and not rethrown.
    /// </summary>
    public void TakeDamage(Vector3 damageLocation, Vector3 damageForce, float forceMagnitude)
    {
        try
        {
            if (this.shellInstance != null)
            {
                shellInstance.SetActive(true);
            }

            if (damagedInstance != null)
            {
                damagedInstance.enabled = true;
                EnableThisAndAllParentGameObjects(damagedInstance.transform);
            }

            if (structureFlimsyParent != null)
            {
                structureFlimsyParent.SetActive(true);
            }

            DisableSetDynamicChildren();

            forceMagnitude = Mathf.Min(forceMagnitude, maxForceMagnitude);
            
            if (destructType == DestructType.targetStruct)
            {
                DestroyGlass(forceMagnitude);
                
                if (damagedInstance != null)
                {
                    DisableRenderers();
                    
                    damagedInstance.Impact(damageLocation, damageForce, forceMagnitude);
                }
                else
                {
                    DisableRenderers();
                    Debug.LogError($"Targeted structure found with no damaged instance! Please check and fix: {gameObject.name}");
                }
            }
            else if ((destructType == DestructType.flimsyStruct || destructType == DestructType.flimsyShell)
                     && !instantKillDamaged)
            {
                ToggleInstantKillFlimsy(damageLocation, damageForce, forceMagnitude);
            }
            else
            {
                SimpleFlimsyCollapse(damageLocation, Mathf.Max(simpleFlimsyCollapseMinForce, forceMagnitude), 50f);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
            Debug.LogError("Take Damage failed in Destructible Object.");
        }
    }
    
    public void PlayDestructibleAudio(Vector3 pos)
    {
        // No sound plays while a saved combat is being loaded.
        if (UnityGameInstance.BattleTechGame.Combat != null 
            && UnityGameInstance.BattleTechGame.Combat.IsLoadingFromSave) { return; }

        AudioEventList_breakable audioEvent = AudioEventList_breakable.breakable_metal;
        
        switch (this.flimsyDestructType)
        {
            case FlimsyDestructType.smallGlass:
            case FlimsyDestructType.mediumGlass:
            case FlimsyDestructType.largeGlass:
                audioEvent = AudioEventList_breakable.breakable_glass;
                break;
            case FlimsyDestructType.smallMetal:
            case FlimsyDestructType.mediumMetal:
            case FlimsyDestructType.largeMetal:
                audioEvent = AudioEventList_breakable.breakable_metal;
                break;
            case FlimsyDestructType.smallStone:
            case FlimsyDestructType.mediumStone:
            case FlimsyDestructType.largeStone:
                audioEvent = AudioEventList_breakable.breakable_concrete;
                break;
            case FlimsyDestructType.smallMixed:
            case FlimsyDestructType.mediumMixed:
            case FlimsyDestructType.largeMixed:
                audioEvent = AudioEventList_breakable.breakable_vehicle;
                break;
            case FlimsyDestructType.smallFence:
            case FlimsyDestructType.mediumFence:
            case FlimsyDestructType.largeFence:
                audioEvent = AudioEventList_breakable.breakable_fence;
                break;
            case FlimsyDestructType.smallRadiotower:
            case FlimsyDestructType.mediumRadiotower:
            case FlimsyDestructType.largeRadiotower:
                audioEvent = AudioEventList_breakable.breakable_radio_tower;
                break;
            case FlimsyDestructType.smallVehicle:
            case FlimsyDestructType.mediumVehicle:
            case FlimsyDestructType.largeVehicle:
                audioEvent = AudioEventList_breakable.breakable_vehicle;
                break;
            case FlimsyDestructType.electronic:
                audioEvent = AudioEventList_breakable.breakable_glass;
                break;
            case FlimsyDestructType.lightPole:
                audioEvent = AudioEventList_breakable.breakable_lightpole;
                break;
            default:
                audioEvent = AudioEventList_breakable.breakable_concrete;
                break;
        }
        
        AudioEventManager.SpawnAudioEmitter(audioEvent, pos, false);
    }

    /// <summary>
    /// Knocks over dependent flimsies from a point up to 1 unit off their own centre, then empties
    /// the list. The first flimsy structure found is killed instantly and ends the method, leaving
    /// the list unchanged.
    /// </summary>
    public void CollapseDependentFlimsies(float forceMagnitude)
    {
        if (this.dependentFlimsies == null) return;
        if (this.dependentFlimsies.Length == 0) return;

        for (int i = 0; i < dependentFlimsies.Length; i++)
        {
            if (dependentFlimsies[i].destructType == DestructibleObject.DestructType.flimsyStruct)
            {
                dependentFlimsies[i].ToggleInstantKillFlimsy(dependentFlimsies[i].transform.position, Vector3.down, forceMagnitude);
                return;
            }

            if (!dependentFlimsies[i].isCollapsed)
            {
                float xMod = UnityEngine.Random.Range(-1f, 1f);
                float zMod = UnityEngine.Random.Range(-1f, 1f);

                float mod = UnityEngine.Random.value;
                Vector3 position = dependentFlimsies[i].gameObject.transform.position;
                Vector3 newCenter = new Vector3(position.x + xMod, position.y, position.z + zMod);
                dependentFlimsies[i].SimpleFlimsyCollapse(newCenter, forceMagnitude, 50f);
            }
        }

        this.dependentFlimsies = new DestructibleObject[]{ };
    }
    
    /// <summary>
    /// Physics collapse of a single piece. It returns when the piece is already collapsed or
    /// inactive, marks it collapsed, switches off dependent effects and removes its static copy.
    /// Large pieces become a pooled burst. Other pieces are unfrozen and pushed by an explosion
    /// force scaled by mass. Flimsy children then fade out after 15 seconds, while other pieces are
    /// frozen again after flimsyDisableTime.
    /// </summary>
    public void SimpleFlimsyCollapse(Vector3 impactPoint, float forceMagnitude, float explodeRadius = 50f, float upForce = 0f)
    {
        if (this.isCollapsed) return;

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        this.isCollapsed = true;
        this.simpleFlimsyCollapse = true;

        DisableDependentPersistentFX();
        DisableSetDynamicChildren();
        ToggleStaticChild();

        if (this.physExplodeChildComponent != null)
        {
            this.physExplodeChildComponent.rsCollapsed = true;
        }

        // Replace large pieces with pooled burst particle effects
        if (this.isLargePiece && destructionConstantsComponent != null)
        {
            this.gameObject.SetActive(false);

            switch (this.pieceSize)
            {
                case DestructibleObject.PieceSize.small:
                    destructionConstantsComponent.PlayPooledDestructionVFX(
                        DestructionConstants.DestructionPooledParticle.concreteBurstSmall,
                        this.gameObject.transform.position);
                    break;
                case DestructibleObject.PieceSize.medium:
                    destructionConstantsComponent.PlayPooledDestructionVFX(
                        DestructionConstants.DestructionPooledParticle.concreteBurstMedium,
                        this.gameObject.transform.position);
                    break;
                case DestructibleObject.PieceSize.large:
                    destructionConstantsComponent.PlayPooledDestructionVFX(
                        DestructionConstants.DestructionPooledParticle.concreteBurstLarge,
                        this.gameObject.transform.position);
                    break;
                case DestructibleObject.PieceSize.huge:
                    destructionConstantsComponent.PlayPooledDestructionVFX(
                        DestructionConstants.DestructionPooledParticle.concreteBurstHuge,
                        this.gameObject.transform.position);
                    break;
            }

            return;
        }
        
        if (rb == null)
        {
            Debug.LogWarning("Object " + this.gameObject + " has no rigid body to toggle for simple flimsy collapse!!", this.gameObject);
            return;
        }

        // Pieces not embedded in terrain collide as active debris, while terrain-embedded pieces
        // get a layer that does not collide.
        if (!this.isInTerrain)
        {
            this.rb.gameObject.layer = LayerMask.NameToLayer("VFXPhysicsActive");
        }
        else
        {
            this.rb.gameObject.layer = LayerMask.NameToLayer("NoCollision");
        }

        rb.isKinematic = false;

        EnvironmentAnimation envAnim = base.gameObject.GetComponent<EnvironmentAnimation>();
        if (envAnim)
        {
            envAnim.Disable();
        }

        // Example: mass 300 and force 3500 give 300/3000 × 10 × 3500 = 3500. The result is clamped
        // to 50–10000 and scaled by 0.8–1.2, so it lands between 2800 and 4200.
        float force = (rb.mass / 3000) * 10 * forceMagnitude;
        force = Mathf.Clamp(force, 50f, 10000f);
        force *= UnityEngine.Random.Range(0.8f, 1.2f);

       if (this.dependentFlimsies != null && this.dependentFlimsies.Length != 0)
        {
            CollapseDependentFlimsies(forceMagnitude);
        }

        this.rb.AddExplosionForce(force, impactPoint, explodeRadius, upForce, ForceMode.Impulse);

        if (destructType == DestructType.flimsyObj)
        {
            PlayDestructibleAudio(gameObject.transform.position);
        }

        if (destructType == DestructType.flimsyChild)
        {
            StartCoroutine(FadeRoutine(this.gameObject, false, false));
        }
        else
        {
            Rigidbody[] rbs = { this.rb };
            StartCoroutine(FlimsyActiveState(rbs, flimsyDisableTime));
        }
    }

    /// <summary>
    /// Full collapse entry point. isCollapsed is set before the shell check, so a shell stays
    /// marked and ignores later calls. Flimsy structures not yet killed go to
    /// ToggleInstantKillFlimsy, and flimsy children and objects take the simple physics path.
    /// Structures shatter their glass, play full damage effects, show the shell and start the
    /// damaged instance's full collapse. Their structure or embedded children and dependent
    /// flimsies are knocked down with them.
    /// </summary>
    public void Collapse(Vector3 forceDirection, float forceMagnitude)
    {
        if (this.isCollapsed) return;
        isCollapsed = true;

        if (isFlimsyShell) { return; }
        if (gameObject == null) { return; }
        if (gameObject.Equals(null)) { return; }

        if (explosive)
        {
            forceMagnitude *= embeddedExplodeForce;
        }

        // Prevent flying out of map
        forceMagnitude = Mathf.Min(forceMagnitude, maxForceMagnitude);

        // Check for dependent persistent FX systems
        DisableDependentPersistentFX();

        if (this.destructType == DestructibleObject.DestructType.flimsyStruct)
        {
            if (!instantKillDamaged)
            {
                ToggleInstantKillFlimsy(this.gameObject.transform.position, forceDirection, forceMagnitude);
                return;
            }
        }

        if (destructType == DestructibleObject.DestructType.flimsyChild || this.destructType == DestructibleObject.DestructType.flimsyObj)
        {
            forceMagnitude = Mathf.Max(simpleFlimsyCollapseMinForce, forceMagnitude);
            this.isCollapsed = false; // SimpleFlimsyCollapse marks the piece itself and skips one already marked
            this.SimpleFlimsyCollapse(this.gameObject.transform.position, forceMagnitude);
            return;
        }

        if (shellInstance != null && shellInstance.gameObject != null
                                                       && !shellInstance.gameObject.Equals(null))
        {
            this.shellInstance.SetActive(true);
            DestructibleObject destructibleShell = shellInstance.GetComponent<DestructibleObject>();
            if (destructibleShell != null)
            {
                destructibleShell.structureCollapsed = true;
            }
        }

        if (destructType == DestructType.flimsyStruct || destructType == DestructType.targetStruct)
        {
            // Destroy glass if not already destroyed
            if (!glassDestroyed)
            {
                DestroyGlass(forceMagnitude);
            }

            // Play VFX
            SpawnDamageFX(0f);

            if (shellInstance != null && shellInstance.gameObject != null
                                                           && !shellInstance.gameObject.Equals(null))
            {
                this.shellInstance.SetActive(true);
                DestructibleObject destructibleShell = shellInstance.GetComponent<DestructibleObject>();
                if (destructibleShell != null)
                {
                    destructibleShell.structureCollapsed = true;
                }
            }

            if (structureFlimsyParent != null)
            {
                structureFlimsyParent.SetActive(true);
            }

            // Collapse structure if destroyed
            if (this.damagedInstance != null && damagedInstance.gameObject != null 
                                                                  && !damagedInstance.gameObject.Equals(null))
            {
                damagedInstance.destructible = this;
                damagedInstance.gameObject.SetActive(true);

                DisableRenderers();
                // Only target structures lose collision, and they lose it by a layer change, which
                // keeps their colliders but stops them colliding.
                if (destructType == DestructType.targetStruct)
                {
                    DisableCollision();
                }
                
                if (gameObject == null) { return; }
                
                // Check for interconnected structure flimsies
                if (structureGroup != null)
                {
                    CollapseStructureDependencies(this.gameObject.transform.position, forceMagnitude);
                }
                else if (!flimsyChildrenReleased)
                {
                    // Check for children embedded within the structure parent
                    ExplodeFlimsyChildrenInstant(this.gameObject.transform.position, this.gameObject, forceMagnitude);
                }

                structureCollapsed = true;
                
                this.damagedInstance.FullCollapse(forceDirection, forceMagnitude);
            }

            // Fade away the shell if disabled, and don't fade if shell is static
            if (shellInstance != null && currentDestructionQuality == DestructibleQuality.low)
            {
                StartCoroutine(FadeRoutine(shellInstance));
            }

            // Check for dependent flimsy rubble structures
            if (flimsyChild != null)
            {
                dependentFlimsies = this.flimsyChild.GetComponentsInChildren<DestructibleObject>();
                this.CollapseDependentFlimsies(forceMagnitude);
            }
        }
    }

    /// <summary>
    /// Hides every renderer under this object while keeping the object active, so its colliders and
    /// scripts still run.
    /// </summary>
    public void DisableRenderers()
    {
        if (gameObject == null) { return; }
        if (gameObject.Equals(null)) { return; }

        Renderer[] renderers = this.gameObject.GetComponentsInChildren<Renderer>();
        
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i] == null) continue;
            
            if (renderers[i].gameObject == null) continue;
            
            if (renderers[i].gameObject.Equals(null)) continue;
            
            renderers[i].enabled = false;
        }
    }

    public void EnableRenderers()
    {
        if (gameObject == null) { return; }
        if (gameObject.Equals(null)) { return; }
        Renderer[] renderers = this.gameObject.GetComponentsInChildren<Renderer>();
        
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i] == null) continue;
            
            if (renderers[i].gameObject == null) continue;
            
            if (renderers[i].gameObject.Equals(null)) continue;
            
            renderers[i].enabled = true;
        }
    }

    /// <summary>
    /// Moves every collider's object to the NoCollision layer instead of disabling the collider.
    /// </summary>
    public void DisableCollision()
    {
        if (gameObject == null) return;
        
        if (gameObject.Equals(null)) return;
        
        Collider[] colliders = this.gameObject.GetComponentsInChildren<Collider>();
        
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i] == null) continue;
            
            if (colliders[i].gameObject == null) continue;
            
            if (colliders[i].gameObject.Equals(null)) continue;
            
            colliders[i].gameObject.layer = LayerMask.NameToLayer("NoCollision");
        }
    }

    public void DisableSetDynamicChildren()
    {
        if (destructibleFlimsyGroup != null)
        {
            destructibleFlimsyGroup.StopDynamicChildren();
        }

        if (destructibleGroup != null)
        {
            destructibleGroup.StopDynamicChildren();
        }
    }

    /// <summary>
    /// Midpoint in x and z, with the height taken from the destination. Example: (0, 5, 0) and (10,
    /// 2, 4) give (5, 2, 4 / 2) = (5, 2, 2).
    /// </summary>
    public Vector3 FindHalfWayPoint(Vector3 origin, Vector3 destination)
    {
        float halfwayPointX = origin.x + 
                              (destination.x - origin.x) 
                              / 2.0f;                                 
         
        float halfwayPointZ = origin.z + 
                              (destination.z - origin.z) / 2.0f;   
        
        return new Vector3(halfwayPointX, destination.y, halfwayPointZ);		
    }

    /// <summary>
    /// Plays the flimsy structure's impact and collapse sounds and a medium concrete burst halfway
    /// between the structure and the hit.
    /// </summary>
    public void BuildingCollideDustTrigger(Vector3 damageLocation, Vector3 damageForce, float forceMagnitude)
    {
        Vector3 halfwayPoint = FindHalfWayPoint(base.gameObject.transform.position, damageLocation);

        AudioEventManager.SpawnAudioEmitter<AudioEventList_breakable>(flimsyStructInitialImpact, halfwayPoint, false);
        AudioEventManager.SpawnAudioEmitter<AudioEventList_small>(flimsyStructInitialCollapse, halfwayPoint, false);

        if (destructionConstantsComponent != null)
        {
            // VFX
            destructionConstantsComponent.PlayPooledDestructionVFX(
                DestructionConstants.DestructionPooledParticle.concreteBurstMedium,
                halfwayPoint);
        }
    }

    /// <summary>
    /// Kills a dependent flimsy structure at once by hiding it, shattering its glass and fully
    /// collapsing its damaged copy, and hides its shells. It then spreads to its own structure
    /// children. isCollapsed is set first, so CollapseStructureDependencies skips this structure if
    /// the chain comes back to it.
    /// </summary>
    public void InstantCollapseDependentFlimsyStructure(Vector3 impactPoint, float forceMagnitude, float explodeRadius=50f)
    {
        this.isCollapsed = true;

        this.DisableRenderers();
        this.DestroyGlass(forceMagnitude);
        
        if (damagedInstance != null)
        {
            damagedInstance.gameObject.SetActive(true);
            damagedInstance.FullCollapse(Vector3.down, 100f);
        }

        if (shellInstance != null)
        {
            this.shellInstance.SetActive(false);
        }
        
        if (this.shellSplitInstance != null)
        {
            this.shellSplitInstance.gameObject.SetActive(false);
        }
        
        CollapseStructureDependencies(impactPoint, forceMagnitude);
    }

    /// <summary>
    /// Knocks down uncollapsed structure children: flimsy structures die instantly and recurse,
    /// while other children get a simple physics collapse.
    /// </summary>
    public void CollapseStructureDependencies(Vector3 impactPoint, float forceMagnitude, float explodeRadius=50f)
    {
        if (structureGroup != null
            && structureGroup.flimsyChildren != null) 
        {
            for (int i = 0; i < this.structureGroup.flimsyChildren.Length; i++) 
            {	
                var child = structureGroup.flimsyChildren[i];
                if (child == null) continue;
                if (child.isCollapsed) continue;

                if (child.destructType == DestructType.flimsyStruct)
                {
                    child.InstantCollapseDependentFlimsyStructure(impactPoint, forceMagnitude);
                }
                else
                {
                    child.SimpleFlimsyCollapse(impactPoint, forceMagnitude, explodeRadius);
                }
            }
        }
    }

    /// <summary>
    /// Delayed second stage of a flimsy structure's instant kill. After collapseWaitTime, it knocks
    /// down all structure children from their own positions, plays a collapse sound by size, runs
    /// zero-health damage effects and fully collapses the damaged copy. Remaining dependencies or
    /// embedded children are then released and the shell fades at low quality. Unset and huge sizes
    /// keep the previous collapse sound.
    /// </summary>
    public IEnumerator WaitToCollapseFlimsy(Vector3 impactPoint, Vector3 impactDirection, float impactMagnitude)
    {
        if (instantCollapseStructure)
        {
            collapseWaitTime = 0f;
        }

        yield return new WaitForSeconds(collapseWaitTime);

        if (structureGroup != null)
        {
            var children = this.structureGroup.flimsyChildren;
            foreach (DestructibleObject child in children)
            {
                child.SimpleFlimsyCollapse(child.gameObject.transform.position, impactMagnitude, 50f);
            }
        }

        if (structSize == DestructibleSize.small)
        {
            collapseSmallAudioEvent = AudioEventList_small.small_building_collapse_small;
        }
        else if (structSize == DestructibleSize.medium)
        {
            collapseSmallAudioEvent = AudioEventList_small.small_building_collapse_med;
        } 
        else if (structSize == DestructibleSize.large)
        {
            collapseSmallAudioEvent = AudioEventList_small.small_building_collapse_large;
        }

        AudioEventManager.SpawnAudioEmitter<AudioEventList_small>(collapseSmallAudioEvent, this.gameObject.transform.position, false);

        health = 0f;
        SpawnDamageFX(0f);
        if (damagedInstance != null)
        {
            damagedInstance.FullCollapse(Vector3.down, 1, true);
        }

        // Check for interconnected structure flimsies
        if (structureGroup != null)
        {
            CollapseStructureDependencies(impactPoint, impactMagnitude);
        }
        else if (!flimsyChildrenReleased)
        {
            // Check for children embedded within the structure parent
            ExplodeFlimsyChildrenInstant
            (
                this.gameObject.transform.position,
                this.gameObject,
                impactMagnitude
            );
        }

        // Fade away the shell if disabled, and don't fade if shell is static
        if (shellInstance != null && currentDestructionQuality == DestructibleQuality.low)
        {
            StartCoroutine(FadeRoutine(shellInstance));
        }

        structureCollapsed = true;
    }
    
    public void DisableDependentPersistentFX()
    {
        foreach (var persistentFX in dependentPersistentFX)
        {
            persistentFX.SetActive(false);
        }
    }
    
    /// <summary>
    /// One-shot instant kill. At low or medium quality a flimsy shell just fades out. Flimsy groups
    /// reveal their separate parts, throw embedded pieces, optionally topple all group children and
    /// switch off the main collider. Instant-kill flimsy children become a pooled burst. Flimsy
    /// structures show their damaged copy, shatter glass, trigger dust and dependencies, and start
    /// WaitToCollapseFlimsy.
    /// </summary>
    public void ToggleInstantKillFlimsy(Vector3 damageLocation, Vector3 damageForce, float forceMagnitude)
    {
        if (instantKillDamaged) return;
        instantKillDamaged = true;
        
        isCollapsed = true;
        DisableDependentPersistentFX();

        if (currentDestructionQuality == DestructibleQuality.low || currentDestructionQuality == DestructibleQuality.medium)
        {
            if (destructType == DestructType.flimsyShell)
            {
                StartCoroutine(FadeRoutine(this.gameObject));
                return;
            }
        }
        
        DisableSetDynamicChildren();
        
        // Decoration style vehicle handling
        if (destructType == DestructType.flimsyGroup)
        {
            if (gameObject.name.Contains("envPrfVhcl"))
            {
                AudioEventManager.SpawnAudioEmitter<AudioEventList_breakable>(
                    AudioEventList_breakable.breakable_vehicle, damageLocation, false);    
            }
            
            
            if (mergedFlimsyChild != null)
            {
                mergedFlimsyChild.SetActive(false);
                flimsyChild.SetActive(true);
            }
            
            if (embeddedFlimsyChildren.Count > 0)
            {
                for (int i = 0; i < embeddedFlimsyChildren.Count; i++)
                {
                    DestructibleObject child = embeddedFlimsyChildren[i];
                    child.SimpleFlimsyCollapse(damageLocation, forceMagnitude * 10f);
                    StartCoroutine(FadeRoutine(child.gameObject));
                }
            }

            if (instantCollapseFlimsyGroup)
            {
                if (flimsyGroupChildren != null && flimsyGroupChildren.Length != 0)
                {
                    Vector3 forcePos = new Vector3(0, 0, 0);
                    float posMod = 0f;
                    for (int i = 0; i < flimsyGroupChildren.Length; i++)
                    {
                        posMod = UnityEngine.Random.Range(1f, 5f);
                        forcePos = 
                            new Vector3(
                            damageLocation.x + (UnityEngine.Random.Range(posMod * -1, posMod)),
                            damageLocation.y + (UnityEngine.Random.Range(posMod * -1, posMod)),
                            damageLocation.z + (UnityEngine.Random.Range(posMod * -1, posMod))
                            );
                        
                        // Each group child gets a random point within 1–5 units of the hit and a
                        // force between 2 and 101 times the incoming force.
                        flimsyGroupChildren[i].SimpleFlimsyCollapse(
                            forcePos, 
                            forceMagnitude + UnityEngine.Random.Range(forceMagnitude, forceMagnitude * 100f),
                            50f);
                    }
                }
            }

            if (mainCollider != null)
            {
                mainCollider.enabled = false;
            }
            
            return;
        }
        
        // If object impact, disable all renderers and spawn damage FX
        DisableRenderers();
        
        // Basic checks
        if (destructType == DestructType.flimsyChild && instantKillFlimsy)
        {
            if (destructionConstantsComponent != null)
            {
                destructionConstantsComponent.PlayPooledDestructionVFX
                (
                    DestructionConstants.DestructionPooledParticle.concreteBurstMedium,
                    this.gameObject.transform.position
                );
            }

            AudioEventManager.SpawnAudioEmitter<AudioEventList_breakable>(
                AudioEventList_breakable.breakable_concrete_medium, damageLocation, false);
            return;
        }       

        // Flimsy structure initial check
        if (damagedInstance != null && !damagedInstance.Equals(null))
        {
            damagedInstance.gameObject.SetActive(true);
        }
        
        if (structureFlimsyParent != null)
        {
            structureFlimsyParent.SetActive(true);
        }

        if (shellInstance != null && 
            !damagedInstance.Equals(null) && !isDependentFlimsy)
        {
            shellInstance.SetActive(true);
        }
        
        // Check for parent struct being set
        if (flimsyParent != null && !flimsyParent.Equals(null))
        {
            flimsyParent.SetActive(true);
        }

        // A shell only needs its pieces shown here, so it stops before the glass and collapse
        // steps.
        if (destructType == DestructType.flimsyShell)
        {
            return;
        }
        
        // Prevent flying out of map
        forceMagnitude = Mathf.Min(forceMagnitude, maxForceMagnitude);
        
        // Destroy glass (glass does not propagate)
        DestroyGlass(forceMagnitude);
        
        if (destructType == DestructType.flimsyStruct)
        {
            BuildingCollideDustTrigger(damageLocation, damageForce, forceMagnitude);
            // Check for interconnected structure flimsies
            CollapseStructureDependencies(this.gameObject.transform.position, forceMagnitude);

            StartCoroutine(WaitToCollapseFlimsy(damageLocation, damageForce, forceMagnitude));
        }
    }

	/// <summary>
	/// Knocks over a flimsy when something enters its trigger. Debris already on a VFX physics
	/// layer is ignored, which stops falling pieces from setting off each other. The explosion
	/// point sits tippingPoint above the intruder. Example: a random factor of 0.5–1 times the
	/// default object force of 6000 gives 3000–6000 for a flimsy object.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
        if (!isFlimsy) { return; }
        if (isCollapsed) { return; }
        
        // Ensure that the gameObject wasn't already disabled (check for static collider edge case)
        if (other.gameObject.layer == LayerMask.NameToLayer("VFXPhysics") 
            || other.gameObject.layer == LayerMask.NameToLayer("VFXPhysicsActive"))
        {
            return;
        }

        ToggleStaticChild();
        DisableSetDynamicChildren();

        Vector3 newCenter =
            new Vector3(other.transform.position.x, other.transform.position.y + this.flimsyTippingPoint,
                other.transform.position.z);

        Vector3 collisionForceVector = (other.transform.position - this.transform.position).normalized;
        float forceMagnitude = UnityEngine.Random.Range(0.5f, 1f);

        if (destructType == DestructType.flimsyObj)
        {
            this.SimpleFlimsyCollapse(newCenter, forceMagnitude * flimsyObjectForce);
        }
        else if (destructType == DestructType.flimsyChild && !instantKillFlimsy)
        {
            SimpleFlimsyCollapse(newCenter, forceMagnitude * flimsyStructureChildForce);
        }
        else if (instantKillFlimsy && (!instantKillDamaged))
        {
            // The instant-kill path gets the raw 0.5–1 factor; the force is not multiplied for it.
            this.ToggleInstantKillFlimsy(newCenter, collisionForceVector, forceMagnitude);
        }
        else
        {
            this.Collapse(collisionForceVector, forceMagnitude * flimsyObjectForce);
        }
    }

    /// <summary>
    /// Works like OnTriggerEnter for particle hits, but pushes from the particle object's position.
    /// Random.Range with integer arguments 1 and 2 returns 1, so the force factor is 1.
    /// </summary>
    private void OnParticleCollision(GameObject other)
    {
        if (!isFlimsy) { return; }
        if (isCollapsed) { return; }
        
        ToggleStaticChild();
        DisableSetDynamicChildren();
        Vector3 newCenter = other.transform.position;

        Vector3 collisionForceVector = (other.transform.position - this.transform.position).normalized;
        float forceMagnitude = UnityEngine.Random.Range(1, 2);

        if (destructType == DestructType.flimsyObj)
        {
            this.SimpleFlimsyCollapse(newCenter, forceMagnitude * flimsyObjectForce);
        }
        else if (destructType == DestructType.flimsyChild && !instantKillFlimsy)
        {
            // Non-instant flimsy children are routed through TakeDamage with the structure-child
            // force.
            this.TakeDamage(newCenter, collisionForceVector, flimsyStructureChildForce);
        }
        else if (instantKillFlimsy && (!instantKillDamaged))
        {
            this.ToggleInstantKillFlimsy(newCenter, collisionForceVector, forceMagnitude);
        }
        else
        {
            this.Collapse(collisionForceVector, forceMagnitude * flimsyObjectForce);
        }
    }
}
