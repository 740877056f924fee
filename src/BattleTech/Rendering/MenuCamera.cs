/*
 * Renders the menu UI camera by hand into an offscreen multisampled texture each frame and blends
 * it over the main camera's image in one post-process pass. That pass can add a blurred bloom of
 * the UI, grunge and scanline overlays, and a tint. Update sets up the cameras and turns off the
 * UI camera's own rendering, so OnRenderImage is where the UI is actually drawn and composited.
 * OnPreCull applies menu quality settings the first time it runs and keeps gamma in step with the
 * saved settings. The static isMenu is set while a MenuCamera is enabled. OnDisable re-enables the
 * cameras, destroys the texture and materials created here, and removes the frame-rate cap.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Video;
using BattleTech.Save;

namespace BattleTech.Rendering
{
    public class MenuCamera : MonoBehaviour
    {
        /// <summary>
        /// Shader property IDs are looked up once, so the per-frame material calls don't hash
        /// strings.
        /// </summary>
        static class Uniforms
        {
            internal static readonly int _GrungeTex = Shader.PropertyToID("_GrungeTex");
            internal static readonly int _ScanlineTex = Shader.PropertyToID("_ScanlineTex");
            internal static readonly int _PostSettings = Shader.PropertyToID("_PostSettings");
            internal static readonly int _UIBlurTex = Shader.PropertyToID("_UIBlurTex");
            internal static readonly int _Direction = Shader.PropertyToID("_Direction");
            internal static readonly int _UITint = Shader.PropertyToID("_UITint");
            internal static readonly int _BlurSize = Shader.PropertyToID("_BlurSize");
            internal static readonly int _Threshold = Shader.PropertyToID("_Threshold");
        }

        private Camera uiCamera
        {
            get
            {
                // A Unity object compares equal to null once destroyed, so the lookup by object
                // name runs again after the camera goes away, not only on first use.
                if (_uiCamera == null)
                {
                    _uiCamera = GameObject.Find("UICam").GetComponent<Camera>();
                }
                return _uiCamera;
            }
        }

        private Camera worldUICamera
        {
            get
            {
                if (_worldUICamera == null)
                {
                    _worldUICamera = GameObject.Find("inWorldCam").GetComponent<Camera>();
                }
                return _worldUICamera;
            }
        }

        public Camera mainCamera
        {
            get
            {
                if (_mainCamera == null)
                    _mainCamera = GetComponent<Camera>();
                return _mainCamera;
            }
        }

        private Material postProcessMaterial
        {
            get
            {
                // The material is built from a hidden shader on first use. OnDisable destroys it
                // and clears the field, so re-enabling builds a fresh one.
                if (_postProcessMaterial == null)
                    _postProcessMaterial = new Material(Shader.Find("Hidden/BT-MenuUIPost"));
                return _postProcessMaterial;
            }
        }

        private Material blurMaterial
        {
            get
            {
                if (_blurMaterial == null)
                    _blurMaterial = new Material(Shader.Find("Hidden/BT-Blur"));
                return _blurMaterial;
            }
        }

        private UnityEngine.Video.VideoPlayer video
        {
            get
            {
                if (_video == null)
                    _video = FindObjectOfType<VideoPlayer>();
				return _video;
			}
		}

		/// <summary>
		/// OnEnable sets this and OnDisable clears it, so other code can tell whether the menu
		/// camera is running.
		/// </summary>
		public static bool isMenu { get; private set; }

        /// <summary>
        /// Sent as the w component of _PostSettings, and only when useUIPostProcessing is on.
        /// </summary>
        [Range(0, 1)]
        public float uiBloomIntensity = 0.35f;
        public Color uiTint = Color.white;
        public Texture2D grungeTex;
        public Texture2D scanlineTex;
        [Range(0, 1)]
        public float grungeIntensity;
        [Range(0, 1)]
        public float scanlineIntensity;
        [Range(0, 1)]
        public float scanlineSpeed;
        /// <summary>
        /// Stays false until SetMenuQualitySettings runs. OnPreCull uses it to apply the settings
        /// only once.
        /// </summary>
        private bool qualitySet;
        [Range(-1, 1)]
        public float gamma = 0;
        [Range(0, 1)]
        public float threshold = 0.5f;
        /// <summary>
        /// Update uses this only to choose which of the two cameras gets depth 1 and which gets -1.
        /// </summary>
        public bool renderUILast = false;
        public bool useUIPostProcessing = true;

        Camera _uiCamera;
        Camera _worldUICamera;
        public Camera _mainCamera;
        Material _postProcessMaterial;
        Material _blurMaterial;
        VideoPlayer _video;
        RenderTexture _uiRT;

        private RenderTexture uiRT
        {
            get
            {
                // The texture is rebuilt when it is missing, not created, or a different size from
                // the main camera. For example, a window resized from 1920x1080 to 1280x720 gets a
                // new 1280x720 texture.
                if (_uiRT == null || !_uiRT.IsCreated() || _uiRT.width != mainCamera.pixelWidth || _uiRT.height != mainCamera.pixelHeight)
                {
                    // The UI camera is detached first, so it is never left targeting the texture
                    // about to be destroyed.
                    if(uiCamera != null)
                        uiCamera.targetTexture = null;

                    DestroyImmediate(_uiRT);
                    // Half-float linear colour with a 24-bit depth buffer and 4x MSAA.
                    // OnRenderImage's temporary texture uses the same format.
                    _uiRT = new RenderTexture(mainCamera.pixelWidth, mainCamera.pixelHeight, 24, RenderTextureFormat.ARGBHalf, RenderTextureReadWrite.Linear);
                    _uiRT.name = "Main UI RT";
                    _uiRT.antiAliasing = 4;
                    _uiRT.Create();
                }

                return _uiRT;
            }
        }

		void OnEnable ()
        {
            isMenu = true;
        }

        void OnPreCull()
        {
            if (!qualitySet)
            {
                SetMenuQualitySettings(AdvancedGraphicsSettings.UseBuiltInSettings);
            }

            // Runs only when the game's own settings are in use, and calls SetGamma only when the
            // saved value has changed.
            if (!AdvancedGraphicsSettings.UseBuiltInSettings && gamma != Save.ActiveOrDefaultSettings.LocalSettings.gamma)
            {
                gamma = Save.ActiveOrDefaultSettings.LocalSettings.gamma;
                BTCustomRenderer.SetGamma(gamma);
            }
        }
        void Update()
		{
            // The in-world UI camera is turned off every frame it is found enabled. OnDisable
            // turns it back on.
            if(worldUICamera != null && worldUICamera.enabled)
            {
                worldUICamera.enabled = false;
            }

            if (uiCamera == null)
            {
                return;
            }

            // Both branches clear both cameras to transparent black. Only the depths swap.
            if (renderUILast)
            {
                uiCamera.backgroundColor = new Color(0, 0, 0, 0);
                uiCamera.clearFlags = CameraClearFlags.SolidColor;
                uiCamera.depth = 1;

                mainCamera.backgroundColor = new Color(0, 0, 0, 0);
                mainCamera.clearFlags = CameraClearFlags.SolidColor;
                mainCamera.depth = -1;
            }
            else
            {
                uiCamera.backgroundColor = new Color(0, 0, 0, 0);
                uiCamera.clearFlags = CameraClearFlags.SolidColor;
                uiCamera.depth = -1;

                mainCamera.backgroundColor = new Color(0, 0, 0, 0);
                mainCamera.clearFlags = CameraClearFlags.SolidColor;
                mainCamera.depth = 1;
            }

            // Turning the camera off stops Unity from drawing it by itself. OnRenderImage draws it
            // with Render() into its own temporary texture.
            uiCamera.enabled = false;
            uiCamera.targetTexture = uiRT;
            // MSAA is allowed on the UI camera only when UIMSAA is 2 or more.
            uiCamera.allowMSAA = BTCustomRenderer.UIMSAA > 1;

            // The video is drawn on the UI camera's far plane. It therefore lands behind the UI
            // inside the UI texture and reaches the screen through the composite.
            if (video)
            {
                video.renderMode = VideoRenderMode.CameraFarPlane;
                video.targetCamera = uiCamera;
                video.aspectRatio = VideoAspectRatio.FitOutside;
                video.skipOnDrop = false;
            }
        }

        /// <summary>
        /// The attribute marks this effect as turning HDR input into LDR output.
        /// </summary>
        [ImageEffectTransformsToLDR]
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // The target matches the source size and uiRT's format: half float, linear, 24-bit
            // depth, 4x MSAA.
            var uiResult = RenderTexture.GetTemporary(source.width, source.height, 24, RenderTextureFormat.ARGBHalf, RenderTextureReadWrite.Linear, 4);
            uiCamera.targetTexture = uiResult;
            uiCamera.Render();

            // Blur targets are half size with integer division, so a 1920x1080 source gives two
            // 960x540 textures.
            var rt0 = RenderTexture.GetTemporary(source.width / 2, source.height / 2, 0, RenderTextureFormat.RGB111110Float, RenderTextureReadWrite.Linear);
            var rt1 = RenderTexture.GetTemporary(source.width / 2, source.height / 2, 0, RenderTextureFormat.RGB111110Float, RenderTextureReadWrite.Linear);

            // The bloom blur runs only when UIMSAA is above 2. Otherwise _UIBlurTex is set to
            // black, so the shader never samples a blur left over from an earlier frame.
            if (BTCustomRenderer.UIMSAA > 2)
            {
                blurMaterial.SetFloat(Uniforms._BlurSize, 1f);
                blurMaterial.SetVector(Uniforms._Direction, new Vector4(1f, 0, 0, 0));
                blurMaterial.SetFloat(Uniforms._Threshold, threshold);

                // Pass 1 takes the full-size UI into rt0. Pass 0 then runs four times in
                // alternating directions, ping-ponging between rt0 and rt1, so the result ends in
                // rt0.
                Graphics.Blit(uiResult, rt0, blurMaterial, 1);
                Graphics.Blit(rt0, rt1, blurMaterial, 0);

                blurMaterial.SetVector(Uniforms._Direction, new Vector4(0, 1f, 0, 0));
                Graphics.Blit(rt1, rt0, blurMaterial, 0);

                blurMaterial.SetVector(Uniforms._Direction, new Vector4(1f, 0, 0, 0));
                Graphics.Blit(rt0, rt1, blurMaterial, 0);

                blurMaterial.SetVector(Uniforms._Direction, new Vector4(0, 1f, 0, 0));
                Graphics.Blit(rt1, rt0, blurMaterial, 0);

                postProcessMaterial.SetTexture(Uniforms._UIBlurTex, rt0);
            }
            else
            {
                postProcessMaterial.SetTexture(Uniforms._UIBlurTex, Texture2D.blackTexture);
            }

            // Grunge and scanlines need both an assigned texture and UIMSAA above 2. The keyword
            // is disabled otherwise, so the shader variant changes to match.
            if (grungeTex != null && BTCustomRenderer.UIMSAA > 2)
            {
                postProcessMaterial.SetTexture(Uniforms._GrungeTex, grungeTex);
                postProcessMaterial.EnableKeyword("GRUNGE");
            }
            else
            {
                postProcessMaterial.DisableKeyword("GRUNGE");
            }

            if (scanlineTex != null && BTCustomRenderer.UIMSAA > 2)
            {
                postProcessMaterial.SetTexture(Uniforms._ScanlineTex, scanlineTex);
                postProcessMaterial.EnableKeyword("SCANLINE");
            }
            else
            {
                postProcessMaterial.DisableKeyword("SCANLINE");
            }

            // x is grunge, y is scanline intensity, z is scanline speed and w is bloom. With
            // post-processing off, every intensity is zeroed and the tint is white, and only the
            // speed is still passed.
            if (useUIPostProcessing)
            {
                postProcessMaterial.SetVector(Uniforms._PostSettings, new Vector4(grungeIntensity, scanlineIntensity, scanlineSpeed, uiBloomIntensity));
                postProcessMaterial.SetColor(Uniforms._UITint, uiTint);
            }
            else
            {
                postProcessMaterial.SetVector(Uniforms._PostSettings, new Vector4(0, 0, scanlineSpeed, 0));
                postProcessMaterial.SetColor(Uniforms._UITint, Color.white);
            }

            postProcessMaterial.SetTexture("_UITex", uiResult);

            // Pass 0 blends the main image with the UI and blur textures into the destination.
            Graphics.Blit(source, destination, postProcessMaterial, 0);
            uiCamera.targetTexture = null;

            // All three temporaries are released every frame, including the blur textures when the
            // blur branch did not use them.
            RenderTexture.ReleaseTemporary(uiResult);
            RenderTexture.ReleaseTemporary(rt0);
            RenderTexture.ReleaseTemporary(rt1);
		}

		void OnDisable ()
        {
            // Only the backing fields are checked, so cleanup never triggers a scene lookup.
            if(_uiCamera)
            {
                _uiCamera.targetTexture = null;
                _uiCamera.enabled = true;
            }

            if(_worldUICamera)
            {
                _worldUICamera.enabled = true;
            }

            if(_uiRT != null)
            {
                // The field is cleared even when the texture is no longer created, so the uiRT
                // getter builds a fresh one next time.
                if (_uiRT.IsCreated())
                {
                    DestroyImmediate(_uiRT);
                }
                _uiRT = null;
            }

            if(_postProcessMaterial)
            {
                DestroyImmediate(_postProcessMaterial);
                _postProcessMaterial = null;
            }

            if(_blurMaterial)
            {
                DestroyImmediate(_blurMaterial);
                _blurMaterial = null;
            }

            // -1 returns the frame rate to the platform default, undoing the cap set in
            // SetMenuQualitySettings.
            Application.targetFrameRate = -1;

            isMenu = false;
        }

        public void SetMenuQualitySettings(bool useBuiltin)
        {
            // The flag is set first, so OnPreCull won't call this again even when someone else
            // calls it directly.
            qualitySet = true;
            QualitySettings.maxQueuedFrames = 4;
            Graphics.activeTier = GraphicsTier.Tier3;

            Debug.Log("MenuCamera::SetMenuQualitySettings using " + ((useBuiltin) ? "built in settings" : "BT application settings"));

            // Built-in settings use gamma 0 and take the UI quality from the current quality
            // level. Otherwise gamma and high-quality UI come from the saved local settings. Both
            // paths set VSync quality to 1.
            if (useBuiltin)
            {
                BTCustomRenderer.SetGamma(0);
                BTCustomRenderer.SetVSyncQuality(1);
                BTCustomRenderer.SetUIQuality(QualitySettings.GetQualityLevel());
            }
            else
            {
                var settings = Save.ActiveOrDefaultSettings.LocalSettings;
                
                BTCustomRenderer.SetGamma(settings.gamma);

                var AGS = settings.advancedSettings;
                BTCustomRenderer.SetVSyncQuality(1);
                BTCustomRenderer.SetUIQuality(AGS.HighQualityUIEnabled);
            }

            // Caps the frame rate at the display's refresh rate. OnDisable removes the cap.
            Application.targetFrameRate = Mathf.CeilToInt(Screen.currentResolution.refreshRate);
        }
    }
}
