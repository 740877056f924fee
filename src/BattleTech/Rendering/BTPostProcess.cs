/*
 * Runs a camera's image-effect chain in OnRenderImage. Each frame it blurs the UI layer into a
 * glow texture, sets global keywords for sim-game, loading, debug and dithering, and may adapt
 * exposure from a luminance pyramid. It then bakes color grading into a 32-cubed lookup strip,
 * builds a bloom mip chain, draws lens flares onto the source and composites everything in one
 * final pass. Materials, textures and the command buffer are made on demand by getters, and
 * OnDisable destroys most of them. The grading strip is only rebuilt while isDirty is set, so
 * grading changes need SetDirty or a re-enable before they show.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;
using System.Linq;
using System;
using BattleTech.UI;
using ZENVORIA;
using BattleTech.Rendering.UI;
using BattleTech.Rendering.Mood;

namespace BattleTech.Rendering
{
    /// <summary>
    /// Both attributes let the effect run in edit mode and in the Scene view camera, so OnEnable,
    /// OnDisable and OnRenderImage also fire outside play mode.
    /// </summary>
    [ExecuteInEditMode, ImageEffectAllowedInSceneView]
    public class BTPostProcess : MonoBehaviour
    {

		/// <summary>
		/// These four are created on first access through the matching getters below and destroyed
		/// in OnDisable; read them through the getters, never these fields directly.
		/// </summary>
		Material _postProcessMaterial;
		Material _exposureMaterial;
		Material _blurMaterial;
		Material _lightTestMaterial;

		/// <summary>
		/// Turns on the global _BT_SIM_GAME keyword and feeds simCharTex and simCharSlide to the
		/// composite material each frame.
		/// </summary>
		public bool simGame = false;
		public bool isSpace = false;
		public bool useUIPostProcessing = true;
		public bool useUIGrunge = true;
		public bool portraitCam = false;
		/// <summary>
		/// Toggles the _LOADINGSCREEN keyword on the tone-mapping material every frame.
		/// </summary>
		public bool loadingCam = false;
		public LightDebug lightDebug = LightDebug.NONE;
		public bool shadowDebug = false;

		public Texture2D simCharTex;
		[Range(0, 1f)]
		public float simCharSlide = 0f;
		/// <summary>
		/// Drives the global _SKIP_UI keyword each frame; OnEnable resets it to false.
		/// </summary>
		public bool skipUI = false;

		/// <summary>
		/// Published every frame as the global _BT_ScreenFade.
		/// </summary>
		[Range(0f, 1f)]
		public float fade = 1f;

		/// <summary>
		/// Bound as _GradientTex when set; otherwise the 1x1 blankGradient is bound. OnEnable
		/// clears it.
		/// </summary>
		public Texture2D gradientTex;

		Texture2D _blankGradient;
		Texture2D blankGradient
        {
            get
            {
                // Built once on first use as a single transparent-black pixel, so the composite
                // always has a texture to sample when no gradient is assigned.
                if (_blankGradient == null)
                {
					_blankGradient = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                    _blankGradient.name = "Blank Gradient";
                    _blankGradient.SetPixel(0, 0, new Color(0f, 0f, 0f, 0f));
                    _blankGradient.Apply();
                }
                return _blankGradient;
            }
        }

		/// <summary>
		/// Blue-noise set for dithering, loaded on the first render. textureIndex advances one slot
		/// per frame and wraps at textureCount, so the same texture comes back only every 64
		/// frames.
		/// </summary>
		Texture2D[] noiseTextures;
		int textureIndex = 0;
		const int textureCount = 64;

		void LoadNoiseTextures()
        {
			noiseTextures = new Texture2D[textureCount];
			for (int i = 0; i < textureCount; i++)
            {
				// Resource names run from suffix 0 to 63; Resources.Load returns null for an asset
				// it cannot find, leaving that slot empty.
				noiseTextures[i] = Resources.Load<Texture2D>("Bluenoise64/LDR_LLL1_" + i);
            }
        }

		Material postProcessMaterial
		{
			get
			{
				// Shader.Find runs only when the material is missing, which includes the first
				// render after OnDisable destroyed it.
				if (_postProcessMaterial == null)
				{
					_postProcessMaterial = new Material(Shader.Find("Hidden/BT-ToneMapping"));
				}

				return _postProcessMaterial;
			}
		}

		Material exposureMaterial
        {
			get
			{
				if(_exposureMaterial == null)
                {
					_exposureMaterial = new Material(Shader.Find("Hidden/BT-Exposure"));
                }
				return _exposureMaterial;
            }
        }

		Material blurMaterial
        {
			get
			{
				if(_blurMaterial == null)
                {
					_blurMaterial = new Material(Shader.Find("Hidden/BT-Blur"));
                }
				return _blurMaterial;
            }
        }

		Material lightTestMaterial
        {
			get
			{
				if(_lightTestMaterial == null)
                {
					_lightTestMaterial = new Material(Shader.Find("Hidden/BT-DrawLightsDebug"));
                }
				return _lightTestMaterial;
            }
        }

		/// <summary>
		/// When true, the next render re-bakes the color-grading strip. It starts true, is set
		/// again by OnEnable and SetDirty, and is cleared right after the bake.
		/// </summary>
		private bool isDirty = true;
		/// <summary>
		/// Call after changing colorGrading or gamma at runtime; without it the baked strip keeps
		/// the old grading.
		/// </summary>
		public void SetDirty()
        {
			isDirty = true;
        }

		Texture2D m_identityLut;
		RenderTexture m_InternalLut;
		/// <summary>
		/// Fixed edge length of the grading cube; the 2D strip is lutSize*lutSize wide and lutSize
		/// tall, 1024x32.
		/// </summary>
		public int lutSize
        {
			get { return 32; }
        }

		Texture2D identityLut
        {
			get
            {
				// Rebuilt when missing or built for another size; with a constant size that means
				// first use or after the texture was destroyed.
				if (m_identityLut == null || m_identityLut.height != lutSize)
				{
					DestroyImmediate(m_identityLut);
					m_identityLut = GenerateIdentityLut(lutSize);
				}
				return m_identityLut;
            }
        }

		RenderTexture internalLutRt
        {
			get
            {
				// Recreated when null, not created on the GPU, or of the wrong height. Its layout
				// matches identityLut, so pass 5 writes one graded texel per identity texel.
				if (m_InternalLut == null || !m_InternalLut.IsCreated() || m_InternalLut.height != lutSize)
				{
					DestroyImmediate(m_InternalLut);
					m_InternalLut = new RenderTexture(lutSize * lutSize, lutSize, 0, RenderTextureFormat.ARGB32)
					{
						name = "Internal LUT",
						filterMode = FilterMode.Bilinear,
						anisoLevel = 0,
						hideFlags = HideFlags.DontSave
					};
				}

				return m_InternalLut;
				
			}
        }

		/// <summary>
		/// Enables the luminance pyramid and the persistent adapted-exposure texture in
		/// OnRenderImage; the range and EV fields below also go to _AutoEVSettings every frame.
		/// </summary>
		[Tooltip("Exposure Eye Adaption")]
		public bool adaptionEnabled = false;
		[Tooltip("Tonemapper Type, ASEC preferred")]
		public Tonemapper tonemapperType = Tonemapper.ASEC;
		[Tooltip("Adaption Response Time")]
		public float adaptionResponse = 1f;
		[Tooltip("Adaption EV Range")]
		public float adaptionRange = 5f;
		/// <summary>
		/// Packed with adaptionRange and adaptionUseRange (sent as 1 or 0) into _AutoEVSettings by
		/// SetMaterialParams.
		/// </summary>
		public float adaptionMinEV = 10;
		public float adaptionMaxEV = 20;
		public bool adaptionUseRange = false;

		/// <summary>
		/// Grunge and scanline textures are bound only when useUIPostProcessing is on and UIMSAA is
		/// above 2; their intensities travel separately in _PostSettings.
		/// </summary>
		public Texture2D grungeTex;
		public Texture2D scanlineTex;
		[Range(0, 1f)]
		public float grungeIntensity = 0f;
		[Range(0f, 1f)]
		public float scanlineIntensity = 0f;
		[Range(0f, 1f)]
		public float scanlineSpeed = 0.2f;

		/// <summary>
		/// Asset for the current preset, null for CUSTOM. loadedPreset starts as CUSTOM, so the
		/// first call with any other preset performs a load.
		/// </summary>
		BloomSettingsObject bloomObject = null;
		BloomPreset loadedPreset = BloomPreset.CUSTOM;

		public TonemapperSettings tonemapper = TonemapperSettings.DefaultSettings;

		[Range(0.01f, 5f), Tooltip("Applies a pow function to the source.")]
		public float gamma = 1f;
		public DebugSettings debug = DebugSettings.DefaultSettings;
		public BloomSettings bloom = BloomSettings.DefaultSettings;
		public FlareSettings flareSettings = FlareSettings.DefaultSettings;
		public ColorGradingSettings colorGrading = ColorGradingSettings.DefaultSettings;

		/// <summary>
		/// False halves the bloom buffers and, together with bloomAntiFlicker, selects the offset
		/// prefilter; true also enables HIGH_QUALITY when BloomQuality exceeds 1.
		/// </summary>
		public bool bloomHighQuality = true;
		public bool bloomAntiFlicker = true;
		public Color uiTint = Color.white;
		[Range(0f, 1f)]
		public float uiBloomIntensity = 0.35f;
		/// <summary>
		/// Used as _Threshold on the blur material when the UI layer is downsampled for its glow.
		/// </summary>
		[Range(0f, 1f)]
		public float uiBloomThreshhold = 0.5f;

		/// <summary>
		/// Reloads only when bloom.preset differs from the preset last loaded, so calling it every
		/// frame costs one comparison. Values outside the listed cases clear the asset just like
		/// CUSTOM.
		/// </summary>
		void LoadBloomPreset()
        {
			if(loadedPreset == bloom.preset)
            {
				return;
            }

			switch (bloom.preset)
			{
				case BloomPreset.CUSTOM:
					bloomObject = null;
					break;
				case BloomPreset.PRESET0:
					bloomObject = Resources.Load<BloomSettingsObject>("Moods/Bloom/Preset0");
					break;
				case BloomPreset.PRESET1:
					bloomObject = Resources.Load<BloomSettingsObject>("Moods/Bloom/Preset1");
					break;
				case BloomPreset.PRESET2:
					bloomObject = Resources.Load<BloomSettingsObject>("Moods/Bloom/Preset2");
					break;
				case BloomPreset.PRESET3:
					bloomObject = Resources.Load<BloomSettingsObject>("Moods/Bloom/Preset3");
					break;
				case BloomPreset.SIMGAME:
					bloomObject = Resources.Load<BloomSettingsObject>("Moods/Bloom/Simgame");
					break;
				case BloomPreset.SPACE:
					bloomObject = Resources.Load<BloomSettingsObject>("Moods/Bloom/Space");
					break;
				default:
					bloomObject = null;
					break;
			}

			// Recorded even when the load returned null, so a missing asset is not retried until
			// the preset changes.
			loadedPreset = bloom.preset;
		}

		/// <summary>
		/// Copies the preset's tint, smear and flare fields over bloom every frame an asset is
		/// loaded, so inspector edits to those fields are overwritten. Threshold, knee, radius and
		/// intensity keep their own values. The arrays are assigned by reference, so bloom then
		/// shares the asset's arrays. With no asset loaded nothing changes.
		/// </summary>
		void SetBloomPresetSettings()
		{
			if(bloomObject == null)
            {
				return;
            }

			bloom.bloomFlareColors = bloomObject.bloomPreset.bloomFlareColors;
			bloom.bloomFlareIntensities = bloomObject.bloomPreset.bloomFlareIntensities;
			bloom.bloomFlareIntensity = bloomObject.bloomPreset.bloomFlareIntensity;
			bloom.bloomFlares = bloomObject.bloomPreset.bloomFlares;
			bloom.bloomFlaresDispersions = bloomObject.bloomPreset.bloomFlaresDispersions;
			bloom.bloomFlaresElements = bloomObject.bloomPreset.bloomFlaresElements;
			bloom.bloomSmear = bloomObject.bloomPreset.bloomSmear;
			bloom.bloomTints = bloomObject.bloomPreset.bloomTints;
		}


		public Texture2D flareCoreTex;
		public Texture2D flareStarburstTex;
		public Texture2D flareHorizontalTex;
		public Texture2D flareVerticalTex;
		/// <summary>
		/// Cleared and refilled each frame in DrawFlares and executed at once, so it carries no
		/// commands from one frame to the next.
		/// </summary>
		CommandBuffer _flareBuffer;
		MaterialPropertyBlock _flarePropertyBlock;
		CommandBuffer flareBuffer
        {
			get
            {
				if(_flareBuffer == null)
                {
					_flareBuffer = new CommandBuffer();
					_flareBuffer.name = "Flare Command Buffer";
                }

				return _flareBuffer;
            }
        }

		MaterialPropertyBlock flarePropertyBlock
        {
			get
            {
				if(_flarePropertyBlock == null)
                {
					_flarePropertyBlock = new MaterialPropertyBlock();
                }
				return _flarePropertyBlock;
            }
        }

		Material _flareMaterial;
		Material flareMaterial
		{
            get
            {
                if (_flareMaterial == null)
                {
					_flareMaterial = new Material(Shader.Find("Hidden/BT-LensFlare"));
                }
				// Instancing is switched on at every access, not only when the material is
				// created.
				_flareMaterial.enableInstancing = true;

                return _flareMaterial;
            }
		}

		/// <summary>
		/// Static, so all instances share one mesh; any instance's OnDisable destroys it and the
		/// next access by any instance rebuilds it.
		/// </summary>
		static Mesh _quadMesh;
		public static Mesh quadMesh
		{
			get
			{
				if (_quadMesh == null)
				{
					_quadMesh = new Mesh();

					// A unit quad centred on the origin, so each flare's matrix alone sets its
					// position and size; UV (0,1) sits at the top-left corner.
					var vertices = new[]
					{
						new Vector3(-0.5f,  0.5f, 0.0f),
						new Vector3( 0.5f,  0.5f, 0.0f),
						new Vector3( 0.5f, -0.5f, 0.0f),
						new Vector3(-0.5f, -0.5f, 0.0f)
					};

					// Two triangles sharing the diagonal from vertex 0 to vertex 2 cover the quad.
					var indices = new[]
					{
						0, 1, 2,
						0, 2, 3
					};

					var uv = new[]
					{
						new Vector2(0f, 1f),
						new Vector2(1f, 1f),
						new Vector2(1f, 0f),
						new Vector2(0f, 0f)
					};

					_quadMesh.vertices = vertices;
					_quadMesh.uv = uv;
					_quadMesh.SetIndices(indices, MeshTopology.Triangles, 0);
					_quadMesh.name = "Quad Mesh";
				}

				return _quadMesh;
			}
		}

		/// <summary>
		/// Records one quad draw per flare for each enabled layer, using the matrices and per-flare
		/// vectors the flare manager returns, then runs the buffer straight away against
		/// destination. The three arrays are indexed together, so they must share a length. With no
		/// flares registered it returns before touching the buffer.
		/// </summary>
		void DrawFlares(RenderTexture destination)
        {
			if(BTFlare.FlareManager.flareCount == 0)
            {
				return;
            }

			flareBuffer.Clear();
			flareBuffer.SetRenderTarget(destination);
			

			Vector4[] flarePropArray;
			Vector4[] flareShapeArray;
			var matrixArray = BTFlare.FlareManager.GetFlares(out flarePropArray, out flareShapeArray);
			
			// Core layer: shader pass 0 at a 2x2 scale. The per-flare vectors are set before each
			// draw because buffer globals take effect in recorded order.
			if (flareSettings.showCores && flareCoreTex != null)
			{
				flareBuffer.SetGlobalVector(Uniforms._FlareScale, new Vector4(2f, 2f));
				flareBuffer.SetGlobalTexture(Uniforms._FlareTex, flareCoreTex);
				for (int i = 0; i < matrixArray.Length; i++)
				{
					flareBuffer.SetGlobalVector(Uniforms._FlareProps, flarePropArray[i]);
					flareBuffer.SetGlobalVector(Uniforms._FlareShape, flareShapeArray[i]);
					flareBuffer.DrawMesh(quadMesh, matrixArray[i], flareMaterial, 0, 0);
				}
			}

			// Streak layer: pass 1 at a wide 20x4 scale, drawn for the Horizontal and HorizAndVert
			// modes.
			if ((flareSettings.streakMode == FlareStreakMode.Horizontal || flareSettings.streakMode == FlareStreakMode.HorizAndVert) && flareHorizontalTex != null)
			{
				flareBuffer.SetGlobalVector(Uniforms._FlareScale, new Vector4(20f, 4f));
				flareBuffer.SetGlobalTexture(Uniforms._FlareTex, flareHorizontalTex);
				for (int i = 0; i < matrixArray.Length; i++)
                {
					flareBuffer.SetGlobalVector(Uniforms._FlareProps, flarePropArray[i]);
					flareBuffer.SetGlobalVector(Uniforms._FlareShape, flareShapeArray[i]);
					flareBuffer.DrawMesh(quadMesh, matrixArray[i], flareMaterial, 0, 1);
                }
			}

			// Executed immediately instead of attached to the camera, so the flares are in
			// destination before OnRenderImage's final blit reads it.
			Graphics.ExecuteCommandBuffer(flareBuffer);
        }


		#region post processing

		/// <summary>
		/// Upper bound on bloom mip levels; the iteration count is clamped to it and the release
		/// loop walks all 16 slots.
		/// </summary>
		const int kMaxIterations = 16;
		RenderTexture[] m_blurBuffer1 = new RenderTexture[kMaxIterations];
		RenderTexture[] m_blurBuffer2 = new RenderTexture[kMaxIterations];


		//Exposure
		RenderTexture exposureRT;
		RenderTextureFormat exposureRTFormat;
		/// <summary>
		/// Creates the persistent 1x1 adapted-exposure texture once, preferring the two-channel
		/// RGHalf format when the device supports it. Returns true only on the call that created
		/// it, which OnRenderImage uses to choose exposure pass 1 instead of pass 2 for that frame.
		/// </summary>
		bool CheckExposureRT()
        {
			if(exposureRT != null)
            {
				return false;
            }

			exposureRTFormat = RenderTextureFormat.ARGBHalf;
			if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.RGHalf))
			{
				exposureRTFormat = RenderTextureFormat.RGHalf;
			}


			exposureRT = new RenderTexture(1,1,0, exposureRTFormat);
			exposureRT.hideFlags = HideFlags.DontSave;

			return true;
        }

		// Curve Texture
		Texture2D m_CurveTexture;
		/// <summary>
		/// A 256x1 linear strip holding the red, green and blue curves in RGB and the master curve
		/// in alpha; clamp wrapping stops lookups at 0 and 1 from wrapping around.
		/// </summary>
		Texture2D curveTexture
        {
			get
            {
				if(m_CurveTexture == null)
                {
					m_CurveTexture = new Texture2D(256, 1, TextureFormat.ARGB32, false, true)
					{
						name = "Curve texture",
						wrapMode = TextureWrapMode.Clamp,
						filterMode = FilterMode.Bilinear,
						anisoLevel = 0,
						hideFlags = HideFlags.DontSave
					};
				}
				return m_CurveTexture;
            }
        }

        /// <summary>
        /// Every enable forces a grading re-bake and resets debug, gradientTex and skipUI,
        /// discarding values set before the component was disabled.
        /// </summary>
        void OnEnable()
		{
			isDirty = true;
			debug = DebugSettings.DefaultSettings;
			gradientTex = null;
			skipUI = false;
		}
												

		/// <summary>
		/// Samples the four curves at steps of 1/255 across 0..1 and clamps each result to 0..1, so
		/// a curve overshooting to 1.2 is stored as 1. Each sample goes to the slot found by
		/// scaling its position to 0..255.
		/// </summary>
		void GenCurveTexture()
        {
			var masterCurve = colorGrading.curves.master;
			var redCurve = colorGrading.curves.red;
			var greenCurve = colorGrading.curves.green;
			var blueCurve = colorGrading.curves.blue;

			Color[] curvePixels = new Color[256];
			for(float t = 0; t <= 1.0f; t += 1f/255f)
            {
				float m = Mathf.Clamp(masterCurve.Evaluate(t), 0f, 1f);
				float r = Mathf.Clamp(redCurve.Evaluate(t), 0f, 1f);
				float g = Mathf.Clamp(greenCurve.Evaluate(t), 0f, 1f);
				float b = Mathf.Clamp(blueCurve.Evaluate(t), 0f, 1f);

				curvePixels[Mathf.FloorToInt(t*255f)] = new Color(r, g, b, m);
            }

			curveTexture.SetPixels(curvePixels);
			curveTexture.Apply();
		}

		/// <summary>
		/// Builds a dim-cubed identity table laid out as dim square slices side by side. SetPixels
		/// fills rows of width dim*dim, so texel (x + y*dim, z) holds (x, z, y)/(dim-1). With dim
		/// 32 the texture is 1024x32 and texel (33, 31) holds (1/31, 1, 1/31).
		/// </summary>
		static Texture2D GenerateIdentityLut(int dim)
		{
			var lut = new Color[dim * dim * dim];
			float oneOverSize = 1f / (dim - 1f);
			for (int z = 0; z < dim; z++)
			{
				for (int y = 0; y < dim; y++)
				{
					for (int x = 0; x < dim; x++)
					{
						lut[x + (y * dim) + (z * dim * dim)] = new Color(x * oneOverSize, Mathf.Abs(z * oneOverSize), y * oneOverSize, 1.0f);
					}
				}
			}

			// The final true marks the texture linear, so the identity values are not
			// gamma-converted when sampled.
			var tex = new Texture2D(dim * dim, dim, TextureFormat.RGB24, false, true)
			{
				name = "Identity LUT",
				filterMode = FilterMode.Bilinear,
				anisoLevel = 0,
				hideFlags = HideFlags.DontSave
			};
			tex.SetPixels(lut);
			tex.Apply();

			return tex;
		}

		/// <summary>
		/// Divides each channel by the channel mean so the result averages 1 and only the wheel's
		/// hue matters: (0.5, 0.25, 0.75) becomes (1, 0.5, 1.5). A near-black input, whose mean is
		/// approximately 0, returns white instead of dividing by zero.
		/// </summary>
		static Color NormalizeColor(Color c)
		{
			float sum = (c.r + c.g + c.b) / 3f;

			if (Mathf.Approximately(sum, 0f))
				return new Color(1f, 1f, 1f, 1f);

			return new Color
			{
				r = c.r / sum,
				g = c.g / sum,
				b = c.b / sum,
				a = 1f
			};
		}

		/// <summary>
		/// Turns the three color wheels into shader parameters. Each wheel is normalized, then its
		/// per-channel deviation from the mean is scaled: lift becomes an additive offset of 0.1
		/// times the deviation, gamma and gain become 2 raised to half the deviation, and gamma is
		/// inverted. White wheels give lift 0, gamma 1 and gain 1, which leaves colors unchanged.
		/// </summary>
		void GenerateLiftGammaGain(out Color lift, out Color gamma, out Color gain)
		{
			var nLift = NormalizeColor(colorGrading.colorWheels.shadows);
			var nGamma = NormalizeColor(colorGrading.colorWheels.midtones);
			var nGain = NormalizeColor(colorGrading.colorWheels.highlights);

			var avgLift = (nLift.r + nLift.g + nLift.b) / 3f;
			var avgGamma = (nGamma.r + nGamma.g + nGamma.b) / 3f;
			var avgGain = (nGain.r + nGain.g + nGain.b) / 3f;

			const float liftScale = 0.1f;
			const float gammaScale = 0.5f;
			const float gainScale = 0.5f;

			float oR = (nLift.r - avgLift) * liftScale;
			float oG = (nLift.g - avgLift) * liftScale;
			float oB = (nLift.b - avgLift) * liftScale;

			// Example: midtones normalized to (1.5, 0.75, 0.75) have mean 1, giving red 2^0.25,
			// about 1.19 (inverse 0.84), and green and blue 2^-0.125, about 0.92 (inverse 1.09).
			float gmaR = Mathf.Pow(2f, (nGamma.r - avgGamma) * gammaScale);
			float gmaG = Mathf.Pow(2f, (nGamma.g - avgGamma) * gammaScale);
			float gmaB = Mathf.Pow(2f, (nGamma.b - avgGamma) * gammaScale);

			float gaiR = Mathf.Pow(2f, (nGain.r - avgGain) * gainScale);
			float gaiG = Mathf.Pow(2f, (nGain.g - avgGain) * gainScale);
			float gaiB = Mathf.Pow(2f, (nGain.b - avgGain) * gainScale);

			// The 0.01 floor keeps each reciprocal finite for any gamma term.
			float invGmaR = 1.0f / Mathf.Max(0.01f, (gmaR));
			float invGmaG = 1.0f / Mathf.Max(0.01f, (gmaG));
			float invGmaB = 1.0f / Mathf.Max(0.01f, (gmaB));


			lift = new Color(oR, oG, oB);
			gamma = new Color(invGmaR, invGmaG, invGmaB);
			gain = new Color(gaiR, gaiG, gaiB);

		}

		/// <summary>
		/// Kelvin values indexed by the ColorTemps value: Tungsten 3200, Flourescent 4000, Daylight
		/// 5600, Cloudy 6000, Shade 7000. Custom (9) is never used as an index.
		/// </summary>
		private static float[] colorTempPresets = {
			3200f,
			4000f,
			5600f,
			6000f,
			7000f
		};

		/// <summary>
		/// Pushes EV to both the material and the global _EV, the white balance from a preset or
		/// the custom temperature, and the packed auto-exposure settings. Public, and also called
		/// every frame from OnRenderImage.
		/// </summary>
		public void SetMaterialParams()
        {
			if(postProcessMaterial == null)
            {
				return;
            }
			postProcessMaterial.SetFloat(Uniforms._EV, tonemapper.EV);
			Shader.SetGlobalFloat(Uniforms._EV, tonemapper.EV);

			float temp = tonemapper.tempPreset == ColorTemps.Custom ? tonemapper.whiteBalanceTemp : colorTempPresets[(int)tonemapper.tempPreset];
			// Tint is divided by 150 so the inspector range of -150..150 reaches the helper as
			// -1..1; Daylight with tint 30 passes 5600 K and 0.2.
			postProcessMaterial.SetVector(Uniforms._WhiteBalance, BTRenderUtilities.GetWhiteBalance(temp, tonemapper.whiteBalanceTint / 150f));

			postProcessMaterial.SetVector(Uniforms._AutoEVSettings, new Vector4(adaptionRange, adaptionMinEV, adaptionMaxEV, adaptionUseRange ? 1f : 0f));

		}

        #endregion

        /// <summary>
        /// Marks the output as LDR for any effects after this one. OnRenderImage runs per camera
        /// frame in a fixed order: keywords and UI glow, dithering, optional exposure adaption,
        /// grading bake, bloom chain, flares, one composite blit, then release of every temporary
        /// texture.
        /// </summary>
        [ImageEffectTransformsToLDR]
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
			// If the tone-mapping material is unavailable the frame is copied through unchanged
			// and nothing else runs.
			if (!postProcessMaterial)
			{
				Graphics.Blit(source, destination);
				return;
			}

			if(skipUI)
            {
				Shader.EnableKeyword("_SKIP_UI");
            }
            else
            {
				Shader.DisableKeyword("_SKIP_UI");
            }

			// The preset must load before its settings are copied, so a preset change applies in
			// the same frame.
			LoadBloomPreset();
			SetBloomPresetSettings();
			RenderTexture uiRT = null;
			if (loadingCam)
			{
				postProcessMaterial.EnableKeyword("_LOADINGSCREEN");
            }
            else
            {
				postProcessMaterial.DisableKeyword("_LOADINGSCREEN");
            }

			// With UIMSAA above 2 the UI target is thresholded into a half-size buffer and blurred
			// by two rounds of horizontal then vertical passes; uiRT stays bound as _UIBlurTex
			// until it is released after the composite. Otherwise _UIBlurTex is bound to black, so
			// no glow is added.
			if (BTCustomRenderer.UIMSAA > 2)
			{
				uiRT = RenderTexture.GetTemporary(source.width / 2, source.height / 2, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);

				var defocusRT = RenderTexture.GetTemporary(source.width / 2, source.height / 2, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);


				blurMaterial.SetFloat(Uniforms._Threshold, uiBloomThreshhold);

				// Pass 1 applies uiBloomThreshhold while downsampling MainUIRT to half size.
				Graphics.Blit(UICameraRenderer.MainUIRT, uiRT, blurMaterial, 1);

				// _Direction selects the axis for blur pass 0; the two buffers swap roles so the
				// last vertical pass ends in uiRT.
				Shader.SetGlobalVector(Uniforms._Direction, new Vector4(1f, 0f, 0f, 0f));
				Graphics.Blit(uiRT, defocusRT, blurMaterial, 0);
				Shader.SetGlobalVector(Uniforms._Direction, new Vector4(0f, 1f, 0f, 0f));
				Graphics.Blit(defocusRT, uiRT, blurMaterial, 0);
				Shader.SetGlobalVector(Uniforms._Direction, new Vector4(1f, 0f, 0f, 0f));
				Graphics.Blit(uiRT, defocusRT, blurMaterial, 0);
				Shader.SetGlobalVector(Uniforms._Direction, new Vector4(0f, 1f, 0f, 0f));
				Graphics.Blit(defocusRT, uiRT, blurMaterial, 0);

				RenderTexture.ReleaseTemporary(defocusRT);

				Shader.SetGlobalTexture(Uniforms._UIBlurTex, uiRT);
			}
            else
            {
				Shader.SetGlobalTexture(Uniforms._UIBlurTex, Texture2D.blackTexture);
            }


			//Fix screenshots
            if (BTScreenShot.screenshotInProgress)
            {
				// During a screenshot in the NoUI state, the UI glow is replaced by black and both
				// UI targets are cleared to transparent black (color only, not depth), so the
				// capture carries no UI.
				if(BTScreenShot.state == BTScreenShot.ScreenshotState.NoUI)
                {
					Shader.SetGlobalTexture(Uniforms._UIBlurTex, Texture2D.blackTexture);

					RenderTexture.active = UICameraRenderer.MainUIRT;
					GL.Clear(false, true, new Color(0f, 0f, 0f, 0f));
                }
				if(BTScreenShot.state == BTScreenShot.ScreenshotState.NoUI)
                {
					RenderTexture.active = ZENVORIA.LazySingletonBehavior<ElementManager>.Instance.gameUIRT;
					GL.Clear(false, true, new Color(0f,0f,0f, 0f));
				}
            }

			Shader.SetGlobalFloat(Uniforms._BT_ScreenFade, fade);

			// Only the sim-game path sets the character overlay and slide; otherwise they keep
			// their last values while the keyword is off.
			if (simGame)
			{
				Shader.EnableKeyword("_BT_SIM_GAME");
				postProcessMaterial.SetTexture(Uniforms._CharacterOverlay, simCharTex);
				postProcessMaterial.SetFloat(Uniforms._CharacterSlide, simCharSlide);
			}
			else
			{
				Shader.DisableKeyword("_BT_SIM_GAME");
			}

			//These only apply to the editor camera
			if (Application.isEditor && debug.enabled)
			{
				// Honoured only in the editor; the mode's enum value is sent as _BT_DebugValue, so
				// Normals is sent as 5.
				Shader.EnableKeyword("_BT_GBUFFER_DEBUG");
				Shader.SetGlobalFloat(Uniforms._BT_DebugValue, (float)debug.mode);

				// LightingOnly swaps the G-buffer view for the lit-only keyword and resets the
				// debug value to 0.
				if (debug.mode == DebugMode.LightingOnly)
				{
					//Hide GBuffer
					Shader.DisableKeyword("_BT_GBUFFER_DEBUG");
					//Show Lighting
					Shader.EnableKeyword("_BT_ONLYLIT");
					Shader.SetGlobalFloat(Uniforms._BT_DebugValue, 0f);
				}
			}
			else
			{
				Shader.DisableKeyword("_BT_GBUFFER_DEBUG");
				Shader.DisableKeyword("_BT_ONLYLIT");
			}

			SetMaterialParams();

			//Dithering
				textureIndex++;
				// textureIndex was advanced just above; wrapping at 64 keeps it inside the array.
				if (textureIndex >= textureCount)
				{
					textureIndex = 0;
				}

				// Loads on the first frame, or again if the array ever has the wrong length.
				if(noiseTextures == null || noiseTextures.Length != textureCount)
                {
					LoadNoiseTextures();
                }

				var noiseTexture = noiseTextures[textureIndex];
				float rndOffsetX = UnityEngine.Random.value;
				float rndOffsetY = UnityEngine.Random.value;

				postProcessMaterial.EnableKeyword("_DITHERING");
				postProcessMaterial.SetTexture(Uniforms._DitheringTex, noiseTexture);
				// The scale repeats the noise once per noise-texture size across the screen: a
				// 1920-wide source over a 64-wide texture tiles it 30 times. The random offsets
				// shift the tiling each frame.
				postProcessMaterial.SetVector(Uniforms._DitheringCoords, new Vector4(
					source.width / (float)noiseTexture.width,
					source.height / (float)noiseTexture.height,
					rndOffsetX, rndOffsetY));

				// The same texture and coordinates are also published globally for other shaders.
				Shader.SetGlobalTexture(Uniforms._DitheringTex, noiseTexture);
				Shader.SetGlobalVector(Uniforms._DitheringCoords, new Vector4(
					source.width / (float)noiseTexture.width,
					source.height / (float)noiseTexture.height,
					rndOffsetX, rndOffsetY));

			// The exposure keyword and the manual EV are set globally every frame, whether or not
			// adaption runs.
			Shader.EnableKeyword("_BT_EXPOSURE");
			Shader.SetGlobalFloat(Uniforms._BT_Exposure_Value, tonemapper.EV);

			#region Exposure
			RenderTexture halfRT = null;
			RenderTexture[] accRTs = null;
			if (adaptionEnabled && exposureMaterial != null)
            {
				bool doRestore = this.CheckExposureRT();
				int tw = source.width;
				int th = source.height;
				// Rounds the shorter side down to a power of two by copying its top bit into every
				// lower bit and keeping only that bit: 1080 becomes 2047, then 2047 - 1023 = 1024.
				int ss = (tw < th) ? tw : th;
				ss |= ss >> 1;
				ss |= ss >> 2;
				ss |= ss >> 4;
				ss |= ss >> 8;
				ss |= ss >> 16;
				ss = ss - (ss >> 1);
				halfRT = RenderTexture.GetTemporary(ss, ss, 0, RenderTextureFormat.DefaultHDR);
				Graphics.Blit(source, halfRT);

				// One pyramid level per halving down to 1x1: for a 1024 copy that is 10 levels of
				// 512, 256 and so on down to 1.
				int rtNum = (int)(Mathf.Log(halfRT.width, 2f));
				int rtSize = 2;
				accRTs = new RenderTexture[rtNum];
				for (int i = 0; i < rtNum; i++)
				{
					accRTs[i] = RenderTexture.GetTemporary(halfRT.width / rtSize, halfRT.width / rtSize, 0, this.exposureRTFormat);
					rtSize = rtSize << 1;
				}

				// rtV follows the last level written, so after the loop it is the 1x1 level.
				RenderTexture rtV = accRTs[rtNum - 1];
				// Only the first step uses exposure pass 0; the later halvings are plain blits.
				Graphics.Blit(halfRT, accRTs[0], exposureMaterial, 0);

				for (int i = 0; i < rtNum - 1; i++)
				{
					Graphics.Blit(accRTs[i], accRTs[i + 1]);
					rtV = accRTs[i + 1];
				}
				// Tells Unity that drawing into exposureRT without clearing it is intended, since
				// its contents persist from frame to frame.
				this.exposureRT.MarkRestoreExpected();

				// Speed is floored at 0.001 so a zero or negative response still reaches the
				// shader as a positive value. Pass 1 runs on the frame the texture was created,
				// pass 2 on later frames.
				exposureMaterial.SetFloat(Uniforms._AdaptationSpeed, Mathf.Max(this.adaptionResponse, 0.001f));
				Graphics.Blit(rtV, this.exposureRT, exposureMaterial, doRestore ? 1 : 2);
				postProcessMaterial.SetFloat(Uniforms._AdaptionRange, adaptionRange);
				postProcessMaterial.SetTexture(Uniforms._LumTex, this.exposureRT);
			}


			#endregion

			#region Color Grading
			// isDirty is tested first, so on the first frame the null m_InternalLut field is not
			// touched before the getter creates it. Later frames re-bake only when dirty or when
			// the GPU texture is not created.
			if (isDirty || !m_InternalLut.IsCreated())
			{
				GenerateLiftGammaGain(out var lift, out var gamma, out var gain);
				GenCurveTexture();

				postProcessMaterial.SetVector("_Lift", lift);
				postProcessMaterial.SetVector("_Gamma", gamma);
				postProcessMaterial.SetVector("_Gain", gain);
				// The z component is the reciprocal of the component's gamma field, so gamma 2 is
				// sent as 0.5.
				postProcessMaterial.SetVector("_ContrastGainGamma", new Vector3(colorGrading.basics.contrast, colorGrading.basics.gain, 1f / this.gamma));
				postProcessMaterial.SetFloat("_Vibrance", colorGrading.basics.vibrance);
				postProcessMaterial.SetVector("_HSV", new Vector4(colorGrading.basics.hue, colorGrading.basics.saturation, colorGrading.basics.value));

				postProcessMaterial.SetVector("_ChannelMixerRed", colorGrading.channelMixer.channels[0]);
				postProcessMaterial.SetVector("_ChannelMixerGreen", colorGrading.channelMixer.channels[1]);
				postProcessMaterial.SetVector("_ChannelMixerBlue", colorGrading.channelMixer.channels[2]);
				postProcessMaterial.SetTexture("_CurveTex", curveTexture);

				var logLut = internalLutRt;
				logLut.MarkRestoreExpected();
				// Pass 5 runs every identity texel through the grading, turning the strip into a
				// lookup from input color to graded color.
				Graphics.Blit(identityLut, logLut, postProcessMaterial, 5);

				isDirty = false;

			}

			// For the 1024x32 strip this is (1/1024, 1/32, 31).
			postProcessMaterial.SetTexture(Uniforms._InternalLutTex, internalLutRt);
			postProcessMaterial.SetVector(Uniforms._InternalLutParams, new Vector3(1f / internalLutRt.width, 1f / internalLutRt.height, internalLutRt.height - 1f));

			#endregion

			#region Bloom

			// Bloom starts at full source size, or half size when bloomHighQuality is off.
			int tw_bloom = source.width;
			int th_bloom = source.height;

			if (!bloomHighQuality)
			{
				tw_bloom /= 2;
				th_bloom /= 2;
			}


			// The configured radius, halved when BloomQuality is 0 or below.
			var desiredRadius = bloom.bloomRadius * (BTCustomRenderer.BloomQuality > 0 ? 1f : 0.5f);
			

			var rtFormat = RenderTextureFormat.RGB111110Float;

			// Downsample
			float logh = Mathf.Log(th_bloom, 2) + desiredRadius - 8;
			// The level count is log2 of the height plus the radius minus 8, truncated and clamped
			// to 1..16. For 1080 rows at radius 4 that is 10.08 + 4 - 8 = 6.08, so 6 levels; at
			// half height it is 5.
			int logh_i = (int)logh;
			int iterations = Mathf.Clamp(logh_i, 1, kMaxIterations);

			// Pass 1 - Threshold
			float threshold = bloom.thresholdLinear;
			postProcessMaterial.SetFloat(Uniforms._Threshold, threshold);

			// With the default threshold 0.9 (about 0.79 linear) and knee 0.5, the curve is about
			// (0.39, 0.79, 0.64); the 1e-5 keeps 0.25/knee finite when the knee is 0.
			float knee = threshold * bloom.softKnee + 1e-5f;
			var curve = new Vector3(threshold - knee, knee * 2, 0.25f / knee);
			postProcessMaterial.SetVector(Uniforms._Curve, curve);

			// The -0.5 prefilter offset applies only on the low-quality path with anti-flicker on.
			bool highQualityPrefilter = !bloomHighQuality && bloomAntiFlicker;
			postProcessMaterial.SetFloat(Uniforms._PrefilterOffs, highQualityPrefilter ? -0.5f : 0.0f);
			

			// The fractional part of logh plus 0.5 widens the sample spread, so the radius changes
			// smoothly between whole levels: 6.08 gives 0.58.
			postProcessMaterial.SetFloat(Uniforms._SampleScale, 0.5f + logh - logh_i);
			postProcessMaterial.SetFloat(Uniforms._Intensity, Mathf.Max(0f, bloom.bloomIntensity));

			postProcessMaterial.SetFloat(Uniforms._Elements, bloom.bloomFlaresElements);
			postProcessMaterial.SetFloat(Uniforms._FlareIntensity, bloom.bloomFlareIntensity);
			postProcessMaterial.SetFloatArray(Uniforms._Dispersions, bloom.bloomFlaresDispersions);
			postProcessMaterial.SetFloatArray(Uniforms._Intensities, bloom.bloomFlareIntensities);
			postProcessMaterial.SetColorArray(Uniforms._Colors, bloom.bloomFlareColors);

			postProcessMaterial.DisableKeyword("FLARES");

			// Both keywords also depend on the global BloomQuality, so the per-camera flags alone
			// cannot enable them.
			if (bloomHighQuality && BTCustomRenderer.BloomQuality > 1 )
				postProcessMaterial.EnableKeyword("HIGH_QUALITY");
			else
				postProcessMaterial.DisableKeyword("HIGH_QUALITY");

			if (bloomAntiFlicker && BTCustomRenderer.BloomQuality > 0)
				postProcessMaterial.EnableKeyword("ANTI_FLICKER");
			else
				postProcessMaterial.DisableKeyword("ANTI_FLICKER");

			

			// A smear halves the prefilter width (horizontal) or height (vertical); each upsample
			// doubles that axis back.
			if (bloom.bloomSmear == BloomSmear.Horizontal)
            {
				tw_bloom /= 2;
            }
            else if(bloom.bloomSmear == BloomSmear.Vertical)
            {
				th_bloom /= 2;
            }

			// Pass 0 thresholds the source into the prefilter buffer, which may be smaller than
			// the source.
			var prefiltered = RenderTexture.GetTemporary(tw_bloom, th_bloom, 0, rtFormat);
			Graphics.Blit(source, prefiltered, postProcessMaterial, 0); 

			// Downsample
			var lastDown = prefiltered;
			// Each level halves both sides; pass 1 is used for the first level and pass 2 for the
			// rest. Every level stays allocated until the release loop after the composite.
			for (int i = 0; i < iterations; i++)
			{
				m_blurBuffer1[i] = RenderTexture.GetTemporary(lastDown.width / 2, lastDown.height / 2, 0, rtFormat);
				Graphics.Blit(lastDown, m_blurBuffer1[i], postProcessMaterial, i == 0
					? 1
					: 2);
				lastDown = m_blurBuffer1[i];

			}

			// Upsample
			var lastUp = lastDown;
			// Walks back from the second-smallest level, blending the running result with each
			// stored level bound as _BaseTex in pass 3. The loop ends with lastUp at the size of
			// level 0, doubled on the smear axis. With one iteration it does not run and lastUp is
			// the single downsample level.
			for (int i = iterations - 2; i >= 0; i--)
			{

				var baseTexture = m_blurBuffer1[i];
				

				postProcessMaterial.SetTexture("_BaseTex", baseTexture);

				var blurWidth = baseTexture.width;
				var blurHeight = baseTexture.height;

				if(bloom.bloomSmear == BloomSmear.Horizontal)
                {
					blurWidth *= 2;
                }
                else if(bloom.bloomSmear == BloomSmear.Vertical)
                {
					blurHeight *= 2;
                }

				// A tint is set only when the array has more than one entry past index min(i, 4);
				// otherwise _BloomTint keeps whatever value the material last held.
				if(bloom.bloomTints.Length-1 > Mathf.Min(i, 4))
                {
					postProcessMaterial.SetColor("_BloomTint", bloom.bloomTints[Mathf.Min(i, 4)]);
				}

				m_blurBuffer2[i] = RenderTexture.GetTemporary(blurWidth, blurHeight, 0, rtFormat);

				// FLARES is turned on only for the level-1 upsample, with flares enabled and
				// BloomQuality above 1, and is cleared right after that blit.
				if (i == 1 && bloom.bloomFlares && BTCustomRenderer.BloomQuality > 1)
				{
					postProcessMaterial.EnableKeyword("FLARES");
				}


				Graphics.Blit(lastUp, m_blurBuffer2[i], postProcessMaterial, 3);
				postProcessMaterial.DisableKeyword("FLARES");

				lastUp = m_blurBuffer2[i];
			}

			if (grungeTex != null && useUIPostProcessing && BTCustomRenderer.UIMSAA > 2)
			{
				postProcessMaterial.SetTexture(Uniforms._GrungeTex, grungeTex);
				
				postProcessMaterial.EnableKeyword("GRUNGE");
			}
			else
			{
				postProcessMaterial.DisableKeyword("GRUNGE");
			}

			if (scanlineTex != null && useUIPostProcessing && BTCustomRenderer.UIMSAA > 2)
			{
				postProcessMaterial.SetTexture(Uniforms._ScanlineTex, scanlineTex);
				postProcessMaterial.EnableKeyword("SCANLINE");
			}
			else
			{
				postProcessMaterial.DisableKeyword("SCANLINE");
			}

			// Packs grunge intensity (0 unless useUIGrunge), scanline intensity, scanline speed
			// and the UI glow intensity (0 unless UI post-processing is on).
			postProcessMaterial.SetVector(Uniforms._PostSettings, new Vector4(useUIGrunge ? grungeIntensity : 0f, scanlineIntensity, scanlineSpeed, useUIPostProcessing ? uiBloomIntensity : 0f));
			postProcessMaterial.SetColor(Uniforms._UITint, useUIPostProcessing ? uiTint : Color.white);

			if(gradientTex != null)
			{
				postProcessMaterial.SetTexture(Uniforms._GradientTex, gradientTex);
			}
			else
			{
				postProcessMaterial.SetTexture(Uniforms._GradientTex, blankGradient);
			}

			// The composite reads the source as _BaseTex and the second-smallest downsample level
			// as _FlareTex; with a single iteration that index is -1, so black is bound instead.
			postProcessMaterial.SetTexture("_BaseTex", source);
			if(iterations-2 < m_blurBuffer1.Length && iterations-2 >= 0)
            {
				postProcessMaterial.SetTexture("_FlareTex", m_blurBuffer1[iterations - 2]);
            }
            else
            {
				postProcessMaterial.SetTexture("_FlareTex", Texture2D.blackTexture);
			}

			// Flares are drawn into the source before the final pass reads it.
			DrawFlares(source);

			// Pass 4 combines the upsampled bloom in lastUp with the source and every bound input
			// into destination.
			Graphics.Blit(lastUp, destination, postProcessMaterial, 4);

			// Release the temporary buffers
			for (int i = 0; i < kMaxIterations; i++)
			{
				// Every slot is released and set to null, so unused high slots stay null and the
				// next frame starts from empty arrays.
				if (m_blurBuffer1[i] != null) RenderTexture.ReleaseTemporary(m_blurBuffer1[i]);
				if (m_blurBuffer2[i] != null) RenderTexture.ReleaseTemporary(m_blurBuffer2[i]);
				m_blurBuffer1[i] = null;
				m_blurBuffer2[i] = null;
			}

			// Released under the same condition that allocated it.
			if(BTCustomRenderer.UIMSAA > 2)
            {
				RenderTexture.ReleaseTemporary(uiRT);
			}

			RenderTexture.ReleaseTemporary(prefiltered);
			#endregion
			
			#region Exposure Release
			// Releases the pyramid and the power-of-two copy made in the exposure block;
			// exposureRT itself persists across frames.
			if (adaptionEnabled)
            {
				for (int i = 0; i < accRTs.Length; i++)
				{
					RenderTexture.ReleaseTemporary(accRTs[i]);
				}
				RenderTexture.ReleaseTemporary(halfRT);
			}
			#endregion

		}

		/// <summary>
		/// Finds the first objects tagged MainCamera and SpaceCamera and sets the flag on each one
		/// that exists.
		/// </summary>
		public static void SetUIPostprocessing(bool state)
        {
			var mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
			var spaceCamera = GameObject.FindGameObjectWithTag("SpaceCamera");

			if(mainCamera != null)
            {
				TogglePostProcessing(mainCamera, state);
            }
			if(spaceCamera != null)
            {
				TogglePostProcessing(spaceCamera, state);
            }
        }

		/// <summary>
		/// A BTPostProcess on the object takes precedence; a MenuCamera's flag is set only when no
		/// BTPostProcess is present. Objects with neither are left alone.
		/// </summary>
		static void TogglePostProcessing(GameObject camera, bool state)
        {
			var post = camera.GetComponent<BTPostProcess>();
			if(post!=null)
			{
				post.useUIPostProcessing = state;
				return;
			}

			var menu = camera.GetComponent<MenuCamera>();
			if(menu!=null)
				menu.useUIPostProcessing = state;
		}

		/// <summary>
		/// Reads the flag from Camera.main, or from the SpaceCamera-tagged object when there is no
		/// main camera, preferring BTPostProcess over MenuCamera. Returns false when no camera or
		/// neither component is found.
		/// </summary>
		public static bool GetPostprocessingState()
        {
			Camera cam = Camera.main;
			if(cam == null)
            {
				var camGo = GameObject.FindGameObjectWithTag("SpaceCamera");
				if(camGo != null)
					cam = camGo.GetComponent<Camera>();
            }

			if(cam != null)
            {
				var post = cam.GetComponent<BTPostProcess>();
				if(post != null)
                {
					return post.useUIPostProcessing;
                }
				else
                {
					var menu = cam.GetComponent<MenuCamera>();
					if(menu != null)
                    {
						return menu.useUIPostProcessing;
                    }
                }
            }

			return false;
        }

		/// <summary>
		/// Runs on inspector edits: reloads the preset if it changed and resizes bloomTints to one
		/// entry per whole radius step plus one, so radius 4 keeps 5 entries and radius 6 grows the
		/// array to 7. Growing pads with transparent white (1,1,1,0); shrinking keeps the leading
		/// entries.
		/// </summary>
		private void OnValidate()
        {
			LoadBloomPreset();

			if(bloom.bloomTints.Length < bloom.bloomRadius + 1)
            {
				Color[] newTints = new Color[(int)bloom.bloomRadius + 1];
				Array.Copy(bloom.bloomTints, newTints, bloom.bloomTints.Length);
				for (int i = bloom.bloomTints.Length - 1; i < newTints.Length; i++)
                {
					newTints[i] = new Color(1, 1, 1, 0f);
                }
				bloom.bloomTints = newTints;
			}
            else if(bloom.bloomTints.Length > bloom.bloomRadius + 1)
            {
				Color[] newTints = new Color[(int)bloom.bloomRadius + 1];
				Array.Copy(bloom.bloomTints, newTints, newTints.Length);
				bloom.bloomTints = newTints;
			}
        }

		/// <summary>
		/// Destroys the materials, the blank gradient, the grading render texture and the shared
		/// quad mesh, and nulls each field so the getters rebuild them on the next render.
		/// </summary>
		void OnDisable()
        {
            if (_postProcessMaterial)
            {
                DestroyImmediate(_postProcessMaterial);
				_postProcessMaterial = null;
			}

			if(_blankGradient)
            {
				DestroyImmediate(_blankGradient);
				_blankGradient = null;
            }

			if (_exposureMaterial)
            {
				DestroyImmediate(_exposureMaterial);
				_exposureMaterial = null;
			}


			if (_blurMaterial)
            {
				DestroyImmediate(_blurMaterial);
				_blurMaterial = null;
            }

			if(m_InternalLut != null)
            {
				DestroyImmediate(m_InternalLut);
				m_InternalLut = null;
            }

			if(_flareMaterial!=null)
            {
				DestroyImmediate(_flareMaterial);
				_flareMaterial = null;
            }

			if(_quadMesh != null)
            {
				DestroyImmediate(_quadMesh);
				_quadMesh = null;
            }

			if(_lightTestMaterial != null)
            {
				DestroyImmediate(_lightTestMaterial);
				_lightTestMaterial = null;
            }
		}

		/// <summary>
		/// Shader property IDs looked up once when the class is first used, so the per-frame calls
		/// avoid string lookups.
		/// </summary>
		static class Uniforms
		{
			internal static readonly int _EV = Shader.PropertyToID("_EV");
			internal static readonly int _WhiteBalance = Shader.PropertyToID("_WhiteBalance");
			internal static readonly int _Gamma = Shader.PropertyToID("_Gamma");
			internal static readonly int _AutoEVSettings = Shader.PropertyToID("_AutoEVSettings");
			internal static readonly int _BT_ScreenFade = Shader.PropertyToID("_BT_ScreenFade");

			internal static readonly int _CharacterOverlay = Shader.PropertyToID("_CharacterOverlay");
			internal static readonly int _CharacterSlide = Shader.PropertyToID("_CharacterSlide");

			internal static readonly int _BT_DebugValue = Shader.PropertyToID("_BT_DebugValue");
			internal static readonly int _BT_Exposure_Value = Shader.PropertyToID("_BT_Exposure_Value");

			internal static readonly int _AdaptationSpeed = Shader.PropertyToID("_AdaptationSpeed");
			internal static readonly int _AdaptionRange = Shader.PropertyToID("_AdaptionRange");
			internal static readonly int _LumTex = Shader.PropertyToID("_LumTex");

			internal static readonly int _InternalLutTex = Shader.PropertyToID("_InternalLutTex");
			internal static readonly int _InternalLutParams = Shader.PropertyToID("_InternalLutParams");

			internal static readonly int _Threshold       = Shader.PropertyToID("_Threshold");
			internal static readonly int _Curve           = Shader.PropertyToID("_Curve");
			internal static readonly int _PrefilterOffs   = Shader.PropertyToID("_PrefilterOffs");
			internal static readonly int _SampleScale     = Shader.PropertyToID("_SampleScale");
			internal static readonly int _Intensity       = Shader.PropertyToID("_Intensity");
			internal static readonly int _Elements = Shader.PropertyToID("_Elements");
			internal static readonly int _FlareIntensity = Shader.PropertyToID("_FlareIntensity");
			internal static readonly int _Dispersions = Shader.PropertyToID("_Dispersions");
			internal static readonly int _Intensities = Shader.PropertyToID("_Intensities");
			internal static readonly int _Colors = Shader.PropertyToID("_Colors");
			internal static readonly int _DitheringTex    = Shader.PropertyToID("_DitheringTex");
			internal static readonly int _DitheringCoords = Shader.PropertyToID("_DitheringCoords");

			internal static int _GrungeTex = Shader.PropertyToID("_GrungeTex");
			internal static int _ScanlineTex = Shader.PropertyToID("_ScanlineTex");
			internal static int _PostSettings = Shader.PropertyToID("_PostSettings");
			internal static int _UITint = Shader.PropertyToID("_UITint");
			internal static int _UIBlurTex = Shader.PropertyToID("_UIBlurTex");
			internal static int _Direction = Shader.PropertyToID("_Direction");

			internal static int _FlareProps = Shader.PropertyToID("_FlareProps");
			internal static int _FlareTex = Shader.PropertyToID("_FlareTex");
			internal static int _FlareScale = Shader.PropertyToID("_FlareScale");
			internal static int _FlareColor = Shader.PropertyToID("_FlareColor");
			internal static int _FlareShape = Shader.PropertyToID("_FlareShape");

			internal static int _GradientTex = Shader.PropertyToID("_GradientTex");
		}

		/// <summary>
		/// Editor-only G-buffer view settings; OnEnable resets them to the disabled Depth default.
		/// </summary>
		[Serializable]
		public struct DebugSettings
		{
			[Tooltip("Enabled?"), SerializeField]
			public bool enabled;

			[Tooltip("Information to display"), SerializeField]
			public DebugMode mode;

			public static DebugSettings DefaultSettings
            {
				get
                {
					return new DebugSettings()
					{
						enabled = false,
						mode = DebugMode.Depth
					};
                }
            }
		}

		/// <summary>
		/// Manual exposure and white balance. The default uses the Daylight preset, so
		/// whiteBalanceTemp is ignored until tempPreset is Custom.
		/// </summary>
		[Serializable]
		public struct TonemapperSettings
		{
			[Tooltip("Exposure Value (EV), EV 16 is a typical sunny day (ISO100)"), SerializeField]
			public float EV;

			[Tooltip("White Balance preset, set to Custom to set values manually"), SerializeField]
			public ColorTemps tempPreset;

			[Tooltip("Color Temperature (K) of the white point"), SerializeField, Range(1000, 40000)]
			public float whiteBalanceTemp;

			[Tooltip("Green/Purple tint of the white point"), SerializeField, Range(-150, 150)]
			public float whiteBalanceTint;

			public static TonemapperSettings DefaultSettings
            {
				get
                {
					return new TonemapperSettings()
					{
						EV = 15f,
						tempPreset = ColorTemps.Daylight,
						whiteBalanceTemp = 6500f,
						whiteBalanceTint = 0f
					};
                }
            }
		}

		public enum FlareStreakMode
        {
			None, Horizontal, Vertical, HorizAndVert
        }

		[Serializable]
		public struct FlareSettings
        {
			[Tooltip("Show the core of the flares"), SerializeField]
			public bool showCores;

			[Tooltip("Show a starburst around flares"), SerializeField]
			public bool showStarburst;

			[Tooltip("Show a streak around flares"), SerializeField]
			public FlareStreakMode streakMode;

			public static FlareSettings DefaultSettings
            {
				get
                {
					return new FlareSettings()
					{
						showCores = true,
						showStarburst = false,
						streakMode = FlareStreakMode.Horizontal
					};
                }
            }
		}

		/// <summary>
		/// Saved as these integers: PRESET0..3 are 0..3, and SIMGAME, SPACE and CUSTOM are fixed at
		/// 101, 102 and 1000 whatever the member order.
		/// </summary>
		public enum BloomPreset
			{
			PRESET0, PRESET1, PRESET2, PRESET3,
			SIMGAME = 101,
			SPACE = 102,
			CUSTOM = 1000
		}

		public enum BloomSmear
        {
			Off, Horizontal, Vertical
        }

		/// <summary>
		/// Full bloom configuration; the tint, smear and flare fields are overwritten from the
		/// preset asset every frame while an asset is loaded.
		/// </summary>
		[Serializable]
		public struct BloomSettings
			{
			[Tooltip("Filters out pixels under this level of brightness."), SerializeField]
			public float threshold;

			/// <summary>
			/// The getter clamps the stored threshold at 0; the setter stores the value unclamped.
			/// </summary>
			public float thresholdGamma
			{
				get { return Mathf.Max(0.0f, threshold); }
				set { threshold = value; }
			}

			/// <summary>
			/// Converts between the gamma-space stored threshold and linear space; 0.9 reads back
			/// as about 0.79.
			/// </summary>
			public float thresholdLinear
			{
				get { return Mathf.GammaToLinearSpace(thresholdGamma); }
				set { threshold = Mathf.LinearToGammaSpace(value); }
			}

			[Tooltip("Makes transition between under/over-threshold gradual."), SerializeField, Range(0f, 1f), HideInInspector]
			public float softKnee;

			[SerializeField, Range(1f, 7f)]
			public float bloomRadius;

			[SerializeField]
			public float bloomIntensity;

			[SerializeField, HideInInspector]
			public Color[] bloomTints;

			[SerializeField]
			public BloomPreset preset;

			[SerializeField, HideInInspector]
			public BloomSmear bloomSmear;
			[SerializeField, HideInInspector]
			public bool bloomFlares;
			[SerializeField, Range(0f, 1f), HideInInspector]
			public float bloomFlareIntensity;

			[SerializeField, Range(1, 10), HideInInspector]
			public int bloomFlaresElements;
			[SerializeField, Range(0f, 2f), HideInInspector]
			public float[] bloomFlaresDispersions;
			[SerializeField, Range(0f, 1f), HideInInspector]
			public float[] bloomFlareIntensities;
			[SerializeField, HideInInspector]
			public Color[] bloomFlareColors;

			public static BloomSettings DefaultSettings
            {
				get
                {
					return new BloomSettings()
					{
						threshold = 0.9f,
						softKnee = 0.5f,
						bloomRadius = 4f,
						bloomIntensity = 0.05f,
						preset = BloomPreset.PRESET0,
						bloomTints = new[] {
							new Color(1,1,1,0f),
							new Color(1,1,1,0f),
							new Color(1,1,1,0f),
							new Color(1,1,1,0f),
							new Color(1,1,1,0f),
						},
						bloomSmear = BloomSmear.Horizontal,
						bloomFlares = true,
						bloomFlaresElements = 6,
						bloomFlaresDispersions = new[] { 0.8f, 0f, 0.5f, 0.75f, 1.2f, 1.7f, 0f, 0f, 0f, 0f },
						bloomFlareIntensities = new[] { 0.3f, 0.05f, 0.05f, 0.1f, 0.1f, 0.25f, 1f, 1f, 1f, 1f },
						bloomFlareColors = new[] {
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
						}
					};
                }
            }
		}

		/// <summary>
		/// The subset of bloom fields that SetBloomPresetSettings copies from a preset asset into
		/// BloomSettings.
		/// </summary>
		[Serializable]
		public struct BloomPresetSettings
		{
			[SerializeField]
			public Color[] bloomTints;

			[SerializeField]
			public BloomSmear bloomSmear;
			[SerializeField]
			public bool bloomFlares;
			[SerializeField, Range(0f, 1f)]
			public float bloomFlareIntensity;

			[SerializeField, Range(1, 10)]
			public int bloomFlaresElements;
			[SerializeField, Range(0f, 2f)]
			public float[] bloomFlaresDispersions;
			[SerializeField, Range(0f, 1f)]
			public float[] bloomFlareIntensities;
			[SerializeField]
			public Color[] bloomFlareColors;

			public static BloomPresetSettings DefaultSettings
			{
				get
				{
					return new BloomPresetSettings()
					{
						bloomTints = new[] {
							new Color(1,1,1,0f),
							new Color(1,1,1,0f),
							new Color(1,1,1,0f),
							new Color(1,1,1,0f),
							new Color(1,1,1,0f),
						},
						bloomSmear = BloomSmear.Horizontal,
						bloomFlares = true,
						bloomFlaresElements = 6,
						bloomFlaresDispersions = new[] { 0.8f, 0f, 0.5f, 0.75f, 1.2f, 1.7f, 0f, 0f, 0f, 0f },
						bloomFlareIntensities = new[] { 0.3f, 0.05f, 0.05f, 0.1f, 0.1f, 0.25f, 1f, 1f, 1f, 1f },
						bloomFlareColors = new[] {
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
							new Color(1, 1, 1, 0f),
						}
					};
				}
			}
		}

		/// <summary>
		/// Baked into the grading strip: contrast and gain go to _ContrastGainGamma, hue,
		/// saturation and value to _HSV, and vibrance on its own. The defaults leave colors
		/// unchanged.
		/// </summary>
		[Serializable]
		public struct BasicsSettings
		{
			[Range(-0.5f, 0.5f), Tooltip("Shift the hue of all colors."), Space]
			public float hue;

			[Range(0f, 2f), Tooltip("Pushes the intensity of all colors.")]
			public float saturation;

			[Range(-1f, 1f), Tooltip("Adjusts the saturation so that clipping is minimized as colors approach full saturation.")]
			public float vibrance;

			[Range(0f, 10f), Tooltip("Brightens or darkens all colors.")]
			public float value;

			[Range(0f, 2f), Tooltip("Expands or shrinks the overall range of tonal values."), Space]
			public float contrast;

			[Range(0.01f, 5f), Tooltip("Contrast gain curve. Controls the steepness of the curve.")]
			public float gain;

			public static BasicsSettings defaultSettings
			{
				get
				{
					return new BasicsSettings
					{
						contrast = 1f,
						hue = 0f,
						saturation = 1f,
						value = 1f,
						vibrance = 0f,
						gain = 1f
					};
				}
			}
		}

		/// <summary>
		/// channels[0], [1] and [2] become the red, green and blue mixer rows, so the bake needs at
		/// least three entries; the default identity rows change nothing.
		/// </summary>
		[Serializable]
		public struct ChannelMixerSettings
		{
			public int currentChannel;
			public Vector3[] channels;

			public static ChannelMixerSettings defaultSettings
			{
				get
				{
					return new ChannelMixerSettings
					{
						currentChannel = 0,
						channels = new[]
						{
							new Vector3(1f, 0f, 0f),
							new Vector3(0f, 1f, 0f),
							new Vector3(0f, 0f, 1f)
						}
					};
				}
			}
		}

		/// <summary>
		/// White on every wheel is neutral: GenerateLiftGammaGain turns it into lift 0, gamma 1 and
		/// gain 1.
		/// </summary>
		[Serializable]
		public struct ColorWheelsSettings
		{
			[ColorUsage(false)]
			public Color shadows;
			[ColorUsage(false)]
			public Color midtones;
			[ColorUsage(false)]
			public Color highlights;

			public static ColorWheelsSettings defaultSettings
			{
				get
				{
					return new ColorWheelsSettings
					{
						shadows = Color.white,
						midtones = Color.white,
						highlights = Color.white
					};
				}
			}
		}

		/// <summary>
		/// Attribute carrying a display color for a curve field; the parameterless form uses white.
		/// </summary>
		public class Curve : PropertyAttribute
		{
			public Color color = Color.white;

			public Curve()
			{
			}

			public Curve(float r, float g, float b, float a)
			{
				color = new Color(r, g, b, a);
			}
		}

		[Serializable]
		public struct CurvesSettings
		{
			[Curve]
			public AnimationCurve master;

			[Curve(1f, 0f, 0f, 1f)]
			public AnimationCurve red;
			[Curve(0f, 1f, 0f, 1f)]
			public AnimationCurve green;
			[Curve(0f, 1f, 1f, 1f)]
			public AnimationCurve blue;

			/// <summary>
			/// A straight line from (0,0) to (1,1) with slope 1 at both keys, so each value maps to
			/// itself.
			/// </summary>
			public static AnimationCurve defaultCurve { get { return new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f)); } }

			public static CurvesSettings defaultSettings
			{
				get
				{
					return new CurvesSettings
					{
						master = defaultCurve,
						red = defaultCurve,
						green = defaultCurve,
						blue = defaultCurve
					};
				}
			}
		}

		/// <summary>
		/// Attribute giving a minimum and maximum size per wheel, 60 and 150 unless set.
		/// </summary>
		public class ColorWheelGroup : PropertyAttribute
		{
			public int minSizePerWheel = 60;
			public int maxSizePerWheel = 150;

			public ColorWheelGroup()
			{
			}

			public ColorWheelGroup(int minSizePerWheel, int maxSizePerWheel)
			{
				this.minSizePerWheel = minSizePerWheel;
				this.maxSizePerWheel = maxSizePerWheel;
			}
		}

		public class IndentedGroup : PropertyAttribute
		{
		}

		public class ChannelMixer : PropertyAttribute
		{
		}

		/// <summary>
		/// Every group here is baked into the grading strip, so edits take effect only on the next
		/// bake.
		/// </summary>
		[Serializable]
		public struct ColorGradingSettings
		{
			[Space]
			[ColorWheelGroup]
			public ColorWheelsSettings colorWheels;
			[Space]
			[IndentedGroup]
			public BasicsSettings basics;
			[Space]
			[ChannelMixer]
			public ChannelMixerSettings channelMixer;
			[Space]
			[IndentedGroup]
			public CurvesSettings curves;

			/// <summary>
			/// Restores only the curves; the wheels, basics and mixer keep their values.
			/// </summary>
			internal void Reset()
			{
				curves = CurvesSettings.defaultSettings;
			}

			public static ColorGradingSettings DefaultSettings
            {
				get
                {
					return new ColorGradingSettings()
					{
						colorWheels = ColorWheelsSettings.defaultSettings,
						basics = BasicsSettings.defaultSettings,
						channelMixer = ChannelMixerSettings.defaultSettings,
						curves = CurvesSettings.defaultSettings
					};
                }
            }
		}

		public enum ColorGradingPrecision
		{
			Normal = 16,
			High = 32
		}

		/// <summary>
		/// Tungsten through Shade (0..4) index colorTempPresets; Custom is 9 so it never matches a
		/// preset slot.
		/// </summary>
		public enum ColorTemps
        {
			Tungsten, Flourescent, Daylight, Cloudy, Shade, Custom = 9
        }

		public enum Tonemapper
        {
			Hable, FilmicHejl, ASEC
        }

		/// <summary>
		/// Sent as a float in _BT_DebugValue, Depth as 0 through Data1 as 8; LightingOnly (9)
		/// switches keywords instead.
		/// </summary>
		public enum DebugMode
        {
			Depth, Albedo, Occlusion, Smoothness, Metallic, Normals, MatID, Data0, Data1, LightingOnly
        }

		public enum LightDebug
        {
			NONE, LIGHTS, CLUSTERS
        }

    }
}
