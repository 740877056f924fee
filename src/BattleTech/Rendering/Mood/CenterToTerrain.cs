using UnityEngine;

namespace BattleTech.Rendering.Mood {
    /// <summary>
    /// Keeps its object above the terrain under the main camera, height metres over the ground:
    /// the reflection probe follows the player this way instead of covering the whole map.
    /// </summary>
    public class CenterToTerrain : MonoBehaviour {
        public float height = 20f;

        private void LateUpdate() {
            Camera view = Camera.main;
            Terrain terrain = Terrain.activeTerrain;
            if (view == null || terrain == null) {
                return;
            }
            Vector3 position = view.transform.position;
            position.y = terrain.SampleHeight(position) + terrain.transform.position.y + height;
            transform.position = position;
        }
    }
}
