/*
 * Turns one light's inspector settings into the four-vector LightStruct that the renderer reads.
 * Enabling the light registers it with BTLightController and runs a full refresh. The renderer
 * then pulls data through LightParams, GetMatrixProps, GetPropertyBlock or GetLegacyMaterial, and
 * each of these refreshes first. A full refresh rebuilds every field and, for spotlights, sets up
 * a Camera component whose projection becomes the world-to-light matrix. A partial refresh only
 * updates position, direction, shadow slot and color, while CheckChanges flags movement for
 * volumetrics and FadeIntensity animates intensity in a coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

namespace BattleTech.Rendering {
	[ExecuteInEditMode]
	public class BTLight : MonoBehaviour, IComparable {
		/// <summary>
		/// Read by OnDrawGizmos to decide whether the editor gizmo pass also refreshes the light;
		/// nothing in this class assigns it.
		/// </summary>
		[NonSerialized]
		public bool isInLightList = false;

		/// <summary>
		/// lastPosition, lastRotation and lastIntensity are the snapshot that CheckChanges compares
		/// against. They are only replaced when a change crosses its threshold, so slow drift
		/// builds up until it does.
		/// </summary>
		[NonSerialized]
		public Vector3 lastPosition = Vector3.zero;

		[NonSerialized]
		public Quaternion lastRotation = Quaternion.identity;

		[NonSerialized]
		public float lastIntensity;

		public float radius = 10.0f;

		public float intensity = 1.0f;

		public Color lightColor = Color.white;

		/// <summary>
		/// Used instead of lightColor when useTemperature is set. It is converted once through
		/// BTRenderUtilities.KToRGB and cached until the next full refresh.
		/// </summary>
		[Range(1000.0f, 40000.0f)]
		public float lightTemperature = 6500.0f;

		public float volumetricsMultiplier = 1.0f;

		[Range(0.0f, 1.0f)]
		public float maximumSmoothness = 1.0f;

		/// <summary>
		/// Both angles are half-angles of the cone in degrees: SetupCamera uses twice the outer
		/// angle as field of view, and a full refresh stores 1 - cos of each. The defaults 35 and
		/// 50 give about 0.181 and 0.357.
		/// </summary>
		[Range(0.0f, 90f)]
		public float spotlightAngleInner = 35.0f;

		[Range(0.0f, 90f)]
		public float spotlightAngleOuter = 50.0f;

		/// <summary>
		/// Reset to -1 on enable and disable and copied into shapeParams.z on every refresh; this
		/// class never assigns it any other value.
		/// </summary>
		internal int shadowIndex = -1;

		internal int shadowLastIndex = -1;

		public bool contributeSpecular = true;

		/// <summary>
		/// Extent of a Linear light along its forward axis. It is also the w of GetCullProps and,
		/// for Linear lights, otherParams.x after a full refresh.
		/// </summary>
		public float length = 1.0f;

		[Range(0.0f, 0.1f)]
		public float shadowBias = 0.0001f;

		/// <summary>
		/// A full refresh clamps this to 0.999 again, so values set from code above the range still
		/// end at 0.999.
		/// </summary>
		[Range(0.0f, 0.999f)]
		public float attenuationOffset = 0;

		[Range(0.0f, 1.0f)]
		public float shadowNearPlane = 0.05f;

		[Range(0.0f, 1.0f)]
		public float shadowFarPlane = 1f;

		public bool useTemperature = false;

		public bool contributeVolumetrics = false;

		public bool castShadows = false;

		public LightTypes lightType = LightTypes.Point;

		/// <summary>
		/// Intersected with DefaultLayerMask, so it can only remove layers from the spot camera's
		/// culling and cannot add back the layers the default excludes.
		/// </summary>
		public LayerMask layerMask = -1;

		[NonSerialized]
		public bool hasMoved = false;

		/// <summary>
		/// Set once SetupCamera has applied its fixed camera settings; shadow-casting lights get
		/// those settings reapplied on every call anyway.
		/// </summary>
		private bool camInit = false;

		private Vector4 tempColor = Vector4.zero;

		private Vector4 linearColor = Vector4.zero;

		private Matrix4x4 worldToLight = Matrix4x4.identity;

		[SerializeField]
		private LightStruct lightParams = LightStruct.Default;

		private bool tempColorSet = false;

		private bool linearColorSet = false;

		public bool isNightLight = false;

		public MinimumLightQuality quality = MinimumLightQuality.LOW;

		public DistanceBehavior distanceBehavior = DistanceBehavior.NONE;

		/// <summary>
		/// Set to 1 when a change is detected, so CheckChanges reports movement for one more call
		/// after the light stops, then counts back to 0.
		/// </summary>
		[NonSerialized]
		public int fadeCount = 0;

		internal Camera lightCamera;

		private MaterialPropertyBlock lightPropertyBlock;

		private Material lightLegacyMaterial;

		private IEnumerator activeCoroutine;

		/// <summary>
		/// LightStruct holds four Vector4 fields of four floats each; 16 floats at 4 bytes each
		/// gives 64.
		/// </summary>
		private const int lightStructSize = 64;

		private Matrix4x4 matrixProps;

		private const float illuminanceScale = 3000.0f;

		/// <summary>
		/// Starts from every layer and clears the listed ones. Terrain layers are also cleared
		/// unless BTLightController.treeShadows is set. It is recomputed on each access, so a
		/// change to treeShadows applies on the next SetupCamera.
		/// </summary>
		private static LayerMask DefaultLayerMask {
			get {
				LayerMask layerMask = -1;
				layerMask &= ~(1 << LayerMask.NameToLayer("VFXOnly"));
				layerMask &= ~(1 << LayerMask.NameToLayer("VFXPhysics"));
				layerMask &= ~(1 << LayerMask.NameToLayer("UI_InWorld"));
				layerMask &= ~(1 << LayerMask.NameToLayer("Decal"));
				layerMask &= ~(1 << LayerMask.NameToLayer("Road"));
				layerMask &= ~(1 << LayerMask.NameToLayer("Water"));
				layerMask &= ~(1 << LayerMask.NameToLayer("Reflector"));
				layerMask &= ~(1 << LayerMask.NameToLayer("Space"));
				layerMask &= ~(1 << LayerMask.NameToLayer("Starmap"));

				if (!BTLightController.treeShadows) {
					layerMask &= ~(1 << LayerMask.NameToLayer("Terrain"));
					layerMask &= ~(1 << LayerMask.NameToLayer("NewTerrain"));
				}

				return layerMask;
			}
		}

		public static int LightStructSize {
			get {
				return BTLight.lightStructSize;
			}
		}

		public static float IlluminanceScale {
			get {
				return 3000.0f;
			}
		}

		public enum MinimumLightQuality {
			LOW,
			MEDIUM,
			HIGH,
			ULTRA
		}

		public enum DistanceBehavior {
			NONE,
			OFF,
			SPRITE
		}

		public static BTCustomRenderer _customRenderer;

		/// <summary>
		/// Fetched lazily from the main camera and cached in _customRenderer. While no main camera
		/// exists it returns null without caching anything. ClearStaticData forces a fresh lookup.
		/// </summary>
		public static BTCustomRenderer customRenderer {
			get {
				if (BTLight._customRenderer != null) {
					return BTLight._customRenderer;
				}

				if (Camera.main == null) {
					return null;
				}

				if (BTLight._customRenderer == null) {
					BTLight._customRenderer = Camera.main.GetComponent<BTCustomRenderer>();
				}

				return BTLight._customRenderer;
			}
		}

		public static void ClearStaticData() {
			BTLight._customRenderer = null;
		}

		/// <summary>
		/// Caches the transform behind a flag, so the lookup happens once however often the
		/// per-frame code reads it.
		/// </summary>
		public Transform lightTransform {
			get {
				if (!_hasTransform) {
					_lightTransform = gameObject.transform;
					_hasTransform = true;
				}

				return _lightTransform;
			}
		}
		private Transform _lightTransform;
		private bool _hasTransform;

		public int ShadowIndex {
			get {
				return this.shadowIndex;
			}
		}

		/// <summary>
		/// Holds the temperature color in linear space, computed on first use. It is reused until a
		/// full refresh clears tempColorSet, so a partial refresh alone will not pick up a new
		/// lightTemperature.
		/// </summary>
		private Vector4 ColorTemp {
			get {
				if (!this.tempColorSet) {
					this.tempColor = BTRenderUtilities.KToRGB(this.lightTemperature).linear;
					this.tempColorSet = true;
				}

				return this.tempColor;
			}
		}

		/// <summary>
		/// Same caching as ColorTemp, applied to lightColor; a new lightColor only shows after a
		/// full refresh.
		/// </summary>
		private Vector4 LinearColor {
			get {
				if (!this.linearColorSet) {
					this.linearColor = this.lightColor.linear;
					this.linearColorSet = true;
				}

				return this.linearColor;
			}
		}

		public Matrix4x4 WorldToLight {
			get {
				return this.worldToLight;
			}
		}

		/// <summary>
		/// Runs a partial refresh before returning, so position and color follow the transform and
		/// intensity at the time of the read.
		/// </summary>
		public LightStruct LightParams {
			get {
				this.RefreshLightSettings(false);
				return this.lightParams;
			}
		}

		/// <summary>
		/// Returns the packed color, already multiplied by the scaled intensity and carrying the
		/// volumetric flag in alpha, not the raw lightColor.
		/// </summary>
		public Color LightColor {
			get {
				return this.lightParams.color;
			}
		}

		/// <summary>
		/// Field order matches the matrix rows written by GetMatrixProps: color, otherParams,
		/// shapeParams, position. Default puts -1 in shapeParams.z, the same value shadowIndex
		/// holds before a slot is assigned.
		/// </summary>
		public struct LightStruct {
			public Vector4 position;
			public Vector4 color;
			public Vector4 otherParams;
			public Vector4 shapeParams;

			public static LightStruct Default {
				get {
					return new LightStruct {
						position = Vector4.zero,
						color = Color.black,
						otherParams = Vector4.zero,
						shapeParams = new Vector4(0.0f, 0.0f, -1, 0.0f)
					};
				}
			}
		}

		public enum LightTypes {
			Point,
			Spot,
			Area,
			Linear
		}

		/// <summary>
		/// Compares three differences against the renderer's thresholds: the squared position
		/// distance, the local rotation angle in degrees and the absolute intensity change. With no
		/// renderer the thresholds fall back to 0.01, 0.01 and 1. Because position uses the squared
		/// distance, the 0.01 fallback means a move of more than 0.1 units. A change takes a new
		/// snapshot; without one, a pending fadeCount still returns true once. hasMoved mirrors the
		/// result.
		/// </summary>
		private bool CheckChanges() {
			float posThreshold = BTLight.customRenderer != null ? BTLight.customRenderer.lightPositionThreshold : 0.01f;
			float rotThreshold = BTLight.customRenderer != null ? BTLight.customRenderer.lightRotationThreshold : 0.01f;
			float intThreshold = BTLight.customRenderer != null ? BTLight.customRenderer.lightIntensityThreshold : 1;

			float posDifference = Vector3.SqrMagnitude(this.lightTransform.position - this.lastPosition);
			float rotDifference = Quaternion.Angle(this.lightTransform.localRotation, this.lastRotation);
			float intDifference = Mathf.Abs(this.intensity - lastIntensity);

			if (posDifference > posThreshold || rotDifference > rotThreshold || intDifference > intThreshold) {
				this.lastPosition = this.lightTransform.position;
				this.lastRotation = this.lightTransform.localRotation;
				this.lastIntensity = this.intensity;
				this.hasMoved = true;
				this.fadeCount = 1;
				return true;
			}
			else if (this.fadeCount > 0) {
				this.hasMoved = true;
				this.fadeCount--;
				return true;
			}

			this.hasMoved = false;
			return false;
		}

		/// <summary>
		/// Destroys only the Camera component, not the GameObject, and clears the reference so
		/// SetupCamera can add a new one later.
		/// </summary>
		private void DestoryLightCamera() {
			if (this.lightCamera != null) {
				Destroy(this.lightCamera);
				this.lightCamera = null;
			}
		}

		/// <summary>
		/// Only spotlights keep a camera; for every other type this destroys it, so switching
		/// lightType away from Spot and refreshing removes the component. An existing Camera on the
		/// object is reused, and an added one starts disabled.
		/// </summary>
		public void SetupCamera() {
			if (this.lightType == BTLight.LightTypes.Spot) {
				if (this.lightCamera == null) {
					this.lightCamera = gameObject.GetComponent<Camera>();
					if (this.lightCamera == null) {
						this.lightCamera = gameObject.AddComponent<Camera>();
						this.lightCamera.enabled = false;
					}
				}

				// The fixed settings run on the first call and, for shadow-casting lights, on
				// every call.
				if (!this.camInit || this.castShadows) {
					this.lightCamera.renderingPath = RenderingPath.Forward;
					this.lightCamera.clearFlags = CameraClearFlags.SolidColor;
					this.lightCamera.backgroundColor = Color.white;
					this.lightCamera.cullingMask = BTLight.DefaultLayerMask;
					this.lightCamera.allowHDR = true;
					this.lightCamera.aspect = 1f;
					this.lightCamera.useOcclusionCulling = false;
					this.lightCamera.allowMSAA = false;
					this.camInit = true;
				}

				// These settings follow the current parameters on every call. For example, outer
				// 50 gives a 100 degree field of view, and radius 10 with near 0.05 and far 1
				// gives clip planes of 0.5 and 10. The far plane is kept just above the near one
				// even when shadowFarPlane is below shadowNearPlane.
				lightCamera.cullingMask = BTLight.DefaultLayerMask & this.layerMask;
				lightCamera.fieldOfView = spotlightAngleOuter * 2f;
				lightCamera.nearClipPlane = Mathf.Max(0.01f, radius * this.shadowNearPlane);
				lightCamera.farClipPlane = Mathf.Max(lightCamera.nearClipPlane + 0.001f, radius * shadowFarPlane);
				// Points the camera at the controller's shared stub texture with a 2x2 pixel rect.
				lightCamera.targetTexture = BTLightController.stubRT;
				lightCamera.pixelRect = new Rect(Vector2.zero, Vector2.one * 2.0f);
			}
			else {
				this.DestoryLightCamera();
			}
		}

		/// <summary>
		/// Builds the box that encloses a Linear light: 2*radius wide and tall and length + radius
		/// deep. Radius 1 and length 4 give a scale of (2, 2, 5).
		/// </summary>
		internal Matrix4x4 GetLinearTrs() {
			return Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(this.radius * 2.0f, this.radius * 2.0f, this.length + (this.radius * 1.0f)));
		}

		public void RefreshLightSettings(bool fullRefresh) {
			bool contributesVolume = false;

			// This parses as (Spot and castShadows) or contributeVolumetrics. Only those lights
			// run CheckChanges; for the rest contributesVolume stays false and the color alpha is
			// 0.
			if (this.lightType == BTLight.LightTypes.Spot && this.castShadows || this.contributeVolumetrics) {
				contributesVolume = this.CheckChanges();
			}

			// A partial refresh updates position, direction, shadow slot and color. It leaves
			// otherParams and the cached base colors as they were.
			if (!fullRefresh) {
				if (this.lightType == BTLight.LightTypes.Linear) {
					Vector3 lightDir = this.lightTransform.forward;
					// The stored position is the back end of the segment, half the length behind
					// the transform. Length 4 at the origin facing +Z gives (0, 0, -2), with
					// radius in w.
					Vector3 lightPos = lightTransform.position - lightDir * 0.5f * this.length;
					this.lightParams.position = new Vector4(lightPos.x, lightPos.y, lightPos.z, this.radius);

					this.lightParams.shapeParams.x = lightDir.x;
					this.lightParams.shapeParams.y = lightDir.y;
					this.lightParams.shapeParams.z = lightDir.z;
				}
				else {
					if (this.lightType == BTLight.LightTypes.Spot) {
						// The camera must exist before its projection can be read, so a spotlight
						// enabled without a full refresh still gets one here.
						if (this.lightCamera == null) {
							this.SetupCamera();
						}

						this.worldToLight = GL.GetGPUProjectionMatrix(this.lightCamera.projectionMatrix, false) * this.lightCamera.worldToCameraMatrix;
					}

					lightParams.position.x = this.lightTransform.position.x;
					lightParams.position.y = this.lightTransform.position.y;
					lightParams.position.z = this.lightTransform.position.z;

					lightParams.shapeParams.z = shadowIndex;
				}

				float intensity;

				// Point and Area divide by 4π, the solid angle of a full sphere; Spot divides by
				// the cone's 2π(1 - cos outer). Intensity 10 gives 0.796 for a point and about
				// 4.456 for a 50 degree spot. Both are then divided by IlluminanceScale, 3000.
				if ((this.lightType == BTLight.LightTypes.Point) || this.lightType == BTLight.LightTypes.Area) {
					intensity = this.intensity / (4.0f * Mathf.PI);
				}
				else if (this.lightType == BTLight.LightTypes.Spot) {
					intensity = this.intensity / (2.0f * Mathf.PI * (1.0f - Mathf.Cos(this.spotlightAngleOuter * Mathf.Deg2Rad)));
					this.worldToLight = GL.GetGPUProjectionMatrix(this.lightCamera.projectionMatrix, false) * this.lightCamera.worldToCameraMatrix;
				}
				else if (this.lightType == BTLight.LightTypes.Linear) {
					intensity = this.intensity / 10000.0f;
				}
				else {
					intensity = this.intensity;
				}

				intensity /= BTLight.IlluminanceScale;

				// Alpha is 1 only when CheckChanges reported movement on this refresh, so
				// volumetric lights flag themselves only on frames where they change.
				Vector4 col = this.useTemperature ? this.ColorTemp : this.LinearColor;
				this.lightParams.color = new Vector4(col.x * intensity, col.y * intensity, col.z * intensity, contributesVolume ? 1.0f : 0.0f);
			}
			else {
				// A full refresh rebuilds every field, first making sure the spot camera matches
				// the current angles and range.
				this.SetupCamera();

				float intensity;

				if ((this.lightType == BTLight.LightTypes.Point) || (this.lightType == BTLight.LightTypes.Area)) {
					intensity = this.intensity / (4.0f * Mathf.PI);
				}
				else if (this.lightType == BTLight.LightTypes.Spot) {
					intensity = this.intensity / (2.0f * Mathf.PI * (1.0f - Mathf.Cos(this.spotlightAngleOuter * Mathf.Deg2Rad)));
					this.worldToLight = GL.GetGPUProjectionMatrix(this.lightCamera.projectionMatrix, false) * this.lightCamera.worldToCameraMatrix;
				}
				else if (this.lightType == BTLight.LightTypes.Linear) {
					intensity = this.intensity / 10000.0f;
				}
				else {
					intensity = this.intensity;
				}

				intensity /= BTLight.IlluminanceScale;

				this.lightParams.position = new Vector4(this.lightTransform.position.x, this.lightTransform.position.y, this.lightTransform.position.z, this.radius);
				// Clearing both flags makes ColorTemp and LinearColor recompute from the current
				// lightTemperature and lightColor.
				this.tempColorSet = false;
				this.linearColorSet = false;
				Vector4 col = this.useTemperature ? this.ColorTemp : this.LinearColor;
				this.lightParams.color = new Vector4(col.x * intensity, col.y * intensity, col.z * intensity, contributesVolume ? 1.0f : 0.0f);
				// otherParams packs the clamped attenuation offset, the light type as a float, the
				// volumetrics multiplier (0 when volumetrics are off) and maximumSmoothness.
				this.lightParams.otherParams = new Vector4(Mathf.Min(0.999f, this.attenuationOffset), (float)this.lightType, contributeVolumetrics ? volumetricsMultiplier : 0, this.maximumSmoothness);
				// The sign of shapeParams.w carries contributeSpecular; its size is the shadow
				// bias, or 1 for Linear lights.
				float specMult = this.contributeSpecular ? 1.0f : -1.0f;

				if (this.lightType != BTLight.LightTypes.Linear) {
					// Spot cone terms go into x and y, the shadow slot into z, and the signed bias
					// into w.
					this.lightParams.shapeParams = new Vector4(1.0f - Mathf.Cos(this.spotlightAngleInner * Mathf.Deg2Rad), 1.0f - Mathf.Cos(this.spotlightAngleOuter * Mathf.Deg2Rad), this.shadowIndex, specMult * this.shadowBias);
				}
				else {
					// For Linear lights the shapeParams hold the forward direction, and the
					// segment length replaces the attenuation offset in otherParams.x.
					Vector3 lightDir = this.lightTransform.forward;
					Vector3 lightPos = this.lightTransform.position - lightDir * 0.5f * this.length;
					this.lightParams.position = new Vector4(lightPos.x, lightPos.y, lightPos.z, this.radius);

					this.lightParams.shapeParams = new Vector4(lightDir.x, lightDir.y, lightDir.z, specMult);
					this.lightParams.otherParams.x = this.length;
				}
			}
		}

		/// <summary>
		/// Returns identity when no camera exists, so the result is only meaningful for spotlights
		/// that have been set up.
		/// </summary>
		public Matrix4x4 GetSpotlightMatrix() {
			if (this.lightCamera == null) {
				return Matrix4x4.identity;
			}

			return GL.GetGPUProjectionMatrix(this.lightCamera.projectionMatrix, false) * this.lightCamera.worldToCameraMatrix;
		}

		public void SetSpotlightMatrix(Matrix4x4 newMatrix) {
			this.worldToLight = newMatrix;
		}

		/// <summary>
		/// Adds index onto otherParams.x in place. The next full refresh rewrites that field, while
		/// partial refreshes leave the sum as it is.
		/// </summary>
		public void SetMatrixIndex(int index) {
			this.lightParams.otherParams.x += index;
		}

		/// <summary>
		/// Creates the block once and reuses it for this light. Each call runs a full refresh and
		/// rewrites every vector; the light matrix is only set for spotlights.
		/// </summary>
		public MaterialPropertyBlock GetPropertyBlock() {
			if (this.lightPropertyBlock == null) {
				this.lightPropertyBlock = new MaterialPropertyBlock();
			}

			this.RefreshLightSettings(true);

			this.lightPropertyBlock.SetVector("_LightColor", this.lightParams.color);
			this.lightPropertyBlock.SetVector("_LightOtherParams", this.lightParams.otherParams);
			this.lightPropertyBlock.SetVector("_LightShapeParams", this.lightParams.shapeParams);
			this.lightPropertyBlock.SetVector("_LightPosition", this.lightParams.position);

			if (this.lightType == BTLight.LightTypes.Spot) {
				this.lightPropertyBlock.SetMatrix("_LightMatrix", this.worldToLight);
			}
			return this.lightPropertyBlock;
		}

		/// <summary>
		/// Packs the four LightStruct vectors into matrix rows after a partial refresh, so the
		/// matrix can be uploaded as one value.
		/// </summary>
		public Matrix4x4 GetMatrixProps() {
			this.RefreshLightSettings(false);
			this.matrixProps.SetRow(0, this.lightParams.color);
			this.matrixProps.SetRow(1, this.lightParams.otherParams);
			this.matrixProps.SetRow(2, this.lightParams.shapeParams);
			this.matrixProps.SetRow(3, this.lightParams.position);

			return this.matrixProps;
		}

		/// <summary>
		/// The material is a per-light copy of the controller's shared legacy material, created on
		/// first call; every call runs a full refresh.
		/// </summary>
		public Material GetLegacyMaterial() {
			if (this.lightLegacyMaterial == null) {
				this.lightLegacyMaterial = new Material(BTLightController.LightLegacyMaterial);
			}

			RefreshLightSettings(true);

			this.lightLegacyMaterial.SetVector("_LightColor", this.lightParams.color);
			this.lightLegacyMaterial.SetVector("_LightOtherParams", this.lightParams.otherParams);
			this.lightLegacyMaterial.SetVector("_LightShapeParams", this.lightParams.shapeParams);
			this.lightLegacyMaterial.SetMatrix("_LightMatrix", this.worldToLight);
			this.lightLegacyMaterial.SetVector("_LightPosition", this.lightParams.position);

			if (this.lightType == BTLight.LightTypes.Spot) {
				this.lightLegacyMaterial.SetMatrix("_LightMatrix", this.worldToLight);
			}

			return this.lightLegacyMaterial;
		}

		/// <summary>
		/// Applies only to spotlights. It detaches the camera's target texture and destroys it at
		/// once, with the camera enabled during the swap and disabled afterwards.
		/// </summary>
		public void CleanupRenderTexture() {
			if (this.lightType != BTLight.LightTypes.Spot) {
				return;
			}

			if (this.lightCamera == null) {
				this.lightCamera = GetComponent<Camera>();
			}

			this.lightCamera.enabled = true;
			if (this.lightCamera != null && this.lightCamera.targetTexture != null) {
				RenderTexture renderTexture = this.lightCamera.targetTexture;
				this.lightCamera.targetTexture = null;
				DestroyImmediate(renderTexture);
			}

			this.lightCamera.enabled = false;
		}

		/// <summary>
		/// Clears any old shadow slot before registering, then does a full refresh so the
		/// controller sees complete parameters.
		/// </summary>
		private void OnEnable() {
			this.shadowIndex = -1;
			this.shadowLastIndex = -1;
			BTLightController.AddLight(this);
			this.RefreshLightSettings(true);
		}

		/// <summary>
		/// Unregisters the light and detaches the camera's target texture; the texture itself is
		/// not destroyed here.
		/// </summary>
		private void OnDisable() {
			this.shadowIndex = -1;
			this.shadowLastIndex = -1;
			BTLightController.RemoveLight(this);

			if (this.lightCamera != null) {
				this.lightCamera.targetTexture = null;
			}
		}

		/// <summary>
		/// The controller list is re-sorted because lightType decides the order in CompareTo; the
		/// full refresh applies the edited values.
		/// </summary>
		private void OnValidate() {
			BTLightController.SortList();
			this.RefreshLightSettings(true);
		}

		/// <summary>
		/// Returns the light's forward direction in camera space, with z negated when flipZ is set.
		/// w is the outer angle in radians for Spot, the length for Linear, and the result is all
		/// zeros for other types.
		/// </summary>
		public Vector4 GetCullProps(Matrix4x4 worldToCamera, bool flipZ) {
			if (this.lightType == BTLight.LightTypes.Spot) {
				Vector3 cullDirection = worldToCamera.MultiplyVector(this.lightTransform.forward);

				if (flipZ) {
					cullDirection.z *= -1.0f;
				}

				return new Vector4(cullDirection.x, cullDirection.y, cullDirection.z, this.spotlightAngleOuter * Mathf.Deg2Rad);
			}
			else if (this.lightType == BTLight.LightTypes.Linear) {
				Vector3 cullDirection = worldToCamera.MultiplyVector(this.lightTransform.forward);

				if (flipZ) {
					cullDirection.z *= -1.0f;
				}

				return new Vector4(cullDirection.x, cullDirection.y, cullDirection.z, this.length);
			}

			return Vector4.zero;
		}

		/// <summary>
		/// Returns a camera-space sphere (center in xyz, radius in w) that bounds the light's
		/// reach.
		/// </summary>
		public Vector4 GetBoundingSphere(Matrix4x4 worldToCamera, bool flipZ) {
			if (this.lightType == BTLight.LightTypes.Spot) {
				// angle is the full cone angle; y is twice the radius times the tangent of the
				// half-angle.
				float angle = this.spotlightAngleOuter * Mathf.Deg2Rad * 2.0f;
				float y = Mathf.Tan(angle * 0.5f) * this.radius * 2.0f;
				Vector3 position;
				float r;

				// Cones wider than 60 degrees use the sine-based center and radius. Outer 50 and
				// radius 10 give angle 100 degrees, a center about 9.85 along forward and a radius
				// of about 23.5. Outer 25 takes the else branch, giving center distance and radius
				// 10 / (2 cos 50°), about 7.78.
				if (angle > 60.0f * Mathf.Deg2Rad) {
					position = this.lightTransform.position + Mathf.Sin(angle) * this.radius * this.lightTransform.forward;
					r = Mathf.Sin(angle) * y;
				}
				else {
					position = this.lightTransform.position + (this.radius / (2.0f * Mathf.Cos(angle))) * this.lightTransform.forward;
					r = this.radius / (2.0f * Mathf.Cos(angle));
				}

				position = worldToCamera.MultiplyPoint3x4(position);
				if (flipZ) {
					position.z *= -1.0f;
				}

				return new Vector4(position.x, position.y, position.z, r);
			}
			else if (this.lightType == BTLight.LightTypes.Linear) {
				Vector3 position = this.lightTransform.position;
				position = worldToCamera.MultiplyPoint3x4(position);

				if (flipZ) {
					position.z *= -1.0f;
				}

				// The radius covers half the segment plus the light radius, e.g. length 4 and
				// radius 1 give 3.
				return new Vector4(position.x, position.y, position.z, (this.length * 0.5f) + this.radius);
			}

			Vector3 pos = worldToCamera.MultiplyPoint3x4(this.lightTransform.position);

			if (flipZ) {
				pos.z *= -1.0f;
			}

			// Point and Area lights use the transform position and the light radius directly.
			return new Vector4(pos.x, pos.y, pos.z, radius);
		}

		/// <summary>
		/// Skips the icon when the light is outside the scene view's viewport or more than 400
		/// units from its camera.
		/// </summary>
		public void OnDrawGizmos() {
			Camera camera = Camera.current;

			Vector3 position = camera.WorldToViewportPoint(this.lightTransform.position);

			if (position.x > 1.0f || position.x < 0.0f || position.y > 1.0f || position.y < 0.0f) {
				return;
			}

			if (Vector3.Distance(camera.transform.position, this.lightTransform.position) > 400.0f) {
				return;
			}

			Gizmos.color = this.lightColor;

			Gizmos.DrawIcon(this.lightTransform.position, "PointLight Gizmo", true);

			// Gives registered lights a partial refresh during the gizmo pass, so their data keeps
			// up with a light moved in the editor.
			if (this.isInLightList) {
				this.RefreshLightSettings(false);
			}
		}

		/// <summary>
		/// Draws the reach shape in white: a sphere for Point and Area, the GetLinearTrs box plus a
		/// colored bar for Linear. It then draws the world-space bounding sphere in red.
		/// </summary>
		private void OnDrawGizmosSelected()	{
			if ((this.lightType == BTLight.LightTypes.Point) || (this.lightType == BTLight.LightTypes.Area)) {
				Gizmos.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				Gizmos.matrix = Matrix4x4.identity;
				Gizmos.DrawWireSphere(this.lightTransform.position, this.radius);
			}
			else if (this.lightType == BTLight.LightTypes.Linear) {
				Gizmos.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				Gizmos.matrix = this.GetLinearTrs();
				Gizmos.DrawWireCube(Vector3.zero, Vector3.one);

				Gizmos.color = this.lightColor;
				Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(0.5f, 0.5f, this.length));
				Gizmos.DrawCube(Vector3.zero, Vector3.one);
			}

			Vector4 boundingSphere = this.GetBoundingSphere(Matrix4x4.identity, false);
			Gizmos.matrix = Matrix4x4.identity;
			Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
			Gizmos.DrawWireSphere(new Vector3(boundingSphere.x, boundingSphere.y, boundingSphere.z), boundingSphere.w);
		}

		/// <summary>
		/// Eases intensity with SmoothStep from its current value to fadeVal over numSeconds, never
		/// below 0, and does a full refresh each frame. With numSeconds 0 the loop is skipped and
		/// fadeVal applies at once.
		/// </summary>
		private IEnumerator FadeRoutine(float fadeVal, float numSeconds) {
			float startTime = UnityEngine.Time.time;
			float endTime = startTime + numSeconds;
			float startValue = this.intensity;

			while (UnityEngine.Time.time < endTime) {
				float rT = (UnityEngine.Time.time - startTime) / numSeconds;
				this.intensity = Mathf.Max(0.0f, Mathf.SmoothStep(startValue, fadeVal, Mathf.Clamp01(rT)));
				this.RefreshLightSettings(true);
				yield return null;
			}

			this.intensity = fadeVal;
			this.RefreshLightSettings(true);
			this.activeCoroutine = null;
		}

		/// <summary>
		/// Stops any fade already running first, so only one fade drives the intensity at a time.
		/// </summary>
		public void FadeIntensity(float fadeVal, float numSeconds) {
			if (this.activeCoroutine != null) {
				this.StopCoroutine(this.activeCoroutine);
			}

			this.activeCoroutine = this.FadeRoutine(fadeVal, numSeconds);
			this.StartCoroutine(this.activeCoroutine);
		}

		/// <summary>
		/// Sorts by lightType value first, so Point comes before Spot, Area and Linear. Lights of
		/// the same type are ordered by instance ID, which gives a stable total order.
		/// </summary>
		public int CompareTo(object obj) {
			BTLight comparingItem = obj as BTLight;
			int thisType = (int)this.lightType;
			int comparingType = (int)comparingItem.lightType;

			if (comparingType < thisType) {
				return 1;
			}
			else if (comparingType > thisType) {
				return -1;
			}

			int thisID = this.GetInstanceID();
			int comparingID = comparingItem.GetInstanceID();

			if (comparingID < thisID) {
				return 1;
			}
			else if (comparingID > thisID) {
				return -1;
			}

			return 0;
		}
	}
}
