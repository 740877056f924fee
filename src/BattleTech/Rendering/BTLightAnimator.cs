/*
 * Plays an AnimationCurve on the BTLight attached to the same object. PlayAnimation restarts a
 * coroutine that enables the light and sets its intensity each frame to the curve value times
 * multiplier, until the time of the curve's last key. The light picks up the new intensity on its
 * next refresh.
 */
using System.Collections;
using UnityEngine;

namespace BattleTech.Rendering {
    public class BTLightAnimator : MonoBehaviour {
        private BTLight _thisLight;
        /// <summary>
        /// Cached on first use and fetched again if the component has been destroyed.
        /// </summary>
        private BTLight thisLight {
            get {
                if (_thisLight == null) {
                    _thisLight = GetComponent<BTLight>();
                }

                return _thisLight;
            }
        }

        public AnimationCurve curve;
        public float multiplier = 1.0f;
        private IEnumerator activeCoroutine;

        public void PlayAnimation() {
            if (this.activeCoroutine != null) {
                this.StopCoroutine(this.activeCoroutine);
            }
            if (!this.gameObject.activeInHierarchy) {
                this.gameObject.SetActive(true);
            }

            this.activeCoroutine = this.AnimateLight();
            this.StartCoroutine(this.activeCoroutine);
        }

        /// <summary>
        /// Acts only while a coroutine reference is held, so once an animation has finished it
        /// leaves the light untouched.
        /// </summary>
        public void StopAnimation() {
            if (this.activeCoroutine != null) {
                this.StopCoroutine(this.activeCoroutine);
                this.thisLight.intensity = 0.0f;
                this.thisLight.enabled = false;
            }
        }

        private void OnDisable() {
            if (this.activeCoroutine != null) {
                this.StopCoroutine(this.activeCoroutine);
            }
        }

        private IEnumerator AnimateLight() {
            if (!this.thisLight.enabled) {
                this.thisLight.enabled = true;
            }
            this.thisLight.RefreshLightSettings(true);

            float t = 0.0f;
            // The duration is the time of the last key. The final value is that key's raw value
            // without the multiplier, and a final value of 0 disables the light.
            float e = this.curve.keys[this.curve.length - 1].time;
            while (t < e) {
                this.thisLight.intensity = this.curve.Evaluate(t) * this.multiplier;
                t += Time.deltaTime;
                yield return null;
            }

            this.thisLight.intensity = this.curve.keys[this.curve.length - 1].value;

            if (this.thisLight.intensity == 0) {
                this.thisLight.enabled = false;
            }

            this.activeCoroutine = null;
        }
    }
}
