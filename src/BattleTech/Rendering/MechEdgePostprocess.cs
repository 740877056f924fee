/*
 * Post-processes the camera image by running a Sobel edge pass on the source and then blooming
 * that edge image back over the source. OnEnable creates the two materials and the blur buffer
 * arrays. OnRenderImage takes temporary render textures, builds a downsampled mip chain, upsamples
 * it back, and composites the result onto the source. It then releases every temporary. OnDisable
 * destroys the materials.
 */
using System;
using BattleTech.Framework;
using BattleTech.UI;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.Rendering
{
    [ExecuteInEditMode]
    public class MechEdgePostprocess : MonoBehaviour
    {
        /// <summary>
        /// Both materials are created in OnEnable and destroyed in OnDisable, so their lifetime
        /// follows the component's enabled state.
        /// </summary>
        Material      sobelMaterial;             // edge detection
        Material      bloomMaterial;             // bloom shader
        public float edgeDistance = 1f;

        [SerializeField, Range(0f, 7f)]
        [Tooltip("Changes extent of veiling effects in a screen resolution-independent fashion.")]
        public float              radius      = 1f;

        [SerializeField]
        [Tooltip("Blend factor of the result image.")]
        public float              intensity      = 1f;

        public bool antiFlicker = false;

        public bool highQuality = true;

        /// <summary>
        /// maxIterations sizes both buffer arrays and caps the depth of the mip pyramid.
        /// </summary>
        [Range(0, 16)] public int maxIterations = 16;

        /// <summary>
        /// These arrays hold temporary textures only for the length of one OnRenderImage call;
        /// every slot is released and set to null before the call returns.
        /// </summary>
        RenderTexture[] m_blurBuffer1;
        RenderTexture[] m_blurBuffer2;

        void OnEnable()
        {
            Shader sobelShader = Shader.Find("Hidden/BT-MechSobel");
            sobelMaterial                  = new Material(sobelShader);

            Shader bloomShader = Shader.Find("Hidden/Image Effects/Cinematic/Bloom");
            bloomMaterial = new Material(bloomShader);

            m_blurBuffer1 = new RenderTexture[maxIterations];
            m_blurBuffer2 = new RenderTexture[maxIterations];
        }
        // Postprocess the image
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Edge detection
            if (!sobelMaterial)
            {
                // Without the edge material, the frame is copied through unchanged.
                Graphics.Blit(source, destination);
                return;
            }

            // maxIterations can be changed in the inspector after OnEnable, so the arrays are
            // resized here. The iteration count is clamped to maxIterations, which keeps indexing
            // in range.
            if (m_blurBuffer1.Length != maxIterations)
            {
                m_blurBuffer1 = new RenderTexture[maxIterations];
            }
            if (m_blurBuffer2.Length != maxIterations)
            {
                m_blurBuffer2 = new RenderTexture[maxIterations];
            }

            // The edge result is kept at full source resolution in a linear ARGB32 texture, and it
            // becomes the input of the bloom chain.
            var sobel = RenderTexture.GetTemporary(source.width, source.height, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);

            var sampleDist = edgeDistance;
            sobelMaterial.SetFloat("_SampleDistance", sampleDist);
            Graphics.Blit(source, sobel, sobelMaterial ,0);


            // Apply bloom
            float intensity = this.intensity;

            int width = source.width;
            int height = source.height;

            if (!this.highQuality)
            {
                width /= 2;
                height /= 2;
            }

            var format = RenderTextureFormat.ARGB32;

            // Determine the iteration count
            float logh = Mathf.Log(height, 2) + this.radius - 8;
            // Example: height 1080 and radius 1 give log2(1080) ≈ 10.08, so logh ≈ 3.08 and 3
            // iterations. With highQuality off, the height is 540 and the count drops to 2.
            int logh_i = (int)logh;
            int iterations = Mathf.Clamp(logh_i, 1, this.maxIterations);

            // Update the shader properties
            float thresholdFromGamma = 0f;
            this.bloomMaterial.SetFloat("_Threshold", thresholdFromGamma);

            // Pre-filter
            float knee = thresholdFromGamma * 0.5f + 1e-5f;
            // With a threshold of 0, knee is 1e-5 and the curve is (-1e-5, 2e-5, 25000). The small
            // epsilon keeps 0.25 / knee finite.
            Vector3 curve = new Vector3(thresholdFromGamma - knee, knee * 2, 0.25f / knee);
            this.bloomMaterial.SetVector("_Curve", curve);

            var prefilterOffset = !this.highQuality && this.antiFlicker;
            this.bloomMaterial.SetFloat("_PrefilterOffs", prefilterOffset ? -0.5f : 0f);

            // The fractional part of logh widens the sample spread. In the 1080 example this is
            // 0.5 + 0.08 = 0.58.
            this.bloomMaterial.SetFloat("_SampleScale", 0.5f + logh - logh_i);
            this.bloomMaterial.SetFloat("_Intensity", Mathf.Max(0f, intensity));

            // Prefilter pass
            var prefiltered = RenderTexture.GetTemporary(width, height, 0, format);
            // The bloom chain starts from the edge texture rather than the source, so only
            // detected edges glow.
            Graphics.Blit(sobel, prefiltered, this.bloomMaterial, this.antiFlicker ? 1 : 0);
            
            // Construct a mip pyramid
            var last = prefiltered;
            // Each level halves the previous one. The first downsample uses pass 2 or 3 depending
            // on antiFlicker, and later levels use pass 4.
            for (int level = 0; level < iterations; level++)
            {
                this.m_blurBuffer1[level] = RenderTexture.GetTemporary(last.width / 2, last.height / 2, 0, format);
                Graphics.Blit(last, this.m_blurBuffer1[level], this.bloomMaterial, level == 0 ? (this.antiFlicker ? 3 : 2) : 4);
                last = this.m_blurBuffer1[level];
            }

            // Upsample and combine loop
            for (int level = iterations - 2; level >= 0; level--)
            {
                // The loop starts at iterations - 2 because the smallest level is already held in
                // last. Each step blends last with the next larger level. With one iteration the
                // loop is skipped.
                var baseTex = this.m_blurBuffer1[level];
                this.bloomMaterial.SetTexture("_BaseTex", baseTex);

                this.m_blurBuffer2[level] = RenderTexture.GetTemporary(baseTex.width, baseTex.height, 0, format);
                Graphics.Blit(last, this.m_blurBuffer2[level], this.bloomMaterial, this.highQuality ? 6 : 5);
                last = this.m_blurBuffer2[level];
            }

            // Finish process
            this.bloomMaterial.SetTexture("_BaseTex", source);
            // The final pass combines the upsampled edge glow with the original source, which is
            // bound as _BaseTex.
            Graphics.Blit(last, destination, this.bloomMaterial, this.highQuality ? 10 : 9);

            // Release the temporary buffers

            for (int i = 0; i < this.maxIterations; i++)
            {
                // The loop walks every slot up to maxIterations, because only the first iterations
                // slots were filled this frame. Clearing them stops the next frame from seeing
                // stale references.
                if (this.m_blurBuffer1[i] != null) 
                    RenderTexture.ReleaseTemporary(this.m_blurBuffer1[i]);

                if (this.m_blurBuffer2[i] != null) 
                    RenderTexture.ReleaseTemporary(this.m_blurBuffer2[i]);

                this.m_blurBuffer1[i] = null;
                this.m_blurBuffer2[i] = null;
            }

            RenderTexture.ReleaseTemporary(prefiltered);
            RenderTexture.ReleaseTemporary(sobel);
        }

        /// <summary>
        /// DestroyImmediate is used because this also runs in edit mode. The fields are set to null
        /// so the guard in OnRenderImage skips the effect until OnEnable creates new materials.
        /// </summary>
        void OnDisable()
        {
            if (sobelMaterial != null)
            {
                DestroyImmediate(sobelMaterial);
                sobelMaterial = null;
            }
            if (bloomMaterial != null)
            {
                DestroyImmediate(bloomMaterial);
                bloomMaterial = null;
            }
        }
    }
}
