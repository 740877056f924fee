using UnityEngine;
using BattleTech.Rendering.UrbanWarfare;

namespace BattleTech
{
    /// <summary>
    /// Parent of the ground plate slot grid; it also runs in the editor.
    /// </summary>
    [ExecuteInEditMode]
    public class GroundPlateSlotParentComponent : MonoBehaviour
    {
        public GroundPlateSlotComponent groundPlateSlotPrefab;

        // * ADDING GROUND PLATE HEIGHT TEXTURE BUILDER TO GRID PARENT
        // for urban combat - need to know how high the buildings are so we can get realistic LOS, but we don't need to 
        // cache it in the scene file since we can always get it from the ground plates on load
        private void Awake()
        {
            // Added only in play mode, so the editor never stores a height texture in the scene;
            // the null check avoids a second copy.
            if (Application.isPlaying && GetComponent<GroundPlateHeightTexture>() == null)
            {
                this.gameObject.AddComponent<GroundPlateHeightTexture>();
            }
        }

        public void ResetGroundPlateSlotGrid()
        {
        }

        public void RefreshGroundPlateSlotGrid()
        {
        }

        /// <summary>
        /// Grid position (2, 5) gives "GroundPlateSlot_2_5".
        /// </summary>
        private static string GetSlotName(int xIndex, int yIndex)
        {
            return string.Format("GroundPlateSlot_{0}_{1}", xIndex, yIndex);
        }

        public void LoadGroundPlateMapLayout(GroundPlateMapLayout groundPlateMapLayout)
        {
        }
    }
}
