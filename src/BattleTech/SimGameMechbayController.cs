using BattleTech.Rendering;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// The mech bay room: four reference cameras (with their turn and zoom around the mech) and the
    /// bay lights, which dim and turn with the room.
    /// </summary>
    public class SimGameMechbayController : MonoBehaviour
    {
        public Camera mechCamera0;
        public Camera mechCamera1;
        public Camera mechCamera2;
        public Camera mechCamera3;
        public float camera0rotation;
        public float camera1rotation;
        public float camera2rotation;
        public float camera3rotation;
        public float camera0zoom = 1f;
        public float camera1zoom = 1f;
        public float camera2zoom = 1f;
        public float camera3zoom = 1f;
        public BTLight[] bayLights = new BTLight[0];
        public Transform lightRig;
        public float lightRotationSpeed = 30f;

        private float[] baseIntensities;
        private bool rotating;

        /// <summary>Scales every bay light to brightness (0..1) of its own intensity.</summary>
        public void SetLightBrightness(float brightness)
        {
            if (baseIntensities == null || baseIntensities.Length != bayLights.Length)
            {
                baseIntensities = new float[bayLights.Length];
                for (int i = 0; i < bayLights.Length; i++)
                {
                    baseIntensities[i] = bayLights[i] != null ? bayLights[i].intensity : 0f;
                }
            }
            for (int i = 0; i < bayLights.Length; i++)
            {
                if (bayLights[i] != null)
                {
                    bayLights[i].intensity = baseIntensities[i] * Mathf.Clamp01(brightness);
                }
            }
        }

        public void SetLightRotation(bool rotate)
        {
            rotating = rotate;
        }

        private void Update()
        {
            if (rotating && lightRig != null)
            {
                lightRig.Rotate(Vector3.up, lightRotationSpeed * Time.deltaTime);
            }
        }
    }
}
