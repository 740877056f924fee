/*
 * Image effect that shrinks the camera depth texture with a compute shader into a target one
 * sixteenth of the source size on each side, then blits that target to the screen through a hidden
 * material. OnRenderImage copies the source unchanged when no compute shader or kernel is
 * available. Otherwise it sizes the target with SetRT, binds depth and output, dispatches the
 * kernel and draws with material pass 1. The target and the material are created on first use and
 * released in OnDisable.
 */
using BattleTech.Rendering;
using UnityEngine;

namespace BattleTech.Rendering {
    [ExecuteInEditMode]
    public class DepthDownsampleTest : MonoBehaviour {

        public ComputeShader depthCompute;

        private Material _depthDownsampleMaterial;
        private Material depthDownsampleMaterial {
            get {
                if (_depthDownsampleMaterial == null) {
                    _depthDownsampleMaterial = new Material(Shader.Find("Hidden/BT-DepthDownsample"));
                }
                return _depthDownsampleMaterial;
            }
        }

        /// <summary>
        /// Pixels per tile side: a 1920x1080 source gives a 120x68 target, since 1080 / 16 = 67.5
        /// rounds up.
        /// </summary>
        private static readonly float tileSize = 16f;

        private RenderTexture downsampleRT;

        private int _kernel = -1;
        private int kernel {
            get {
                // -1 means "not looked up yet"; while depthCompute is unassigned the lookup is
                // retried on each access.
                if (_kernel == -1 && depthCompute != null) {
                    _kernel = depthCompute.FindKernel("DepthDownsample");
                }
                return _kernel;
            }
        }

        private void SetRT(RenderTexture source) {
            // Rounding up gives partial edge tiles their own texel.
            int width = Mathf.CeilToInt((source.width) / tileSize);
            int height = Mathf.CeilToInt((source.height) / tileSize);
            // Rebuild when the target is missing, lost, the wrong size, or lacks random write,
            // which the compute shader needs to write _OutputTex.
            if (downsampleRT == null ||
                !downsampleRT.IsCreated() ||
                (downsampleRT.width != width ||
                downsampleRT.height != height ||
                !downsampleRT.enableRandomWrite)) {
                DestroyImmediate(downsampleRT);
                downsampleRT = new RenderTexture(width, height, 0, RenderTextureFormat.RGFloat, RenderTextureReadWrite.Linear);
                downsampleRT.filterMode = FilterMode.Point;
                downsampleRT.wrapMode = TextureWrapMode.Clamp;
                downsampleRT.enableRandomWrite = true;
            }

            // Called every frame: a no-op for an existing target, and for a new one it allocates
            // the GPU texture after enableRandomWrite has been set.
            downsampleRT.Create();
        }

        private void OnRenderImage(RenderTexture source, RenderTexture destination) {

            if (depthCompute == null || kernel == -1) {
                Graphics.Blit(source, destination);
                return;
            }

            SetRT(source);

            depthCompute.SetTextureFromGlobal(kernel, "_CameraDepthTexture", "_CameraDepthTexture");
            depthCompute.SetTexture(kernel, "_OutputTex", downsampleRT);
            // Thread groups are dispatched one per target texel in X and Y.
            depthCompute.Dispatch(kernel, downsampleRT.width, downsampleRT.height, 1);

            depthDownsampleMaterial.SetTexture("_MainTex", downsampleRT);
            Graphics.Blit(downsampleRT, destination, depthDownsampleMaterial, 1);
            
        }

        /// <summary>
        /// The getters recreate the target and material on the next frame after re-enabling.
        /// </summary>
        private void OnDisable() {
            DestroyImmediate(downsampleRT);
            downsampleRT = null;
            DestroyImmediate(_depthDownsampleMaterial);
            _depthDownsampleMaterial = null;
        }
    }

}
