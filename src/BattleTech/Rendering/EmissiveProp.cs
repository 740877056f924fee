/*
 * Sets an emissive colour on this object's renderer through a per-renderer property block, which
 * leaves the shared material unchanged, and in the editor keeps reflection probes up to date.
 * OnEnable and each inspector edit push the colour. Outside play mode, an edit re-renders every
 * active realtime probe in the scene. Outside play mode, Update also re-renders the assigned probe
 * and turns the object to face the target.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering {
    [ExecuteInEditMode]
    public class EmissiveProp : MonoBehaviour {
        /// <summary>
        /// The HDR picker allows brightness above 1, up to 8.
        /// </summary>
        [ColorUsage(true, true, 0, 8, 0.125f, 3)]
        public Color emissiveColor = Color.black;

        private MaterialPropertyBlock mpb;

        private Renderer r;

        public ReflectionProbe probe;

        public Transform target;

        private void OnEnable() {
            OnValidate();
        }

        private void OnValidate() {
            if (mpb == null) {
                mpb = new MaterialPropertyBlock();
            }

            if (r == null) {
                r = GetComponent<Renderer>();
            }

            mpb.SetColor("_EmissionColor", emissiveColor);
            r.SetPropertyBlock(mpb);

            if (!Application.isPlaying) {
                foreach (ReflectionProbe reflectionProbe in FindObjectsOfType<ReflectionProbe>()) {
                    if (reflectionProbe.mode == ReflectionProbeMode.Realtime && reflectionProbe.isActiveAndEnabled) {
                        reflectionProbe.RenderProbe();
                    }
                }
            }
        }

        private void Update() {
            if (!Application.isPlaying) {
                if (probe != null && probe.isActiveAndEnabled) {
                    probe.RenderProbe();
                }

                if (target != null) {
                    gameObject.transform.LookAt(target);
                }
            }
        }
    }
}
