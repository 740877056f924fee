/*
 * Renders this object's clouds into a reduced-resolution offscreen texture through a command
 * buffer on the tagged space camera, then draws the object itself with an overlay material that
 * samples that texture. On the first render the renderer's own material is kept for the offscreen
 * pass and replaced by the overlay material. Every later render resizes the texture if needed and
 * records the buffer again. Disabling releases the overlay material, buffer and texture and puts
 * the original material back.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering {
    
    public class CloudRenderer : MonoBehaviour {
        private Camera _mainCamera;
        private Renderer _thisRenderer;
        private CommandBuffer _cb;
        private Material cloudMaterial;
        private Material finalMaterial;
        private RenderTexture cloudRenderTexture;

        /// <summary>
        /// Divides the camera resolution: with the default 2, a 1920x1080 camera gives a 960x540
        /// cloud texture.
        /// </summary>
        public float factor = 2;

        /// <summary>
        /// Adding and removing the buffer both use this event, so the two calls always match.
        /// </summary>
        private static readonly CameraEvent cloudCameraEvent = CameraEvent.BeforeForwardAlpha;

        private Camera mainCamera {
            get {
                if (_mainCamera == null) {
                    _mainCamera = GameObject.FindGameObjectWithTag("SpaceCamera").GetComponent<Camera>();
                }

                return _mainCamera;
            }
        }

        private Renderer thisRenderer {
            get {
                if (_thisRenderer == null) {
                    _thisRenderer = GetComponent<Renderer>();
                }

                return _thisRenderer;
            }
        }

        private CommandBuffer cb {
            get {
                // If no camera is found, _cb stays null and the next access tries again.
                if (_cb == null) {
                    InitCommandBuffer();
                }

                return _cb;
            }
        }
        private void InitCommandBuffer() {
            if (mainCamera == null) {
                return;
            }

            _cb = new CommandBuffer();
            _cb.name = "Cloud Rendering Buffer";
            mainCamera.AddCommandBuffer(cloudCameraEvent, _cb);
        }

        private static class Uniforms {
            internal static readonly int _MainTex = Shader.PropertyToID("_MainTex");
            internal static readonly int _TempRT = Shader.PropertyToID("_TempRT");
            internal static int _Jitter = Shader.PropertyToID("_Jitter");
            internal static int _SharpenParameters = Shader.PropertyToID("_SharpenParameters");
            internal static int _FinalBlendParameters = Shader.PropertyToID("_FinalBlendParameters");
            internal static int _HistoryTex = Shader.PropertyToID("_HistoryTex");
        }

        private void OnWillRenderObject() {
            // A null finalMaterial marks the first run, or the first run after OnDisable, so the
            // original material is captured only once, before it is replaced.
            if (finalMaterial == null) {
                finalMaterial = new Material(Shader.Find("Hidden/BT-PlanetCloudOverlay"));

                cloudMaterial = thisRenderer.sharedMaterial;
                thisRenderer.sharedMaterial = finalMaterial;
            }

            int rtW = Mathf.RoundToInt(mainCamera.pixelWidth / factor);
            int rtH = Mathf.RoundToInt(mainCamera.pixelHeight / factor);
            
            // The texture is rebuilt when it is missing, lost by the GPU, or sized differently
            // from the camera, and the new one is bound to the overlay material.
            if (cloudRenderTexture == null || !cloudRenderTexture.IsCreated() || cloudRenderTexture.width != rtW || cloudRenderTexture.height != rtH) {
                DestroyImmediate(cloudRenderTexture);
                cloudRenderTexture = new RenderTexture(rtW, rtH, 0, RenderTextureFormat.ARGBHalf, RenderTextureReadWrite.Linear) {
                    name = "Cloud Render Texture : " + rtW + "x" + rtH
                };

                cloudRenderTexture.Create();
                finalMaterial.SetTexture(Uniforms._MainTex, cloudRenderTexture);
            }

            // Clearing before recording keeps only this frame's commands, and the transparent
            // clear colour starts every frame empty.
            cb.Clear();
            cb.SetRenderTarget(cloudRenderTexture);
            cb.ClearRenderTarget(true, true, new Color(0, 0, 0, 0));

            // Draws the object with its original cloud material into the offscreen texture.
            cb.DrawRenderer(thisRenderer, cloudMaterial);
        }

        private void OnDisable() {
            if (finalMaterial != null) {
                Destroy(finalMaterial);
                finalMaterial = null;
            }

            if (_cb != null && mainCamera != null) {
                mainCamera.RemoveCommandBuffer(cloudCameraEvent, _cb);
                _cb = null;
            }

            if (cloudRenderTexture != null) {
                DestroyImmediate(cloudRenderTexture);
                cloudRenderTexture = null;
            }

            // Restores the captured material so the object renders normally while this component
            // is disabled.
            if (cloudMaterial != null) {
                thisRenderer.sharedMaterial = cloudMaterial;
            }
        }
    }
}
