/*
 * Moves scene mesh renderers off ordinary light probes onto Light Probe Proxy Volumes, and keeps
 * cloned materials for them. One scene instance, found or created through Instance, runs
 * SetUpProxyVolumes once when enabled in play mode. That pass adds a world-bounds volume on its
 * own object and static-batches rock and rubble meshes under the GAME and Gaia roots. It also
 * switches scatter foliage to an instanced material and points the remaining probe-lit renderers
 * at one SubProxy volume, whose box grows to enclose them. UpdateProxyVolumes then refreshes the
 * listed volumes and the SubProxy, lifting the SubProxy above the terrain low point first, and
 * OnDisable destroys the cloned materials.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

//creates and manages LPPV volumes
namespace BattleTech.Rendering
{
    public class LPPVManager : MonoBehaviour
    {
        /// <summary>
        /// Edge length in world units of the square X/Z footprint given to the SubProxy created in
        /// SetUpProxyVolumes; its height starts at zero.
        /// </summary>
        private static readonly float terrainSize = 2048f;
        #region properties
        /// <summary>
        /// Guard so SetUpProxyVolumes does its work at most once. It is set before any early exit,
        /// so a skipped setup is not retried.
        /// </summary>
        public bool proxiesBaked = false;
        /// <summary>
        /// Maps each source material to the clone GetMaterial made for it. The clones belong to
        /// this manager and are destroyed in OnDisable.
        /// </summary>
        Dictionary<Material, Material> materialTracker = new Dictionary<Material, Material>();
        /// <summary>
        /// Same ownership as materialTracker, for the instanced scatter copies built by
        /// SetScatterMaterial.
        /// </summary>
        Dictionary<Material, Material> materialTrackerScatter = new Dictionary<Material, Material>();
        private static Material _shadowCastingMaterial;
        /// <summary>
        /// Created lazily from the BattleTech Standard shader on first read; after that, one object
        /// is shared by all callers.
        /// </summary>
        public static Material shadowCastingMaterial
        {
            get
            {
                if (_shadowCastingMaterial == null)
                {
                    _shadowCastingMaterial = new Material(Shader.Find("BattleTech Standard"));
                }
                return _shadowCastingMaterial;
            }
        }

        /// <summary>
        /// Overwrites every slot of the given array in place with the shared shadow material and
        /// returns that same array, so the caller's array changes too.
        /// </summary>
        public static Material[] GetShadowcastingMats(Material[] mats)
        {
            for (int i = 0; i < mats.Length; i++)
            {
                mats[i] = shadowCastingMaterial;
            }
            return mats;
        }

        private static LPPVManager _instance;
        /// <summary>
        /// Lazily resolves the scene's LPPVManager. It reuses the cached one, else finds one in the
        /// scene, else creates a GameObject to host a new one; OnDestroy clears the cache so the
        /// next read searches again.
        /// </summary>
        public static LPPVManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (LPPVManager)FindObjectOfType(typeof(LPPVManager));
                    if (_instance == null)
                    {
                        _instance = new GameObject("LPPV Manager").AddComponent<LPPVManager>();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Volumes refreshed together by UpdateProxyVolumes. Entries enter through Add, which also
        /// refreshes each one once.
        /// </summary>
        public List<LightProbeProxyVolume> proxyList = new List<LightProbeProxyVolume>();

        private Shader _scatterShader;
        /// <summary>
        /// Shader given to the scatter foliage copies, looked up once and cached.
        /// </summary>
        private Shader scatterShader
        {
            get
            {
                if (_scatterShader == null)
                {
                    _scatterShader = Shader.Find("Hidden/TerrainEngine/Details/Vertexlit");
                }
                return _scatterShader;
            }
        }

        /// <summary>
        /// Main volume on this manager's own object, sized from the world bounds and set up in
        /// SetUpProxyVolumes.
        /// </summary>
        public LightProbeProxyVolume proxyVolume;
        private TerrainTextures _terrainTextures;
        /// <summary>
        /// Cached lookup of the scene's TerrainTextures, whose lowPoint is used to clamp the
        /// SubProxy. It stays null if none exists, and the search repeats on each read until one is
        /// found.
        /// </summary>
        private TerrainTextures terrainTextures
        {
            get
            {
                if (_terrainTextures == null)
                {
                    _terrainTextures = FindObjectOfType<TerrainTextures>();
                }
                return _terrainTextures;
            }
        }
        /// <summary>
        /// The single volume that FindSubproxy hands out; it is created by SetUpProxyVolumes.
        /// </summary>
        public SubProxy subProxies;

        #endregion

        #region classes

        /// <summary>
        /// Wraps a child GameObject carrying a custom-box proxy volume. The box is rebuilt as
        /// renderers are attached, so it encloses exactly those renderers.
        /// </summary>
        public class SubProxy
        {
            public Bounds bounds { get; private set; }
            public GameObject go { get; private set; }
            public LightProbeProxyVolume proxyVolume { get; private set; }

            /// <summary>
            /// Running union of the attached renderers' world bounds. boundsSet marks whether it
            /// holds a real box yet, since a default Bounds at the origin would otherwise be pulled
            /// into the union.
            /// </summary>
            private Bounds proxyBounds;
            private bool boundsSet;

            /// <summary>
            /// The volume starts with the given X/Z extent and zero height, and the first
            /// AddRenderer replaces that size and origin. bounds keeps the constructor's center and
            /// size and is not changed later.
            /// </summary>
            public SubProxy(Vector3 center, Vector3 size, Transform parent, int index)
            {
                go = new GameObject();
                go.name = "SubProxyObject" + index;
                go.transform.position = Vector3.zero;
                proxyVolume = go.AddComponent<LightProbeProxyVolume>();
                // ViaScripting means the volume only refreshes when its Update is called, which
                // UpdateProxyVolumes does.
                proxyVolume.refreshMode = LightProbeProxyVolume.RefreshMode.ViaScripting;
                proxyVolume.boundingBoxMode = LightProbeProxyVolume.BoundingBoxMode.Custom;
                proxyVolume.resolutionMode = LightProbeProxyVolume.ResolutionMode.Automatic;
                proxyVolume.probeDensity = 0.5f;
                proxyVolume.sizeCustom = new Vector3(size.x, 0f, size.z);
                bounds = new Bounds(center, size);
                boundsSet = false;
                go.transform.parent = parent;
            }

            /// <summary>
            /// Attaches a renderer to this volume unless it is excluded: terrain, water or ice by
            /// name, one of the listed layers, or carrying a Curvy mesh resource. Excluded
            /// renderers keep their current probe setup.
            /// </summary>
            public void AddRenderer(MeshRenderer newRenderer)
            {
                string name = newRenderer.gameObject.name;
                if (name.Contains("Terrain") || name.Contains("Water") || name.Contains("IcePlane"))
                {
                    return;
                }
                int layer = newRenderer.gameObject.layer;
                if (layer == LayerMask.NameToLayer("Reflector") || layer == LayerMask.NameToLayer("NewTerrain") || layer == LayerMask.NameToLayer("Decal") || layer == LayerMask.NameToLayer("Space"))
                {
                    return;
                }
                if (newRenderer.GetComponent<FluffyUnderware.Curvy.Generator.CGMeshResource>())
                {
                    return;
                }

                // probeAnchor and the override both point at this volume's object, so the renderer
                // samples this volume rather than its own probes.
                newRenderer.lightProbeUsage = LightProbeUsage.UseProxyVolume;
                newRenderer.probeAnchor = go.transform;
                newRenderer.lightProbeProxyVolumeOverride = go;

                // Add to bounds
                if (!boundsSet)
                {
                    // Example: a first renderer with center (0,1,0) and size (2,2,2) sets the box.
                    // A second renderer at center (4,1,0) with the same size grows it to center
                    // (2,1,0) and size (6,2,2).
                    proxyBounds = new Bounds(newRenderer.bounds.center, newRenderer.bounds.size);
                    boundsSet = true;
                }
                else
                {
                    proxyBounds.Encapsulate(newRenderer.bounds);
                }

                // The volume box is copied from the union after every add, so it matches the
                // renderers attached so far.
                proxyVolume.sizeCustom = proxyBounds.size;
                proxyVolume.originCustom = proxyBounds.center;
            }

            /// <summary>
            /// Raises the volume so its bottom face is no lower than lowestPoint, keeping its
            /// height. Example: origin.y 10 and size.y 20 give a bottom of 0, and lowestPoint 3
            /// moves the origin to 13. When the bottom is already at or above lowestPoint, nothing
            /// changes.
            /// </summary>
            public void ClampToHeight(float lowestPoint)
            {
                float lowestBounds = proxyVolume.originCustom.y - (proxyVolume.sizeCustom.y * 0.5f);
                if (lowestPoint <= lowestBounds)
            {
                    return;
            }
                Vector3 customOrigin = proxyVolume.originCustom;
                customOrigin.y += (lowestPoint - lowestBounds);
                proxyVolume.originCustom = customOrigin;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Replaces each of the renderer's shared materials with its tracked clone. The array must
        /// be written back because sharedMaterials returns a copy.
        /// </summary>
        public void SetMaterials(Renderer render)
        {
            Material[] mats = render.sharedMaterials;
            for (int i = 0; i < mats.Length; i++)
            {
                mats[i] = GetMaterial(mats[i]);
            }
            render.sharedMaterials = mats;
        }

        /// <summary>
        /// Returns the cached clone for oldMat, creating it on the first request; a null oldMat
        /// throws as a dictionary key.
        /// </summary>
        public Material GetMaterial(Material oldMat)
        {
            if (materialTracker == null)
            {
                materialTracker = new Dictionary<Material, Material>();
            }
            Material mat;
            if (!materialTracker.TryGetValue(oldMat, out mat))
            {
                mat = new Material(oldMat);
                if (oldMat.enableInstancing)
                {
                    mat.enableInstancing = true;
                }
                materialTracker.Add(oldMat, mat);
                // Clones of opaque-range sources (queue below 3000) get a queue that grows with
                // the cache size, so each new clone sorts after earlier ones, and instanced clones
                // are pushed 100 further. Example: a third clone that is instanced gets 2000 + 3 +
                // 100 + 5 = 2108, since the count already includes the new entry. Transparent
                // sources keep their copied queue.
                if (oldMat.renderQueue < 3000)
            {
                    mat.renderQueue = 2000 + materialTracker.Count + (mat.enableInstancing ? 100 : 0) + 5;
            }
            }
            return mat;
        }

        /// <summary>
        /// Refreshes the volume once before listing it, so it has data before the next
        /// UpdateProxyVolumes.
        /// </summary>
        public void Add(LightProbeProxyVolume proxy)
        {
            proxy.Update();
            proxyList.Add(proxy);
        }

        public void Remove(LightProbeProxyVolume proxy)
        {
            proxyList.Remove(proxy);
        }

        /// <summary>
        /// Refreshes every listed volume, then the SubProxy. The clamp runs before the SubProxy's
        /// Update so the refresh samples probes at the raised position.
        /// </summary>
        public void UpdateProxyVolumes()
        {
            if (proxyList != null)
            {
                foreach (LightProbeProxyVolume proxy in proxyList)
                {
                    proxy.Update();
                }
            }

            if (subProxies != null)
            {
                if (terrainTextures != null)
                {
                    subProxies.ClampToHeight(terrainTextures.lowPoint);
                }
                subProxies.proxyVolume.Update();
            }
        }

        public void SetNonInstanceMaterial(Renderer renderer)
        {
        }

        /// <summary>
        /// Gives the renderer a new array of instanced copies of its materials, each using the
        /// scatter shader with _PLACED enabled. There is one copy per distinct source material, and
        /// unlike GetMaterial, render queues are left as copied.
        /// </summary>
        public void SetScatterMaterial(Renderer renderer)
        {
            if (materialTrackerScatter == null)
            {
                materialTrackerScatter = new Dictionary<Material, Material>();
            }
            Material[] sharedMats = renderer.sharedMaterials;
            Material[] newMats = new Material[sharedMats.Length];
            for (int i = 0; i < sharedMats.Length; i++)
            {
                Material mat;
                if (!materialTrackerScatter.TryGetValue(sharedMats[i], out mat))
                {
                    mat = new Material(sharedMats[i]);
                    mat.enableInstancing = true;
                    mat.shader = scatterShader;
                    mat.EnableKeyword("_PLACED");
                    materialTrackerScatter.Add(sharedMats[i], mat);
                }
                newMats[i] = mat;
            }
            renderer.sharedMaterials = newMats;
        }

        /// <summary>
        /// Builds the proxy setup once. The SubProxy must exist before the final renderer loop,
        /// because FindSubproxy returns it there.
        /// </summary>
        public void SetUpProxyVolumes()
        {
            if (proxiesBaked)
            {
                return;
            }
            proxiesBaked = true;

            // fixes lighting on scanning after loading things without light anchors
            if (GameObject.Find("Camera_SimGame")) return;

            proxyVolume = GetComponent<LightProbeProxyVolume>();
            if (proxyVolume == null)
            {
                proxyVolume = gameObject.AddComponent<LightProbeProxyVolume>();
            }

            proxyVolume.refreshMode = LightProbeProxyVolume.RefreshMode.ViaScripting; // cannot be changed during gameplay
            proxyVolume.boundingBoxMode = LightProbeProxyVolume.BoundingBoxMode.AutomaticWorld; // cannot be changed during gameplay
            proxyVolume.resolutionMode = LightProbeProxyVolume.ResolutionMode.Automatic; // cannot be changed during gameplay
            proxyVolume.probeDensity = 0.5f; // cannot be changed during gameplay

            Add(proxyVolume);

            subProxies = new SubProxy(Vector3.zero, new Vector3(terrainSize, 0f, terrainSize), transform, 0);
            //create static batched objects
            GameObject game_group = GameObject.Find("GAME");
            if (game_group != null)
            {
                MeshRenderer[] allRends = game_group.GetComponentsInChildren<MeshRenderer>();
                List<GameObject> combineObjects = new List<GameObject>(allRends.Length);
                foreach (Renderer rend in allRends)
                {
                    GameObject go = rend.gameObject;
                    string lowerCase = go.name.ToLower();
                    // only rocks and not in static batch already
                    if (rend.isPartOfStaticBatch == false && go.activeInHierarchy && lowerCase.Contains("rock") && !lowerCase.Contains("scatter"))
                    {
                        SetNonInstanceMaterial(rend);
                        combineObjects.Add(go);
                    }

                    // Add rubble objects from height tool to the list to batch
                    if (rend.isPartOfStaticBatch == false && lowerCase.Contains("rubble"))
                    {
                        SetNonInstanceMaterial(rend);
                        combineObjects.Add(go);
                    }
                }
                // Combines the collected objects into static batches rooted at game_group;
                // renderers already in a batch were filtered out above.
                StaticBatchingUtility.Combine(combineObjects.ToArray(), game_group);
            }
            // The Gaia root gets the same rock pass as GAME, without the rubble rule.
            GameObject gaia_group = GameObject.Find("Gaia");
            if (gaia_group != null)
            {
                MeshRenderer[] allRends = gaia_group.GetComponentsInChildren<MeshRenderer>();
                List<GameObject> combineObjects = new List<GameObject>(allRends.Length);
                foreach (Renderer rend in allRends)
                {
                    GameObject go = rend.gameObject;
                    string lowerCase = go.name.ToLower();
                    // only rocks and not in static batch already
                    if (rend.isPartOfStaticBatch == false && go.activeInHierarchy && lowerCase.Contains("rock") && !lowerCase.Contains("scatter"))
                    {
                        SetNonInstanceMaterial(rend);
                        combineObjects.Add(go);
                    }
                }
                StaticBatchingUtility.Combine(combineObjects.ToArray(), gaia_group);
            }

            // FindObjectsOfType returns only active renderers, and name checks here are
            // case-sensitive, unlike the lowered names in the batching passes. Renderers with
            // probes off that are not scatter are skipped, as are those already on a proxy volume.
            // Scatter foliage gets the scatter material with probes off, VFX physics and water are
            // skipped, and the rest go to the SubProxy.
            MeshRenderer[] allRenders = FindObjectsOfType<MeshRenderer>();
            for (int i = 0; i < allRenders.Length; i++)
            {
                if (allRenders[i].lightProbeUsage == LightProbeUsage.Off && allRenders[i].gameObject.name.Contains("scatter") == false)
                {
                    continue;
                }
                if (allRenders[i].lightProbeUsage == LightProbeUsage.UseProxyVolume)
                {
                    continue;
                }

                // Special treatment for foilage
                if (allRenders[i].gameObject.name.Contains("scatter"))
                {
                    allRenders[i].lightProbeUsage = LightProbeUsage.Off;
                    SetScatterMaterial(allRenders[i]);
                    continue;
                }

                if (allRenders[i].gameObject.layer == LayerMask.NameToLayer("VFXPhysics") || allRenders[i].gameObject.layer == LayerMask.NameToLayer("Water") || allRenders[i].gameObject.name == "Water_Group")
                {
                    continue;
                }

                SubProxy sub = FindSubproxy(allRenders[i].gameObject.transform);
                if (sub != null)
                {
                    sub.AddRenderer(allRenders[i]);
                }
            }
        }

        /// <summary>
        /// Does nothing in edit mode or when the active terrain's biome is urbanHighTech. Otherwise
        /// it runs setup on the first enable and refreshes volumes on every enable. The biome check
        /// reads TerrainGenerator from the active terrain, so that component must be present
        /// whenever a terrain is active.
        /// </summary>
        private void OnEnable()
        {
            if (Application.isPlaying == false)
            {
                return;
            }

            if (Terrain.activeTerrain != null && Terrain.activeTerrain.GetComponent<TerrainGenerator>().biome.biomeSkin == Biome.BIOMESKIN.urbanHighTech)
            {
                return;
            }

            if (!proxiesBaked)
            {
                SetUpProxyVolumes();
            }
            UpdateProxyVolumes();
        }

        /// <summary>
        /// Drops all volume references and destroys every cloned material, since the manager owns
        /// them. proxiesBaked is not reset, so a later OnEnable skips setup, and the following
        /// refresh reaches only the SubProxy because the list is now empty.
        /// </summary>
        private void OnDisable()
        {
            proxyList.Clear();

            foreach (KeyValuePair<Material, Material> pair in materialTracker)
            {
                DestroyImmediate(pair.Value);
            }
            materialTracker.Clear();

            foreach (KeyValuePair<Material, Material> pair in materialTrackerScatter)
            {
                DestroyImmediate(pair.Value);
            }
            materialTrackerScatter.Clear();
        }

        /// <summary>
        /// Clearing the static lets Instance find or create a fresh manager once this one is gone.
        /// </summary>
        void OnDestroy()
        {
            _instance = null;
        }

        /// <summary>
        /// Returns the single SubProxy whatever transform is passed, so all attached renderers
        /// share one volume. It is null until SetUpProxyVolumes has built it.
        /// </summary>
        public SubProxy FindSubproxy(Transform t)
        {
            return subProxies;
        }

        #endregion
    }
}
