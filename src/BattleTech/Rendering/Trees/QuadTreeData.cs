using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering.Trees
{
    /// <summary>
    /// The instances of one prototype in one leaf of the tree grid, in instancing batches of at
    /// most QuadTreeArray.maxCount, drawn with the mesh of the level of detail for their distance.
    /// </summary>
    internal class QuadTreeData
    {
        internal QuadTreePrototype prototype;
        internal List<QuadTreeArray> arrays = new List<QuadTreeArray>();
        internal List<QuadTreeTransform> transforms = new List<QuadTreeTransform>();

        internal QuadTreeData(QuadTreePrototype prototype)
        {
            this.prototype = prototype;
        }

        internal void Insert(Matrix4x4 trs, Vector3 pos, Quaternion rot, Vector3 scale)
        {
            if (arrays.Count == 0 || !arrays[arrays.Count - 1].Add(trs))
            {
                QuadTreeArray array = new QuadTreeArray();
                array.Add(trs);
                arrays.Add(array);
            }
            transforms.Add(new QuadTreeTransform(pos, rot, scale));
        }

        /// <summary>
        /// Draws the batches with the mesh of band boundsDrawType (clamped to the levels the
        /// prototype has). Past the draw range only imposters are drawn, by DrawImposters.
        /// </summary>
        internal void ProcessDrawCommands(float dt, float normalizedDistance, int boundsDrawType, Camera thisCamera, float distanceRange)
        {
            if (normalizedDistance > 1f || prototype.meshes == null || prototype.lodLevels <= 0)
            {
                return;
            }
            int lod = Mathf.Clamp(boundsDrawType, 0, prototype.lodLevels - 1);
            Mesh mesh = prototype.meshes[lod];
            Material material = prototype.materials != null && lod < prototype.materials.Length ? prototype.materials[lod] : null;
            if (mesh == null || material == null)
            {
                return;
            }
            for (int i = 0; i < arrays.Count; i++)
            {
                Graphics.DrawMeshInstanced(mesh, 0, material, arrays[i].trsList.ToArray(), arrays[i].count);
            }
        }

        internal void DrawImposters(Matrix4x4 trs, Camera thisCamera)
        {
            if (!prototype.useImposter || prototype.imposter == null || prototype.imposter.imposterMaterial == null || prototype.meshes == null || prototype.meshes.Length == 0)
            {
                return;
            }
            for (int i = 0; i < arrays.Count; i++)
            {
                Graphics.DrawMeshInstanced(prototype.meshes[prototype.meshes.Length - 1], 0, prototype.imposter.imposterMaterial, arrays[i].trsList.ToArray(), arrays[i].count);
            }
        }

        internal void SetupImposters()
        {
            if (prototype.useImposter && prototype.imposter != null && !prototype.imposter.TextureCreated())
            {
                prototype.imposter.GenerateTextures();
            }
        }

        internal void Cleanup()
        {
            arrays.Clear();
            transforms.Clear();
        }
    }
}
