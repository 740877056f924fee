/*
 * Records one material position on a mesh renderer, as the renderer plus an index into its shared
 * material array, so that a replacement material can go into exactly that position. The static
 * names are material names that other code compares against; GroundPlateComponent uses the plaza
 * name to find these slots.
 */
using System;

namespace BattleTech
{
    [Serializable]
    public class DynamicMaterialSlot
    {
        public string meshRendererName;

        /// <summary>
        /// The default -1 means no position has been assigned yet. SetMaterial needs a valid index
        /// into the renderer's shared materials before it is called.
        /// </summary>
        public int materialIndex = -1;

        [fastJSON.JsonIgnore]
        public static readonly string DynamicMaterialIdentifier = "envMtlGrpl_plaza";

        [fastJSON.JsonIgnore]
        public static readonly string GrassMaterial = "urbMtlGrpl_grass";

        [fastJSON.JsonIgnore]
        public static readonly string TreeMaterial = "urbMtlGrpl_grassTrees";

        [fastJSON.JsonIgnore]
        public static readonly string OldTreeMaterial = "_TEST_envMtlGrpl_trees";

        [fastJSON.JsonIgnore]
        public static readonly string OldRoughMaterial = "_TEST_envMtlGrpl_rough";

        [fastJSON.JsonIgnore]
        public static readonly string JunkyardMaterial = "urbMatGrpl_deso_junkyard";

        [fastJSON.JsonIgnore]
        public static readonly string DesoPlazaMaterial = "urbMatGrpl_deso_plaza";

        public UnityEngine.MeshRenderer meshRenderer;

        /// <summary>
        /// Gets the shared material array, replaces one entry and assigns the whole array back,
        /// because Unity applies a change only when sharedMaterials is set.
        /// </summary>
        internal void SetMaterial(UnityEngine.Material newMaterialSelection)
        {
            UnityEngine.Material[] materials = meshRenderer.sharedMaterials;
            materials[materialIndex] = newMaterialSelection;
            meshRenderer.sharedMaterials = materials;
        }
    }
}
