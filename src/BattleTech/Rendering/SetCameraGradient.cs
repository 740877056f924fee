/*
 * Assigns this component's gradient texture to the main camera's BTPostProcess while enabled, and
 * sets it to null when disabled.
 */
using UnityEngine;

namespace BattleTech.Rendering
{
    public class SetCameraGradient : MonoBehaviour
    {
        public Texture2D gradientTex;

        private void OnEnable()
        {
            if (Camera.main == null)
            {
                return;
            }

            Camera.main.GetComponent<BTPostProcess>().gradientTex = this.gradientTex;
        }

        private void OnDisable()
        {
            if (Camera.main == null)
            {
                return;
            }

            // Writes null instead of restoring any texture that was there before.
            Camera.main.GetComponent<BTPostProcess>().gradientTex = null;
        }
    }
}
