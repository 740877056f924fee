using System.Collections.Generic;
using UnityEngine;

namespace CustomUnits
{
    /// <summary>
    /// Drives one damage effect on a mech: an animated object (AnimController with its Animator)
    /// and the effect meshes it fades. The alpha rises to 1 while running; after ShutDown it falls
    /// to 0, then the meshes are removed and the animator stops. Counts as false once its object
    /// is gone.
    /// </summary>
    public class CustomVFXAnimator
    {
        public Transform AnimController;
        public Animator Animator;
        public List<Renderer> FXMeshes = new List<Renderer>();
        /// <summary>x is the current alpha, y the target alpha.</summary>
        public Vector4 FXAlpha = new Vector4(0f, 1f, 0f, 0f);
        public float fadeSpeed = 1f;

        private MaterialPropertyBlock block;

        public CustomVFXAnimator(Transform animController, IEnumerable<Renderer> meshes)
        {
            AnimController = animController;
            Animator = animController != null ? animController.GetComponent<Animator>() : null;
            if (meshes != null)
            {
                FXMeshes.AddRange(meshes);
            }
        }

        public static implicit operator bool(CustomVFXAnimator animator)
        {
            return animator != null && animator.AnimController != null;
        }

        public void Update()
        {
            FXAlpha.x = Mathf.MoveTowards(FXAlpha.x, FXAlpha.y, fadeSpeed * Time.deltaTime);
            FXMeshes.RemoveAll(mesh => mesh == null);
            if (block == null)
            {
                block = new MaterialPropertyBlock();
            }
            block.SetFloat("_FXAlpha", FXAlpha.x);
            foreach (Renderer mesh in FXMeshes)
            {
                mesh.SetPropertyBlock(block);
            }
            if (FXAlpha.y <= 0f && FXAlpha.x <= 0f)
            {
                foreach (Renderer mesh in FXMeshes)
                {
                    Object.Destroy(mesh.gameObject);
                }
                FXMeshes.Clear();
                if (Animator != null)
                {
                    Animator.enabled = false;
                }
            }
        }

        public void ShutDown()
        {
            FXAlpha.y = 0f;
        }
    }
}
