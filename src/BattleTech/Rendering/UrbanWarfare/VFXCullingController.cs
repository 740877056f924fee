/*
 * Switches ambient effects on and off according to camera visibility and distance, using two Unity
 * CullingGroups. Buildings register a VFXCustomCulling through AddBuilding; the first registration
 * builds both groups and a fixed 8 by 8 ground grid whose cells collect the particle systems and
 * video players found in the scene. Each group reads bounding spheres from an array whose indices
 * match a parallel array of handlers, and its state-change callbacks pass the sphere index,
 * visibility and distance band to the handler at that index. OnCombatSceneEnd, which also runs on
 * destroy, disposes both groups and clears every cache so that the next registration rebuilds
 * them; the controller itself persists across scene loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;

namespace BattleTech.Rendering.UrbanWarfare
{

    public class VFXCullingController : ZENVORIA.LazySingletonBehavior<VFXCullingController>
    {
        /// <summary>
        /// Count of used slots in the two building arrays below; the culling group only evaluates
        /// spheres whose index is below it.
        /// </summary>
        int numBuildingCullingGroups = 0;
        BoundingSphere[] buildingSphereArray = new BoundingSphere[maxBuildingCullingGroups];
        VFXCustomCulling[] buildingCullingArray = new VFXCustomCulling[maxBuildingCullingGroups];
        CullingGroup buildingCullingGroup;
        /// <summary>
        /// Capacity of the building arrays; AddBuilding logs an error and drops any registration
        /// past 4096.
        /// </summary>
        static readonly int maxBuildingCullingGroups = 4096;

        // https://docs.unity3d.com/ScriptReference/CullingGroup.SetBoundingDistances.html
        // "bands" are delineated by distance ranges
        static readonly float[] cullingBands = { 350, 5000f }; 

        /// <summary>
        /// Ground slots in use; SetupGround fills exactly 64 (8 by 8 cells), which matches
        /// maxGroundCullingGroups.
        /// </summary>
        int numGroundCullingGroups = 0;
        BoundingSphere[] groundSphereArray = new BoundingSphere[maxGroundCullingGroups];
        VFXUnattachedCulling[] groundCullingArray = new VFXUnattachedCulling[maxGroundCullingGroups];
        CullingGroup groundCullingGroup;
        static readonly int maxGroundCullingGroups = 64;

        /// <summary>
        /// Car and building lookups, filled by SetCarParentActiveByPlayerSettings and cleared by
        /// OnCombatSceneEnd.
        /// </summary>
        DestructibleUrbanFlimsy[] cachedCars;
        UrbanBuildingGroup[] cachedUrbanBuildings;

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Disposes the culling groups when the singleton goes away, since a CullingGroup has
            // to be disposed explicitly.
            OnCombatSceneEnd();
        }

        protected override void Awake()
        {
            base.Awake();
            // Keeps the singleton alive across scene loads, so per-scene state is released only
            // through OnCombatSceneEnd.
            this.SingletonInit(dontdestroyonload: true);
        }

        // Does not clear out settings - this will be the responsibility of the caller
        public void SetCarParentActiveByPlayerSettings()
        {
            // enabled is true unless the player has turned off urban cars in the local settings.
            bool enabled = !ActiveOrDefaultSettings.LocalSettings.disableUrbanBiomeCars;
            if (cachedCars == null)
            {
                // FindObjectsOfType returns only active objects, so the list is built once and
                // kept; a list rebuilt after cars were hidden would not contain them, and they
                // could not be shown again.
                CarInstance[] cars = FindObjectsOfType<CarInstance>();
                cachedCars = new DestructibleUrbanFlimsy[cars.Length];
                for (int carIndex = 0; carIndex < cars.Length; ++carIndex)
                {
                    cachedCars[carIndex] = cars[carIndex].GetComponent<DestructibleUrbanFlimsy>();
                }
            }

            if (cachedCars != null)
            {
                int cachedCarsLen = cachedCars.Length;
                for (int carIndex = 0; carIndex < cachedCarsLen; ++carIndex)
                {
                    // Only cars whose destructionStatus is still NotStarted are toggled. Others keep
                    // their current active state.
                    if (cachedCars[carIndex].destructionStatus == DestructionStatus.NotStarted)
                    {
                        cachedCars[carIndex].gameObject.SetActive(enabled);
                    }
                }
            }

            if (cachedUrbanBuildings == null)
            {
                // Like the cars, buildings are looked up once per scene and reused until
                // OnCombatSceneEnd clears the cache.
                cachedUrbanBuildings = FindObjectsOfType<UrbanBuildingGroup>();
            }

            if (cachedUrbanBuildings != null)
            {
                int cachedUrbanBuildingsLen = cachedUrbanBuildings.Length;
                for (int buildingIndex = 0; buildingIndex < cachedUrbanBuildingsLen; ++buildingIndex)
                {
                    // Each building reapplies its outside-boundary prop state after the car
                    // toggling above.
                    cachedUrbanBuildings[buildingIndex].RefreshOutsideBoundaryPropState();
                }
            }
        }

        public void OnCombatSceneEnd()
        {
            // Both groups are disposed before their references are dropped; afterwards AddBuilding
            // finds a null building group and rebuilds everything.
            if (buildingCullingGroup != null) buildingCullingGroup.Dispose();
            if (groundCullingGroup != null) groundCullingGroup.Dispose();

            cachedCars = null;
            cachedUrbanBuildings = null;
            buildingCullingGroup = null;
            groundCullingGroup = null;

            // SetupGround appends from numGroundCullingGroups, so the count has to be back at 0
            // before the next setup fills its 64 slots.
            numBuildingCullingGroups = 0;
            numGroundCullingGroups = 0;

            for (int i = 0; i < buildingCullingArray.Length; ++i)
            {
                // Each building handler is detached from its building group before its slot is
                // cleared.
                if (buildingCullingArray[i] != null) buildingCullingArray[i].SetBuildingGroup(null);
                buildingCullingArray[i] = null;
            }

            for (int i = 0; i < groundCullingArray.Length; ++i)
            {
                groundCullingArray[i] = null;
            }

            // The sphere arrays are kept; with both counts back at zero, their stale entries are
            // never read.
            buildingCullingArray = new VFXCustomCulling[maxBuildingCullingGroups];
            groundCullingArray = new VFXUnattachedCulling[maxGroundCullingGroups];
        }

        void SetupGround()
        {
            // Each cell is 256 units wide; centres run from -896 to -896 + 256*7 = 896 on x and z,
            // so the grid spans -1024 to 1024.
            int size = 256;

            float posx;
            float posz;
            Vector3 parentVec;
            for (int a = 0; a < 8; a++)
            {
                for (int b = 0; b < 8; b++)
                {
                    posx = (-896) + (size * a);
                    posz = (-896) + (size * b);
                    parentVec = new Vector3(posx, 0, posz);
                    // Example: a = 1, b = 6 gives centre (-640, 0, 640) with a sphere of radius
                    // 256; the matching box extends 128 each way, so its y range is -128 to 128.
                    groundSphereArray[numGroundCullingGroups] = new BoundingSphere(parentVec, size);
                    groundCullingArray[numGroundCullingGroups] = new VFXUnattachedCulling(new Bounds(parentVec, new Vector3(size, size, size)));
                    numGroundCullingGroups++;
                }
            }
            // Parent_FX must exist in the scene; groundProps and OBJECTS below are checked for
            // null and may be absent.
            GameObject pfx = GameObject.Find("Parent_FX");
            foreach (ParticleSystem par in pfx.GetComponentsInChildren<ParticleSystem>())
            {
                for (int a = 0; a < numGroundCullingGroups; a++)
                {
                    // Each particle system joins only the first cell whose box contains its
                    // position; systems outside every box are not handled by the ground grid.
                    if (groundCullingArray[a].bounds.Contains(par.transform.position))
                    {
                        groundCullingArray[a].particleSystemList.Add(par);
                        break;
                    }
                }
            }

            GameObject gpo = GameObject.Find("groundProps");
            if (gpo != null)
            {
                foreach (ParticleSystem par in gpo.GetComponentsInChildren<ParticleSystem>())
                {
                    for (int a = 0; a < numGroundCullingGroups; a++)
                    {
                        if (groundCullingArray[a].bounds.Contains(par.transform.position))
                        {
                            groundCullingArray[a].particleSystemList.Add(par);
                            break;
                        }
                    }
                }
            }

            GameObject objectsRoot = GameObject.Find("OBJECTS");
            if (objectsRoot != null)
            {
                foreach (VideoPlayer vp in objectsRoot.GetComponentsInChildren<VideoPlayer>())
                {
                    for (int a = 0; a < numGroundCullingGroups; a++)
                    {
                        if (groundCullingArray[a].bounds.Contains(vp.transform.position))
                        {
                            // videoPlayerList is created only for cells that receive a video,
                            // which is why Cull checks it for null.
                            if (groundCullingArray[a].videoPlayerList == null)
                            {
                                groundCullingArray[a].videoPlayerList = new List<VideoPlayer>();
                            }
                            groundCullingArray[a].videoPlayerList.Add(vp);
                            break;
                        }
                    }
                }
            }

            // The count is set only after every cell is filled; each cell then sorts its systems
            // and gets an initial cull from the group's current state, since onStateChanged
            // reports only later changes.
            groundCullingGroup.SetBoundingSphereCount(numGroundCullingGroups);
            for (int a = 0; a < numGroundCullingGroups; a++)
            {
                groundCullingArray[a].SortVFX();
                CullGround(a, groundCullingGroup.IsVisible(a), groundCullingGroup.GetDistance(a));
            }
        }

        public void RefreshCamera()
        {
            // Retargets both groups to the current camera and reapplies every entry's current
            // visibility and band, so handlers match the new viewpoint without waiting for a state
            // change.
            Camera camera = CameraFadeManager.GetCamera();
            if (buildingCullingGroup != null && camera != null)
            {
                buildingCullingGroup.targetCamera = camera;
                buildingCullingGroup.SetDistanceReferencePoint(camera.transform);
                buildingCullingGroup.enabled = true;

                for (int index = 0; index < numBuildingCullingGroups; index++)
                {
                    buildingCullingArray[index].Cull(buildingCullingGroup.IsVisible(index), buildingCullingGroup.GetDistance(index), false);
                }
            }

            if (groundCullingGroup != null && camera != null)
            {
                groundCullingGroup.targetCamera = camera;
                groundCullingGroup.SetDistanceReferencePoint(camera.transform);
                groundCullingGroup.enabled = true;

                for (int index = 0; index < numGroundCullingGroups; index++)
                {
                    CullGround(index, groundCullingGroup.IsVisible(index), groundCullingGroup.GetDistance(index));
                }
            }
        }

        void SetupCullingGroup()
        {
            Camera camera = CameraFadeManager.GetCamera();

            // Both groups get the same two distances, which give band 0 below 350, band 1 from 350
            // to 5000, and band 2 beyond 5000.
            buildingCullingGroup = new CullingGroup();
            // AddBuilding and SetupGround write spheres into these arrays after they are handed
            // over, so the group reads them in place and SetBoundingSphereCount decides how many
            // entries count.
            buildingCullingGroup.SetBoundingSpheres(buildingSphereArray);
            buildingCullingGroup.SetBoundingSphereCount(numBuildingCullingGroups);
            buildingCullingGroup.SetBoundingDistances(cullingBands);
            buildingCullingGroup.onStateChanged += OnStateChangedBuilding;
            // Without a camera, no target or reference point is set here; RefreshCamera sets them
            // later.
            if (camera != null)
            {
                buildingCullingGroup.targetCamera = camera;
                buildingCullingGroup.SetDistanceReferencePoint(camera.transform);
                buildingCullingGroup.enabled = true;
            }

            groundCullingGroup = new CullingGroup();
            groundCullingGroup.SetBoundingSpheres(groundSphereArray);
            groundCullingGroup.SetBoundingSphereCount(numGroundCullingGroups);
            groundCullingGroup.SetBoundingDistances(cullingBands);
            groundCullingGroup.onStateChanged += OnStateChangedGround;
            if (camera != null)
            {
                groundCullingGroup.targetCamera = camera;
                groundCullingGroup.SetDistanceReferencePoint(camera.transform);
                groundCullingGroup.enabled = true;
            }

            // SetupGround runs last because it uses groundCullingGroup for the count and for each
            // cell's initial cull.
            SetupGround();
        }

        void OnStateChangedGround(CullingGroupEvent sphere)
        {
            // Unity reports the sphere's new band in currentDistance, which reaches the handler as
            // distanceBand.
            CullGround(sphere.index, sphere.isVisible, sphere.currentDistance);
        }

        void CullGround(int index, bool isVisible, int distanceBand)
        {
            // Events for slots that hold no handler are ignored.
            if (groundCullingArray[index] != null)
            {
                groundCullingArray[index].Cull(isVisible, distanceBand);
            }
        }

        void OnStateChangedBuilding(CullingGroupEvent sphere)
        {
            CullBuilding(sphere.index, sphere.isVisible, sphere.currentDistance);
        }

        /// <summary>
        /// Mirrors CullGround for building handlers, passing false as the third argument as
        /// AddBuilding and RefreshCamera also do.
        /// </summary>
        void CullBuilding(int index, bool isVisible, int distanceBand)
        {
            if (buildingCullingArray[index] != null)
            {
                buildingCullingArray[index].Cull(isVisible, distanceBand, false);
            }
        }

        public void AddBuilding(VFXCustomCulling customCulling)
        {
            // The first registration after startup or after OnCombatSceneEnd builds both groups
            // and the ground grid.
            if (buildingCullingGroup == null) SetupCullingGroup();

            if (numBuildingCullingGroups >= maxBuildingCullingGroups)
            {
                Debug.LogError("Too many building culling groups!");
                return;
            }
            // The sphere and its handler share one index, which is how callbacks find the handler
            // for an event.
            buildingSphereArray[numBuildingCullingGroups] = customCulling.boundingSphere;
            buildingCullingArray[numBuildingCullingGroups] = customCulling;
            ++numBuildingCullingGroups;
            buildingCullingGroup.SetBoundingSphereCount(numBuildingCullingGroups);

            // initial check
            customCulling.Cull(buildingCullingGroup.IsVisible(numBuildingCullingGroups - 1), buildingCullingGroup.GetDistance(numBuildingCullingGroups - 1), false);
        }

        private void OnDrawGizmosSelected()
        {
            // Editor gizmos: green for visible spheres in band 0, yellow for visible spheres in
            // band 1, red for invisible ones, ground cells first and then buildings; visible
            // spheres in band 2 are not drawn.
            int[] results = new int[numGroundCullingGroups];

            // Draw by binding sphere
            Gizmos.color = Color.green;
            // QueryIndices writes the matching sphere indices into results and returns how many it
            // wrote; results is sized to the sphere count, so it can hold them all.
            int closeCount = groundCullingGroup.QueryIndices(true, 0, results, 0);
            for (int i = 0; i < closeCount; i++)
            {
                Gizmos.DrawWireSphere(groundSphereArray[results[i]].position, groundSphereArray[results[i]].radius);
            }

            // Draw by binding sphere
            Gizmos.color = Color.yellow;
            int medCount = groundCullingGroup.QueryIndices(true, 1, results, 0);
            for (int i = 0; i < medCount; i++)
            {
                Gizmos.DrawWireSphere(groundSphereArray[results[i]].position, groundSphereArray[results[i]].radius);
            }

            // draw by binding sphere
            Gizmos.color = Color.red;
            int invisibleCount = groundCullingGroup.QueryIndices(false, results, 0);
            for (int i = 0; i < invisibleCount; i++)
            {
                Gizmos.DrawWireSphere(groundSphereArray[results[i]].position, groundSphereArray[results[i]].radius);
            }

            results = new int[numBuildingCullingGroups];

            // Draw by binding sphere
            Gizmos.color = Color.green;
            closeCount = buildingCullingGroup.QueryIndices(true, 0, results, 0);
            for (int i = 0; i < closeCount; i++)
            {
                Gizmos.DrawWireSphere(buildingSphereArray[results[i]].position, buildingSphereArray[results[i]].radius);
            }

            // Draw by binding sphere
            Gizmos.color = Color.yellow;
            medCount = buildingCullingGroup.QueryIndices(true, 1, results, 0);
            for (int i = 0; i < medCount; i++)
            {
                Gizmos.DrawWireSphere(buildingSphereArray[results[i]].position, buildingSphereArray[results[i]].radius);
            }

            // draw by binding sphere
            Gizmos.color = Color.red;
            invisibleCount = buildingCullingGroup.QueryIndices(false, results, 0);
            for (int i = 0; i < invisibleCount; i++)
            {
                Gizmos.DrawWireSphere(buildingSphereArray[results[i]].position, buildingSphereArray[results[i]].radius);
            }
        }
    }

    /// <summary>
    /// Holds the particle systems and video players of one ground cell, pausing or playing them and
    /// toggling their renderers as the cell's visibility and band change. SetupGround fills
    /// particleSystemList and videoPlayerList, then calls SortVFX once before any Cull.
    /// </summary>
    public class VFXUnattachedCulling
    {
        internal List<ParticleSystem> particleSystemList = new List<ParticleSystem>();
        List<ParticleSystem> generalSystemsList;
        List<ParticleSystem> smokeSystemsList;
        List<Renderer> rendererList;
        internal List<VideoPlayer> videoPlayerList;

        internal Bounds bounds;

        public VFXUnattachedCulling(Bounds newBounds)
        {
            bounds = newBounds;
        }

        public void SortVFX()
        {
            // With no particle systems the sorted lists stay null, and Cull then acts only on
            // video players.
            if (particleSystemList.Count == 0)
            {
                return;
            }

            smokeSystemsList = new List<ParticleSystem>();
            generalSystemsList = new List<ParticleSystem>();
            rendererList = new List<Renderer>();
            for (int a = 0; a < particleSystemList.Count; a++)
            {
                ParticleSystem pfx = particleSystemList[a];
                // Name matching is case-sensitive, so a system named "Smoke" goes to the general
                // list.
                if (pfx.gameObject.name.Contains("smoke") ||
                    pfx.gameObject.name.Contains("steam") ||
                    pfx.gameObject.name.Contains("water") ||
                    pfx.gameObject.name.Contains("fountain") ||
                    pfx.gameObject.name.Contains("drops") ||
                    pfx.gameObject.name.Contains("mist"))
                {
                    smokeSystemsList.Add(pfx);
                }
                else
                {
                    generalSystemsList.Add(pfx);
                }
                // One renderer is added per system, whichever list the system went to; a system
                // without a renderer adds null, which SetRenderers skips.
                rendererList.Add(pfx.GetComponent<Renderer>());
            }

        }

        /// <summary>
        /// When visible, general systems and videos play only in band 0 and pause in farther bands,
        /// while smoke-type systems play in every band; when not visible, everything pauses and the
        /// renderers are switched off.
        /// </summary>
        public void Cull(bool visible, int band)
        {
            if (visible)
            {
                if (generalSystemsList != null)
                {
                    foreach (ParticleSystem ps in generalSystemsList)
                    {
                        if (ps != null)
                        {
                            if (band == 0)
                            {
                                // Passing true also plays or pauses child particle systems.
                                ps.Play(true);
                            }
                            else
                            {
                                ps.Pause(true);
                            }
                        }
                    }
                }

                if (smokeSystemsList != null)
                {
                    foreach (ParticleSystem ps in smokeSystemsList)
                    {
                        if (ps != null)
                        {
                            ps.Play(true);
                        }
                    }
                }

                if (videoPlayerList != null)
                {
                    foreach (VideoPlayer ps in videoPlayerList)
                    {
                        if (ps != null)
                        {
                            if (band == 0)
                            {
                                ps.Play();
                            }
                            else
                            {
                                ps.Pause();
                            }
                        }
                    }
                }
                // Renderers follow visibility only, so a distant but visible cell stays drawn
                // while its general systems are paused.
                SetRenderers(true);
            }
            else
            {
                if (generalSystemsList != null)
                {
                    foreach (ParticleSystem ps in generalSystemsList)
                    {
                        if (ps != null)
                        {
                            ps.Pause(true);
                        }
                    }
                }

                if (smokeSystemsList != null)
                {
                    foreach (ParticleSystem ps in smokeSystemsList)
                    {
                        if (ps != null)
                        {
                            ps.Pause(true);
                        }
                    }
                }

                if (videoPlayerList != null)
                {
                    foreach (VideoPlayer ps in videoPlayerList)
                    {
                        if (ps != null)
                        {
                            ps.Pause();
                        }
                    }
                }
                SetRenderers(false);
            }
        }

        void SetRenderers(bool enable)
        {
            if (rendererList != null)
            {
                foreach (Renderer renderer in rendererList)
                {
                    if (renderer != null)
                    {
                        renderer.enabled = enable;
                    }
                }
            }
        }
    }
}
