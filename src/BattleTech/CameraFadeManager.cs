/*
 * Fades buildings near the camera by swapping their materials for stipple-keyword copies and
 * writing a per-renderer _StippleAlpha value. Add builds a FadeGroup from an LOD group plus extra
 * renderers, stores it in a fixed-size slot, and puts a bounding sphere at the same index in a
 * Unity CullingGroup that has a single 60-unit distance band. The culling group's callback,
 * UpdateLods, moves groups into or out of activeGroups. UpdateBuildingFades, called with a camera,
 * recomputes the fade only for those active groups. Original materials and stipple copies are kept
 * in static dictionaries shared by all groups, and these are cleared on disable or destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech;

public class CameraFadeManager : MonoBehaviour
{
    /// <summary>
    /// Renderers and particle renderers that fade together: the first partial fade switches the
    /// renderers to stipple materials, and a fade back to 1 restores the recorded originals.
    /// </summary>
    [Serializable]
    public class FadeGroup
    {
        /// <summary>
        /// When set, UpdateBuildingFades skips this group and leaves its fade at whatever value it
        /// last had.
        /// </summary>
        internal bool ignore;
        /// <summary>
        /// A reused scratch block: each renderer's current block is read into it before
        /// _StippleAlpha is written, so the renderer's other per-renderer properties are carried
        /// over.
        /// </summary>
        private MaterialPropertyBlock mpb;
        [SerializeField]
        private Renderer[] renderers;
        private ParticleSystemRenderer[] systems;
        private Material[] newMaterials;
        private Material[] oldMaterials;
        /// <summary>
        /// True from a partial fade until the next full restore; it stops the material swap from
        /// repeating on every call and decides whether originals need restoring.
        /// </summary>
        private Boolean isFaded;
        /// <summary>
        /// Maps each source material to its stipple copy and is shared by every group, so each
        /// material is cloned at most once until ClearStaticData.
        /// </summary>
        private static Dictionary<Material, Material> _materialDict;
        /// <summary>
        /// Shared materials recorded for each renderer the first time any group sees it; a renderer
        /// used by two groups keeps the first array recorded.
        /// </summary>
        private static Dictionary<Renderer, Material[]> _origMats;

        /// <summary>
        /// When true, UpdateBuildingFades never lets this group's fade drop below 0.4.
        /// </summary>
        internal Boolean minFade { get; set; }
        internal Bounds groupBounds { get; private set; }

        internal static Dictionary<Material, Material> materialDict
        {
            get
            {
                if (_materialDict == null)
                {
                    _materialDict = new Dictionary<Material, Material>();
                }

                return _materialDict;
            }
        }

        private static Dictionary<Renderer, Material[]> origMats
        {
            get
            {
                if (_origMats == null)
                {
                    _origMats = new Dictionary<Renderer, Material[]>();
                }

                return _origMats;
            }
        }

        /// <summary>
        /// Null is ignored and the array grows by one slot per call. The renderer's current shared
        /// materials become its originals only if no group has recorded them yet. A renderer added
        /// while the group is already faded gets the alpha value but keeps its own materials until
        /// the group is restored and faded again.
        /// </summary>
        public void AddRenderer(Renderer newRenderer)
        {
            if (newRenderer == null)
            {
                return;
            }

            if (renderers == null)
            {
                renderers = [newRenderer];
            }
            else
            {
                Array.Resize(ref renderers, renderers.Length + 1);
                renderers[renderers.Length - 1] = newRenderer;
            }

            if (!origMats.ContainsKey(newRenderer))
            {
                origMats.Add(newRenderer, newRenderer.sharedMaterials);
            }
        }

        /// <summary>
        /// Returns the cached stipple copy of a material and clones it on first request with the
        /// _STIPPLE_FADE keyword enabled and " Stipple" appended to its name; a null slot stays
        /// null in the swapped array.
        /// </summary>
        public static Material GetFadeMaterial(Material oldMaterial)
        {
            if (oldMaterial == null)
            {
                return null;
            }

            if (!materialDict.TryGetValue(oldMaterial, out Material newMaterial))
            {
                newMaterial = new Material(oldMaterial)
                {
                    name = $"{oldMaterial.name} Stipple"
                };
                newMaterial.EnableKeyword("_STIPPLE_FADE");
                materialDict.Add(oldMaterial, newMaterial);
            }

            return newMaterial;
        }

        /// <summary>
        /// A missing particle array becomes an empty one, and a missing or empty renderer array is
        /// logged and replaced with an empty one, so SetFade can loop over both arrays without
        /// checking them for null.
        /// </summary>
        internal FadeGroup(Bounds newBounds, Renderer[] newRenderers, ParticleSystemRenderer[] newSystems = null)
        {
            groupBounds = newBounds;
            renderers = newRenderers;
            if (newSystems != null)
            {
                systems = newSystems;
            }
            else
            {
                systems = new ParticleSystemRenderer[0];
            }

            if (renderers == null || renderers.Length == 0)
            {
                String msg = "Get MORGAN! You CAN'T create a fade group without any renderes. Creating a list so at least things don't break more.";
                logger.LogError(msg);
                renderers = new Renderer[0];
            }

            mpb = new MaterialPropertyBlock();
            foreach (Renderer renderer in renderers)
            {
                if (renderer == null || origMats.ContainsKey(renderer))
                {
                    continue;
                }

                origMats.Add(renderer, renderer.sharedMaterials);
            }
        }

        /// <summary>
        /// A fade of 1 or more writes alpha 1 and, if the group was faded, puts back the recorded
        /// originals. Any lower value writes the alpha unchanged (it is not clamped here) and, only
        /// on the first call since the last restore, swaps each renderer's shared materials for
        /// stipple copies.
        /// </summary>
        internal void SetFade(Single fade)
        {
            if (fade >= 1f)
            {
                mpb.Clear();
                foreach (Renderer renderer in renderers)
                {
                    if (renderer != null)
                    {
                        renderer.GetPropertyBlock(mpb);
                        mpb.SetFloat("_StippleAlpha", 1f);
                        renderer.SetPropertyBlock(mpb);
                        // Originals are restored only after a swap has happened, so a group that
                        // was never faded keeps any materials assigned to it elsewhere.
                        if (isFaded && origMats.ContainsKey(renderer))
                        {
                            renderer.sharedMaterials = origMats[renderer];
                        }
                    }
                }

                foreach (ParticleSystemRenderer particleRenderer in systems)
                {
                    if (particleRenderer != null)
                    {
                        particleRenderer.GetPropertyBlock(mpb);
                        mpb.SetFloat("_StippleAlpha", 1f);
                        particleRenderer.SetPropertyBlock(mpb);
                    }
                }

                isFaded = false;
                return;
            }

            foreach (Renderer renderer in renderers)
            {
                if (renderer != null)
                {
                    renderer.GetPropertyBlock(mpb);
                    mpb.SetFloat("_StippleAlpha", fade);
                    renderer.SetPropertyBlock(mpb);
                    if (isFaded)
                    {
                        continue;
                    }

                    // The swap starts from the renderer's current materials, not the recorded
                    // originals.
                    oldMaterials = renderer.sharedMaterials;
                    newMaterials = new Material[oldMaterials.Length];

                    for (Int32 i = 0; i < oldMaterials.Length; i++)
                    {
                        newMaterials[i] = GetFadeMaterial(oldMaterials[i]);
                    }

                    renderer.sharedMaterials = newMaterials;
                }
            }

            foreach (ParticleSystemRenderer particleRenderer in systems)
            {
                if (particleRenderer != null)
                {
                    particleRenderer.GetPropertyBlock(mpb);
                    mpb.SetFloat("_StippleAlpha", fade);
                    particleRenderer.SetPropertyBlock(mpb);
                }
            }

            isFaded = true;
        }

        /// <summary>
        /// Destroys every cached stipple copy and drops both dictionaries, which their properties
        /// recreate lazily. Renderers still holding stipple copies are not touched here, which is
        /// why OnDisable restores fades first.
        /// </summary>
        public static void ClearStaticData()
        {
            if (_materialDict != null)
            {
                foreach (KeyValuePair<Material, Material> kp in _materialDict)
                {
                    DestroyImmediate(kp.Value);
                }

                _materialDict.Clear();
                _materialDict = null;
            }

            if (_origMats == null)
            {
                return;
            }

            _origMats.Clear();
            _origMats = null;
        }

        [NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ZENVORIA.Logging.ILog logger =
            ZENVORIA.Logging.Logger.GetLogger("Camera");
    }

    /// <summary>
    /// Capacity of the sphere and group arrays; once this many groups have been added, Add returns
    /// null.
    /// </summary>
    private static readonly Int32 maxBuildings = 5000;

    /// <summary>
    /// The one culling distance band, and also the scale of the fade ramp: fade reaches 1 at a
    /// tenth of this value, 6 units beyond the bounding radius.
    /// </summary>
    private static readonly Single fadeDistance = 60f;

    private static CameraFadeManager _instance;

    /// <summary>
    /// Index i here, in buildingFadeGroups and in culling events all refer to the same building.
    /// </summary>
    private BoundingSphere[] buildingSpheres = new BoundingSphere[maxBuildings];
    private FadeGroup[] buildingFadeGroups = new FadeGroup[maxBuildings];
    private CullingGroup buildingCullingGroup;
    private Int32 buildingCount = 0;

    [SerializeField]
    private List<FadeGroup> groupList = new List<FadeGroup>(maxBuildings);
    /// <summary>
    /// Groups that are visible and inside the fade band, filled and emptied by UpdateLods.
    /// </summary>
    private List<FadeGroup> activeGroups = new List<FadeGroup>(maxBuildings);

    /// <summary>
    /// Returns the cached manager, otherwise one found in the scene, otherwise a new GameObject
    /// carrying one.
    /// </summary>
    public static CameraFadeManager Instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }

            _instance = (CameraFadeManager) FindObjectOfType(typeof(CameraFadeManager));

            if (_instance == null)
            {
                _instance = new GameObject("Camera Fade Manager")
                    .AddComponent<CameraFadeManager>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Reads only the cached field, so it never searches for or creates a manager.
    /// </summary>
    public static Boolean HasInstance
    {
        get
        {
            return _instance != null;
        }
    }

    private Camera _mainCamera;

    private Camera mainCamera
    {
        get
        {
            if (_mainCamera == null)
            {
                _mainCamera = Camera.main;
            }

            return _mainCamera;
        }
    }

    /// <summary>
    /// The pick depends on order among cameras tagged MainCamera: one named Camera or ArtCam
    /// replaces any earlier pick, and any other tagged camera is taken only if nothing has been
    /// picked yet. So [Other, Camera] gives Camera, [Camera, ArtCam] gives ArtCam, and [Other1,
    /// Other2] gives Other1.
    /// </summary>
    public static Camera GetCamera()
    {
        Camera[] cameras = Camera.allCameras;
        Camera returnObj = null;
        foreach (Camera cam in cameras)
        {
            if (cam.tag != "MainCamera")
            {
                continue;
            }

            if (cam.gameObject.name == "Camera")
            {
                returnObj = cam;
                continue;
            }

            if (cam.gameObject.name == "ArtCam" || returnObj == null)
            {
                returnObj = cam;
            }
        }

        return returnObj;
    }

    /// <summary>
    /// With an LOD group, starts from the first renderer of LOD 0 and encapsulates the rest of LOD
    /// 0 and all non-null extra renderers. Without one, starts from the first non-null extra
    /// renderer. With neither, it returns zero-size bounds at the origin.
    /// </summary>
    private Bounds CalculateBounds(LODGroup lod, Renderer[] extraRenderers)
    {
        Bounds returnObj = new Bounds();
        if (lod != null)
        {
            Renderer[] lodRends = lod.GetLODs()[0].renderers;

            returnObj = new Bounds(lodRends[0].bounds.center, lodRends[0].bounds.size);
            for (Int32 i = 1; i < lodRends.Length; i++)
            {
                if (lodRends[i] != null)
                {
                    returnObj.Encapsulate(lodRends[i].bounds);
                }
            }

            if (extraRenderers != null)
            {
                for (Int32 i = 0; i < extraRenderers.Length; i++)
                {
                    if (extraRenderers[i] != null)
                    {
                        returnObj.Encapsulate(extraRenderers[i].bounds);
                    }
                }
            }
        }
        else if (extraRenderers != null)
        {
            Boolean isStartSet = false;
            for (Int32 i = 0; i < extraRenderers.Length; i++)
            {
                if (extraRenderers[i] == null)
                {
                    continue;
                }

                if (!isStartSet)
                {
                    returnObj = new Bounds(extraRenderers[i].bounds.center, extraRenderers[i].bounds.size);
                    isStartSet = true;
                }
                else
                {
                    returnObj.Encapsulate(extraRenderers[i].bounds);
                }
            }
        }

        return returnObj;
    }

    /// <summary>
    /// Points the culling group's visibility and distance reference at GetCamera's pick; does
    /// nothing before the culling group exists or when no tagged camera is found.
    /// </summary>
    public void RefreshCamera()
    {
        Camera cam = GetCamera();
        if (buildingCullingGroup != null && cam != null)
        {
            buildingCullingGroup.targetCamera = cam;
            buildingCullingGroup.SetDistanceReferencePoint(cam.transform);
        }
    }

    /// <summary>
    /// The culling group is created and wired to UpdateLods on the first call. The sphere radius is
    /// the largest half-extent of the bounds, so bounds of size 20×8×12 give a radius of 10.
    /// </summary>
    public FadeGroup Add(LODGroup lod, Renderer[] extraRenderers, Boolean customBounds = false, Bounds buildingBounds = new Bounds(), ParticleSystemRenderer[] systems = null)
    {
        // With customBounds, the caller's bounds drive both culling and fading, and the renderers'
        // own bounds are ignored.
        Bounds fadeBounds = customBounds ? buildingBounds : CalculateBounds(lod, extraRenderers);

        FadeGroup fadeGroup = null;

        if (buildingCullingGroup == null)
        {
            buildingCullingGroup = new CullingGroup();
            buildingCullingGroup.SetBoundingSpheres(buildingSpheres);
            Single[] BoundingDistances = { fadeDistance };
            buildingCullingGroup.SetBoundingDistances(BoundingDistances);
            RefreshCamera();
            buildingCullingGroup.onStateChanged = UpdateLods;
        }

        Renderer[] lodsOfRenderers;
        if (lod != null)
        {
            lodsOfRenderers = lod.GetLODs()[0].renderers;
            if (extraRenderers != null)
            {
                Int32 oldLength = lodsOfRenderers.Length;
                // Resize produces a new array holding LOD 0's renderers first, followed by the
                // extras.
                Array.Resize(ref lodsOfRenderers, oldLength + extraRenderers.Length);

                Array.Copy(extraRenderers, 0, lodsOfRenderers, oldLength, extraRenderers.Length);
            }
        }
        else
        {
            lodsOfRenderers = extraRenderers;
        }

        if (buildingCount < maxBuildings)
        {
            fadeGroup = new FadeGroup(fadeBounds, lodsOfRenderers, systems);
            buildingFadeGroups[buildingCount] = fadeGroup;
            groupList.Add(buildingFadeGroups[buildingCount]);

            buildingSpheres[buildingCount] = new BoundingSphere(fadeBounds.center,
                Mathf.Max(fadeBounds.extents.x, fadeBounds.extents.y, fadeBounds.extents.z));
            buildingCount++;
        }

        return fadeGroup;
    }

    /// <summary>
    /// Band 0 means within fadeDistance of the reference point. Entering band 0 while visible adds
    /// the group to activeGroups; any other event removes it and snaps it back to fully opaque.
    /// </summary>
    public void UpdateLods(CullingGroupEvent evt)
    {
        if (evt.currentDistance == 0 && evt.isVisible && buildingFadeGroups[evt.index] != null)
        {
            activeGroups.Add(buildingFadeGroups[evt.index]);
            return;
        }

        if (buildingFadeGroups[evt.index] != null)
        {
            activeGroups.Remove(buildingFadeGroups[evt.index]);
            buildingFadeGroups[evt.index].SetFade(1f);
        }
    }

    /// <summary>
    /// Fade is (distance to the bounds centre − largest half-extent) / 6, clamped to 0..1, with a
    /// 0.4 floor for minFade. A centre 14 units away with half-extent 10 gives (14−10)/6 ≈ 0.67; at
    /// 9 units the result is negative and becomes 0, or 0.4 with minFade.
    /// </summary>
    public void UpdateBuildingFades(Camera thisCamera)
    {
        for (Int32 i = 0; i < activeGroups.Count; i++)
        {
            FadeGroup targetFade = activeGroups[i];
            if (targetFade == null || targetFade.ignore)
            {
                continue;
            }

            Single dist = Vector3.Distance(targetFade.groupBounds.center, thisCamera.transform.position);
            dist -= Mathf.Max(targetFade.groupBounds.extents.x, targetFade.groupBounds.extents.y, targetFade.groupBounds.extents.z);
            dist /= fadeDistance * 0.1f;
            targetFade.SetFade(Mathf.Clamp01(Math.Max(dist, targetFade.minFade ? 0.4f : 0f)));
        }
    }

    /// <summary>
    /// Forces every group to one fade. A value of about 0 also swaps the culling callback for a
    /// no-op so that band changes stop resetting groups to opaque; any other value reconnects
    /// UpdateLods.
    /// </summary>
    public void FadeAllBuildings(Single value)
    {
        for (Int32 i = 0; i < buildingFadeGroups.Length; i++)
        {
            if (buildingFadeGroups[i] != null)
            {
                buildingFadeGroups[i].SetFade(value);
            }
        }

        CullingGroup.StateChanged old = _ => { };

        buildingCullingGroup.onStateChanged = Mathf.Approximately(0, value) ? old : UpdateLods;
    }

    /// <summary>
    /// Groups are restored to opaque before ClearStaticData because that call drops the recorded
    /// originals SetFade(1) needs. With buildingCount reset to 0, new groups overwrite slots from
    /// the start.
    /// </summary>
    private void OnDisable()
    {
        if (buildingCullingGroup != null)
        {
            buildingCullingGroup.Dispose();
            buildingCullingGroup = null;
        }

        for (Int32 i = 0; i < buildingFadeGroups.Length; i++)
        {
            if (buildingFadeGroups[i] != null)
            {
                buildingFadeGroups[i].SetFade(1f);
            }
        }

        buildingCount = 0;
        if (groupList != null)
        {
            for (Int32 i = 0; i < groupList.Count; i++)
            {
                groupList[i] = null;
            }
        }

        FadeGroup.ClearStaticData();
    }

    private void OnDestroy()
    {
        _instance = null;

        FadeGroup.ClearStaticData();
    }

    /// <summary>
    /// Draws all groups in white, every sphere slot in pink (unused slots are zero-radius at the
    /// origin), and active groups in red.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 1, 1, 0.5f);
        foreach (FadeGroup group in groupList)
        {
            Single radiusScale = Mathf.Max(group.groupBounds.size.x, group.groupBounds.size.x, group.groupBounds.size.z);
            Gizmos.DrawSphere(group.groupBounds.center, radiusScale * 0.5f);
        }

        Gizmos.color = new Color(1, 0.5f, 1, 0.5f);
        foreach (BoundingSphere sphere in buildingSpheres)
        {
            Gizmos.DrawSphere(sphere.position, sphere.radius);
        }

        Gizmos.color = new Color(1, 0, 0, 0.75f);
        foreach (FadeGroup group in activeGroups)
        {
            Single radiusScale = Mathf.Max(group.groupBounds.size.x, group.groupBounds.size.x, group.groupBounds.size.z);
            Gizmos.DrawSphere(group.groupBounds.center, radiusScale * 0.5f);
        }
    }
}
