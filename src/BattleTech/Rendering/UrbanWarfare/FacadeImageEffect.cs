/*
 * Camera image effect that renders the camera's output into as many as five bake targets, one for
 * each assigned RenderTexture, using the hidden BT-FacadeBake shader with a global _Pass value
 * choosing the output. Callers assign the targets with SetRenderTextures before rendering and drop
 * them with ClearRenderTextures. The BT_BAKE shader keyword is switched on globally in OnPreRender
 * and off in OnPostRender, so it is set only while this camera renders.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering.UrbanWarfare
{
    [ExecuteInEditMode]
    public class FacadeImageEffect : MonoBehaviour
    {
        private RenderTexture albedoRT;
        private RenderTexture specRT;
        private RenderTexture normalRT;
        private RenderTexture occlusionRT;
        private RenderTexture heightRT;

        /// <summary>
        /// Global _Pass value for the final blit into the camera's destination; 0 to 4 match the
        /// pass numbers used for the bake targets.
        /// </summary>
        [Range(0, 4)]
        public int debugPass = 0;

        public float fakeFarPlane = 100.0f;

        public void SetRenderTextures(RenderTexture albedo, RenderTexture spec, RenderTexture normal, RenderTexture occlusion, RenderTexture height)
        {
            albedoRT = albedo;
            specRT = spec;
            normalRT = normal;
            occlusionRT = occlusion;
            heightRT = height;
        }

        public void ClearRenderTextures()
        {
            albedoRT = null;
            specRT = null;
            normalRT = null;
            occlusionRT = null;
            heightRT = null;
        }

        private void OnPreRender()
        {
            Shader.EnableKeyword("BT_BAKE");
        }

        [ImageEffectTransformsToLDR]
        private void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // A new material is created on every frame and destroyed at the end of this method, so
            // none is kept between frames; the camera lookup below expects a Camera on the same
            // GameObject.
            Material material = new Material(Shader.Find("Hidden/BT-FacadeBake"));

            Camera camera = GetComponent<Camera>();
            {
                float linearDepth = 0.1f;
                // Example: near 0.3 and far 1000 give viewDepth 999.8, so _FakeZ becomes (-9997,
                // 9998, 0.1, fakeFarPlane).
                float viewDepth = (camera.farClipPlane - camera.nearClipPlane) + 0.1f;
                Shader.SetGlobalVector("_FakeZ", new Vector4(1.0f - (viewDepth / linearDepth), viewDepth / linearDepth, linearDepth, fakeFarPlane));
            }

            // Every blit uses material pass 0; only the global _Pass value, 0 to 4, differs
            // between targets, and null targets are skipped.
            if (albedoRT != null)
            {
                Shader.SetGlobalInt("_Pass", 0);
                Graphics.Blit(source, albedoRT, material, 0);
            }

            if (specRT != null)
            {
                Shader.SetGlobalInt("_Pass", 1);
                Graphics.Blit(source, specRT, material, 0);
            }

            if (normalRT != null)
            {
                Shader.SetGlobalInt("_Pass", 2);
                Graphics.Blit(source, normalRT, material, 0);
            }

            if (occlusionRT != null)
            {
                Shader.SetGlobalInt("_Pass", 3);
                Graphics.Blit(source, occlusionRT, material, 0);
            }

            if (heightRT != null)
            {
                Shader.SetGlobalInt("_Pass", 4);
                Graphics.Blit(source, heightRT, material, 0);
            }

            // The plain copy fills the destination first, and the blit right after it writes over
            // the destination with the pass chosen by debugPass.
            Graphics.Blit(source, destination);

            Shader.SetGlobalInt("_Pass", debugPass);
            Graphics.Blit(source, destination, material, 0);
            DestroyImmediate(material);
        }

        private void OnPostRender()
        {
            Shader.DisableKeyword("BT_BAKE");
        }
    }
}
