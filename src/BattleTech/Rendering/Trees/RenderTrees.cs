/*
 * Camera component that draws terrain trees through a QuadTree instead of Unity's own terrain tree
 * rendering. The first access of quadTree runs InitQuadTree, which builds QuadTreePrototypes,
 * inserts every tree into the quad tree and into eight offset fakeNode copies, absorbs Gaia stamp
 * and placed LODGroup trees, then bakes imposters. Each OnPreCull copies the inspector settings
 * into the static g_ fields, fills the frustum planes, zeroes terrain.treeDistance after saving
 * it, and asks the quad tree to issue draw commands. OnDisable restores the saved distance and
 * destroys the prototype materials and imposter textures. Statics such as masterTreeList,
 * CameraPlanes and the g_ settings are shared with other rendering code.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Gaia;
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering.Trees
{
    [ImageEffectAllowedInSceneView]
    public class RenderTrees : MonoBehaviour, IDisposable
    {
        /// <summary>
        /// Looks up the non-public GeometryUtility method Internal_ExtractPlanes(Plane[],
        /// Matrix4x4) by reflection so it can be bound as a delegate below.
        /// </summary>
        private static MethodInfo info = typeof(GeometryUtility).GetMethod("Internal_ExtractPlanes",
            BindingFlags.Static | BindingFlags.NonPublic, null, new Type[2]
            {
                typeof(Plane[]),
                typeof(Matrix4x4)
            }, null);

        /// <summary>
        /// Writes frustum planes into an existing array, letting OnPreCull refill the same
        /// six-element cameraPlanes array every frame.
        /// </summary>
        private static Action<Plane[], Matrix4x4> ExtractPlanes =
            Delegate.CreateDelegate(typeof(Action<Plane[], Matrix4x4>), info) as Action<Plane[], Matrix4x4>;

        /// <summary>
        /// -1 means the terrain's own treeDistance has not been saved yet; any other value is
        /// restored in OnDisable.
        /// </summary>
        private float prevTreeDist = -1f;

        public int maxDepth = 4;

        public bool captureGaia = true;

        public float distanceRange = 500f;

        public bool useComputeBuffers = true;

        public bool useCombinedMesh = true;

        public int minimumInstances = 5;

        public int minimumCombinedVertexCount = 50;

        public bool drawImposters = true;

        public bool enableShadows = true;

        public float shadowCastingDistance = 500f;

        public bool drawGeometryTrees = true;

        public bool useCommandBufferShadows = true;

        public bool drawTrees = true;

        private static Transform _imposterRoot;

        private Terrain _terrain;

        private TerrainGenerator _terrainGenerator;

        private Camera _thisCamera;

        private Plane[] _cameraPlanes;

        private static BTSunlight _sunlight;

        private CommandBuffer treeMotionBuffer;

        /// <summary>
        /// Eight transforms that translate a position by 2048 along each axis direction and
        /// diagonal; the four axis-aligned ones also mirror x with a negative scale. Indices match
        /// the eight fakeNode entries.
        /// </summary>
        private static Matrix4x4[] fakeTrs = new Matrix4x4[8]
        {
            Matrix4x4.TRS(new Vector3(-2048f, 0f, 0f), Quaternion.identity, new Vector3(-1f, 1f, 1f)),
            Matrix4x4.TRS(new Vector3(2048f, 0f, 0f), Quaternion.identity, new Vector3(-1f, 1f, 1f)),
            Matrix4x4.TRS(new Vector3(0f, 0f, 2048f), Quaternion.Euler(0f, 180f, 0f), new Vector3(-1f, 1f, 1f)),
            Matrix4x4.TRS(new Vector3(0f, 0f, -2048f), Quaternion.Euler(0f, 180f, 0f), new Vector3(-1f, 1f, 1f)),
            Matrix4x4.TRS(new Vector3(-2048f, 0f, -2048f), Quaternion.Euler(0f, 180f, 0f), new Vector3(1f, 1f, 1f)),
            Matrix4x4.TRS(new Vector3(-2048f, 0f, 2048f), Quaternion.Euler(0f, 180f, 0f), new Vector3(1f, 1f, 1f)),
            Matrix4x4.TRS(new Vector3(2048f, 0f, 2048f), Quaternion.Euler(0f, 180f, 0f), new Vector3(1f, 1f, 1f)),
            Matrix4x4.TRS(new Vector3(2048f, 0f, -2048f), Quaternion.Euler(0f, 180f, 0f), new Vector3(1f, 1f, 1f))
        };

        private QuadTree _quadTree;

        private QuadTreeNode[] _fakeNode;

        private TerrainEdge _terrainEdge;

        private QuadTreePrototype[] quadTreePrototypes;

        private CullingGroup treeCullingGroup;

        /// <summary>
        /// Per-prototype lists of tree matrices, shared by all instances; created near the end of
        /// InitQuadTree and reset to null by ClearStaticData.
        /// </summary>
        private static Dictionary<QuadTreePrototype, List<Matrix4x4>> masterTreeList;

        /// <summary>
        /// Static copies of the inspector fields, overwritten from this component in each
        /// OnPreCull.
        /// </summary>
        public static bool g_useComputeBuffers = true;

        public static bool g_useCombinedMesh = true;

        public static int g_minimumInstances = 5;

        public static int g_minimumCombinedVertexCount = 50;

        public static bool g_drawImposters = true;

        public static bool g_enableShadows = true;

        public static float g_shadowCastingDistance = 500f;

        public static bool g_drawGeometryTrees = true;

        public static bool g_useCommandBufferShadows = true;

        public static Plane[] CameraPlanes { get; private set; }

        public static Transform ImposterRoot
        {
            get
            {
                if (_imposterRoot == null)
                {
                    // Created on first access; imposter objects parented under it are
                    // static-batched at the end of InitQuadTree.
                    _imposterRoot = new GameObject("Imposter Root").transform;
                }

                return _imposterRoot;
            }
        }

        private Terrain terrain
        {
            get
            {
                if (_terrain == null)
                {
                    _terrain = Terrain.activeTerrain;
                }

                return _terrain;
            }
        }

        private TerrainGenerator terrainGenerator
        {
            get
            {
                if (_terrainGenerator == null && terrain != null)
                {
                    _terrainGenerator = terrain.GetComponent<TerrainGenerator>();
                }

                return _terrainGenerator;
            }
        }

        /// <summary>
        /// True only for the urbanHighTech biome skin; urban maps skip the fakeNode copies and skip
        /// drawing in OnPreCull.
        /// </summary>
        private bool isUrban
        {
            get
            {
                if (terrainGenerator != null)
                {
                    return terrainGenerator.biome.biomeSkin == Biome.BIOMESKIN.urbanHighTech;
                }

                return false;
            }
        }

        private Camera thisCamera
        {
            get
            {
                if (_thisCamera == null)
                {
                    _thisCamera = GetComponent<Camera>();
                }

                return _thisCamera;
            }
        }

        private Plane[] cameraPlanes
        {
            get
            {
                if (_cameraPlanes == null)
                {
                    _cameraPlanes = new Plane[6];
                }

                return _cameraPlanes;
            }
        }

        public static BTSunlight sunlight
        {
            get
            {
                if (_sunlight == null)
                {
                    _sunlight = UnityEngine.Object.FindObjectOfType<BTSunlight>();
                }

                return _sunlight;
            }
        }

        /// <summary>
        /// Creates the motion vector command buffer once, attaching it to the camera before opaque
        /// image effects, then clears it on every call.
        /// </summary>
        private void TryExecuteBuffer()
        {
            if (treeMotionBuffer == null)
            {
                treeMotionBuffer = new CommandBuffer();
                treeMotionBuffer.name = "Tree Motion Vector Buffer";
                thisCamera.AddCommandBuffer(CameraEvent.BeforeImageEffectsOpaque, treeMotionBuffer);
            }

            treeMotionBuffer.Clear();
        }

        /// <summary>
        /// Resets shared statics and the cached terrain, prototypes and fake nodes of the first
        /// RenderTrees found, so they are rebuilt on next use.
        /// </summary>
        public static void ClearStaticData()
        {
            _imposterRoot = null;
            _sunlight = null;
            masterTreeList = null;
            RenderTrees renderTrees = UnityEngine.Object.FindObjectOfType<RenderTrees>();
            if (!(renderTrees != null))
            {
                return;
            }

            renderTrees._terrain = null;
            renderTrees.quadTreePrototypes = null;
            renderTrees._fakeNode = null;
        }

        /// <summary>
        /// Lazily builds the tree on first access; _quadTree is assigned before InitQuadTree can
        /// return early, so it is not null afterwards even when the terrain has no trees.
        /// </summary>
        private QuadTree quadTree
        {
            get
            {
                if (_quadTree == null)
                {
                    InitQuadTree();
                }

                return _quadTree;
            }
        }

        private QuadTreeNode[] fakeNode
        {
            get
            {
                // Rebuilt when missing or of the wrong size, giving eight empty nodes with default
                // bounds.
                if (_fakeNode == null || _fakeNode.Length != 8)
                {
                    _fakeNode = new QuadTreeNode[8];
                    for (int i = 0; i < 8; i++)
                    {
                        _fakeNode[i] = new QuadTreeNode(default(Bounds));
                    }
                }

                return _fakeNode;
            }
        }

        private TerrainEdge terrainEdge
        {
            get
            {
                if (_terrainEdge == null && Terrain.activeTerrain != null)
                {
                    _terrainEdge = Terrain.activeTerrain.GetComponent<TerrainEdge>();
                }

                return _terrainEdge;
            }
        }

        /// <summary>
        /// Redirects each instance to the last prototype index sharing its prefab, because the
        /// inner loop does not stop at the first match; e.g. prototypes [A, B, A] send an instance
        /// on index 0 to index 2.
        /// </summary>
        private void SanatizeTrees(TreePrototype[] treePrototypes, ref TreeInstance[] treeInstances)
        {
            for (int i = 0; i < treeInstances.Length; i++)
            {
                int prototypeIndex = treeInstances[i].prototypeIndex;
                GameObject prefab = treePrototypes[prototypeIndex].prefab;
                for (int j = 0; j < treePrototypes.Length; j++)
                {
                    if (prefab == treePrototypes[j].prefab)
                    {
                        treeInstances[i].prototypeIndex = j;
                    }
                }
            }
        }

        /// <summary>
        /// Empties each list but keeps the prototype keys, so the lists are reused; masterTreeList
        /// must not be null here.
        /// </summary>
        private static void DictClear()
        {
            foreach (KeyValuePair<QuadTreePrototype, List<Matrix4x4>> item in masterTreeList)
            {
                item.Value.Clear();
            }
        }

        /// <summary>
        /// Appends trsList to the prototype's list, creating the list on first use; needs
        /// masterTreeList to have been created by InitQuadTree.
        /// </summary>
        public static void AddMatrixList(QuadTreePrototype prototype, List<Matrix4x4> trsList)
        {
            List<Matrix4x4> value;
            if (!masterTreeList.TryGetValue(prototype, out value))
            {
                value = new List<Matrix4x4>();
                masterTreeList.Add(prototype, value);
            }

            value.AddRange(trsList);
        }

        private void InitQuadTree()
        {
            // The quad tree is created before the empty check, so a terrain without trees disables
            // this component but still leaves a non-null tree.
            _quadTree = new QuadTree(terrain, maxDepth, ref treeCullingGroup);
            TreeInstance[] treeInstances = terrain.terrainData.treeInstances;
            TreePrototype[] treePrototypes = terrain.terrainData.treePrototypes;
            if (treeInstances.Length == 0)
            {
                base.enabled = false;
                return;
            }

            SanatizeTrees(treePrototypes, ref treeInstances);
            // One prototype per terrain slot; slots with no prefab stay null and are skipped
            // later.
            quadTreePrototypes = new QuadTreePrototype[treePrototypes.Length];
            for (int i = 0; i < quadTreePrototypes.Length; i++)
            {
                if (treePrototypes[i] != null && !(treePrototypes[i].prefab == null))
                {
                    quadTreePrototypes[i] = new QuadTreePrototype(treePrototypes[i]);
                }
            }

            // A TreeContainer supplies precomputed matrices and eight distant copies per tree;
            // without one, matrices are built from the terrain's tree instances.
            TreeContainer treeContainer = terrain.GetComponent<TreeContainer>();
            if (treeContainer != null)
            {
                List<TreeContainer.TreeContainerObject> treeList = treeContainer.treeList;
                for (int j = 0; j < treeContainer.treeList.Count; j++)
                {
                    TreeContainer.TreeContainerObject treeContainerObject = treeList[j];
                    QuadTreePrototype prototype = quadTreePrototypes[treeContainerObject.treeInstance];
                    _quadTree.Insert(prototype, treeContainerObject.trs, treeContainerObject.position,
                        treeContainerObject.rotation, treeContainerObject.lossyScale);
                    for (int k = 0; k < 8; k++)
                    {
                        fakeNode[k].Insert(prototype, treeContainerObject.distantTrs[k],
                            treeContainerObject.distantPosition[k], treeContainerObject.rotation,
                            treeContainerObject.lossyScale);
                    }
                }
            }
            else
            {
                foreach (TreeInstance treeInstance in treeInstances)
                {
                    if (!(treePrototypes[treeInstance.prototypeIndex].prefab == null))
                    {
                        Vector3 position = treeInstance.position;
                        // Instance positions are normalised to the terrain, so each axis is scaled
                        // by terrain size and shifted by its origin; e.g. x 0.5 on a 1000-wide
                        // terrain at origin 0 gives 500.
                        position.x = position.x * terrain.terrainData.size.x + terrain.transform.position.x;
                        position.y = position.y * terrain.terrainData.size.y + terrain.transform.position.y;
                        position.z = position.z * terrain.terrainData.size.z + terrain.transform.position.z;
                        QuadTreePrototype quadTreePrototype = quadTreePrototypes[treeInstance.prototypeIndex];
                        // TreeInstance rotation is in radians, and 57.29578 converts it to degrees
                        // for Quaternion.Euler.
                        Quaternion rotation = Quaternion.Euler(0f, treeInstance.rotation * 57.29578f, 0f);
                        Vector3 scale = new Vector3(treeInstance.widthScale, treeInstance.heightScale,
                            treeInstance.widthScale);
                        Matrix4x4 trs = Matrix4x4.TRS(position, rotation, scale);
                        _quadTree.Insert(quadTreePrototype, trs, position, rotation, scale);
                        if (isUrban)
                        {
                            continue;
                        }

                        for (int m = 0; m < 8; m++)
                        {
                            // Each tree is also placed into fakeNode m at its position moved by
                            // fakeTrs[m], keeping the tree's own rotation and scale.
                            trs = Matrix4x4.TRS(fakeTrs[m].MultiplyPoint(position), rotation, scale);
                            fakeNode[m].Insert(quadTreePrototype, trs, fakeTrs[m].MultiplyPoint(position),
                                rotation, scale);
                        }
                    }
                }
            }

            GameObject stampDecoRoot = null;
            GameObject placedTreesRoot = GameObject.Find("Parent_Placed_Trees");
            // Looks for a StampParent first and, failing that, a direct child of the GAME object
            // named Parent_Stamp_Deco; this path needs a GAME object to exist.
            if (captureGaia)
            {
                StampParent stampParent = UnityEngine.Object.FindObjectOfType<StampParent>();
                if (stampParent != null)
                {
                    stampDecoRoot = stampParent.gameObject;
                }
                else
                {
                    GameObject gameRoot = GameObject.Find("GAME");
                    for (int n = 0; n < gameRoot.transform.childCount; n++)
                    {
                        GameObject child = gameRoot.transform.GetChild(n).gameObject;
                        if (child.name == "Parent_Stamp_Deco")
                        {
                            stampDecoRoot = child;
                            break;
                        }
                    }
                }
            }

            // With no active stamp root and no active placed-trees root, this returns before
            // masterTreeList is created and before any imposter is baked or set up.
            if (stampDecoRoot == null || !stampDecoRoot.activeInHierarchy)
            {
                if (placedTreesRoot == null || !placedTreesRoot.activeInHierarchy)
                {
                    return;
                }
            }

            List<LODGroup> lodGroups = new List<LODGroup>();
            if (stampDecoRoot != null)
            {
                lodGroups.AddRange(stampDecoRoot.GetComponentsInChildren<LODGroup>());
            }

            if (placedTreesRoot != null)
            {
                lodGroups.AddRange(placedTreesRoot.GetComponentsInChildren<LODGroup>());
            }

            // Only objects whose names contain "Tree" or "Bush" are taken; each is matched to an
            // existing prototype by the identity of its LOD0 mesh.
            foreach (LODGroup lodGroup in lodGroups.ToArray())
            {
                string name = lodGroup.gameObject.name;
                if (!name.Contains("Tree") && !name.Contains("Bush"))
                {
                    continue;
                }

                Mesh sharedMesh =
                    lodGroup.GetLODs()[0].renderers[0].GetComponentInChildren<MeshFilter>().sharedMesh;
                QuadTreePrototype matchingPrototype = null;
                for (int prototypeIndex = 0; prototypeIndex < quadTreePrototypes.Length; prototypeIndex++)
                {
                    if (quadTreePrototypes[prototypeIndex] != null && quadTreePrototypes[prototypeIndex].meshes != null &&
                        quadTreePrototypes[prototypeIndex].meshes[0] == sharedMesh)
                    {
                        matchingPrototype = quadTreePrototypes[prototypeIndex];
                        break;
                    }
                }

                if (matchingPrototype == null)
                {
                    // No matching prototype: the array grows by one and a LODGroup-based prototype
                    // is appended, so later objects with the same mesh reuse it.
                    Array.Resize(ref quadTreePrototypes, quadTreePrototypes.Length + 1);
                    matchingPrototype = new QuadTreePrototype(lodGroup);
                    quadTreePrototypes[quadTreePrototypes.Length - 1] = matchingPrototype;
                }

                Matrix4x4 trs = Matrix4x4.TRS(lodGroup.gameObject.transform.position,
                    lodGroup.gameObject.transform.rotation, lodGroup.gameObject.transform.lossyScale);
                _quadTree.Insert(matchingPrototype, trs, lodGroup.gameObject.transform.position,
                    lodGroup.gameObject.transform.rotation, lodGroup.gameObject.transform.lossyScale);
                // The scene copy's parent is deactivated so it stops rendering once the quad tree
                // holds it.
                lodGroup.transform.parent.gameObject.SetActive(false);
            }

            masterTreeList = new Dictionary<QuadTreePrototype, List<Matrix4x4>>();
            if (placedTreesRoot != null)
            {
                placedTreesRoot.SetActive(false);
            }

            // Order matters: imposter textures are baked per prototype before the quad tree and
            // fake nodes set up their imposters, and static batching runs on the finished imposter
            // root.
            RebakeImposters();
            _quadTree.InitializeImposters();
            for (int nodeIndex = 0; nodeIndex < fakeNode.Length; nodeIndex++)
            {
                fakeNode[nodeIndex].SetupImposters();
            }

            StaticBatchingUtility.Combine(ImposterRoot.gameObject);
        }

        /// <summary>
        /// Regenerates imposter textures for every prototype flagged useImposter; does nothing
        /// before prototypes exist.
        /// </summary>
        public void RebakeImposters()
        {
            if (quadTreePrototypes == null)
            {
                return;
            }

            foreach (QuadTreePrototype quadTreePrototype in quadTreePrototypes)
            {
                if (quadTreePrototype != null && quadTreePrototype.useImposter)
                {
                    quadTreePrototype.imposter.GenerateTextures();
                }
            }
        }

        /// <summary>
        /// Runs before this camera culls: with no terrain it releases the culling group and stops,
        /// and urban maps draw nothing here.
        /// </summary>
        private void OnPreCull()
        {
            if (terrain == null)
            {
                if (treeCullingGroup != null)
                {
                    treeCullingGroup.Dispose();
                    treeCullingGroup = null;
                }

                return;
            }

            if (isUrban)
            {
                return;
            }

            sunlight.ClearShadowBuffers();
            g_useComputeBuffers = useComputeBuffers;
            g_useCombinedMesh = useCombinedMesh;
            g_minimumInstances = minimumInstances;
            g_minimumCombinedVertexCount = minimumCombinedVertexCount;
            g_drawImposters = drawImposters;
            g_enableShadows = enableShadows;
            g_shadowCastingDistance = shadowCastingDistance;
            g_drawGeometryTrees = drawGeometryTrees;
            // Command-buffer shadows are forced off each frame whatever the inspector field says.
            g_useCommandBufferShadows = false;
            if (!drawTrees)
            {
                return;
            }

            // Planes come from projection times view, so they are in world space and match the
            // camera's frustum this frame.
            ExtractPlanes(cameraPlanes, thisCamera.projectionMatrix * thisCamera.worldToCameraMatrix);
            CameraPlanes = cameraPlanes;
            if (quadTree == null)
            {
                return;
            }

            // Changing maxDepth in the inspector rebuilds the whole tree on the next frame.
            if (quadTree.maxDepth != maxDepth)
            {
                InitQuadTree();
            }

            // Saves the terrain's distance on the first frame, or whenever it has been raised
            // above zero again, then zeroes it so the terrain draws no trees itself; e.g. 2000 is
            // stored and restored in OnDisable.
            if (prevTreeDist == -1f || terrain.treeDistance > 0f)
            {
                prevTreeDist = terrain.treeDistance;
                terrain.treeDistance = 0f;
            }

            quadTree.ProcessDrawCommands(cameraPlanes, thisCamera.transform.position, distanceRange, thisCamera);
        }

        /// <summary>
        /// Releases the quad tree and culling group, restores the saved tree distance, clears
        /// shared matrix lists, and destroys each prototype's three material variants, its imposter
        /// textures and every cached LOD material.
        /// </summary>
        private void OnDisable()
        {
            if (_quadTree != null)
            {
                _quadTree.Cleanup();
                _quadTree = null;
            }

            if (treeCullingGroup != null)
            {
                treeCullingGroup.Dispose();
                treeCullingGroup = null;
            }

            if (terrain != null && prevTreeDist != -1f)
            {
                terrain.treeDistance = prevTreeDist;
                prevTreeDist = -1f;
            }

            if (masterTreeList != null)
            {
                masterTreeList.Clear();
            }

            if (quadTreePrototypes != null)
            {
                foreach (QuadTreePrototype quadTreePrototype in quadTreePrototypes)
                {
                    for (int j = 0; quadTreePrototype != null && quadTreePrototype.materials != null &&
                                    j < quadTreePrototype.materials.Length;
                         j++)
                    {
                        UnityEngine.Object.DestroyImmediate(quadTreePrototype.materials[j]);
                        UnityEngine.Object.DestroyImmediate(quadTreePrototype.materialsNoInstance[j]);
                        UnityEngine.Object.DestroyImmediate(quadTreePrototype.combinedMaterial[j]);
                    }

                    if (quadTreePrototype != null && quadTreePrototype.imposter != null)
                    {
                        quadTreePrototype.imposter.CleanupTextures();
                    }
                }
            }

            if (QuadTreePrototype.materialDict != null)
            {
                foreach (KeyValuePair<Material, Material> item in QuadTreePrototype.materialDict)
                {
                    UnityEngine.Object.DestroyImmediate(item.Value);
                }

                QuadTreePrototype.materialDict.Clear();
            }
        }

        /// <summary>
        /// Drops references so a later enable rebuilds from scratch; materials are released in
        /// OnDisable.
        /// </summary>
        private void OnDestroy()
        {
            if (treeCullingGroup != null)
            {
                treeCullingGroup.Dispose();
                treeCullingGroup = null;
            }

            quadTreePrototypes = null;
            _terrain = null;
            _fakeNode = null;
        }

        private void OnDrawGizmosSelected()
        {
            if (_quadTree != null)
            {
                quadTree.DrawTreeGizmos();
            }
        }

        /// <summary>
        /// Releases only the culling group; other resources are handled by OnDisable.
        /// </summary>
        public void Dispose()
        {
            if (treeCullingGroup != null)
            {
                treeCullingGroup.Dispose();
                treeCullingGroup = null;
            }
        }
    }
}
