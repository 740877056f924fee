/*
 * Builds a stack of nested terrain levels under this object and turns off the active terrain's
 * heightmap drawing in their favour. Start clones clipLevelPrototype into clipLevels copies and
 * assigns a material tier per level from Quality. It then adds a shadow-casting child to each
 * clip-level renderer and swaps every child mesh for a shared copy whose bounds were taken over a
 * chosen height range. Update toggles a dust second material from the biome's wind texture and
 * clears the per-frame cache behind cameraFocus, which each TerrainClipLevel reads in LateUpdate.
 */
using System;
using System.Collections.Generic;
using BattleTech.Rendering;
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering
{
	public class TerrainClipRoot : MonoBehaviour
	{
		static class Uniforms
		{
			internal static readonly int _WindTexture = Shader.PropertyToID("_WindTexture");
			internal static readonly int _WindColor = Shader.PropertyToID("_WindColor");
		}

		[Range(1, 10)]
		public int clipLevels = 7;
		/// <summary>
		/// Setting Quality reapplies materials and global keywords at once through SetMaterials,
		/// which needs centerLevel and clipObjects already in place.
		/// </summary>
		public int Quality { get { return _quality; } set { _quality = value; SetMaterials(); } }
		public GameObject centerLevel;
		public GameObject clipLevelPrototype;

		private GameObject[] clipObjects;
		Dictionary<GameObject, Renderer[]> renderDictionary;

		Texture2D terrainHeight;
		/// <summary>
		/// Heights written into alternate vertices of the generated meshes in Start;
		/// terrainTextures, when set, replaces both with its range widened by 1 on each side.
		/// </summary>
		float lowPoint = 2048f;
		float highPoint;

		bool cameraCheck;

		/// <summary>
		/// Maps each source mesh to its generated copy, so filters sharing a mesh share one copy
		/// and OnDestroy knows which meshes to free.
		/// </summary>
		Dictionary<Mesh, Mesh> meshDict = new Dictionary<Mesh, Mesh>();

		bool SupportsTesselation
		{
			get
			{
				return SystemInfo.graphicsShaderLevel >= 50 && SystemInfo.graphicsDeviceType != GraphicsDeviceType.OpenGLES3;
			}
		}

		Camera _mainCamera;
		TerrainGenerator _terrainGenerator;

		TerrainTextureContainer textureContainer;

		int _quality = 2;
		public float distanceAhead = 128;
		public TerrainTextures terrainTextures;

		Camera mainCamera
		{
			get
			{
				// A cached camera that has become inactive is dropped and Camera.main is read
				// again, so the result follows camera changes and may be null.
				if (_mainCamera != null && !_mainCamera.isActiveAndEnabled)
				{
					_mainCamera = null;
				}
				if (_mainCamera == null)
				{
					_mainCamera = Camera.main;
				}
				return _mainCamera;
			}
		}

		TerrainGenerator terrainGenerator
		{
			get
			{
				if (_terrainGenerator == null)
				{
					_terrainGenerator = Terrain.activeTerrain.GetComponent<TerrainGenerator>();
				}
				return _terrainGenerator;
			}
		}

		Material _materialCloseTess;
		Material materialCloseTess
		{
			get
			{
				if (_materialCloseTess == null)
				{
					_materialCloseTess = new Material(Shader.Find("NewTerrain/TerrainHighTess"));
					_materialCloseTess.enableInstancing = true;
				}
				return _materialCloseTess;
			}
		}

		Material _materialClose;
		Material materialClose
		{
			get
			{
				if (_materialClose == null)
				{
					_materialClose = new Material(Shader.Find("NewTerrain/TerrainHigh"));
					_materialClose.enableInstancing = true;
				}
				return _materialClose;
			}
		}

		Material _materialMiddle;
		Material materialMiddle
		{
			get
			{
				if (_materialMiddle == null)
				{
					_materialMiddle = new Material(Shader.Find("NewTerrain/TerrainMedium"));
					_materialMiddle.enableInstancing = true;
				}
				return _materialMiddle;
			}
		}

		Material _materialFar;
		Material materialFar
		{
			get
			{
				if (_materialFar == null)
				{
					_materialFar = new Material(Shader.Find("NewTerrain/TerrainLow"));
					_materialFar.enableInstancing = true;
				}
				return _materialFar;
			}
		}

		Material _materialShadow;
		Material materialShadow
		{
			get
			{
				if (_materialShadow == null)
				{
					_materialShadow = new Material(Shader.Find("NewTerrain/TerrainLow"));
					_materialShadow.enableInstancing = true;
					_materialShadow.renderQueue = 1000;
				}
				return _materialShadow;
			}
		}

		Material _dustMaterial;
		Material dustMaterial
		{
			get
			{
				if (_dustMaterial == null)
				{
					_dustMaterial = new Material(Shader.Find("Hidden/BT-NewTerrain-Dust"));
					_dustMaterial.enableInstancing = true;
				}
				return _dustMaterial;
			}
		}

		Material _depthPrepass;
		public Material depthPrepass
		{
			get
			{
				if (_depthPrepass == null)
				{
					_depthPrepass = new Material(Shader.Find("NewTerrain/Terrain-Prepass"));
					_depthPrepass.enableInstancing = false;
				}
				return _depthPrepass;
			}
		}

		/// <summary>
		/// Index of the clip level that gets materialMiddle; lower levels get materialClose and
		/// higher ones materialFar. It is 0 when a TerrainTextureContainer was found, else 2 for
		/// Quality 2 and above and 1 otherwise; e.g. with 7 levels and value 2, levels 0-1 are
		/// close, 2 is middle, 3-6 are far.
		/// </summary>
		public int MatTransitionLevel
		{
			get
			{
				if (textureContainer != null)
				{
					return 0;
				}
				else
				{
					if (Quality >= 2)
						return 2;
					else if (Quality >= 1)
						return 1;
					else
						return 1;
				}
			}
		}

		Vector3 _cameraFocus;
		/// <summary>
		/// Point the clip levels centre on, worked out at most once per frame: a ray of up to 5000
		/// units along the camera's view against the Terrain layer, or 1000 units ahead on a miss,
		/// clamped to distanceAhead. With distanceAhead 128, a hit 300 away gives a point 128 along
		/// the ray; a hit 50 away gives the hit itself.
		/// </summary>
		public Vector3 cameraFocus
		{
			get
			{
				if (mainCamera == null)
					return Vector3.zero;

				if (!cameraCheck)
				{
					Vector3 rayPos;
					RaycastHit raycastHit;
					if (Physics.Raycast(mainCamera.transform.position, mainCamera.transform.forward, out raycastHit, 5000, 1 << LayerMask.NameToLayer("Terrain")))
					{
						rayPos = raycastHit.point;
					}
					else
					{
						rayPos = mainCamera.transform.position + mainCamera.transform.forward * 1000;
					}

					var rayDir = rayPos - mainCamera.transform.position;
					float dist = rayDir.magnitude;
					dist = Mathf.Min(dist, distanceAhead);
					_cameraFocus = mainCamera.transform.position + rayDir.normalized * (dist);
					cameraCheck = true;
				}
				return _cameraFocus;
			}
		}

		/// <summary>
		/// Records the renderers under centerLevel and each clip level so material passes don't
		/// search the hierarchy again. It is filled once, before SetShadowCasting adds its
		/// children, so those shadow casters are not in it.
		/// </summary>
		private void FillDictionary()
		{
			if (renderDictionary == null)
			{
				renderDictionary = new Dictionary<GameObject, Renderer[]>();
			}
			renderDictionary.Clear();
			var renderers = centerLevel.GetComponentsInChildren<Renderer>();
			renderDictionary.Add(centerLevel, renderers);
			for (int i = 0; i < clipLevels; i++)
			{
				Renderer[] curRenderers;
				{
					curRenderers = clipObjects[i].GetComponentsInChildren<MeshRenderer>();
				}
				renderDictionary.Add(clipObjects[i], curRenderers);
			}
		}
		private void SetMaterials()
		{
			if (materialClose == null)
			{
				Debug.LogError("materialClose is null!");
				return;
			}
			if (materialMiddle == null)
			{
				Debug.LogError("materialMiddle is null!");
				return;
			}
			if (materialFar == null)
			{
				Debug.LogError("materialFar is null!");
				return;
			}

			if (renderDictionary == null)
			{
				FillDictionary();
			}

			// The centre uses the tessellated material only when the hardware supports it and
			// Quality is 2 or more.
			var mat = SupportsTesselation && Quality >= 2 ? materialCloseTess : materialClose;
			// Exactly one of the three global keywords is left enabled, matching Quality.
			if (Quality >= 2)
			{
				Shader.EnableKeyword("_TERRAIN_HIGH");
				Shader.DisableKeyword("_TERRAIN_MED");
				Shader.DisableKeyword("_TERRAIN_LOW");
			}
			else if (Quality == 1)
			{
				Shader.DisableKeyword("_TERRAIN_HIGH");
				Shader.EnableKeyword("_TERRAIN_MED");
				Shader.DisableKeyword("_TERRAIN_LOW");
			}
			else
			{
				Shader.DisableKeyword("_TERRAIN_HIGH");
				Shader.DisableKeyword("_TERRAIN_MED");
				Shader.EnableKeyword("_TERRAIN_LOW");
			}
			foreach (var renderer in renderDictionary[centerLevel])
			{
				renderer.sharedMaterial = mat;
				renderer.lightProbeUsage = LightProbeUsage.Off;
			}
			for (int i = 0; i < clipLevels; i++)
			{
				var renders = renderDictionary[clipObjects[i]];
				Material material;
				if (i < MatTransitionLevel)
				{
					material = materialClose;
				}
				else if (i == MatTransitionLevel)
				{
					material = materialMiddle;
				}
				else
				{
					material = materialFar;
				}
				foreach (var renderer in renders)
				{
					renderer.sharedMaterial = material;
					renderer.lightProbeUsage = LightProbeUsage.Off;
				}
			}
		}

		void SetShadowCasting()
		{
			// For each clip-level renderer, shadows are turned off and a child with the same mesh
			// and materialShadow casts two-sided shadows instead; the centre level keeps its own
			// shadow settings.
			for (int i = 0; i < clipLevels; i++)
			{
				var renders = renderDictionary[clipObjects[i]];
				foreach (var renderer in renders)
				{
					renderer.shadowCastingMode = ShadowCastingMode.Off;
					var shadowCaster = new GameObject(renderer.gameObject.name + "_ShadowCaster");
					shadowCaster.transform.SetParent(renderer.transform);
					shadowCaster.transform.localPosition = Vector3.zero;
					shadowCaster.transform.localRotation = Quaternion.identity;
					shadowCaster.transform.localScale = Vector3.one;

					var meshFilter = shadowCaster.AddComponent<MeshFilter>();
					meshFilter.sharedMesh = renderer.GetComponent<MeshFilter>().sharedMesh;

					var meshRenderer = shadowCaster.AddComponent<MeshRenderer>();
					meshRenderer.sharedMaterial = materialShadow;
					meshRenderer.shadowCastingMode = ShadowCastingMode.TwoSided;
					meshRenderer.motionVectorGenerationMode = MotionVectorGenerationMode.Camera;
					meshRenderer.lightProbeUsage = LightProbeUsage.Off;
				}
			}
		}

		void SetSecondMaterial()
		{
			foreach (KeyValuePair<GameObject, Renderer[]> renderers in renderDictionary)
			{
				foreach (Renderer renderer in renderers.Value)
				{
					var mainMaterial = renderer.sharedMaterial;
					renderer.sharedMaterials = new Material[] { mainMaterial, dustMaterial };
				}
			}
		}

		void RemoveSecondMaterial()
		{
			foreach (KeyValuePair<GameObject, Renderer[]> renderers in renderDictionary)
			{
				foreach (Renderer renderer in renderers.Value)
				{
					var mainMaterials = renderer.sharedMaterials;
					renderer.sharedMaterials = new Material[] { mainMaterials[0] };
				}
			}
		}

		/// <summary>
		/// Flips every direct child's active state and the terrain's heightmap drawing, switching
		/// between these meshes and the built-in terrain.
		/// </summary>
		public void SwitchTerrain()
		{
			var count = transform.childCount;
			var gos = new GameObject[count];
			for (int i = 0; i < count; i++)
			{
				gos[i] = transform.GetChild(i).gameObject;
			}

			foreach (var go in gos)
			{
				go.SetActive(!go.activeSelf);
			}
			Terrain.activeTerrain.drawHeightmap = !Terrain.activeTerrain.drawHeightmap;
		}

		bool hasDust = false;

		/// <summary>
		/// While the biome has a wind texture, its texture and colour are pushed as globals every
		/// frame and the dust material is added once; when it is gone the dust material is removed
		/// once.
		/// </summary>
		void SetDustSettings()
		{
			if (terrainGenerator.biome.splatTextures.windTexture != null)
			{
				Shader.SetGlobalTexture(Uniforms._WindTexture, terrainGenerator.biome.splatTextures.windTexture);
				Shader.SetGlobalColor(Uniforms._WindColor, terrainGenerator.biome.splatTextures.windColor);
				if (!hasDust)
				{
					SetSecondMaterial();
					hasDust = true;
				}
			}
			else if (hasDust)
			{
				RemoveSecondMaterial();
				hasDust = false;
			}
		}

		bool hasStarted = false;

		void Start()
		{
			// For the urbanHighTech skin the object is deactivated and destroyed and the heightmap
			// turned off, so hasStarted never becomes true.
			if (terrainGenerator.biome.biomeSkin == Biome.BIOMESKIN.urbanHighTech)
			{ 
				this.gameObject.SetActive(false);
				Terrain.activeTerrain.drawHeightmap = false;
				GameObject.Destroy(this.gameObject);
			}
			else
			{

				if (clipLevelPrototype != null)
				{
					clipObjects = new GameObject[clipLevels];
					clipObjects[0] = clipLevelPrototype;
					var cur = clipLevelPrototype;
					// Each clone copies the previous one, so x/z scale and spacing double per
					// level: from scale 1 and spacing 1, level 3 has 8 and 8. Parenting to this
					// transform lets each TerrainClipLevel find this component as its clipRoot.
					for (int i = 1; i < clipLevels; i++)
					{
						var clip = GameObject.Instantiate(cur);
						clip.transform.localScale = new Vector3(clip.transform.localScale.x * 2, 1, clip.transform.localScale.z * 2);
						clip.GetComponent<TerrainClipLevel>().vertexPerMeter *= 2;
						clip.name = clipLevelPrototype.name + "_" + i;
						clip.transform.parent = transform;

						cur = clip;
						clipObjects[i] = clip;
					}
				}
				textureContainer = Terrain.activeTerrain.GetComponent<TerrainTextureContainer>();
				SetMaterials();
				SetShadowCasting();
				if (terrainTextures != null)
				{
					terrainTextures.Init();
					Debug.Log(terrainTextures.lowPoint + ", " + terrainTextures.highPoint);

					lowPoint = terrainTextures.lowPoint - 1;
					highPoint = terrainTextures.highPoint + 1;
				}

				Terrain.activeTerrain.drawHeightmap = false;

				// Also picks up the shadow-caster children added above, which share their source
				// meshes and so map to the same copies in meshDict.
				var meshFilters = GetComponentsInChildren<MeshFilter>();

				foreach (var meshFilter in meshFilters)
				{
					Mesh clipMesh;
					if (!meshDict.TryGetValue(meshFilter.sharedMesh, out clipMesh))
					{
						var mainMesh = meshFilter.sharedMesh;

						clipMesh = new Mesh();

						List<Vector3> verts = new List<Vector3>(mainMesh.vertexCount);
						List<Color> colors = new List<Color>(mainMesh.vertexCount);
						List<int> triangles = new List<int>();

						mainMesh.GetVertices(verts);
						mainMesh.GetIndices(triangles, 0);
						mainMesh.GetColors(colors);

						for (int i = 0; i < verts.Count; i++)
						{
							var pos = verts[i];
							// Even vertices get lowPoint and odd ones highPoint, so the bounds
							// computed by SetTriangles with calculateBounds span that height
							// range.
							if (i % 2 == 0)
							{
								pos.y = lowPoint;
							}
							else
							{
								pos.y = highPoint;
							}
							verts[i] = pos;
						}
						// Meshes without "Center" in the name get vertex colour green set to 1 and
						// blue to 0; red is kept.
						if (!mainMesh.name.Contains("Center"))
						{
							for (int i = 0; i < colors.Count; i++)
							{
								colors[i] = new Color(colors[i].r, 1, 0);
							}
						}

						clipMesh.SetVertices(verts);
						clipMesh.SetColors(colors);
						clipMesh.SetTriangles(triangles, 0, true);

						// After the bounds are taken, vertices are flattened to y 0 before being
						// stored in the copy.
						for (int i = 0; i < verts.Count; i++)
						{
							var pos = verts[i];
							pos.y = 0;
							verts[i] = pos;
						}
						clipMesh.SetVertices(verts);
						meshDict.Add(mainMesh, clipMesh);
					}
					meshFilter.sharedMesh = clipMesh;
				}
				hasStarted = true;
			}
		}

		void Update()
		{
			if (hasStarted)
			{
				SetDustSettings();
			}

			// Clearing cameraCheck here means the first cameraFocus read after this Update does
			// the raycast and later reads that frame reuse it.
			cameraCheck = false;
		}

		private void OnDestroy()
		{
			foreach (var item in meshDict)
			{
				DestroyImmediate(item.Value);
			}
			meshDict.Clear();
			if (materialClose != null)
			{
				DestroyImmediate(_materialClose);
				_materialClose = null;
			}
			if (materialMiddle != null)
			{
				DestroyImmediate(_materialMiddle);
				_materialMiddle = null;
			}
			if (materialFar != null)
			{
				DestroyImmediate(_materialFar);
				_materialFar = null;
			}
			if (_dustMaterial != null)
			{
				DestroyImmediate(_dustMaterial);
				_dustMaterial = null;
			}
			if (_materialShadow != null)
			{
				DestroyImmediate(_materialShadow);
				_materialShadow = null;
			}

			if (_depthPrepass != null)
			{
				DestroyImmediate(_depthPrepass);
				_depthPrepass = null;
			}
		}
	}
}
