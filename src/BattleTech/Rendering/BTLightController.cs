using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering {
	/// <summary>Light quality levels, compared with BTLightController.quality.</summary>
	public static class QualitySetting {
		public const int low = 0;
		public const int medium = 1;
		public const int high = 2;
		public const int ultra = 3;
	}

	/// <summary>
	/// Keeps the enabled BTLights in one sorted list and packs the ones the camera should see into
	/// the arrays the light shaders read.
	/// </summary>
	public static class BTLightController {
		public const int MaxLights = 256;

		public static int quality = QualitySetting.high;
		public static int shadowQuality = QualitySetting.high;
		public static bool treeShadows = true;

		/// <summary>One volumetric glow sprite: position, linear colour, radius, intensity (8 floats).</summary>
		public struct LightSprite {
			public Vector3 position;
			public Vector3 color;
			public float radius;
			public float intensity;
		}

		/// <summary>Culling data of one light: camera-space bounding sphere, direction/angle, type.</summary>
		private struct CullData {
			public Vector4 boundingSphere;
			public Vector4 cullProps;
			public Vector4 type;
		}

		private static readonly List<BTLight> lights = new List<BTLight>();
		private static bool sorted = true;
		private static Material lightLegacyMaterial;
		private static RenderTexture _stubRT;

		public static Material LightLegacyMaterial {
			get {
				if (lightLegacyMaterial == null) {
					lightLegacyMaterial = new Material(Shader.Find("BattleTech/Light Legacy"));
				}
				return lightLegacyMaterial;
			}
		}

		/// <summary>Tiny target for shadow cameras that only need a culling pass.</summary>
		public static RenderTexture stubRT {
			get {
				if (_stubRT == null) {
					_stubRT = new RenderTexture(2, 2, 16);
				}
				return _stubRT;
			}
		}

		public static void AddLight(BTLight light) {
			if (light == null || light.isInLightList) {
				return;
			}
			lights.Add(light);
			light.isInLightList = true;
			sorted = false;
		}

		public static void RemoveLight(BTLight light) {
			if (light == null) {
				return;
			}
			lights.Remove(light);
			light.isInLightList = false;
		}

		public static void SortList() {
			lights.RemoveAll(l => l == null);
			lights.Sort();
			sorted = true;
		}

		public static void ResetAllShadowIndicies() {
			for (int i = 0; i < lights.Count; i++) {
				if (lights[i] != null) {
					lights[i].shadowIndex = -1;
					lights[i].shadowLastIndex = -1;
				}
			}
		}

		public static void Cleanup() {
			for (int i = 0; i < lights.Count; i++) {
				if (lights[i] != null) {
					lights[i].isInLightList = false;
				}
			}
			lights.Clear();
			if (_stubRT != null) {
				_stubRT.Release();
				_stubRT = null;
			}
			lightLegacyMaterial = null;
		}

		/// <summary>
		/// The enabled lights allowed at the current quality and, except for portraits, within
		/// lightDistance + lightTransition of the camera, in sorted order and at most MaxLights.
		/// </summary>
		private static List<BTLight> VisibleLights(Camera camera, bool portraitCam, float lightDistance, float lightTransition) {
			if (!sorted) {
				SortList();
			}
			List<BTLight> result = new List<BTLight>();
			Vector3 cameraPosition = camera != null ? camera.transform.position : Vector3.zero;
			float range = lightDistance + lightTransition;
			for (int i = 0; i < lights.Count && result.Count < MaxLights; i++) {
				BTLight light = lights[i];
				if (light == null || !light.isActiveAndEnabled || (int)light.quality > quality) {
					continue;
				}
				if (!portraitCam && camera != null && Vector3.Distance(cameraPosition, light.lightTransform.position) - light.radius > range) {
					continue;
				}
				result.Add(light);
			}
			return result;
		}

		/// <summary>
		/// Packs the visible lights: returns one LightStruct per light, fills the cull and matrix
		/// buffers, counts the lights by type (point, spot, area, linear) into lightCount4 and lists
		/// the volumetric lights as sprites.
		/// </summary>
		public static BTLight.LightStruct[] GetLightArray(Camera camera, bool simGame, ComputeBuffer cullBuffer, ComputeBuffer lightMatricies, out Vector4 lightCount4, bool portraitCam, float lightDistance, float lightTransition, out LightSprite[] sprites, out int spriteCount) {
			List<BTLight> visible = VisibleLights(camera, portraitCam, lightDistance, lightTransition);
			BTLight.LightStruct[] result = new BTLight.LightStruct[MaxLights];
			CullData[] cull = new CullData[MaxLights];
			Matrix4x4[] matrices = new Matrix4x4[MaxLights];
			sprites = new LightSprite[BTCustomRenderer.maxLightSprites];
			spriteCount = 0;
			lightCount4 = Vector4.zero;
			Matrix4x4 worldToCamera = camera != null ? camera.worldToCameraMatrix : Matrix4x4.identity;
			for (int i = 0; i < visible.Count; i++) {
				BTLight light = visible[i];
				result[i] = light.LightParams;
				matrices[i] = light.GetMatrixProps();
				light.SetMatrixIndex(i);
				cull[i].boundingSphere = light.GetBoundingSphere(worldToCamera, true);
				cull[i].cullProps = light.GetCullProps(worldToCamera, true);
				cull[i].type = new Vector4((int)light.lightType, i, 0f, 0f);
				int type = Mathf.Clamp((int)light.lightType, 0, 3);
				lightCount4[type] += 1f;
				if (light.contributeVolumetrics && spriteCount < sprites.Length) {
					Color color = light.LightColor;
					sprites[spriteCount].position = light.lightTransform.position;
					sprites[spriteCount].color = new Vector3(color.r, color.g, color.b);
					sprites[spriteCount].radius = light.radius;
					sprites[spriteCount].intensity = light.intensity * light.volumetricsMultiplier;
					spriteCount++;
				}
			}
			if (cullBuffer != null) {
				cullBuffer.SetData(cull);
			}
			if (lightMatricies != null) {
				lightMatricies.SetData(matrices);
			}
			return result;
		}

		/// <summary>Rebuilds the legacy (non-clustered) light buffer: one draw per visible light.</summary>
		public static void ProcessCommandBufferLegacy(CommandBuffer buffer, Camera camera, bool simGame, bool portraitCam, float lightDistance, float lightTransition) {
			if (buffer == null) {
				return;
			}
			buffer.Clear();
			List<BTLight> visible = VisibleLights(camera, portraitCam, lightDistance, lightTransition);
			for (int i = 0; i < visible.Count; i++) {
				BTLight light = visible[i];
				buffer.DrawMesh(null, light.lightTransform.localToWorldMatrix, light.GetLegacyMaterial());
			}
		}
	}
}
