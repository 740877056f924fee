/*
 * Animates an explosion flare drawn by the VFXRenderer on the main camera. PlayExplosion starts a
 * coroutine that sets the flare's brightness and size each frame from two animation curves scaled
 * by multipliers, then turns the flare off once both curves have ended. A new call stops the
 * running coroutine first, so only one run is active, and the flare stays on for the new run to
 * take over.
 */
using UnityEngine;
using System.Collections;

namespace BattleTech.Rendering {
    public class ExplosionFlareControl : MonoBehaviour {

        public Color flareColor = Color.blue;
        public float radiusMultiplier = 1.0f;
        public float intensityMultiplier = 1.0f;
        public float timeMultipler = 1.0f;
        public AnimationCurve radiusCurve;
        public AnimationCurve intensityCurve;

        private IEnumerator activeCoroutine;

        private VFXRenderer _vfxRenderer;
        private VFXRenderer vfxRenderer {
            get {
                // Cached after the first hit; with no main camera this stays null and
                // PlayExplosion does nothing.
                if (_vfxRenderer == null && Camera.main != null) {
                    _vfxRenderer = Camera.main.GetComponent<VFXRenderer>();
                }
                return _vfxRenderer;
            }
        }

        public void PlayExplosion() {
            if (vfxRenderer == null) { return; }

            if (activeCoroutine != null) {
                StopCoroutine(activeCoroutine);
            }

            activeCoroutine = AnimCurveRoutine();
            StartCoroutine(activeCoroutine);
        }

        private IEnumerator AnimCurveRoutine() {

            // The run lasts until the later of the two curves' last keys; each curve needs at
            // least one key, or the index is -1.
            float endTime = Mathf.Max(radiusCurve.keys[radiusCurve.length - 1].time,
                                        intensityCurve.keys[intensityCurve.length - 1].time);

            float currentTime = 0;
            vfxRenderer.drawExplosion = true;
            vfxRenderer.explosionColor = flareColor;
            // Position is read once at the start, so the flare does not follow the object
            // afterwards.
            vfxRenderer.explosionPosition = transform.position;
            while (currentTime < endTime) {
                vfxRenderer.explosionBrightness = intensityCurve.Evaluate(currentTime) * intensityMultiplier;
                vfxRenderer.explosionSize = radiusCurve.Evaluate(currentTime) * radiusMultiplier;

                // timeMultipler scales playback speed: at 2, a curve ending at 1 s finishes in 0.5
                // s.
                currentTime += Time.deltaTime * timeMultipler;
                yield return null;
            }
            vfxRenderer.drawExplosion = false;
            activeCoroutine = null;
        }
    }
}
