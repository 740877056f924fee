/*
 * A camera component that turns a fog-of-war Texture2D into a 128x128 mip-mapped render texture.
 * Before each cull it publishes that texture, the fog colors, the grading settings and the grid
 * settings as global shader values. The effect is on only when a FogScattering component on the
 * same object supplies a material; otherwise the _BT_FOGOFWAR keyword is disabled. The source
 * texture comes from SetFOWTexture, or else from the fogOfWarTexture field. It is copied with two
 * blits through pass 6 of the bloom material, but only when flagged dirty or when the render
 * texture has been lost. OnDisable destroys the materials that this component creates.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using Object = UnityEngine.Object;

namespace BattleTech.Rendering
{
    [ExecuteInEditMode]
    public class VisualFogOfWar : MonoBehaviour
    {
        //These values replicate the Unity Terrain Bounds
        private const int terrainSize = 1024;
        /// <summary>
        /// rtSize works out to 4 * 32 = 128 pixels per side.
        /// </summary>
        private const int cellSize = 4;
        private const int rtSize = cellSize * 32;

        private Camera thisCamera;
        public float camSize = 1024f;

        public Texture2D fogOfWarTexture;
        private Texture2D internalFogOfWarTexture;
        private RenderTexture _fogOfWarRT;

        public Texture2D gridTexture;

        public Color gridColor = Color.grey;

        public float surveyedSaturation = 1f;
        public float surveyedContrast = 1f;
        public float surveyedBrightness = 1f;

        [Range(0f, 1f)]
        public float surveyedThickness = 0.1f;

        public Color surveyedFogColor = Color.grey;

        public float revealedSaturation = 1f;
        public float revealedContrast = 1f;
        public float revealedBrightness = 1f;

        [Range(0f, 1f)]
        public float revealedThickness = 0.5f;

        public Color revealedFogColor = Color.grey;

        public float gridTextureScale = 1f;

        public float gridFadeStart = 750f;
        public float gridFadeEnd = 1000f;

        private bool fogOfWarDirty;

        /// <summary>
        /// The texture is recreated if missing, if no longer created on the GPU, or if it is the
        /// wrong size. It is cleared to black and marked dirty, so the next OnPreCull copies the
        /// source into it again.
        /// </summary>
        private RenderTexture fogOfWarRT
        {
            get
            {
                if (_fogOfWarRT == null ||
                    !_fogOfWarRT.IsCreated() ||
                    _fogOfWarRT.width != rtSize ||
                    _fogOfWarRT.height != rtSize)
                {
                    _fogOfWarRT = new RenderTexture(rtSize, rtSize, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear)
                    {
                        filterMode = FilterMode.Trilinear,
                        wrapMode = TextureWrapMode.Clamp,
                        useMipMap = true,
                        autoGenerateMips = true
                    };
                    _fogOfWarRT.Create();

                    Graphics.SetRenderTarget(_fogOfWarRT);
                    // Clears only the color (no depth) to black, so areas are hidden until the
                    // source is copied in.
                    GL.Clear(false, true, Color.black);
                    Graphics.SetRenderTarget(null);

                    fogOfWarDirty = true;
                }

                return _fogOfWarRT;
            }
        }

        private Texture2D _ditherTexture = null;

        /// <summary>
        /// Built once as a 5x5 point-filtered alpha texture. Each texel's alpha is its index / 25,
        /// so values run from 0 to 0.96, and index 12 at (0,0) gives 0.48.
        /// </summary>
        private Texture2D ditherTexture
        {
            get
            {
                if (_ditherTexture == null)
                {
                    // following bayer indices as per: https://en.wikipedia.org/wiki/Ordered_dithering
                    // note that they're flipped - but this does't matter for a symmetric pattern
                    _ditherTexture = new Texture2D(5, 5, TextureFormat.Alpha8, false);
                    _ditherTexture.filterMode = FilterMode.Point;

                    float[] bayerIndices = { 12f, 01f, 10f, 03f, 20f, 05f, 18f, 07f, 16f, 09f, 24f, 02f, 11f, 06f, 22f, 15f, 08f, 00f, 13f, 19f, 04f, 21f, 14f, 23f, 17f };
                    for (int i = 0; i < 25; i++)
                    {
                        Color val = new Color(0f, 0f, 0f, bayerIndices[i] / 25f);
                        int x = i % 5;
                        // The pattern is filled row by row: i=7 gives x=2, y=1.
                        int y = Mathf.FloorToInt(i / 5f);
                        _ditherTexture.SetPixel(x, y, val);
                    }

                    _ditherTexture.Apply();

                    _ditherTexture.hideFlags = HideFlags.HideAndDontSave;
                }

                return _ditherTexture;
            }
        }

        private Material _bloomMaterial;

        private Material bloomMaterial
        {
            get { if (_bloomMaterial == null) _bloomMaterial = new Material(Shader.Find("Hidden/Image Effects/Cinematic/Bloom")); return _bloomMaterial; }
        }

        private Material _fogOfWarMaterial;
        /// <summary>
        /// Borrowed from FogScattering rather than created here, so OnDisable does not destroy it.
        /// It stays null when that component is absent.
        /// </summary>
        private Material fogOfWarMaterial
        {
            get
            {
                if (_fogOfWarMaterial == null)
                {
                    FogScattering fs = this.GetComponent<FogScattering>();
                    if (fs != null)
                    {
                        _fogOfWarMaterial = fs.fogMaterial;
                    }
                }

                return _fogOfWarMaterial;
            }
        }

        private Material _depthMaterial;

        private Material depthMaterial
        {
            get { if (_depthMaterial == null) _depthMaterial = new Material(Shader.Find("Hidden/BT-DepthDownsample")); return _depthMaterial; }
        }

        /// <summary>
        /// A null input blits black into the render texture at once and leaves the stored source
        /// unchanged. A texture is only stored and marked dirty; the copy happens in the next
        /// OnPreCull.
        /// </summary>
        public void SetFOWTexture(Texture2D inputTexture)
        {
            if (inputTexture == null)
            {
                Graphics.Blit(Texture2D.blackTexture, fogOfWarRT);
            }
            else
            {
                internalFogOfWarTexture = inputTexture;
                fogOfWarDirty = true;
            }
        }

        private void OnEnable()
        {
            // Needs a Camera on the same object. It adds the depth texture flag without clearing
            // the flags already set.
            thisCamera = gameObject.GetComponent<Camera>();
            thisCamera.depthTextureMode |= DepthTextureMode.Depth;
        }

        private void OnPreCull()
        {
            if (fogOfWarMaterial == null)
            {
                Shader.DisableKeyword("_BT_FOGOFWAR");
                return;
            }
            else
            {
                Shader.EnableKeyword("_BT_FOGOFWAR");
            }
            
            // The grid texture is suppressed while a screenshot is in progress and in the abort
            // state.
            bool isNotScreenShotter = true;
            if (BTScreenShot.screenshotInProgress && BTScreenShot.state == BTScreenShot.ScreenshotState.abort)
            {
                isNotScreenShotter = false;
            }

            if (gridTexture != null && isNotScreenShotter)
            {
                Shader.EnableKeyword("_BT_FOGOFWAR_TEXTURE");

                Shader.SetGlobalTexture("_FOWGridTexture", gridTexture);
                Shader.SetGlobalFloat("_FOWGridScale", gridTextureScale);
            }
            else
            {
                Shader.DisableKeyword("_BT_FOGOFWAR_TEXTURE");
            }

            // Reading fogOfWarRT below can recreate the texture and set the dirty flag. That is
            // harmless here, because the flag is cleared after the copy.
            if (_fogOfWarRT == null ||
                !_fogOfWarRT.IsCreated() ||
                fogOfWarDirty)
            {
                if (internalFogOfWarTexture)
                {
                    RenderTexture internalRT = RenderTexture.GetTemporary(fogOfWarRT.width, fogOfWarRT.height, 0, fogOfWarRT.format, RenderTextureReadWrite.Linear);
                    internalRT.wrapMode = TextureWrapMode.Clamp;

                    // Two passes through the same bloom pass, using a temporary texture of
                    // matching size and format.
                    Graphics.Blit(internalFogOfWarTexture, internalRT, bloomMaterial, 6);
                    Graphics.Blit(internalRT, fogOfWarRT, bloomMaterial, 6);

                    RenderTexture.ReleaseTemporary(internalRT);

                    // The flag is cleared only when a source existed. With no source the texture
                    // stays dirty and is retried every frame.
                    fogOfWarDirty = false;
                }
            }

            // These set the sample scale, intensity and base texture that the pass-6 blits use.
            bloomMaterial.SetFloat("_SampleScale", 1f);
            bloomMaterial.SetFloat("_Intensity", 1f);
            bloomMaterial.SetTexture("_BaseTex", Texture2D.blackTexture);

            Shader.SetGlobalColor("_GridColor", gridColor);

            Shader.SetGlobalColor("_SurveyedFogColor", surveyedFogColor);
            Shader.SetGlobalColor("_RevealedFogColor", revealedFogColor);

            // The packing order is brightness, contrast, saturation and thickness in x, y, z and
            // w. The shaders must read the same order.
            Shader.SetGlobalVector("_SurveyedSettings", new Vector4(surveyedBrightness, surveyedContrast, surveyedSaturation, surveyedThickness));
            Shader.SetGlobalVector("_RevealedSettings", new Vector4(revealedBrightness, revealedContrast, revealedSaturation, revealedThickness));

            // Only x and y carry the grid fade start and end distances.
            Shader.SetGlobalVector("_FogGridFade", new Vector4(gridFadeStart, gridFadeEnd, 0f, 0f));
            // Falls back to the public texture while no source is stored. If that field is also
            // null, SetFOWTexture blits black every frame.
            if (internalFogOfWarTexture == null)
            {
                SetFOWTexture(fogOfWarTexture);
            }
            Shader.SetGlobalTexture("_BT_FogOfWar", fogOfWarRT);
        }

        /// <summary>
        /// Clearing the stored source makes the next enabled frame fall back to fogOfWarTexture
        /// again.
        /// </summary>
        private void OnDisable()
        {
            if (_bloomMaterial) DestroyImmediate(_bloomMaterial);
            _bloomMaterial = null;
            if (_depthMaterial) DestroyImmediate(_depthMaterial);
            _depthMaterial = null;

            internalFogOfWarTexture = null;
        }
    }
}
