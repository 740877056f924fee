using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering {
    /// <summary>
    /// Sits on the main camera and draws the effects that need a pass of their own: the laser beams
    /// registered in laserRenderers and one screen-wide explosion flare.
    /// </summary>
    public class VFXRenderer : MonoBehaviour {
        private static VFXRenderer instance;

        public static bool HasInstance {
            get { return instance != null; }
        }

        public static VFXRenderer Instance {
            get { return instance; }
        }

        public List<LineRenderer> laserRenderers = new List<LineRenderer>();

        public bool drawExplosion;
        public Color explosionColor = Color.white;
        public Vector3 explosionPosition;
        public float explosionBrightness;
        public float explosionSize;

        private void OnEnable() {
            instance = this;
        }

        private void OnDisable() {
            if (instance == this) {
                instance = null;
            }
        }

        /// <summary>Beams whose object has been destroyed are dropped before the frame's draw.</summary>
        private void OnPreRender() {
            laserRenderers.RemoveAll(beam => beam == null);
            Shader.SetGlobalFloat("_BT_ExplosionBrightness", drawExplosion ? explosionBrightness : 0f);
            Shader.SetGlobalVector("_BT_ExplosionPosition", new Vector4(explosionPosition.x, explosionPosition.y, explosionPosition.z, explosionSize));
            Shader.SetGlobalColor("_BT_ExplosionColor", explosionColor);
        }
    }
}
