using UnityEngine;

namespace BattleTech.Rendering
{
    /// <summary>
    /// Drives the jump glow on the ship's renderers: the space controller sets jump (0 to 1) every
    /// frame and each child renderer's material gets it as _JumpGlow.
    /// </summary>
    public class SimJumpGlow : MonoBehaviour
    {
        public float jump;

        private Renderer[] renderers;

        private void Awake()
        {
            renderers = GetComponentsInChildren<Renderer>();
        }

        private void LateUpdate()
        {
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].material.SetFloat("_JumpGlow", jump);
            }
        }
    }
}
