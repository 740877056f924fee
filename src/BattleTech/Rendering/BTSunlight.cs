/*
 * Drives a directional Unity Light from a serializable settings block. SetBrightness runs on
 * enable and on inspector validation: it turns illuminance and either a color temperature or a
 * fixed color into global shader values, then TransmittanceColor sets the light's color, intensity
 * and bounce intensity, using a sky transmittance lookup when one exists. While highQuality is
 * set, Update re-records a command buffer each frame. That buffer filters the shadow map into a
 * half-resolution float texture and blurs it. A second buffer copies the screen-space shadow mask
 * into a temporary target. Shadow map size follows BTLightController.shadowQuality.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System;
namespace BattleTech.Rendering
{
	[RequireComponent(typeof(Light))]
	[ExecuteInEditMode]
	public class BTSunlight : MonoBehaviour
	{
		/// <summary>
		/// Each value other than Custom is the temperature that SetBrightness casts to int and
		/// passes to BTRenderUtilities.KToRGB; Custom (0) makes it read colorTemperature instead.
		/// </summary>
		public enum StarTemperatures {
			Custom = 0,
			M = 3500,
			K = 4500,
			G = 5500,
			F = 6750,
			A = 8750,
			B = 20000,
			O = 30000,
		}
		[Serializable]
		public struct SunlightSettings
		{
			/// <summary>
			/// A new struct is built on every access, so editing the returned value never changes
			/// the defaults that the sunSettings initializer uses.
			/// </summary>
			public static SunlightSettings DefaultSettings {
				get {
					return new SunlightSettings() {
						illuminance = 100000f,
						angularDiameter = 0.525f,
						useTemperature = true,
						starPreset = StarTemperatures.Custom,
						colorTemperature = 5500f,
						sunColor = Color.white,
						cloudCover = 0f,
						cloudOpacity = 1f,
						cloudSoftness = 0,
						castShadows = true,
						flareTint = Color.white,
						sunGIOverride = false,
						sunGI = 1f,
						sundiscColor = Color.white,
						nightLights = false,
					};
				}
			}
			[SerializeField, Tooltip("Sun intensity in lux, Earth's sun is 100,000lux")]
			public float illuminance;

			[SerializeField, Tooltip("Sun angular diameter (the size of the sun in the sky)")]
			public float angularDiameter;

			[SerializeField, Tooltip("Use Temperature to control sunlight color")]
			public bool useTemperature;

			[SerializeField, Tooltip("Color Temperature Preset")]
			public StarTemperatures starPreset;

			[SerializeField, Range(1e3f, 40000.0f), Tooltip("Color Temperature")]
			public float colorTemperature;
				
			[SerializeField, Tooltip("Sun Color")]
			public Color sunColor;

			[SerializeField, Range(0f, 1f), Tooltip("Amount of Cloud Cover")]
			public float cloudCover;

			[SerializeField, Range(0f, 1f), Tooltip("Opacity of cloud cover texture")]
			public float cloudOpacity;

			[SerializeField, Range(0, 10), Tooltip("Softness of Cloud Cover")]
			public int cloudSoftness;

			[SerializeField, Tooltip("Cast Shadows")]
			public bool castShadows;

			[SerializeField, Tooltip("Flare Tint")]
			public Color flareTint;

			[SerializeField, Tooltip("Override Sun GI")]
			public bool sunGIOverride;

			[SerializeField, Tooltip("Sun GI")]
			public float sunGI;

			[ColorUsage(false, true, 0f, 64f, 0.125f, 3f), Tooltip("Color multiplier for the sundisc")]
			[SerializeField]
			public Color sundiscColor;

			[SerializeField, Tooltip("Show lights/emissive for night")]
			public bool nightLights;

			/// <summary>
			/// Clamps illuminance to zero or more and angular diameter to 0.001 to 90; for example
			/// 120 becomes 90 and 0 becomes 0.001.
			/// </summary>
			public void Validate()
			{
				this.illuminance = Mathf.Max(0f, this.illuminance);
				this.angularDiameter = Mathf.Clamp(this.angularDiameter, 0.001f, 90f);
			}
		}
		/// <summary>
		/// Shader property IDs are resolved once, so the global setters called each frame and on
		/// each validation skip the string lookup.
		/// </summary>
		private static class Uniforms
		{
			internal static readonly int _BT_SunlightIntensity = Shader.PropertyToID("_BT_SunlightIntensity");
			internal static readonly int _BT_SunlightColor = Shader.PropertyToID("_BT_SunlightColor");
			internal static readonly int _BT_SunSolidAngle = Shader.PropertyToID("_BT_SunSolidAngle");
			internal static readonly int _BT_CloudCover = Shader.PropertyToID("_BT_CloudCover");
			internal static readonly int _BT_CloudOpacity = Shader.PropertyToID("_BT_CloudOpacity");
			internal static readonly int _BT_CloudSoftness = Shader.PropertyToID("_BT_CloudSoftness");
			internal static readonly int _BT_SunlightDirection = Shader.PropertyToID("_BT_SunlightDirection");
			internal static readonly int _BT_SunlightFlare = Shader.PropertyToID("_BT_SunlightFlare");
			internal static readonly int _BT_SundiscColor = Shader.PropertyToID("_BT_SundiscColor");
			internal static readonly int _FilteredShadowmap = Shader.PropertyToID("_FilteredShadowmap");
			/// <summary>
			/// These IDs name the temporary render targets that ConstructCommandBuffer allocates
			/// and releases within one recording.
			/// </summary>
			internal static readonly int _shTemp0 = Shader.PropertyToID("_Temp0");
			internal static readonly int _shTemp1 = Shader.PropertyToID("_Temp1");
			internal static readonly int _ScreenSpaceShadowmap = Shader.PropertyToID("_ScreenSpaceShadowmap");
			internal static readonly int _BT_LightCookie = Shader.PropertyToID("_BT_LightCookie");
			internal static readonly int _BT_NightLights = Shader.PropertyToID("_BT_NightLights");
		}
		/// <summary>
		/// Not serialized; while this or its TransmittanceLUT is null, TransmittanceColor takes its
		/// fallback branch.
		/// </summary>
		[NonSerialized]
		public SkyScattering skyScattering;
		private Light sunLight;
		private Color finalColor = Color.white;
		private const float sunsize = 0.535f;
		private const float sunScaleFactor = 1f; // Just for scaling
		/// <summary>
		/// Holds the settings illuminance divided by BTLight.IlluminanceScale; FinalIlluminance
		/// multiplies it by finalIntensity, which is read back from the light after
		/// TransmittanceColor runs.
		/// </summary>
		private float finalIlluminance;
		private float finalIntensity;
		public SunlightSettings sunSettings = SunlightSettings.DefaultSettings;

		/// <summary>
		/// Update overwrites these every frame; the filtered shadow texture is half of each, so
		/// 1024x1024 gives 512x512.
		/// </summary>
		private int shadowWidth = 1024;
		private int shadowHeight = 1024;
		public float FinalIlluminance {
			get { return finalIntensity * finalIlluminance; }
		}
		public Color FinalColor {
			get { return finalColor; }
		}

		/// <summary>
		/// Recreates the half-size RFloat texture whenever it is missing, lost, or sized for an
		/// older shadow resolution. For example, a 512x256 setting yields 256x128. Every access
		/// also rebinds _FilteredShadowmap, so shaders follow any recreated texture.
		/// </summary>
		private RenderTexture sunlightShadow {
			get {
				if (_sunlightShadow == null || !_sunlightShadow.IsCreated() || _sunlightShadow.width != shadowWidth/2 || _sunlightShadow.height != shadowHeight/2) {
					_sunlightShadow = new RenderTexture (shadowWidth/2, shadowHeight/2, 0, RenderTextureFormat.RFloat, RenderTextureReadWrite.Linear);
					_sunlightShadow.name = "Exponential Sunlight Shadow";
					_sunlightShadow.filterMode = FilterMode.Bilinear;
					_sunlightShadow.useMipMap = false;
					_sunlightShadow.Create ();
				}
				Shader.SetGlobalTexture ("_FilteredShadowmap", _sunlightShadow);
				return _sunlightShadow;
			}
		}
		private RenderTexture _sunlightShadow;

		public bool highQuality = true;
		/// <summary>
		/// Set once the teardown has run with highQuality off, so Update does not repeat it every
		/// frame; nothing shown resets it.
		/// </summary>
		private bool hasCleaned = false;
		private CommandBuffer sunlightCommandBuffer {
			get {
				if (_sunlightCommandBuffer == null) {
					_sunlightCommandBuffer = new CommandBuffer ();
					_sunlightCommandBuffer.name = "Sunlight Command Buffer";
				}
				return _sunlightCommandBuffer;
			}
		}
		private CommandBuffer _sunlightCommandBuffer;

		/// <summary>
		/// Created in OnEnable and handed out through GetCommandBuffer0/1; ClearShadowBuffers
		/// empties them, and this class attaches neither to the light.
		/// </summary>
		private CommandBuffer cascade0CommandBuffer;
	    private CommandBuffer cascade1CommandBuffer;

		public CommandBuffer screenSpaceBuffer {
			get {
				if (_screenSpaceBuffer == null) {
					_screenSpaceBuffer = new CommandBuffer ();
					_screenSpaceBuffer.name = "Screen Space Copy Buffer";
				}
				return _screenSpaceBuffer;
			}
		}
		private CommandBuffer _screenSpaceBuffer;

		/// <summary>
		/// Built lazily from Hidden/BT-ShadowFilter; DisableCommandBuffer destroys it, and the next
		/// access builds it again.
		/// </summary>
		private Material shadowFilterMaterial {
			get {
				if (_shadowFilterMaterial == null) {
					Shader shadowFilter = Shader.Find("Hidden/BT-ShadowFilter");
					_shadowFilterMaterial = new Material (shadowFilter);
				}
				return _shadowFilterMaterial;
			}
		}
		private Material _shadowFilterMaterial;

		/// <summary>
		/// Clears and re-records the after-shadow-map steps: pass 0 writes the raw shadow map into
		/// a full-size temporary, pass 1 moves it into the half-size sunlightShadow, then pass 3
		/// blurs along x and y twice, ping-ponging through a half-size temporary. Reading
		/// sunlightShadow here also resizes it when shadowWidth or shadowHeight changed.
		/// </summary>
		void ConstructCommandBuffer() {
			sunlightCommandBuffer.Clear ();

			sunlightCommandBuffer.GetTemporaryRT (Uniforms._shTemp0, shadowWidth, shadowHeight, 0, FilterMode.Bilinear, RenderTextureFormat.RFloat, RenderTextureReadWrite.Linear);

			// Raw depth sampling lets the filter passes read stored depth values instead of shadow
			// comparison results.
			sunlightCommandBuffer.SetShadowSamplingMode (BuiltinRenderTextureType.CurrentActive, ShadowSamplingMode.RawDepth);
			sunlightCommandBuffer.SetGlobalTexture ("_DirShadowmap", BuiltinRenderTextureType.CurrentActive);
			// With a null source the material pass reads the _DirShadowmap global set just above.
			sunlightCommandBuffer.Blit (null, Uniforms._shTemp0, shadowFilterMaterial, 0);
			sunlightCommandBuffer.Blit (Uniforms._shTemp0, sunlightShadow, shadowFilterMaterial, 1);
			sunlightCommandBuffer.ReleaseTemporaryRT (Uniforms._shTemp0);

			sunlightCommandBuffer.GetTemporaryRT (Uniforms._shTemp1, shadowWidth/2, shadowHeight/2, 0, FilterMode.Bilinear, RenderTextureFormat.RFloat, RenderTextureReadWrite.Linear);

			// _Size and _Direction are globals that pass 3 reads; _Direction is switched between
			// blits to pick the blur axis.
			sunlightCommandBuffer.SetGlobalFloat ("_Size", 1f);

			sunlightCommandBuffer.SetGlobalVector ("_Direction", new Vector4 (1, 0, 0, 0));
			sunlightCommandBuffer.Blit (sunlightShadow, Uniforms._shTemp1, shadowFilterMaterial, 3);
			sunlightCommandBuffer.SetGlobalVector ("_Direction", new Vector4 (0, 1, 0, 0));
			sunlightCommandBuffer.Blit (Uniforms._shTemp1, sunlightShadow, shadowFilterMaterial, 3);
			sunlightCommandBuffer.SetGlobalVector ("_Direction", new Vector4 (1, 0, 0, 0));
			sunlightCommandBuffer.Blit (sunlightShadow, Uniforms._shTemp1, shadowFilterMaterial, 3);
			sunlightCommandBuffer.SetGlobalVector ("_Direction", new Vector4 (0, 1, 0, 0));
			sunlightCommandBuffer.Blit (Uniforms._shTemp1, sunlightShadow, shadowFilterMaterial, 3);

			sunlightCommandBuffer.ReleaseTemporaryRT (Uniforms._shTemp1);
		}

		/// <summary>
		/// Uses R8 when the platform supports it, else ARGB32. The -1 sizes make the target match
		/// the camera. The buffer is attached at AfterScreenspaceMask, so the active target copied
		/// is the screen-space shadow mask.
		/// </summary>
		void ConstructScreenSpaceBuffer() {
			RenderTextureFormat format = SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.R8) ? RenderTextureFormat.R8 : RenderTextureFormat.ARGB32;
			screenSpaceBuffer.Clear ();
			screenSpaceBuffer.GetTemporaryRT (Uniforms._ScreenSpaceShadowmap, -1, -1, 0, FilterMode.Bilinear, format, RenderTextureReadWrite.Linear);
			screenSpaceBuffer.Blit (BuiltinRenderTextureType.CurrentActive, Uniforms._ScreenSpaceShadowmap);
		}

		/// <summary>
		/// Frees the filter material and shadow texture, then detaches the sunlight buffer. Nulling
		/// the buffer field makes the next access create a fresh buffer. The _VOLUME_SHADOWS
		/// keyword is switched off.
		/// </summary>
		void DisableCommandBuffer() {
			if ((bool)_shadowFilterMaterial) {
				DestroyImmediate (_shadowFilterMaterial);
				_shadowFilterMaterial = null;
			}
			if ((bool)_sunlightShadow) {
				_sunlightShadow.Release ();
				_sunlightShadow = null;
			}

			if ((bool)sunLight) {
				sunLight.RemoveCommandBuffer (LightEvent.AfterShadowMap, sunlightCommandBuffer);
			}
			_sunlightCommandBuffer = null;
			Shader.DisableKeyword ("_VOLUME_SHADOWS");
		}
		/// <summary>
		/// Removing all of the light's buffers first keeps repeated calls from stacking duplicates.
		/// </summary>
		public void AddCommandBuffers() {
			if (sunLight == null) {
				sunLight = this.gameObject.GetComponent<Light> ();
			}
			sunLight.RemoveAllCommandBuffers ();
			sunLight.AddCommandBuffer (LightEvent.AfterShadowMap, sunlightCommandBuffer);
			ConstructCommandBuffer ();
			ConstructScreenSpaceBuffer ();
			sunLight.AddCommandBuffer (LightEvent.AfterScreenspaceMask, screenSpaceBuffer);
		}

		/// <summary>
		/// Brightness is applied before anything else. Reading sunlightShadow here creates the
		/// filtered texture. Buffers are cleared and reattached only when a main camera exists;
		/// they are added only if that camera has a BTCustomRenderer that is neither simGame nor
		/// portraitCam.
		/// </summary>
		void OnEnable ()
		{
			if (sunLight == null) {
				sunLight = this.gameObject.GetComponent<Light> ();
			}
			SetBrightness ();

			Shader.EnableKeyword ("_BT_SUNLIGHT_CONTROL");
			Shader.SetGlobalTexture (Uniforms._FilteredShadowmap, sunlightShadow);
			Shader.EnableKeyword ("_VOLUME_SHADOWS");

			if (Camera.main != null) {
				BTCustomRenderer cameraSetup = Camera.main.GetComponent<BTCustomRenderer> ();
				sunLight.RemoveAllCommandBuffers ();
				if ((cameraSetup != null) && (!cameraSetup.simGame) && (!cameraSetup.portraitCam)) {
					AddCommandBuffers ();
				}
			}
		    if (cascade0CommandBuffer == null)
		    {
		        cascade0CommandBuffer = new CommandBuffer();
		        cascade0CommandBuffer.name = "Shadow Cascade 0 Buffer";
		    }

            if (cascade1CommandBuffer == null)
            {
                cascade1CommandBuffer = new CommandBuffer();
                cascade1CommandBuffer.name = "Shadow Cascade 1 Buffer";
			}
		}

        public CommandBuffer GetCommandBuffer0()
	    {
	        return cascade0CommandBuffer;
	    }

	    public CommandBuffer GetCommandBuffer1()
	    {
	        return cascade1CommandBuffer;
	    }

		/// <summary>
		/// A shadowQuality of 2 or more gives 1024x1024, 1 gives 512x512, and anything lower gives
		/// 512x256.
		/// </summary>
		void Update() {
			if (BTLightController.shadowQuality >= 2) {
				shadowWidth = 1024;
				shadowHeight = 1024;
			} else if (BTLightController.shadowQuality == 1) {
				shadowWidth = 512;
				shadowHeight = 512;
			} else {
				shadowWidth = 512;
				shadowHeight = 256;
			}
			if (highQuality) {
				ConstructCommandBuffer ();
			} else {
				if (!hasCleaned) {
					DisableCommandBuffer ();
					hasCleaned = true;
				}
			}
			Shader.SetGlobalTexture (Uniforms._BT_LightCookie, sunLight.cookie);
		}


		/// <summary>
		/// Reapplies brightness and globals when inspector values change.
		/// </summary>
		public void OnValidate()
		{
			SetBrightness();
		}

	    public void ClearShadowBuffers()
	    {
		    if (cascade0CommandBuffer != null)
		    {
		        cascade0CommandBuffer.Clear();
		    }

		    if (cascade1CommandBuffer != null)
		    {
		        cascade1CommandBuffer.Clear();
		    }
		}

		/// <summary>
		/// Tears down the filter resources, then removes buffers at the after-shadow-map-pass and
		/// screen-space-mask events and drops the control keyword.
		/// </summary>
		public void OnDisable()
		{
			DisableCommandBuffer ();
			sunLight.RemoveCommandBuffers (LightEvent.AfterShadowMapPass);
			sunLight.RemoveCommandBuffers (LightEvent.AfterScreenspaceMask);

			Shader.DisableKeyword("_BT_SUNLIGHT_CONTROL");
			
		}

		void OnDestroy() {
			Shader.DisableKeyword("_BT_SUNLIGHT_CONTROL");
		}

		/// <summary>
		/// Returns the solid angle of a cone whose full angle is angularDiameter degrees: 2π(1 −
		/// cos(d/2)). For 0.525 degrees, the half angle is about 0.00458 rad, giving about 6.59e-5
		/// sr.
		/// </summary>
		static float CalculateSolidAngle(float angularDiameter)
		{
			const float kDeg2Rad = Mathf.PI / 180.0f;
			return 2.0f * Mathf.PI * (1.0f - Mathf.Cos(0.5f * angularDiameter * kDeg2Rad));
		}
		/// <summary>
		/// Without a lookup table, intensity is max(0.1, 1.5 × illuminance/100000 × (1 −
		/// cloudCover)); 100000 lux with cloudCover 0.4 gives 0.9. Bounce intensity is then fixed
		/// at 4.
		/// </summary>
		private void TransmittanceColor() {
			if (skyScattering == null || skyScattering.TransmittanceLUT == null) {
				sunLight.color = Color.white * finalColor;
				sunLight.intensity =  Mathf.Max (0.1f, Mathf.LerpUnclamped (0f, 1.5f, sunSettings.illuminance / 100000) * (1f - sunSettings.cloudCover));
				sunLight.bounceIntensity = 4f;
				return;
			}
			// Maps the sun direction's vertical component from −1..1 to a 0..1 lookup coordinate.
			// Pointing straight down samples 0, and horizontal samples 0.5.
			float dotProduct = Vector3.Dot (Vector3.up, this.transform.forward);
			Color transmittance = skyScattering.TransmittanceLUT.GetPixelBilinear (dotProduct * 0.5f + 0.5f, 0);

			transmittance.r = Mathf.LinearToGammaSpace (transmittance.r) * transmittance.a;
			transmittance.g = Mathf.LinearToGammaSpace (transmittance.g) * transmittance.a;
			transmittance.b = Mathf.LinearToGammaSpace (transmittance.b) * transmittance.a;
			sunLight.color = transmittance * finalColor;
			sunLight.intensity = 4;
			if (sunSettings.sunGIOverride) {
				sunLight.bounceIntensity = sunSettings.sunGI;
			} else {
				// Cloud cover up to 0.5 leaves bounce untouched, and above that it fades linearly
				// to zero at 1. At 100000 lux with cover 0.75, this gives 1 × (1 − 0.5) = 0.5.
				sunLight.bounceIntensity = Mathf.LerpUnclamped (0f, 1f, sunSettings.illuminance / 100000) * (1f - Mathf.Clamp01 (sunSettings.cloudCover - 0.5f) * 2f);
			}

		}

		/// <summary>
		/// Does nothing unless the light is present and directional. Color comes from the preset
		/// temperature, the custom temperature, or sunColor, in that order of checks. The color set
		/// on the light here is then replaced by TransmittanceColor, and finalIntensity is read
		/// only after that call.
		/// </summary>
		private void SetBrightness()
		{
			if (sunLight && sunLight.type == LightType.Directional)
			{
				finalIlluminance = sunSettings.illuminance / (BTLight.IlluminanceScale * sunScaleFactor);

				if (sunSettings.useTemperature) {
					if (sunSettings.starPreset == StarTemperatures.Custom) {
						finalColor = BTRenderUtilities.KToRGB (sunSettings.colorTemperature);
					} else {
						finalColor = BTRenderUtilities.KToRGB ((int)sunSettings.starPreset);
					}
				} else {
					finalColor = sunSettings.sunColor;
				}

				finalColor.a = 0.5f;

				Shader.SetGlobalFloat(Uniforms._BT_SunlightIntensity, finalIlluminance);
				Shader.SetGlobalColor(Uniforms._BT_SunlightColor, finalColor);

				Shader.SetGlobalFloat(Uniforms._BT_SunSolidAngle, CalculateSolidAngle(sunSettings.angularDiameter));

				Shader.SetGlobalFloat(Uniforms._BT_CloudCover, sunSettings.cloudCover);
				Shader.SetGlobalFloat(Uniforms._BT_CloudOpacity, sunSettings.cloudOpacity);
				Shader.SetGlobalFloat (Uniforms._BT_CloudSoftness, sunSettings.cloudSoftness);
				Shader.SetGlobalVector(Uniforms._BT_SunlightDirection, transform.forward);

				Shader.SetGlobalColor(Uniforms._BT_SundiscColor, sunSettings.sundiscColor);
				Shader.SetGlobalFloat (Uniforms._BT_NightLights, sunSettings.nightLights ? 1 : 0);

				sunLight.color = finalColor;
				TransmittanceColor ();
				finalIntensity = sunLight.intensity;
				sunLight.shadows = sunSettings.castShadows ? LightShadows.Soft : LightShadows.None;
				Shader.SetGlobalColor(Uniforms._BT_SunlightFlare, sunSettings.flareTint);
			}
		}
	}
}
