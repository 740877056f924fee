/*
 * Turns a terrain tree prototype or a scene LODGroup into per-LOD arrays of meshes, offsets and
 * three material variants that the quad tree renderer draws with. Each LOD gets an instanced
 * material, a non-instanced copy and a copy switched to the BT_Vegetation_Combine shader, all
 * tagged with an _LOD keyword and a _Size value. The LOD0 mesh height decides shadow casting and
 * whether a QuadTreeImposter is built. Materials made through GetLodMaterial live in the static
 * materialDict until ClearStaticData or RenderTrees.OnDisable destroys them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering.Trees
{
    public class QuadTreePrototype
    {
        /// <summary>
        /// Thresholds are compared strictly against the LOD0 mesh bounds height in both
        /// constructors, so a tree exactly 3 units tall casts no shadow and one exactly 5 tall gets
        /// no imposter.
        /// </summary>
        private static readonly float minShadowSize = 3f;
        private static readonly float minImposterSize = 5f;

        /// <summary>
        /// Shared by every prototype: maps a source material to its BT_Vegetation copy, and the
        /// values belong to this dictionary until ClearStaticData or RenderTrees.OnDisable destroys
        /// them.
        /// </summary>
        public static Dictionary<Material, Material> materialDict = new Dictionary<Material, Material>();

        private static Shader _lodShader;

        private static Shader _combineShader;

        /// <summary>
        /// Found by name on first use and cached; while the lookup yields null, each later access
        /// repeats the search.
        /// </summary>
        private static Shader lodShader
        {
            get
            {
                if (_lodShader == null)
                {
                    _lodShader = Shader.Find("BT_Vegetation");
                }

                return _lodShader;
            }
        }

        private static Shader combinedShader
        {
            get
            {
                if (_combineShader == null)
                {
                    _combineShader = Shader.Find("BT_Vegetation_Combine");
                }

                return _combineShader;
            }
        }

        public bool useImposter { get; private set; }

        public string name { get; private set; }

        public ShadowCastingMode castingMode { get; private set; }

        public Mesh[] meshes { get; private set; }

        /// <summary>
        /// World positions of each LOD's first renderer, index-aligned with meshes and the material
        /// arrays.
        /// </summary>
        public Vector3[] offsets { get; private set; }

        public Material[] materials { get; private set; }

        /// <summary>
        /// Same index as materials but with GPU instancing off; GetMaterial also rebuilds a missing
        /// instanced material from it.
        /// </summary>
        public Material[] materialsNoInstance { get; private set; }

        public Material[] combinedMaterial { get; private set; }

        /// <summary>
        /// Assigned only when useImposter is true, otherwise it stays null.
        /// </summary>
        public QuadTreeImposter imposter { get; }

        /// <summary>
        /// Returns the cached BT_Vegetation copy for mat, creating and registering one on the first
        /// request for that key; a nulled dictionary is recreated first.
        /// </summary>
        public Material GetLodMaterial(Material mat)
        {
            if (materialDict == null)
            {
                materialDict = new Dictionary<Material, Material>();
            }

            if (!materialDict.TryGetValue(mat, out var value))
            {
                value = new Material(mat);
                value.shader = lodShader;
                materialDict.Add(mat, value);
            }

            return value;
        }

        /// <summary>
        /// Largest half-extent of the LOD0 bounds, e.g. extents (1, 4, 1.5) give 4; -1 when there
        /// is no array or no first mesh.
        /// </summary>
        public float MaxBounds
        {
            get
            {
                if (meshes == null || meshes[0] == null)
                {
                    return -1f;
                }

                return Mathf.Max(meshes[0].bounds.extents.x, meshes[0].bounds.extents.y,
                    meshes[0].bounds.extents.z);
            }
        }

        /// <summary>
        /// Number of LOD slots, or -1 before the meshes array exists.
        /// </summary>
        public int lodLevels
        {
            get
            {
                if (meshes == null)
                {
                    return -1;
                }

                return meshes.Length;
            }
        }

        public QuadTreePrototype(TreePrototype treePrototype)
        {
            name = treePrototype.prefab.name;
            LODGroup lodGroup = treePrototype.prefab.GetComponent<LODGroup>();
            if (lodGroup == null)
            {
                Debug.LogError("Tree " + treePrototype.prefab.name + " is missing a LOD Group!");
            }

            // Without an LOD group, the first MeshFilter and Renderer found under the prefab
            // become a single LOD 0.
            if (lodGroup == null)
            {
                meshes = new Mesh[1];
                offsets = new Vector3[1];
                materials = new Material[1];
                materialsNoInstance = new Material[1];
                combinedMaterial = new Material[1];
                meshes[0] = treePrototype.prefab.GetComponentInChildren<MeshFilter>().sharedMesh;
                offsets[0] = treePrototype.prefab.GetComponentInChildren<Renderer>().transform.position;
                materials[0] = new Material(treePrototype.prefab.GetComponentInChildren<Renderer>().sharedMaterial);
                materials[0].EnableKeyword("_LOD0");
                materials[0].enableInstancing = true;
                materials[0].SetFloat("_Size", meshes[0].bounds.size.y);
                materialsNoInstance[0] = new Material(materials[0]);
                materialsNoInstance[0].enableInstancing = false;
                combinedMaterial[0] = new Material(materials[0]);
                combinedMaterial[0].shader = combinedShader;
                combinedMaterial[0].enableInstancing = false;
            }
            else
            {
                meshes = new Mesh[lodGroup.lodCount];
                offsets = new Vector3[lodGroup.lodCount];
                materials = new Material[lodGroup.lodCount];
                materialsNoInstance = new Material[lodGroup.lodCount];
                combinedMaterial = new Material[lodGroup.lodCount];
                // Each level uses the first renderer of that LOD, and the keyword is "_LOD" plus
                // the index, so the third level gets _LOD2; _Size uses the LOD0 height for every
                // level.
                LOD[] lods = lodGroup.GetLODs();
                for (int i = 0; i < lodGroup.lodCount; i++)
                {
                    meshes[i] = lods[i].renderers[0].GetComponentInChildren<MeshFilter>().sharedMesh;
                    offsets[i] = lods[i].renderers[0].transform.position;
                    // The renderer's material is copied, then swapped for a BT_Vegetation copy
                    // held in materialDict, so the per-LOD keywords are set on that cached copy.
                    Material mat = new Material(lods[i].renderers[0].sharedMaterial);
                    mat = GetLodMaterial(mat);
                    materials[i] = mat;
                    materials[i].EnableKeyword("_LOD" + i);
                    materials[i].SetFloat("_Size", meshes[0].bounds.size.y);
                    materials[i].enableInstancing = true;
                    materialsNoInstance[i] = new Material(materials[i]);
                    materialsNoInstance[i].enableInstancing = false;
                    combinedMaterial[i] = new Material(materials[i]);
                    combinedMaterial[i].shader = combinedShader;
                    combinedMaterial[i].enableInstancing = false;
                }
            }

            // Example: a height of 4 turns shadows on but builds no imposter; a height of 6 gives
            // both.
            float y = meshes[0].bounds.size.y;
            castingMode =
                (y > minShadowSize) ? ShadowCastingMode.On : ShadowCastingMode.Off;
            useImposter = y > minImposterSize;
            // Trees too small for an imposter that have an LOD group get _NO_IMPOSTER on all three
            // variants; the single-mesh path gets no such keyword.
            if (!useImposter && lodGroup != null)
            {
                for (int j = 0; j < lodGroup.lodCount; j++)
                {
                    materials[j].EnableKeyword("_NO_IMPOSTER");
                    materials[j].SetFloat("_Size", y);
                    materialsNoInstance[j].EnableKeyword("_NO_IMPOSTER");
                    materialsNoInstance[j].SetFloat("_Size", y);
                    combinedMaterial[j].EnableKeyword("_NO_IMPOSTER");
                    combinedMaterial[j].SetFloat("_Size", y);
                }
            }

            if (useImposter)
            {
                imposter = new QuadTreeImposter(meshes[0], materials[0]);
            }
        }

        /// <summary>
        /// Gives the instanced material for an LOD index; if that slot compares equal to null, as a
        /// destroyed Unity object does, a new instanced copy is made from the non-instanced
        /// variant. The index must be below lodLevels.
        /// </summary>
        public Material GetMaterial(int index)
        {
            if (materials[index] == null)
            {
                materials[index] = new Material(materialsNoInstance[index]);
                materials[index].enableInstancing = true;
            }

            return materials[index];
        }

        /// <summary>
        /// For LODGroups found in the scene: unlike the other constructor, each renderer's material
        /// keeps its own shader and instancing flag, and no _NO_IMPOSTER keyword is added.
        /// </summary>
        public QuadTreePrototype(LODGroup treeLodGroup)
        {
            name = treeLodGroup.gameObject.name;
            meshes = new Mesh[treeLodGroup.lodCount];
            offsets = new Vector3[treeLodGroup.lodCount];
            materials = new Material[treeLodGroup.lodCount];
            materialsNoInstance = new Material[treeLodGroup.lodCount];
            combinedMaterial = new Material[treeLodGroup.lodCount];
            LOD[] lods = treeLodGroup.GetLODs();
            for (int i = 0; i < treeLodGroup.lodCount; i++)
            {
                meshes[i] = lods[i].renderers[0].GetComponentInChildren<MeshFilter>().sharedMesh;
                offsets[i] = lods[i].renderers[0].transform.position;
                materials[i] = new Material(lods[i].renderers[0].sharedMaterial);
                materials[i].EnableKeyword("_LOD" + i);
                materials[i].SetFloat("_Size", meshes[0].bounds.size.y);
                materialsNoInstance[i] = new Material(materials[i]);
                materialsNoInstance[i].enableInstancing = false;
                combinedMaterial[i] = new Material(materials[i]);
                combinedMaterial[i].shader = combinedShader;
                combinedMaterial[i].enableInstancing = false;
            }

            float y = meshes[0].bounds.size.y;
            castingMode =
                (y > minShadowSize) ? ShadowCastingMode.On : ShadowCastingMode.Off;
            useImposter = y > minImposterSize;
            if (useImposter)
            {
                imposter = new QuadTreeImposter(meshes[0], materials[0]);
            }
        }

        /// <summary>
        /// Destroys every cached LOD material at once and empties the dictionary, which stays
        /// usable for later prototypes.
        /// </summary>
        public static void ClearStaticData()
        {
            if (materialDict != null)
            {
                foreach (KeyValuePair<Material, Material> item in materialDict)
                {
                    Object.DestroyImmediate(item.Value);
                }

                materialDict.Clear();
            }
        }
    }
}
