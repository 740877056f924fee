/*
 * Builds a replacement water surface for a flat plane. GenerateWaterMesh tiles the plane's
 * footprint with square quads and keeps only those near or below the water level on the terrain.
 * It welds shared corners, assigns the mesh and a copy of the plane's material to this object, and
 * hides the plane's renderer. With a spline set, vertex colors carry a flow direction and spline
 * parameter taken from it. At render time the main camera's custom renderer receives the mesh
 * renderer and a gbuffer-injection material, and Revert restores the plane and deletes this
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering
{
	[ExecuteInEditMode]
	public class WaterGenerator : MonoBehaviour
	{
		public GameObject waterPlane;
		public FluffyUnderware.Curvy.CurvySpline spline;
		[SerializeField, HideInInspector]
		private Terrain _terrain;
		[SerializeField, HideInInspector]
		private Material _waterMaterial;
		private Material waterInjectionMaterial;
		[SerializeField, HideInInspector]
		private MeshFilter _meshFilter;

		[SerializeField, HideInInspector]
		private MeshRenderer _meshRenderer;

		private Mesh _tinyQuad;

		public float waterResolution = 10.0f;

		[SerializeField, HideInInspector]
		private Mesh waterMesh;

		private Camera _mainCamera;

		/// <summary>
		/// Caches SignedDistanceField results by exact sample position, so a lookup needs an
		/// identical vector and not merely a nearby one.
		/// </summary>
		private Dictionary<Vector3, float> distanceDict = new Dictionary<Vector3, float>();

		private Terrain terrain
		{
			get
			{
				// Falls back to the scene's active terrain when none was serialized, so every
				// height test below uses that terrain.
				if (_terrain == null)
				{
					_terrain = Terrain.activeTerrain;
				}
				return _terrain;
			}
		}

		private Material waterMaterial
		{
			get
			{
				// The copy lets _GEN_WATER be enabled without touching the plane's shared
				// material; it stays null while no plane is set.
				if (_waterMaterial == null && waterPlane != null)
				{
					_waterMaterial = new Material(waterPlane.GetComponent<MeshRenderer>().sharedMaterial);
				}

				return _waterMaterial;
			}
		}

		private MeshFilter meshFilter
		{
			get
			{
				if (_meshFilter == null)
				{
					_meshFilter = this.gameObject.GetComponent<MeshFilter>();
					if (_meshFilter == null)
						_meshFilter = this.gameObject.AddComponent<MeshFilter>();
				}
				return _meshFilter;
			}
		}

		private MeshRenderer meshRenderer
		{
			get
			{
				if (_meshRenderer == null)
				{
					_meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
					if (_meshRenderer == null)
					{
						// A renderer added here starts with light probes off and moves this object
						// onto the Water layer; an existing renderer is left as found.
						_meshRenderer = this.gameObject.AddComponent<MeshRenderer>();
						_meshRenderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
						this.gameObject.layer = LayerMask.NameToLayer("Water");
					}
				}

				return _meshRenderer;
			}
		}

		private Mesh tinyQuad
		{
			get
			{
				// Built once around the origin with the same corner layout and triangle order as
				// AddQuad, so later changes to waterResolution do not resize it.
				if (_tinyQuad == null)
				{
					_tinyQuad = new Mesh();
					Vector3[] vertexPositions = new[] {
						new Vector3(waterResolution, 0, -waterResolution),
						new Vector3(waterResolution, 0, waterResolution),
						new Vector3(-waterResolution, 0, waterResolution),
						new Vector3(-waterResolution, 0, -waterResolution)
					};
					int[] indices = new[] { 2, 1, 0, 2, 0, 3 };

					_tinyQuad.vertices = vertexPositions;
					_tinyQuad.SetIndices(indices, MeshTopology.Triangles, 0);
					_tinyQuad.RecalculateNormals();
					_tinyQuad.RecalculateBounds();
					_tinyQuad.name = "Tiny Quad";
				}

				return _tinyQuad;
			}
		}

		private void UpdateMaterial()
		{
			waterMaterial.CopyPropertiesFromMaterial(waterPlane.GetComponent<MeshRenderer>().sharedMaterial);
			waterMaterial.EnableKeyword("_GEN_WATER");
		}

		/// <summary>
		/// Keeps a quad when the terrain is less than one unit above the water at any corner or at
		/// the center. Example: with water at y 5 and terrain at 5.8 on one corner, 5.8 &lt; 6, so
		/// the quad is kept. Returns false with no terrain.
		/// </summary>
		private bool CheckVertPositions(Vector3[] verts)
		{
			if (terrain == null)
				return false;

			for (int i = 0; i < verts.Length; ++i)
			{
				if (terrain.SampleHeight(verts[i]) < verts[i].y + 1.0f)
				{
					return true;
				}
			}

			// The center test catches a dip between corners that all stand on higher ground; it
			// expects exactly four vertices.
			Vector3 vertCenter = (verts[0] + verts[1] + verts[2] + verts[3]) / 4.0f;

			return terrain.SampleHeight(vertCenter) < vertCenter.y + 1.0f;
		}

		/// <summary>
		/// Returns true when any vertex lies within 1024 units of the world origin on both x and z,
		/// and false with no terrain.
		/// </summary>
		private bool CheckOutsideTerrain(Vector3[] verts)
		{
			bool b = true;
			if (terrain == null)
				return false;

			bool insideTerrainBounds = false;

			for (int i = 0; i < verts.Length; ++i)
			{
				if (Mathf.Abs(verts[i].x) <= 1024.0 && Mathf.Abs(verts[i].z) <= 1024.0)
				{
					insideTerrainBounds |= b;
				}
			}

			return insideTerrainBounds;
		}

		/// <summary>
		/// Welds vertices by returning the index of the first stored point within 0.05 units, or
		/// else appending the new point. The linear scan makes building quadratic in vertex count.
		/// </summary>
		private int AddVert(List<Vector3> verts, Vector3 vertToAdd)
		{
			for (int i = 0; i < verts.Count; ++i)
			{
				if (Vector3.Distance(verts[i], vertToAdd) <= 0.05f)
					return i;
			}

			verts.Add(vertToAdd);
			return verts.Count - 1;
		}

		/// <summary>
		/// Adds a quad of side 2 × waterResolution centered on quadCenter, skipping it when the
		/// terrain test fails; corners shared with earlier quads reuse their indices.
		/// </summary>
		private void AddQuad(Vector3 quadCenter, List<Vector3> vertList, List<int> indexList)
		{
			Vector3[] vertexPositions = new[] {
				new Vector3(waterResolution, 0, -waterResolution)+quadCenter,
				new Vector3(waterResolution, 0, waterResolution)+quadCenter,
				new Vector3(-waterResolution, 0, waterResolution)+quadCenter,
				new Vector3(-waterResolution, 0, -waterResolution)+quadCenter
			};

			if (!CheckVertPositions(vertexPositions))
				return;

			int[] vertIndices = new int[] { 0, 0, 0, 0 };

			for (int i = 0; i < 4; ++i)
			{
				vertIndices[i] = AddVert(vertList, vertexPositions[i]);
			}

			// Triangles (2,1,0) and (2,0,3) cover the square with the same winding as tinyQuad.
			int[] indices = new[] { vertIndices[2], vertIndices[1], vertIndices[0], vertIndices[2], vertIndices[0], vertIndices[3] };

			for (int i = 0; i < 6; ++i)
			{
				indexList.Add(indices[i]);
			}
		}

		public void GenerateWaterMesh()
		{
			if (terrain == null || waterPlane == null)
				return;



			// The grid is laid out along world axes, so a rotated generator or plane ends the call
			// with nothing changed.
			if (this.gameObject.transform.rotation != Quaternion.identity)
				return;

			if (waterPlane.transform.rotation != Quaternion.identity)
				return;

			// needs to be water by default, ok...
			this.gameObject.layer = LayerMask.NameToLayer("Water");

			// The old generated mesh is destroyed first so each rebuild leaves no orphaned mesh.
			DestroyImmediate(waterMesh);
			waterMesh = null;

			List<Vector3> verts = new List<Vector3>();
			List<int> inds = new List<int>();

			Vector3 waterPos = waterPlane.transform.position;
			Vector3 waterSize = waterPlane.transform.localScale;

			// The footprint is taken as localScale × 10 wide and centered on the plane, so the
			// corner lies half that distance back on x and z.
			Vector3 waterCorner = Vector3.zero;
			waterCorner.x = waterPos.x - waterSize.x * 5.0f;
			waterCorner.y = waterPos.y;
			waterCorner.z = waterPos.z - waterSize.z * 5.0f;

			// Example: scale 10 and waterResolution 10 give an extent of 100 and a step of 20.
			// Quad centers then fall at corner + 0, 20, 40, 60 and 80, each spanning ±10.
			// waterResolution is truncated to an integer before it is doubled.
			for (int x = 0; x < waterSize.x * 10.0f; x += (int)waterResolution * 2)
			{
				for (int z = 0; z < waterSize.z * 10.0f; z += (int)waterResolution * 2)
				{
					Vector3 pos = new Vector3(waterCorner.x + x, waterCorner.y, waterCorner.z + z);

					AddQuad(pos + new Vector3(0, 0, 0), verts, inds);
				}
			}

			// When no quad survives, no mesh is built and the filter and renderer keep their
			// current assignments.
			if (verts.Count > 0)
			{
				waterMesh = new Mesh();
				waterMesh.name = "Generated Water Mesh";
				waterMesh.SetVertices(verts);
				waterMesh.SetIndices(inds.ToArray(), MeshTopology.Triangles, 0, true);
				waterMesh.RecalculateNormals();
				GenerateMeshColors();
				this.meshFilter.sharedMesh = waterMesh;
				this.meshRenderer.sharedMaterial = waterMaterial;
			}

			waterMaterial.EnableKeyword("_GEN_WATER");

			waterPlane.GetComponent<MeshRenderer>().enabled = false;
		}

		/// <summary>
		/// Scans a 20 × 20 grid at 5-unit spacing within ±50 units of position. It returns the
		/// distance to the nearest sample where terrain is at or above the water height, or 999
		/// when no sample qualifies.
		/// </summary>
		private float SignedDistanceField(Vector3 position)
		{
			float minDist = 999.0f;
			Vector3 minPos = Vector3.zero;
			bool initialSet = false;
			for (float x = position.x - 50f; x < position.x + 50f; x += 5.0f)
			{
				for (float z = position.z - 50.0f; z < position.z + 50.0f; z += 5.0f)
				{
					var newPos = new Vector3(x, position.y, z);
					if (terrain.SampleHeight(newPos) < position.y)
						continue;

					if (!initialSet)
					{
						minDist = Vector3.Distance(position, newPos);
						initialSet = true;
					}
					else
					{
						float dist = Vector3.Distance(position, newPos);
						if (dist < minDist)
							minDist = dist;
					}
				}
			}

			// Dictionary.Add throws ArgumentException if this position was already measured.
			distanceDict.Add(position, minDist);

			return minDist;
		}

		private Vector2 SignedDistanceGradient(Vector3 position)
		{

			Vector3[] neighbors = new Vector3[8] {
				position + new Vector3( waterResolution, 0.0f, 0.0f),
				position + new Vector3(-waterResolution, 0.0f, 0.0f),
				position + new Vector3( 0.0f, 0.0f,  waterResolution),
				position + new Vector3( 0.0f, 0.0f, -waterResolution),
				position + new Vector3( waterResolution, 0.0f,  waterResolution),
				position + new Vector3( waterResolution, 0.0f, -waterResolution),
				position + new Vector3(-waterResolution, 0.0f,  waterResolution),
				position + new Vector3(-waterResolution, 0.0f, -waterResolution)
			};

			var neighborDist = new float[8];
			for (int i = 0; i < 8; ++i)
			{
				distanceDict.TryGetValue(neighbors[i], out neighborDist[i]);
			}

			return Vector2.zero;
		}

		/// <summary>
		/// Moves the spline root to water height and zeroes each segment's local y, which flattens
		/// the curve into the water plane before it is sampled.
		/// </summary>
		private void ProcessSpline()
		{
			if (spline == null)
				return;

			// align spline to water surface
			spline.transform.position = new Vector3(spline.transform.position.x, waterPlane.transform.position.y, spline.transform.position.z);

			FluffyUnderware.Curvy.CurvySplineSegment[] segments = spline.GetComponentsInChildren<FluffyUnderware.Curvy.CurvySplineSegment>();

			for (int i = 0; i < segments.Length; ++i)
			{
				// scrub up and down
				Vector3 localPos = segments[i].transform.localPosition;
				segments[i].transform.localPosition = new Vector3(localPos.x, 0.0f, localPos.z);
			}
		}

		/// <summary>
		/// Needs waterMesh to exist, so GenerateWaterMesh calls it after setting the vertices;
		/// without a spline, every vertex gets transparent black.
		/// </summary>
		public void GenerateMeshColors()
		{
			Vector3[] verts = waterMesh.vertices;
			Color[] colors = new Color[verts.Length];

			if (spline == null)
			{
				for (int i = 0; i < colors.Length; ++i)
				{
					colors[i] = new Color(0, 0, 0, 0);
				}

				waterMesh.colors = colors;

				return;
			}

			ProcessSpline();

			spline.Refresh();

			for (int i = 0; i < colors.Length; ++i)
			{
				// Each vertex is offset by the spline's position before the nearest-point search.
				float tf = spline.GetNearestPointTF(verts[i] - spline.transform.position);
				var vel = spline.GetTangent(tf);
				Vector2 vel2D = new Vector2(vel.x, vel.z);

				var a = spline.Interpolate(tf);
				var b = spline.Interpolate(tf + 0.02f);

				// The flow direction comes from a forward step of 0.02 in the spline parameter,
				// projected onto x and z.
				vel2D = new Vector2(b.x, b.z) - new Vector2(a.x, a.z);

				// Red and green hold the normalized flow direction and blue holds the spline
				// parameter; alpha is 1 here, against 0 when no spline is set.
				colors[i] = new Color(vel2D.normalized.x, vel2D.normalized.y, tf, 1.0f);
			}

			waterMesh.colors = colors;
		}

		void OnEnable()
		{
			this.gameObject.layer = LayerMask.NameToLayer("Water");
			// An inactive plane is reactivated with its renderer hidden, so only the generated
			// mesh is drawn.
			if (waterPlane != null && !waterPlane.activeInHierarchy)
			{
				waterPlane.SetActive(true);
				waterPlane.GetComponent<MeshRenderer>().enabled = false;
			}
		}

		public void Revert()
		{
			if (waterPlane == null)
			{
				Debug.LogError("Unable to revert water plane");
				return;
			}
			// The plane moves to this object's parent first so it survives if it was a child of
			// this object, and it is shown again before this object is destroyed.
			waterPlane.transform.SetParent(this.transform.parent);
			waterPlane.GetComponent<MeshRenderer>().enabled = true;
			if (Application.isPlaying)
				Destroy(this.gameObject);
			else
				DestroyImmediate(this.gameObject);
		}

		Camera mainCamera
		{
			get
			{
				if (_mainCamera == null)
				{
					_mainCamera = Camera.main;
				}
				return _mainCamera;
			}
		}

		BTCustomRenderer customRenderer
		{
			get
			{
				if (_customRenderer == null)
					_customRenderer = mainCamera.GetComponent<BTCustomRenderer>();
				return _customRenderer;
			}
		}

		private BTCustomRenderer _customRenderer;

		void OnWillRenderObject()
		{
			// On first render this creates a copy of the water material that uses the hidden
			// gbuffer shader.
			if (waterInjectionMaterial == null)
			{
				waterInjectionMaterial = new Material(waterMaterial);
				waterInjectionMaterial.shader = Shader.Find("Hidden/BT-WaterGbuffer");
			}

			// Only the main camera registers water; the custom renderer receives this renderer and
			// the injection material each time the object is about to render for that camera.
			if (Camera.current != mainCamera)
				return;

			if (customRenderer != null)
			{
				customRenderer.AddWater(mainCamera, meshRenderer, waterInjectionMaterial);
			}
		}

		void OnDestroy()
		{
			// The injection material was created at runtime and is owned by this component, so it
			// is destroyed with it.
			if (waterInjectionMaterial != null)
			{
				DestroyImmediate(waterInjectionMaterial);
				waterInjectionMaterial = null;
			}
		}
	}
}
