/*
 * Gathers the renderers of a mech, building or whitebox object whose shaders are accepted, and
 * caches each with a shader pass so ElementManager can redraw them into its creep target.
 * RefreshCache builds the cache on enable when it is empty, and OnDisable clears it, so each
 * enable cycle rebuilds it from the current hierarchy. Registration with ElementManager happens
 * only in play mode. isBuilding and isSelected decide at record time whether a building's entries
 * are drawn.
 */
namespace BattleTech.Rendering.UI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using BattleTech.Rendering.UrbanWarfare;
    using ZENVORIA;

    [ExecuteInEditMode]
    public class UICreep : MonoBehaviour
    {
        /// <summary>
        /// Snapshot of one renderer: its first shared material, plus its material count, which is
        /// used as the number of submeshes to draw with that one material and pass.
        /// </summary>
        [Serializable]
        public class RenderCacheObject
        {
            public Renderer renderer { get; private set; }
            public int pass { get; private set; }
            public Material material { get; private set; }
            public int numSubmesh { get; private set; }

            public RenderCacheObject(Renderer newRenderer, int newPass)
            {
                renderer = newRenderer;
                pass = newPass;
                material = newRenderer.sharedMaterial;
                numSubmesh = newRenderer.sharedMaterials.Length;
            }
        }

        /// <summary>
        /// Filled by RefreshCache and read by ElementManager on every command-buffer rebuild.
        /// </summary>
        public List<RenderCacheObject> renderCache = new List<RenderCacheObject>();

        /// <summary>
        /// When useBakedRenderers is set and this array is non-empty, these renderers replace the
        /// hierarchy search entirely.
        /// </summary>
        public MeshRenderer[] bakedMeshRenderers;

        public bool useBakedRenderers;

        private Bounds creepBounds = new Bounds();

        private bool creepAdded;

        public bool isBuilding;

        public bool isSelected;

        private void Awake()
        {
            this.creepAdded = false;
        }

        /// <summary>
        /// Accepts only the mech, standard, urban building and whitebox shaders, matched by exact
        /// name. The pass is 1 for the whitebox shader and 5 otherwise, and it is set to 5 even
        /// when the shader is rejected. For example, Urban/Urban Building yields pass 5 and
        /// Custom/WorldUVShader yields pass 1.
        /// </summary>
        private bool CheckShader(Shader shader, out int pass)
        {
            bool isMech = shader.name == "BattleTech Mech Standard";
            bool isMap = shader.name == "BattleTech Standard" || shader.name == "Urban/Urban Building";
            bool isWhiteBox = shader.name == "Custom/WorldUVShader";

            pass = 5;
            if (isWhiteBox)
            {
                pass = 1;
            }

            return isMech || isMap || isWhiteBox;
        }

        /// <summary>
        /// Clears the cache and rebuilds it from the hierarchy. Every candidate must pass
        /// CheckShader, and mesh renderers also need a MeshFilter holding a mesh.
        /// </summary>
        public void RefreshCache()
        {
            renderCache.Clear();

            // The baked path returns early, so none of the searches below run; baked renderers
            // must be active and have a material.
            if (useBakedRenderers && bakedMeshRenderers.Length > 0)
            {
                for (int i = 0; i < bakedMeshRenderers.Length; i++)
                {
                    MeshRenderer thisRenderer = bakedMeshRenderers[i];

                    int pass;
                    if (thisRenderer != null && thisRenderer.gameObject.activeInHierarchy && thisRenderer.sharedMaterial != null && CheckShader(thisRenderer.sharedMaterial.shader, out pass))
                    {
                        MeshFilter thisFilterer = thisRenderer.GetComponent<MeshFilter>();
                        if (thisFilterer == null || thisFilterer.sharedMesh == null)
                            continue;

                        renderCache.Add(new RenderCacheObject(thisRenderer, pass));
                    }
                }

                return;
            }

            // aggregate bounds from skinned mesh renderers
            var buildingSkinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>(true);
            // Skinned renderers count only if active and enabled at refresh time, even though the
            // search includes inactive children.
            for (int i = 0; i < buildingSkinnedMeshRenderers.Length; i++)
            {
                SkinnedMeshRenderer skinnedMeshRenderer = buildingSkinnedMeshRenderers[i];

                int pass;
                if (skinnedMeshRenderer.sharedMaterial != null && CheckShader(skinnedMeshRenderer.sharedMaterial.shader, out pass) && skinnedMeshRenderer.gameObject.activeInHierarchy && skinnedMeshRenderer.enabled)
                {
                    renderCache.Add(new RenderCacheObject(skinnedMeshRenderer, pass));
                    creepBounds.Encapsulate(skinnedMeshRenderer.sharedMesh.bounds);
                }
            }

            LODGroup[] lodGroups = null;
            lodGroups = GetComponentsInChildren<LODGroup>();
            if (lodGroups != null)
            {
                for (int i = 0; i < lodGroups.Length; i++)
                {
                    LODGroup lodGroup = lodGroups[i];

                    // Only the highest-detail level of each LOD group is used, and renderers
                    // carrying a destructible marked flimsy are excluded.
                    LOD[] lods = lodGroup.GetLODs();

                    // get LOD0
                    if (lods.Length > 0)
                    {
                        LOD lodZero = lods[0];
                        for (int j = 0; j < lodZero.renderers.Length; j++)
                        {
                            Renderer lodZeroRenderer = lodZero.renderers[j];
                            if (lodZeroRenderer == null)
                                continue;

                            int pass;

                            DestructibleObject destructibleObject = lodZeroRenderer.GetComponent<DestructibleObject>();
                            bool isFlimsy = false;
                            if (destructibleObject != null)
                            {
                                isFlimsy = destructibleObject.isFlimsy;
                            }

                            if (CheckShader(lodZeroRenderer.sharedMaterial.shader, out pass) && !isFlimsy)
                            {
                                MeshFilter thisFilterer = lodZeroRenderer.GetComponent<MeshFilter>();
                                if (thisFilterer == null || thisFilterer.sharedMesh == null)
                                    continue;

                                renderCache.Add(new RenderCacheObject(lodZeroRenderer, pass));
                                creepBounds.Encapsulate(thisFilterer.sharedMesh.bounds);
                            }
                        }
                    }
                }
            }

            // Only when nothing else matched is the whole-building object of a
            // DestructibleUrbanBuilding searched as a fallback.
            if (renderCache.Count == 0)
            {
                DestructibleUrbanBuilding destructible = GetComponent<DestructibleUrbanBuilding>();
                if (destructible != null)
                {
                    var renderers = destructible.buildingWholeGameObject.GetComponentsInChildren<Renderer>();
                    for (int i = 0; i < renderers.Length; i++)
                    {
                        Renderer thisRenderer = renderers[i];

                        int pass;
                        if (CheckShader(thisRenderer.sharedMaterial.shader, out pass))
                        {
                            MeshFilter thisFilterer = thisRenderer.GetComponent<MeshFilter>();
                            if (thisFilterer == null || thisFilterer.sharedMesh == null)
                                continue;

                            renderCache.Add(new RenderCacheObject(thisRenderer, pass));
                            creepBounds.Encapsulate(thisFilterer.sharedMesh.bounds);
                        }
                    }
                }
            }

            // Mechs also add every active child MeshRenderer, independently of the entries already
            // gathered.
            if (GetComponent<MechRepresentation>() != null)
            {
                var meshRenderers = this.gameObject.GetComponentsInChildren<MeshRenderer>();
                for (int j = 0; j < meshRenderers.Length; j++)
                {
                    MeshRenderer meshRenderer = meshRenderers[j];

                    int pass;
                    if (meshRenderer != null && meshRenderer.gameObject.activeInHierarchy && meshRenderer.sharedMaterial != null && CheckShader(meshRenderer.sharedMaterial.shader, out pass))
                    {
                        MeshFilter thisFilterer = meshRenderer.GetComponent<MeshFilter>();
                        if (thisFilterer == null || thisFilterer.sharedMesh == null)
                            continue;

                        renderCache.Add(new RenderCacheObject(meshRenderer, pass));
                    }
                }
            }
        }

        /// <summary>
        /// Changes only the flag; ElementManager reads it when it next records its command buffer,
        /// so selection is not visible before that rebuild.
        /// </summary>
        public void Select(bool val)
        {
            isSelected = val;
        }

        /// <summary>
        /// ExecuteInEditMode makes this run in the editor too, where the cache is built but nothing
        /// is registered.
        /// </summary>
        private void OnEnable()
        {
            creepBounds = new Bounds();

            if (renderCache.Count == 0)
            {
                RefreshCache();
            }

            if (!this.creepAdded && Application.isPlaying)
            {
                this.creepAdded = ElementManager.Instance.Add(this);
            }
        }

        /// <summary>
        /// Clearing the cache here forces a fresh RefreshCache on the next enable.
        /// </summary>
        private void OnDisable()
        {
            if (this.creepAdded)
            {
                ElementManager.Instance.Remove(this);
                this.creepAdded = false;
            }

            renderCache.Clear();
        }
    }
}
